// Stand-in for Android.Media.AudioManager, Stream, Adjust and VolumeNotificationFlags of Mono.Android: the
// device's music volume (0..15), which the volume buttons raise and lower.
using System;

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public enum Adjust { Lower = -1, Raise = 1 }

    [Flags]
    public enum VolumeNotificationFlags { ShowUi = 1 }

    public class AudioManager : Java.Lang.Object
    {
        internal static readonly AudioManager Instance = new AudioManager();
        int music = 8;

        public int GetStreamVolume(Stream streamType) => music;

        public void AdjustVolume(Adjust direction, VolumeNotificationFlags flags)
        {
            music = Math.Max(0, Math.Min(15, music + (int)direction));
            if (flags.HasFlag(VolumeNotificationFlags.ShowUi)) Console.WriteLine("[volume] " + music);
        }
    }
}

// Stand-in for Android.Views.KeyEvent, Keycode, KeyEventActions, MetaKeyStates, MotionEvent,
// MotionEventActions, Edge and GravityFlags of Mono.Android: the input events the host sends.
using System;

namespace Android.Views
{
    public enum KeyEventActions { Down = 0, Up = 1 }

    [Flags]
    public enum MetaKeyStates { None = 0 }

    [Flags]
    public enum Edge { None = 0 }

    public enum Keycode
    {
        Back = 4, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23,
        Enter = 66, Menu = 82, MediaPlayPause = 85, MediaRewind = 89, MediaFastForward = 90,
    }

    [Flags]
    public enum GravityFlags { Top = 48, Bottom = 80, Left = 3, Center = 17 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;

        MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }

        public MotionEventActions Action { get; }

        public float GetX() => x;
        public float GetY() => y;


        /// <summary>
        /// Only the action and position are kept; the times, pressure, size, meta state, precision,
        /// device and edge flags are dropped, where Android's obtain stores them all.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, float pressure, float size, MetaKeyStates metaState, float xPrecision, float yPrecision, int deviceId, Edge edgeFlags) =>
            new MotionEvent(action, x, y);
    }
}

// Stand-in for Android.Content.DialogClickEventArgs of Mono.Android: which button (-1, -2, -3) or item
// of a dialog was clicked.
using System;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }
}

// Stand-in for Android.App.AlertDialog (and its Builder) of Mono.Android: a shown dialog prints its title,
// message and choices; the host answers it with a button text, an item's position or "cancel".
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object
    {
        // Dialogs on the screen, the latest last.
        internal static readonly List<AlertDialog> Showing = new List<AlertDialog>();

        string title, message;
        string[] items;
        EventHandler<DialogClickEventArgs> itemHandler;
        readonly SortedDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        AlertDialog() { }

        public event EventHandler CancelEvent;

        public void SetTitle(string title) => this.title = title;
        public void SetMessage(string message) => this.message = message;
        // Button 1 is the positive button (-1), 2 the negative (-2), 3 the neutral (-3).
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => buttons[-1] = (text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => buttons[-2] = (text, handler);
        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => buttons[-3] = (text, handler);

        public void Show()
        {
            if (Showing.Contains(this)) return;
            Showing.Add(this);
            Console.WriteLine(Describe());
        }

        public void Dismiss() => Showing.Remove(this);

        internal string Describe() =>
            "[dialog] " + title + (message != null ? "\n  " + message : "")
            + string.Concat((items ?? new string[0]).Select((s, i) => "\n  " + i + ": " + s))
            + (buttons.Count > 0 ? "\n  buttons: " + string.Join(" | ", buttons.Values.Select(b => b.Text)) : "");

        // The user picks a button (by its text), an item (by its position) or cancels (Back).
        internal bool Answer(string choice)
        {
            if (choice == "cancel")
            {
                Dismiss();
                CancelEvent?.Invoke(this, EventArgs.Empty);
                return true;
            }
            var button = buttons.FirstOrDefault(b => b.Value.Text == choice);
            int which;
            EventHandler<DialogClickEventArgs> handler;
            if (button.Value.Text != null) { which = button.Key; handler = button.Value.Handler; }
            else if (items != null && int.TryParse(choice, out which) && which >= 0 && which < items.Length) handler = itemHandler;
            else return false;
            Dismiss();
            handler?.Invoke(this, new DialogClickEventArgs(which));
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.items = items;
                dialog.itemHandler = handler;
                return this;
            }

            public AlertDialog Create() => dialog;
        }
    }
}

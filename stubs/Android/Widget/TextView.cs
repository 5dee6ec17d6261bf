// Stand-in for Android.Widget.TextView, Button, EditText and LinearLayout of Mono.Android, with
// Android.Views.InputMethods.ImeAction and Android.Text.Method.ITransformationMethod.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        public ITransformationMethod TransformationMethod { get; set; }
        internal float TextSizeSp { get; private set; } = 14;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// The size is stored as sp whatever the unit; Android converts it by the unit given.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSizeSp = size;

        // The keyboard's action key (Next, Done) on this field.
        internal void OnEditorAction(ImeAction action) => EditorAction?.Invoke(this, new EditorActionEventArgs(false, action, null));

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    // Buttons take focus and have a background of their own.
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Focusable = true;
            Background = new Drawable();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6, Next = 5 }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }
}

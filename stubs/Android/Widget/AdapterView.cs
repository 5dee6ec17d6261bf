// Stand-in for Android.Widget.AdapterView, Spinner, ListView, ArrayAdapter and ArrayAdapter<T> of
// Mono.Android: lists of items with a selected position; a spinner reports a new selection through
// ItemSelected on the UI loop (as its next layout does), a list its clicked item through ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ArrayAdapter : Java.Lang.Object
    {
        internal readonly List<object> Items;

        internal ArrayAdapter(IEnumerable items) { Items = items.Cast<object>().ToList(); }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter<string>(context, textViewResId, context.Resources.GetStringArray(textArrayResId));

        public int Count => Items.Count;

        /// <summary>
        /// The resource is ignored; Android uses it to build the drop-down item views.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }

        /// <summary>
        /// Items match by their ToString text; Android's getPosition compares the items themselves
        /// with equals.
        /// </summary>
        public int GetPosition(object item) => Items.FindIndex(i => Equals(i?.ToString(), item?.ToString()));
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(objects)
        {
            context.Resources.Table.Name(textViewResourceId, "layout");
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        ArrayAdapter adapter;

        protected AdapterView(Context context) : base(context) { Focusable = true; }

        public ArrayAdapter Adapter
        {
            get => adapter;
            set { adapter = value; OnAdapterChanged(); }
        }

        public Java.Lang.Object GetItemAtPosition(int position) =>
            position >= 0 && position < (adapter?.Count ?? 0) ? new Java.Lang.String(adapter.Items[position]?.ToString()) : null;

        internal virtual void OnAdapterChanged() { }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class Spinner : AdapterView
    {
        int selected = -1, reported = -1;

        public Spinner(Context context) : base(context) { }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => GetItemAtPosition(selected);

        public void SetSelection(int position)
        {
            if (position < 0 || position >= (Adapter?.Count ?? 0)) return;
            selected = position;
            Android.OS.Looper.MainLooper.Post(ReportSelection);
        }

        internal override void OnAdapterChanged()
        {
            selected = Adapter == null || Adapter.Count == 0 ? -1 : 0;
            reported = -1;
            Android.OS.Looper.MainLooper.Post(ReportSelection);
        }

        void ReportSelection()
        {
            if (selected == reported || selected < 0) return;
            reported = selected;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, selected, selected));
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, null, position, position));
    }
}

// Stand-in for Android.Widget's adapter views (AdapterView, Spinner, BaseAdapter) and
// Android.Support.V7.Widget.RecyclerView: they ask their adapters for rows so the Device can show
// and tap them. Selection events are posted, as Android reports them on layout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Database
{
    /// <summary>
    /// Told when an adapter's data changes.
    /// </summary>
    public class DataSetObserver : Java.Lang.Object
    {
        private readonly Action changed;

        /// <summary>
        /// Unlike Android's public parameterless constructor, whose OnChanged does nothing, this
        /// one is internal and takes the callback that OnChanged runs, so only code inside this
        /// stub can attach an observer that reacts to changes.
        /// </summary>
        internal DataSetObserver(Action changed)
        {
            this.changed = changed;
        }

        public virtual void OnChanged() => changed?.Invoke();
    }
}

namespace Android.Widget
{
    /// <summary>
    /// Rows for an adapter view.
    /// </summary>
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        void RegisterDataSetObserver(DataSetObserver observer);

        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    /// <summary>
    /// Rows for a spinner, with their drop-down views.
    /// </summary>
    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    /// <summary>
    /// The usual adapter base.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        //fields
        private readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected BaseAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToList())
            {
                o.OnChanged();
            }
        }

        public void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);
    }

    /// <summary>
    /// An adapter over typed items.
    /// </summary>
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter()
        {
        }

        public abstract T this[int position] { get; }
    }

    /// <summary>
    /// A view whose children come from an adapter.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        //fields
        private int selected = -1;
        private int reported = -1;
        private bool checkPosted;
        internal IAdapter RawAdapter;
        private DataSetObserver observer;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        public int SelectedItemPosition => selected;

        public int Count => RawAdapter?.Count ?? 0;

        /// <summary>
        /// Builds a new row view from the adapter on each read, passing no convertView, whereas
        /// Android's spinner returns the child view it already shows, so callers here get a
        /// different object every time.
        /// </summary>
        public View SelectedView => selected >= 0 && selected < Count ? RawAdapter.GetView(selected, null, this) : null;

        internal void AttachAdapter(IAdapter adapter)
        {
            if (RawAdapter != null && observer != null)
            {
                RawAdapter.UnregisterDataSetObserver(observer);
            }
            RawAdapter = adapter;
            observer = new DataSetObserver(DataChanged);
            adapter?.RegisterDataSetObserver(observer);
            selected = -1;
            reported = -1;
            DataChanged();
        }

        private void DataChanged()
        {
            int count = Count;
            if (count == 0)
            {
                selected = -1;
            }
            else if (selected < 0 || selected >= count)
            {
                selected = 0;
            }
            PostCheck();
        }

        internal void Select(int position)
        {
            selected = position;
            PostCheck();
        }

        private void PostCheck()
        {
            if (checkPosted)
            {
                return;
            }
            checkPosted = true;
            MainLoop.Post(() =>
            {
                checkPosted = false;
                if (selected == reported)
                {
                    return;
                }
                reported = selected;
                if (selected < 0)
                {
                    OnItemSelectedListener?.OnNothingSelected(this);
                    return;
                }
                var view = RawAdapter?.GetView(selected, null, this);
                // The id given to both the listener and the event is the position itself, whereas
                // Android passes the adapter's GetItemId for that position.
                OnItemSelectedListener?.OnItemSelected(this, view, selected, selected);
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(view, selected, selected));
            });
        }

        /// <summary>
        /// Handles selections.
        /// </summary>
        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        /// <summary>
        /// A selection.
        /// </summary>
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(View view, int position, long id)
            {
                View = view;
                Position = position;
                Id = id;
            }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    /// <summary>
    /// An adapter view with a typed adapter.
    /// </summary>
    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual T Adapter
        {
            get => RawAdapter as T;
            set => AttachAdapter(value);
        }
    }

    /// <summary>
    /// A spinner base: one selected item.
    /// </summary>
    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual void SetSelection(int position) => Select(position);

        public virtual void SetSelection(int position, bool animate) => Select(position);
    }

    /// <summary>
    /// A drop-down list; the Device's select picks an item.
    /// </summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    using Android.Graphics;

    /// <summary>
    /// A list of rows made by its adapter. Each layout binds every row (no recycling).
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        //fields
        private Adapter adapter;
        private bool layoutPosted;
        private readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        private readonly List<ViewHolder> holders = new List<ViewHolder>();

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool HasFixedSize { get; set; }

        public void SetAdapter(Adapter value)
        {
            adapter?.Observers.Remove(this);
            adapter = value;
            value?.Observers.Add(this);
            RequestRows();
        }

        /// <summary>
        /// The layout manager is ignored and rows are still built when none is set, whereas
        /// Android's RecyclerView skips layout until one is attached.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);

        public int GetChildLayoutPosition(View child) => holders.FirstOrDefault(h => h.ItemView == child)?.LayoutPosition ?? -1;

        /// <summary>
        /// Rebuilds the rows on the next turn of the main loop (as a layout pass would).
        /// </summary>
        internal void RequestRows()
        {
            if (layoutPosted)
            {
                return;
            }
            layoutPosted = true;
            MainLoop.Post(() =>
            {
                layoutPosted = false;
                LayoutRows();
            });
        }

        /// <summary>
        /// Asks the adapter for every row now.
        /// </summary>
        public void LayoutRows()
        {
            RemoveAllViews();
            holders.Clear();
            if (adapter == null)
            {
                return;
            }
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                holder.LayoutPosition = i;
                adapter.OnBindViewHolder(holder, i);
                holders.Add(holder);
                // A row view that already has a parent is detached and reused here, whereas
                // Android throws IllegalStateException when a newly created holder's view is
                // already attached.
                if (holder.ItemView.Parent is ViewGroup old)
                {
                    old.RemoveView(holder.ItemView);
                }
                if (!(holder.ItemView.LayoutParameters is MarginLayoutParams))
                {
                    holder.ItemView.LayoutParameters = new MarginLayoutParams(holder.ItemView.LayoutParameters);
                }
                AddView(holder.ItemView);
            }
            foreach (var d in decorations)
            {
                foreach (var h in holders)
                {
                    // Offsets are written into a throwaway Rect and drawing goes to a fresh
                    // Canvas, so decorations run but change neither spacing nor what is shown.
                    d.GetItemOffsets(new Rect(), h.ItemView, this, new State());
                }
                d.OnDrawOver(new Canvas(), this, new State());
            }
        }

        /// <summary>
        /// Makes the rows.
        /// </summary>
        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();

            protected Adapter()
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() => Observers.ForEach(r => r.RequestRows());
        }

        /// <summary>
        /// One row's view.
        /// </summary>
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int LayoutPosition { get; internal set; } = -1;
        }

        /// <summary>
        /// Spacing and drawing around rows.
        /// </summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
                outRect.Set(0, 0, 0, 0);
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        /// <summary>
        /// Layout state.
        /// </summary>
        public class State : Java.Lang.Object
        {
        }

        /// <summary>
        /// Places rows.
        /// </summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        /// <summary>
        /// Animates rows.
        /// </summary>
        public abstract class ItemAnimator : Java.Lang.Object
        {
        }
    }

    /// <summary>
    /// Rows in a line.
    /// </summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }

    /// <summary>
    /// An item animator base.
    /// </summary>
    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
    }

    /// <summary>
    /// The default item animator (does nothing here).
    /// </summary>
    public class DefaultItemAnimator : SimpleItemAnimator
    {
    }
}

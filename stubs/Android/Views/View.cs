// Stand-in for Android.Views: View and ViewGroup (state that round-trips, click/focus/key events,
// id lookup over the tree), layout params, Window, menus and the view enums. Nothing is drawn or measured.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using StandIn;

namespace Android.Views
{
    /// <summary>
    /// Visibility of a view.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    /// <summary>
    /// The soft input mode of a window.
    /// </summary>
    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 0x10,
    }

    /// <summary>
    /// System UI visibility flags (an int in Java).
    /// </summary>
    [Flags]
    public enum SystemUiFlags
    {
        LightStatusBar = 0x2000,
        LightNavigationBar = 0x10,
    }

    /// <summary>
    /// The status bar visibility (cast from SystemUiFlags).
    /// </summary>
    [Flags]
    public enum StatusBarVisibility
    {
    }

    /// <summary>
    /// Window flags.
    /// </summary>
    [Flags]
    public enum WindowManagerFlags
    {
        TranslucentStatus = 0x4000000,
        DrawsSystemBarBackgrounds = int.MinValue,
    }

    /// <summary>
    /// Gravity flags.
    /// </summary>
    [Flags]
    public enum GravityFlags
    {
        Center = 0x11,
        End = 0x800005,
    }

    /// <summary>
    /// Focus search directions.
    /// </summary>
    public enum FocusSearchDirection
    {
        Down = 0x82,
    }

    /// <summary>
    /// Key codes (only some are named).
    /// </summary>
    public enum Keycode
    {
        Unknown = 0,
        Del = 67,
        Period = 56,
    }

    /// <summary>
    /// A key press.
    /// </summary>
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode code)
        {
            KeyCode = code;
        }

        public Keycode KeyCode { get; }
    }

    /// <summary>
    /// The parent of a view.
    /// </summary>
    public interface IViewParent : IJavaObject
    {
    }

    /// <summary>
    /// The base of every widget: state, events, id lookup.
    /// </summary>
    public class View : Java.Lang.Object
    {
        //fields
        private ViewStates visibility;
        private bool enabled = true;
        private IOnKeyListener keyListener;
        internal static View Focused;

        public View(Context context)
        {
            Context = context;
            // A new view gets margin layout params of wrap-content by wrap-content in this stub,
            // whereas Android leaves them null until the view is added to a parent or they are
            // set.
            LayoutParameters = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        //Event
        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Context Context { get; }

        public virtual int Id { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p)
                {
                    v = p;
                }
                return v;
            }
        }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set => visibility = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public bool Selected { get; set; }

        public bool HasOnClickListeners => Click != null;

        public float Rotation { get; set; }

        /// <summary>
        /// Right, Bottom, Width and Height are never assigned in this stub, so they stay 0, unlike
        /// Android, where layout sets them.
        /// </summary>
        public int Right { get; }

        public int Bottom { get; }

        public int Width { get; }

        public int Height { get; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        /// <summary>
        /// Each read gives a new Binder in this stub, whereas Android gives null for a detached
        /// view and the window's single token otherwise.
        /// </summary>
        public OS.IBinder WindowToken => new OS.Binder();

        internal bool IsInside(View ancestor)
        {
            for (var p = Parent as View; p != null; p = p.Parent as View)
            {
                if (p == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            if (view == null)
            {
                return null;
            }
            return view as T ?? throw new InvalidCastException("Unable to convert instance of type '" + view.GetType().FullName + "' to type '" + typeof(T).FullName + "'.");
        }

        internal virtual View FindViewTraversal(int id)
        {
            // Id 0 counts as no id and never matches in this stub; Android uses -1 as its no-id
            // value instead.
            return id != 0 && Id == id ? this : null;
        }

        internal virtual IEnumerable<View> Walk()
        {
            yield return this;
        }

        public View FindFocus()
        {
            return Focused != null && (Focused == this || Focused.IsInside(this)) ? Focused : null;
        }

        public void SetOnKeyListener(IOnKeyListener listener)
        {
            keyListener = listener;
        }

        public virtual bool PerformClick()
        {
            bool handled = HasOnClickListeners;
            Click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        /// <summary>
        /// Delivers a key to the view's key listener (the Device's key events).
        /// </summary>
        public bool DispatchKeyEvent(KeyEvent e)
        {
            // This stub calls the key listener even when the view is disabled, and stops there;
            // Android skips the listener for a disabled view and otherwise goes on to the view's
            // own key handling.
            return keyListener != null && keyListener.OnKey(this, e.KeyCode, e);
        }

        public bool RequestFocus()
        {
            // Focus is always taken and true returned here, while Android refuses and returns
            // false for a view that is not focusable or not visible.
            if (Focused == this)
            {
                return true;
            }
            var old = Focused;
            Focused = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        /// <summary>
        /// Both background setters ignore their argument in this stub; Android sets the view's
        /// background.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        public void SetBackgroundResource(int resid)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public void StartAnimation(Animations.Animation animation)
        {
            animation.Run();
        }

        public void ClearAnimation()
        {
        }

        public virtual void OnWindowFocusChanged(bool hasWindowFocus)
        {
        }

        /// <summary>
        /// Handles a click.
        /// </summary>
        public interface IOnClickListener : IJavaObject
        {
        }

        /// <summary>
        /// Handles keys.
        /// </summary>
        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e);
        }

        /// <summary>
        /// A focus change.
        /// </summary>
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    /// <summary>
    /// A view that holds child views.
    /// </summary>
    public class ViewGroup : View, IViewParent
    {
        //fields
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount => children.Count;

        internal IReadOnlyList<View> Children => children;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            // An index past the end appends here; Android throws IndexOutOfBoundsException for it
            // and appends only for a negative index.
            if (index < 0 || index > children.Count)
            {
                children.Add(child);
            }
            else
            {
                children.Insert(index, child);
            }
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children)
            {
                c.Parent = null;
            }
            children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (id != 0 && Id == id)
            {
                return this;
            }
            foreach (var c in children)
            {
                var v = c.FindViewTraversal(id);
                if (v != null)
                {
                    return v;
                }
            }
            return null;
        }

        internal override IEnumerable<View> Walk()
        {
            yield return this;
            foreach (var c in children.ToList())
            {
                foreach (var v in c.Walk())
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Gets the children the screen shows (a switcher shows one).
        /// </summary>
        internal virtual IEnumerable<View> ShownChildren => children;

        /// <summary>
        /// Size of a child.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }

            /// <summary>
            /// Gets or sets layout_gravity from XML (drawer children use it).
            /// </summary>
            public int Gravity { get; set; }
        }

        /// <summary>
        /// Size and margins of a child.
        /// </summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }
        }
    }

    /// <summary>
    /// Animates view properties; here the end value applies at once.
    /// </summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        public ViewPropertyAnimator Rotation(float value)
        {
            // The rotation is set at once here, while Android animates it toward the value over
            // time.
            view.Rotation = value;
            return this;
        }
    }

    /// <summary>
    /// An activity's or dialog's window: the decor view that holds the content (flags and colours
    /// are ignored).
    /// </summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            var decor = new Widget.FrameLayout(context);
            Content = new Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(Content);
            DecorView = decor;
        }

        public View DecorView { get; }

        internal Widget.FrameLayout Content { get; }

        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
        }

        public void SetStatusBarColor(Color color)
        {
        }

        public void SetBackgroundDrawableResource(int resId)
        {
        }
    }

    /// <summary>
    /// Builds view trees from the app's layout XML.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return Inflater.Inflate(Context, resource, root, attachToRoot);
        }
    }

    /// <summary>
    /// A menu (drawer, bottom navigation, options).
    /// </summary>
    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
    }

    /// <summary>
    /// An item of a menu.
    /// </summary>
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        IMenuItem SetVisible(bool visible);

        IMenuItem SetChecked(bool isChecked);
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>
    /// Flags of HideSoftInputFromWindow.
    /// </summary>
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    /// <summary>
    /// Flags of ShowSoftInput.
    /// </summary>
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
    }

    /// <summary>
    /// The soft keyboard (there is none).
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        public bool HideSoftInputFromWindow(OS.IBinder windowToken, HideSoftInputFlags flags) => true;

        public bool ShowSoftInput(View view, ShowFlags flags) => true;
    }
}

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
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
    }

    /// <summary>
    /// System UI visibility flags (an int in Java).
    /// </summary>
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 0x100,
        LayoutFullscreen = 0x400,
        LightStatusBar = 0x2000,
        LightNavigationBar = 0x10,
    }

    /// <summary>
    /// The status bar visibility (cast from SystemUiFlags).
    /// </summary>
    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    /// <summary>
    /// Window flags.
    /// </summary>
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        NotTouchable = 0x10,
        Secure = 0x2000,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = int.MinValue,
    }

    /// <summary>
    /// Gravity flags.
    /// </summary>
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 0x10,
        Top = 0x30,
        Bottom = 0x50,
        Center = 0x11,
        Start = 0x800003,
        End = 0x800005,
    }

    /// <summary>
    /// Focus search directions.
    /// </summary>
    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 0x11,
        Up = 0x21,
        Right = 0x42,
        Down = 0x82,
    }

    /// <summary>
    /// Key codes (only some are named).
    /// </summary>
    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Num0 = 7,
        Num9 = 16,
        Enter = 66,
        Del = 67,
        Period = 56,
        NumpadDot = 158,
    }

    /// <summary>
    /// Key event actions.
    /// </summary>
    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    /// <summary>
    /// A key press.
    /// </summary>
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    /// <summary>
    /// A touch (never produced here).
    /// </summary>
    public class MotionEvent : Java.Lang.Object
    {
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
        private IOnClickListener clickListener;
        private IOnKeyListener keyListener;
        internal static View Focused;

        public View(Context context)
        {
            Context = context;
            LayoutParameters = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : this(Android.App.Application.Context)
        {
        }

        //Event
        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<KeyEventArgs> KeyPress;

        public event EventHandler<TouchEventArgs> Touch;

        public Context Context { get; }

        public virtual int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        /// <summary>
        /// Gets the XML tag the inflater built this view from (for printing).
        /// </summary>
        internal string XmlTag { get; set; }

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

        public bool Activated { get; set; }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool LongClickable { get; set; }

        public bool HasOnClickListeners => Click != null || clickListener != null;

        public float Alpha { get; set; } = 1;

        public float Rotation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public float Elevation { get; set; }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }

        public int Width { get; }

        public int Height { get; }

        public int MeasuredHeight { get; }

        public int MeasuredWidth { get; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public string ContentDescription { get; set; }

        public Drawable Background { get; set; }

        /// <summary>
        /// Gets the colour or resource last set as background (for printing).
        /// </summary>
        public int BackgroundValue { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public OS.IBinder WindowToken => new OS.Binder();

        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool IsFocused => Focused == this;

        public bool HasFocus => Focused != null && (Focused == this || Focused.IsInside(this));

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
            return id != 0 && Id == id ? this : null;
        }

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            return Walk().FirstOrDefault(v => Equals(v.Tag, tag) || (v.Tag != null && tag != null && v.Tag.ToString() == tag.ToString()));
        }

        internal virtual IEnumerable<View> Walk()
        {
            yield return this;
        }

        public View FindFocus()
        {
            return Focused != null && (Focused == this || Focused.IsInside(this)) ? Focused : null;
        }

        public void SetOnClickListener(IOnClickListener listener)
        {
            clickListener = listener;
        }

        public void SetOnKeyListener(IOnKeyListener listener)
        {
            keyListener = listener;
        }

        public virtual bool PerformClick()
        {
            bool handled = HasOnClickListeners;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        public bool CallOnClick() => PerformClick();

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Delivers a key to the view's key listener (the Device's key events).
        /// </summary>
        public bool DispatchKeyEvent(KeyEvent e)
        {
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e))
            {
                return true;
            }
            var args = new KeyEventArgs(false, e.KeyCode, e);
            KeyPress?.Invoke(this, args);
            return args.Handled || OnKeyDefault(e);
        }

        internal virtual bool OnKeyDefault(KeyEvent e) => false;

        public bool RequestFocus()
        {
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

        public bool RequestFocus(FocusSearchDirection direction) => RequestFocus();

        public void ClearFocus()
        {
            if (Focused == this)
            {
                Focused = null;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundValue = color.ToArgb();
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            BackgroundValue = resid;
            Background = resid == 0 ? null : new StandInDrawable(resid);
        }

        public void SetBackgroundDrawable(Drawable d)
        {
            Background = d;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetMinimumHeight(int minHeight)
        {
        }

        public void SetMinimumWidth(int minWidth)
        {
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public Animations.Animation Animation { get; private set; }

        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            animation.Run();
        }

        public void ClearAnimation()
        {
            Animation = null;
        }

        public virtual void OnWindowFocusChanged(bool hasWindowFocus)
        {
        }

        public void Invalidate()
        {
        }

        public void RequestLayout()
        {
        }

        public bool Post(Action action)
        {
            MainLoop.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            MainLoop.PostDelayed(action, delayMillis);
            return true;
        }

        /// <summary>
        /// Handles a click.
        /// </summary>
        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        /// <summary>
        /// Handles keys.
        /// </summary>
        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e);
        }

        /// <summary>
        /// Handles touches.
        /// </summary>
        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        /// <summary>
        /// Handles focus changes.
        /// </summary>
        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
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

        /// <summary>
        /// A long click.
        /// </summary>
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        /// <summary>
        /// A key press.
        /// </summary>
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }

        /// <summary>
        /// A touch.
        /// </summary>
        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; }

            public MotionEvent Event { get; set; }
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

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;

        internal IReadOnlyList<View> Children => children;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public int IndexOfChild(View child) => children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            if (index < 0 || index > children.Count)
            {
                children.Add(child);
            }
            else
            {
                children.Insert(index, child);
            }
            OnChildAdded(child);
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public void AddView(View child, int width, int height)
        {
            child.LayoutParameters = new MarginLayoutParams(width, height);
            AddView(child);
        }

        internal virtual void OnChildAdded(View child)
        {
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveViewAt(int index) => RemoveView(children[index]);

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
            public const int FillParent = -1;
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

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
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
            view.Rotation = value;
            return this;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationX(float value)
        {
            view.TranslationX = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator SetStartDelay(long delay) => this;

        public ViewPropertyAnimator WithEndAction(Action action)
        {
            MainLoop.Post(action);
            return this;
        }

        public void Start()
        {
        }
    }

    /// <summary>
    /// An activity's or dialog's window: flags, colours, the decor view that holds the content.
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

        public WindowManagerFlags Flags { get; private set; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void SetStatusBarColor(Color color)
        {
        }

        public void SetNavigationBarColor(Color color)
        {
        }

        public void SetBackgroundDrawableResource(int resId)
        {
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
        }

        public void SetSoftInputMode(SoftInput mode)
        {
        }

        public void SetLayout(int width, int height)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
        }

        public void RequestFeature(WindowFeatures feature)
        {
        }
    }

    /// <summary>
    /// Window features.
    /// </summary>
    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    /// <summary>
    /// Window layout attributes.
    /// </summary>
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public float DimAmount { get; set; }

        public int WindowAnimations { get; set; }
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

        IMenuItem GetItem(int index);

        int Size();

        IMenuItem Add(int groupId, int itemId, int order, string title);

        void RemoveItem(int id);

        void Clear();
    }

    /// <summary>
    /// An item of a menu.
    /// </summary>
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        int GroupId { get; }

        string Title { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        bool IsVisible { get; }

        bool IsChecked { get; }

        bool IsEnabled { get; }

        bool IsCheckable { get; }

        IMenu SubMenu { get; }

        IMenuItem SetVisible(bool visible);

        IMenuItem SetChecked(bool isChecked);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetCheckable(bool checkable);

        IMenuItem SetTitle(string title);

        IMenuItem SetTitle(int title);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetIcon(Drawable icon);
    }

    /// <summary>
    /// Fills a menu from menu XML.
    /// </summary>
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            StandIn.Menu.Fill((StandIn.Menu)menu, menuRes);
        }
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
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    /// <summary>
    /// Flags of ShowSoftInput.
    /// </summary>
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    /// <summary>
    /// Editor actions.
    /// </summary>
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    /// <summary>
    /// The soft keyboard (there is none; calls only record its state).
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        public bool IsActive { get; private set; }

        public bool HideSoftInputFromWindow(OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            IsActive = false;
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsActive = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            IsActive = !IsActive;
        }
    }
}

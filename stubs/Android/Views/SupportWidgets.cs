// Stand-in for the support-library widgets: Android.Support.V4.Widget (DrawerLayout,
// SwipeRefreshLayout, NestedScrollView), Android.Support.V7.Widget (Toolbar, CardView, AppCompat
// widgets), Android.Support.Design.Widget (NavigationView, BottomNavigationView,
// FloatingActionButton, Snackbar, ...) and Android.Support.V4.View.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Support.V4.View
{
    /// <summary>
    /// Gravity constants that follow layout direction.
    /// </summary>
    public static class GravityCompat
    {
        public const int End = 0x800005;
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>
    /// A layout with side drawers (children with a layout_gravity) that open and close.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        //fields
        private readonly System.Collections.Generic.List<IDrawerListener> listeners = new System.Collections.Generic.List<IDrawerListener>();

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal View OpenDrawerView { get; private set; }

        internal bool IsDrawer(View child) => child.LayoutParameters != null && child.LayoutParameters.Gravity != 0;

        private View Drawer(int gravity) => Children.FirstOrDefault(c => IsDrawer(c) && (Side(c.LayoutParameters.Gravity) == Side(gravity))) ?? Children.FirstOrDefault(IsDrawer);

        private static int Side(int gravity) => (gravity & 0x7) == 5 ? 5 : 3;

        internal override System.Collections.Generic.IEnumerable<View> ShownChildren => Children.Where(c => !IsDrawer(c) || c == OpenDrawerView);

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);

        public bool IsDrawerOpen(int gravity) => OpenDrawerView != null && OpenDrawerView == Drawer(gravity);

        public void OpenDrawer(int gravity) => OpenDrawer(Drawer(gravity));

        public void OpenDrawer(View drawer)
        {
            if (drawer == null || OpenDrawerView == drawer)
            {
                return;
            }
            OpenDrawerView = drawer;
            foreach (var l in listeners.ToList())
            {
                l.OnDrawerOpened(drawer);
            }
        }

        public void CloseDrawers()
        {
            OpenDrawerView = null;
        }

        /// <summary>
        /// Told when a drawer opens.
        /// </summary>
        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerOpened(View drawerView);
        }
    }

    /// <summary>
    /// Pull to refresh: the Device's pull sets Refreshing and raises Refresh.
    /// </summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        /// <summary>
        /// What a user's pull does.
        /// </summary>
        public void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A scroll view that nests.
    /// </summary>
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    /// <summary>
    /// The app bar.
    /// </summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }
    }

    /// <summary>
    /// A card.
    /// </summary>
    public class CardView : FrameLayout
    {
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// AppCompat check box.
    /// </summary>
    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// AppCompat radio button.
    /// </summary>
    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.Design.BottomNavigation
{
    /// <summary>
    /// Label modes of a bottom navigation.
    /// </summary>
    public enum LabelVisibilityMode
    {
        LabelVisibilityAuto = -1,
        LabelVisibilityLabeled = 1,
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    /// <summary>
    /// A drawer's menu with an optional header; a user's pick raises NavigationItemSelected.
    /// </summary>
    public class NavigationView : FrameLayout
    {
        //fields
        private readonly System.Collections.Generic.List<View> headers = new System.Collections.Generic.List<View>();

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu { get; } = new StandIn.Menu();

        public View GetHeaderView(int index) => index < headers.Count ? headers[index] : null;

        public View InflateHeaderView(int res)
        {
            var header = LayoutInflater.From(Context).Inflate(res, this, false);
            AddHeaderView(header);
            return header;
        }

        public void AddHeaderView(View view)
        {
            headers.Add(view);
            AddView(view, headers.Count - 1);
        }

        public void InflateMenu(int resId) => StandIn.Menu.Fill((StandIn.Menu)Menu, resId);

        public void SetCheckedItem(int id)
        {
            ((StandIn.Menu)Menu).CheckOnly(id);
        }

        /// <summary>
        /// What a user's pick does.
        /// </summary>
        public void Pick(IMenuItem item)
        {
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
        }

        /// <summary>
        /// A picked item.
        /// </summary>
        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(IMenuItem menuItem)
            {
                MenuItem = menuItem;
            }

            public IMenuItem MenuItem { get; }
        }
    }

    /// <summary>
    /// A bar of menu items; a user's pick checks it and raises NavigationItemSelected.
    /// </summary>
    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu { get; } = new StandIn.Menu { Exclusive = true };

        public Android.Support.Design.BottomNavigation.LabelVisibilityMode LabelVisibilityMode { get; set; }

        public bool ItemHorizontalTranslationEnabled { get; set; }

        public void InflateMenu(int resId) => StandIn.Menu.Fill((StandIn.Menu)Menu, resId);

        /// <summary>
        /// What a user's pick does.
        /// </summary>
        public bool Pick(IMenuItem item)
        {
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, args);
            if (args.Handled)
            {
                ((StandIn.Menu)Menu).CheckOnly(item.ItemId);
            }
            return args.Handled;
        }

        /// <summary>
        /// A picked item.
        /// </summary>
        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }
    }

    /// <summary>
    /// A round action button.
    /// </summary>
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A bar that slides in from the bottom.
    /// </summary>
    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;
    }

    /// <summary>
    /// A message bar with an optional action; Show records it for the Device.
    /// </summary>
    public class Snackbar : BaseTransientBottomBar
    {
        //fields
        private Action<View> action;

        private Snackbar(View parent, string text)
        {
            var layout = new LinearLayout(parent.Context);
            layout.AddView(new TextView(parent.Context) { Id = AppResources.Lookup("Id", "snackbar_text"), Text = text });
            layout.AddView(new Button(parent.Context) { Id = AppResources.Lookup("Id", "snackbar_action"), Visibility = ViewStates.Gone });
            View = layout;
        }

        public View View { get; }

        /// <summary>
        /// Gets the action button's text, or null.
        /// </summary>
        public string ActionText { get; private set; }

        public string Text => ((ViewGroup)View).GetChildAt(0) is TextView t ? t.Text : null;

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text);

        public Snackbar SetAction(string text, Action<View> listener)
        {
            ActionText = text;
            action = listener;
            return this;
        }

        public void Show()
        {
            Host.Snackbar = this;
            Host.Events.Add("snackbar: " + Text + (ActionText != null ? " [" + ActionText + "]" : string.Empty));
        }

        public void Dismiss()
        {
            if (Host.Snackbar == this)
            {
                Host.Snackbar = null;
            }
        }

        /// <summary>
        /// What a tap on the action does.
        /// </summary>
        public void PressAction()
        {
            Dismiss();
            action?.Invoke(View);
        }
    }
}

// Stand-in for Android.Support.V4.App (Fragment, DialogFragment, FragmentActivity, FragmentManager,
// FragmentTransaction with a back stack, ActivityCompat, NotificationCompat) and
// Android.Support.V7.App (AppCompatActivity, ActionBar, ActionBarDrawerToggle).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>
    /// A part of a screen with its own lifecycle, hosted by a FragmentActivity.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        //fields
        private FragmentManager child;

        public Fragment()
        {
        }

        public Bundle Arguments { get; set; }

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;

        public View View { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentManager ChildFragmentManager => child ?? (child = new FragmentManager(null, this));

        internal FragmentManager ChildManagerOrNull => child;

        public int Id { get; internal set; }

        public bool IsAdded { get; internal set; }

        public bool IsResumed { get; internal set; }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");

        public string GetString(int resId) => AppResources.GetString(resId);

        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        public void RequestPermissions(string[] permissions, int requestCode) => Host.RequestPermissions(Activity, this, permissions, requestCode);

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>
        /// Runs the create-to-resume part of the lifecycle; the view goes into the container.
        /// </summary>
        internal virtual void PerformAdd(FragmentManager manager, ViewGroup container, bool create)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            IsAdded = true;
            // Every lifecycle callback here gets a null savedInstanceState, whereas Android passes
            // the saved Bundle when it recreates a fragment.
            if (create)
            {
                OnCreate(null);
            }
            View = OnCreateView(LayoutInflater.From(Activity), container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
            PerformResume();
        }

        internal void PerformResume()
        {
            if (IsResumed || !IsAdded || (Activity != null && !Activity.IsResumed))
            {
                return;
            }
            IsResumed = true;
            OnResume();
            child?.ResumeAll();
        }

        internal void PerformPause()
        {
            if (!IsResumed)
            {
                return;
            }
            // No OnPause callback exists or is raised in this stub, whereas Android calls the
            // fragment's onPause at this point.
            child?.PauseAll();
            IsResumed = false;
        }

        /// <summary>
        /// Runs the pause-to-destroy part; keep is true when the back stack holds the fragment.
        /// </summary>
        internal virtual void PerformRemove(bool keep)
        {
            // Android also calls onDestroyView here, and onDestroy and onDetach when the fragment
            // is not kept. None of these exist in this stub, which only pauses the fragment,
            // removes its children and detaches its view.
            PerformPause();
            child?.RemoveAll();
            if (View != null)
            {
                (View.Parent as ViewGroup)?.RemoveView(View);
                View = null;
            }
            if (!keep)
            {
                IsAdded = false;
            }
        }
    }

    /// <summary>
    /// A fragment shown as a dialog; Show opens it, Dismiss closes it.
    /// </summary>
    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (FragmentManager != null && IsAdded)
            {
                FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            }
        }

        internal override void PerformAdd(FragmentManager manager, ViewGroup container, bool create)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            IsAdded = true;
            if (create)
            {
                OnCreate(null);
            }
            Dialog = OnCreateDialog(null);
            Dialog.Fragment = this;
            Dialog.SetCancelable(Cancelable);
            View = OnCreateView(LayoutInflater.From(Activity), null, null);
            if (View != null)
            {
                Dialog.SetContentView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
            Dialog.Show();
            PerformResume();
        }

        internal override void PerformRemove(bool keep)
        {
            var dialog = Dialog;
            base.PerformRemove(keep);
            if (dialog != null && dialog.IsShowing)
            {
                dialog.Fragment = null;
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// Called when its dialog is closed from outside (Back, a button).
        /// </summary>
        internal void DialogClosed()
        {
            if (IsAdded && FragmentManager != null)
            {
                FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            }
        }
    }

    /// <summary>
    /// An activity that hosts support fragments; Back pops its back stack first.
    /// </summary>
    public class FragmentActivity : Android.App.Activity
    {
        //fields
        private FragmentManager manager;

        public FragmentManager SupportFragmentManager => manager ?? (manager = new FragmentManager(this, null));

        internal FragmentManager ManagerOrNull => manager;

        public override void OnBackPressed()
        {
            if (manager != null && manager.PopBackStackImmediate())
            {
                return;
            }
            base.OnBackPressed();
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            manager?.ResumeAll();
        }

        internal override void PerformPause()
        {
            manager?.PauseAll();
            base.PerformPause();
        }
    }

    /// <summary>
    /// Keeps an activity's (or a fragment's child) fragments and back stack.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        //fields
        private readonly FragmentActivity activity;
        private readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            Parent = parent;
        }

        internal FragmentActivity Activity => activity ?? Parent.Activity;

        internal Fragment Parent { get; }

        internal List<Fragment> Added { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public bool PopBackStackImmediate()
        {
            // Commits still waiting on MainLoop are not run before popping, unlike Android's
            // PopBackStackImmediate, which executes pending transactions first. A transaction that
            // was committed but has not yet run is therefore not popped.
            if (backStack.Count == 0)
            {
                return false;
            }
            var last = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            last.Reverse();
            return true;
        }

        internal void PushBackStack(FragmentTransaction transaction) => backStack.Add(transaction);

        internal ViewGroup Container(int id)
        {
            if (id == 0)
            {
                return null;
            }
            var view = Parent != null ? Parent.View?.FindViewById(id) : activity.FindViewById(id);
            return view as ViewGroup ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + id.ToString("x") + " (" + AppResources.IdName(id) + ") for fragment");
        }

        internal void ResumeAll()
        {
            foreach (var f in Added.ToList())
            {
                f.PerformResume();
            }
        }

        internal void PauseAll()
        {
            foreach (var f in Added.ToList())
            {
                f.PerformPause();
            }
        }

        internal void RemoveAll()
        {
            foreach (var f in Added.ToList())
            {
                f.PerformRemove(false);
            }
            Added.Clear();
        }
    }

    /// <summary>
    /// A set of fragment changes, run on the main loop when committed.
    /// </summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitFragmentFade = 4099;

        //fields
        private readonly FragmentManager manager;
        private readonly List<(string Op, int Container, Fragment Fragment)> ops = new List<(string, int, Fragment)>();
        private readonly List<(int Container, Fragment Fragment)> removed = new List<(int, Fragment)>();
        private bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// The tag is dropped, unlike Android, which records it so the fragment can be found by
        /// tag.
        /// </summary>
        public FragmentTransaction Add(Fragment fragment, string tag) => Op("add", 0, fragment);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", containerViewId, fragment);

        public FragmentTransaction Remove(Fragment fragment) => Op("remove", 0, fragment);

        /// <summary>
        /// The transition is ignored and no animation runs.
        /// </summary>
        public FragmentTransaction SetTransition(int transit) => this;

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        private FragmentTransaction Op(string op, int container, Fragment fragment)
        {
            ops.Add((op, container, fragment));
            return this;
        }

        public int Commit()
        {
            // The result is always 0 here. Android returns the back-stack entry's id when
            // AddToBackStack was called and a negative number otherwise, and throws
            // IllegalStateException once the state has been saved.
            MainLoop.Post(Run);
            return 0;
        }

        /// <summary>
        /// This is the same as Commit here, since this stub never checks for saved state.
        /// </summary>
        public int CommitAllowingStateLoss() => Commit();

        private void Run()
        {
            if (manager.Activity == null || manager.Activity.IsDestroyed)
            {
                return;
            }
            foreach (var (op, container, fragment) in ops)
            {
                switch (op)
                {
                    case "replace":
                        foreach (var old in manager.Added.Where(f => f.Id == container).ToList())
                        {
                            RemoveFragment(old);
                        }
                        AddFragment(container, fragment);
                        break;
                    case "add":
                        AddFragment(container, fragment);
                        break;
                    case "remove":
                        if (manager.Added.Contains(fragment))
                        {
                            RemoveFragment(fragment);
                        }
                        break;
                }
            }
            if (addToBackStack)
            {
                manager.PushBackStack(this);
            }
        }

        private void AddFragment(int container, Fragment fragment)
        {
            fragment.Id = container;
            manager.Added.Add(fragment);
            fragment.PerformAdd(manager, manager.Container(container), true);
        }

        private void RemoveFragment(Fragment fragment)
        {
            manager.Added.Remove(fragment);
            removed.Add((fragment.Id, fragment));
            fragment.PerformRemove(addToBackStack);
        }

        /// <summary>
        /// Undoes this transaction (a back-stack pop): added fragments go, removed ones come back.
        /// </summary>
        internal void Reverse()
        {
            foreach (var (op, container, fragment) in ops.AsEnumerable().Reverse())
            {
                if ((op == "add" || op == "replace") && manager.Added.Contains(fragment))
                {
                    manager.Added.Remove(fragment);
                    fragment.PerformRemove(false);
                }
            }
            foreach (var (container, fragment) in removed)
            {
                manager.Added.Add(fragment);
                fragment.PerformAdd(manager, manager.Container(container), false);
            }
        }
    }

    /// <summary>
    /// Activity helpers of the support library.
    /// </summary>
    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => Host.RequestPermissions(activity, null, permissions, requestCode);

        /// <summary>
        /// This is always false here, whereas Android can return true after the user has denied the
        /// permission.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }

    /// <summary>
    /// Notification builder of the support library.
    /// </summary>
    public class NotificationCompat : Java.Lang.Object
    {
        /// <summary>
        /// Builds a notification.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            /// <summary>
            /// The context and channel id are ignored, as are the icon, colorized, auto-cancel and
            /// defaults setters below. Only the title, text and content intent reach the
            /// Notification.
            /// </summary>
            public Builder(Context context, string channelId)
            {
            }

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetColorized(bool colorize) => this;

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetDefaults(int defaults) => this;

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build() => notification;
        }
    }

    /// <summary>
    /// Posts notifications.
    /// </summary>
    public class NotificationManagerCompat : Java.Lang.Object
    {
        private static readonly NotificationManagerCompat instance = new NotificationManagerCompat();

        public static NotificationManagerCompat From(Context context) => instance;

        public void Notify(int id, Notification notification) => Host.Notify(id, notification);
    }
}

namespace Android.Support.V7.App
{
    using Android.Support.V4.App;
    using Android.Support.V4.Widget;
    using View = Android.Views.View;

    /// <summary>
    /// The app-compat activity with a support action bar.
    /// </summary>
    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }

    /// <summary>
    /// The action bar over a toolbar.
    /// </summary>
    public class ActionBar : Java.Lang.Object
    {
        private readonly Android.Support.V7.Widget.Toolbar toolbar;

        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        public void SetTitle(int resId)
        {
            if (toolbar != null)
            {
                toolbar.Title = AppResources.GetString(resId);
            }
        }

        /// <summary>
        /// These display options are accepted and ignored here.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }
    }

    /// <summary>
    /// Ties a drawer to the toolbar's menu icon.
    /// </summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        /// <summary>
        /// All arguments are ignored and SyncState does nothing, so no drawer indicator is drawn or
        /// kept in step with the drawer, unlike Android.
        /// </summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public void SyncState()
        {
        }

        public virtual void OnDrawerOpened(View drawerView)
        {
        }
    }
}

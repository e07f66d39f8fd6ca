// Stand-in for Android.App: Activity (lifecycle driven by StandIn.Host), Application, Service,
// the manifest attributes, notifications and pending intents (recorded for the Device).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    /// <summary>
    /// Manifest entry of an activity; MainLauncher marks the one the Device starts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public bool HardwareAccelerated { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    /// <summary>
    /// Manifest entry of a service (ignored).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// Manifest entry of the application class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    /// <summary>
    /// Manifest intent filter (ignored).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }
    }

    /// <summary>
    /// The application; Application.Context is the app-wide context.
    /// </summary>
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// Gets the app-wide context (set by the Device before any activity runs).
        /// </summary>
        public static Context Context { get; internal set; } = new Application();

        public virtual void OnCreate()
        {
        }
    }

    /// <summary>
    /// A background service; here it is only constructed and called by the Device.
    /// </summary>
    public abstract class Service : ContextWrapper
    {
        public virtual void OnCreate()
        {
        }
    }

    /// <summary>
    /// One screen of the app. Its lifecycle is driven by StandIn.Host.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        //fields
        private readonly Window window;

        public Activity()
        {
            window = new Window(this);
        }

        public Intent Intent { get; set; }

        public Window Window => window;

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        internal bool IsResumed { get; set; }

        public ScreenOrientation RequestedOrientation { get; set; }

        public View CurrentFocus => window.DecorView.FindFocus();

        public virtual void SetContentView(int layoutResID)
        {
            window.Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, window.Content, true);
        }

        public View FindViewById(int id)
        {
            return window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return window.DecorView.FindViewById<T>(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (MainLoop.OnMainThread)
            {
                action();
            }
            else
            {
                MainLoop.Post(action);
            }
        }

        public virtual void Finish()
        {
            Host.Finish(this);
        }

        public void FinishAffinity()
        {
            Host.FinishAll();
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public bool ShouldShowRequestPermissionRationale(string permission)
        {
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Runtime.GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState)
        {
        }

        internal void PerformCreate() => OnCreate(null);

        internal virtual void PerformResume()
        {
            IsResumed = true;
            OnResume();
        }

        internal virtual void PerformPause()
        {
            IsResumed = false;
            OnPause();
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformBackPressed() => OnBackPressed();
    }

    /// <summary>
    /// Posts notifications; the Device records them.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }

    /// <summary>
    /// Notification importances.
    /// </summary>
    public enum NotificationImportance
    {
        Default = 3,
    }

    /// <summary>
    /// Notification defaults.
    /// </summary>
    [Flags]
    public enum NotificationDefaults
    {
        All = -1,
    }

    /// <summary>
    /// A notification channel (ignored).
    /// </summary>
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public string Description { get; set; }
    }

    /// <summary>
    /// A posted notification: title, text and the intent a tap starts.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public PendingIntent ContentIntent { get; set; }
    }

    /// <summary>
    /// Pending intent flags.
    /// </summary>
    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
    }

    /// <summary>
    /// An intent to start later (from a notification).
    /// </summary>
    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }
}

namespace Android.Views
{
    using Android.Content;

    /// <summary>
    /// A context with a theme.
    /// </summary>
    public class ContextThemeWrapper : ContextWrapper
    {
    }
}

// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res, Android.Net, Android.OS
// (Bundle, Build, Handler, Environment, ParcelFileDescriptor) and Android.Preferences: contexts, intents and extras,
// broadcasts, shared preferences kept in a file in the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using StandIn;

namespace Android.Content
{
    /// <summary>
    /// The app's environment: resources, services, activities, broadcasts.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";

        public virtual Resources Resources => Resources.Instance;

        public virtual Resources.Theme Theme => Resources.Theme.Instance;

        public virtual string PackageName => AppResources.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.IO.File FilesDir => new Java.IO.File(Host.DataFolder);

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public Drawable GetDrawable(int id)
        {
            return Resources.GetDrawable(id);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService:
                    return Views.LayoutInflater.From(this);
                case NotificationService:
                    return NotificationManager.Instance;
                case InputMethodService:
                    return Views.InputMethods.InputMethodManager.Instance;
                default:
                    return null;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            Host.StartActivity(this, intent);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Host.SendBroadcast(intent);
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Host.Receivers.Add((receiver, filter, this));
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (Host.Receivers.RemoveAll(r => r.Receiver == receiver) == 0)
            {
                throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
            }
        }
    }

    /// <summary>
    /// A context that forwards to another.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }
    }

    /// <summary>
    /// The content resolver (only passed to Settings.Secure).
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    /// <summary>
    /// Intent flags.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        ClearTop = 0x4000000,
    }

    /// <summary>
    /// What to start or broadcast: a target class or an action, data and extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionMain = "android.intent.action.MAIN";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Component = other.Component;
            Flags = other.Flags;
            Extras = other.Extras == null ? null : new Bundle(other.Extras);
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        /// <summary>
        /// Gets the activity class this intent names, or null.
        /// </summary>
        public Type Component { get; set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras { get; private set; }

        private Bundle Put()
        {
            return Extras ?? (Extras = new Bundle());
        }

        public Intent PutExtra(string name, string value)
        {
            Put().PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            Put().PutBoolean(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            Put().PutAll(extras);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return Extras?.GetString(name);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return Extras != null && Extras.ContainsKey(name) ? Extras.GetBoolean(name) : defaultValue;
        }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null)
            {
                parts.Add(Action);
            }
            if (Component != null)
            {
                parts.Add(Component.Name);
            }
            if (Data != null)
            {
                parts.Add(Data.ToString());
            }
            if (Extras != null)
            {
                parts.AddRange(Extras.KeySet().Select(k => k + "=" + Extras.Get(k)));
            }
            return string.Join(" ", parts);
        }
    }

    /// <summary>
    /// The actions a broadcast receiver listens for.
    /// </summary>
    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        internal List<string> Actions { get; } = new List<string>();
    }

    /// <summary>
    /// Receives broadcasts it was registered for.
    /// </summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>
    /// Manifest registration of a receiver (ignored).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The button pressed in a dialog.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Key-value settings of the app.
    /// </summary>
    public interface ISharedPreferences : Runtime.IJavaObject
    {
        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    /// <summary>
    /// Changes settings; Apply or Commit writes them.
    /// </summary>
    public interface ISharedPreferencesEditor : Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        void Apply();
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// Runtime permission states.
    /// </summary>
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    /// <summary>
    /// Screen orientations.
    /// </summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    /// <summary>
    /// Configuration changes an activity handles itself.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    /// <summary>
    /// Activity launch modes.
    /// </summary>
    public enum LaunchMode
    {
        SingleTop = 1,
    }

    /// <summary>
    /// Flags of GetPackageInfo.
    /// </summary>
    [Flags]
    public enum PackageInfoFlags
    {
    }

    /// <summary>
    /// The installed package's version.
    /// </summary>
    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    /// <summary>
    /// Answers about the installed package.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo { VersionName = AppResources.VersionName };
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// Device configuration (passed to OnConfigurationChanged).
    /// </summary>
    public class Configuration : Java.Lang.Object
    {
    }

    /// <summary>
    /// The app's resources: strings (Java formatting), colours, drawables, metrics.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();

        public string GetString(int id)
        {
            return AppResources.GetString(id);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return AppResources.JavaFormat(AppResources.GetString(id), formatArgs.Select(a => (object)a?.ToString()).ToArray());
        }

        public int GetColor(int id)
        {
            return Graphics.Color.ParseColor(AppResources.GetString(id));
        }

        public Drawable GetDrawable(int id)
        {
            return new StandInDrawable();
        }

        public Drawable GetDrawable(int id, Theme theme)
        {
            return new StandInDrawable();
        }

        /// <summary>
        /// A theme (passed through).
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            internal static readonly Theme Instance = new Theme();
        }

        /// <summary>
        /// An unknown resource id.
        /// </summary>
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.Net
{
    /// <summary>
    /// A parsed URI (kept as text).
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.OS
{
    /// <summary>
    /// A bag of named values (extras, arguments, saved state).
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            PutAll(other);
        }

        internal object Get(string key) => values.TryGetValue(key, out var v) ? v : null;

        public void PutAll(Bundle other)
        {
            foreach (var kv in other.values)
            {
                values[kv.Key] = kv.Value;
            }
        }

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public ICollection<string> KeySet() => values.Keys.ToList();

        public void PutString(string key, string value) => values[key] = value;

        public void PutBoolean(string key, bool value) => values[key] = value;

        public void PutInt(string key, int value) => values[key] = value;

        public string GetString(string key) => Get(key) as string;

        public bool GetBoolean(string key) => Get(key) is bool b && b;

        public int GetInt(string key) => Get(key) is int i ? i : 0;

        public override string ToString() => "Bundle[" + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)) + "]";
    }

    /// <summary>
    /// How a file is opened.
    /// </summary>
    [Flags]
    public enum ParcelFileMode
    {
        ReadOnly = 268435456,
    }

    /// <summary>
    /// An open file (here its path).
    /// </summary>
    public class ParcelFileDescriptor : Java.Lang.Object
    {
        private ParcelFileDescriptor(string path)
        {
            Path = path;
        }

        internal string Path { get; }

        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode) => new ParcelFileDescriptor(file.AbsolutePath);
    }

    /// <summary>
    /// Android version codes.
    /// </summary>
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        P = 28,
    }

    /// <summary>
    /// The device's build.
    /// </summary>
    public static class Build
    {
        /// <summary>
        /// The Android version.
        /// </summary>
        public static class VERSION
        {
            /// <summary>
            /// Gets or sets the API level the device reports (28).
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    /// <summary>
    /// Posts work to the main queue.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            MainLoop.PostDelayed(action, delayMillis);
            return true;
        }
    }

    /// <summary>
    /// Storage locations; external storage is a folder in the device's data folder.
    /// </summary>
    public class Environment : Java.Lang.Object
    {
        public static string DirectoryDownloads => "Download";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = Path.Combine(Host.DataFolder, "external", type);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    /// <summary>
    /// The app's default preferences.
    /// </summary>
    public class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return SharedPreferences.Open(AppResources.PackageName + "_preferences");
        }
    }
}

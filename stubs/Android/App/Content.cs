// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res, Android.Net, Android.OS
// (Bundle, Build, Handler, Environment) and Android.Preferences: contexts, intents and extras,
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
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string WindowService = "window";
        public const string FingerprintService = "fingerprint";
        public const string KeyguardService = "keyguard";
        public const string ClipboardService = "clipboard";

        public virtual Resources Resources => Resources.Instance;

        public virtual Resources.Theme Theme => Resources.Theme.Instance;

        public virtual string PackageName => AppResources.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Context ApplicationContext => Application.Context;

        public virtual Java.IO.File FilesDir => new Java.IO.File(Host.DataFolder);

        public virtual Java.IO.File CacheDir => new Java.IO.File(Path.Combine(Host.DataFolder, "cache"));

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            return new Java.IO.File(Path.Combine(Host.DataFolder, "external", "Android", "files", type ?? string.Empty));
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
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

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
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

        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public Context BaseContext { get; }
    }

    /// <summary>
    /// File modes of GetSharedPreferences.
    /// </summary>
    public enum FileCreationMode
    {
        Private = 0,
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
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        ClearTask = 0x8000,
        ReorderToFront = 0x20000,
        NoAnimation = 0x10000,
        GrantReadUriPermission = 1,
    }

    /// <summary>
    /// What to start or broadcast: a target class or an action, data and extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        public Intent()
        {
        }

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

        public string DataString => Data?.ToString();

        public string Type { get; set; }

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

        public Intent PutExtra(string name, int value)
        {
            Put().PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, long value)
        {
            Put().PutLong(name, value);
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            Put().Set(name, value);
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

        public int GetIntExtra(string name, int defaultValue)
        {
            return Extras != null && Extras.ContainsKey(name) ? Extras.GetInt(name) : defaultValue;
        }

        public bool HasExtra(string name)
        {
            return Extras != null && Extras.ContainsKey(name);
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

        public Intent SetType(string type)
        {
            Type = type;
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

        public Intent SetClass(Context packageContext, Type type)
        {
            Component = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            return target;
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
        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        internal List<string> Actions { get; } = new List<string>();

        public void AddAction(string action)
        {
            Actions.Add(action);
        }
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

        public bool Exported { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A dialog, as its buttons' handlers see it.
    /// </summary>
    public interface IDialogInterface : Runtime.IJavaObject
    {
        void Dismiss();

        void Cancel();
    }

    /// <summary>
    /// The button pressed in a dialog.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    /// <summary>
    /// Key-value settings of the app.
    /// </summary>
    public interface ISharedPreferences : Runtime.IJavaObject
    {
        bool Contains(string key);

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        float GetFloat(string key, float defValue);

        string GetString(string key, string defValue);

        IDictionary<string, object> All { get; }

        ISharedPreferencesEditor Edit();
    }

    /// <summary>
    /// Changes settings; Apply or Commit writes them.
    /// </summary>
    public interface ISharedPreferencesEditor : Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor PutFloat(string key, float value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);

        ISharedPreferencesEditor Clear();

        void Apply();

        bool Commit();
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
        Landscape = 0,
        Portrait = 1,
        Sensor = 4,
    }

    /// <summary>
    /// Configuration changes an activity handles itself.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    /// <summary>
    /// Activity launch modes.
    /// </summary>
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    /// <summary>
    /// Flags of GetPackageInfo.
    /// </summary>
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
    }

    /// <summary>
    /// The installed package's version.
    /// </summary>
    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }

        public int VersionCode { get; set; }

        public string PackageName { get; set; }
    }

    /// <summary>
    /// Answers about the installed package.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo { PackageName = packageName, VersionName = AppResources.VersionName, VersionCode = 1 };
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

        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id)
        {
            return AppResources.GetString(id);
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return AppResources.JavaFormat(AppResources.GetString(id), formatArgs.Select(a => (object)a?.ToString()).ToArray());
        }

        public string[] GetStringArray(int id)
        {
            return AppResources.GetArray(id);
        }

        public int GetColor(int id)
        {
            return Graphics.Color.ParseColor(AppResources.GetString(id));
        }

        public float GetDimension(int id)
        {
            return AppResources.Dimension(id);
        }

        public Drawable GetDrawable(int id)
        {
            return new StandInDrawable(id);
        }

        public Drawable GetDrawable(int id, Theme theme)
        {
            return new StandInDrawable(id);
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

        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.AbsolutePath : text;

        public string Host => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.Host : null;

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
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

        public bool IsEmpty => values.Count == 0;

        public int Size() => values.Count;

        internal void Set(string key, object value) => values[key] = value;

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

        public void Remove(string key) => values.Remove(key);

        public void Clear() => values.Clear();

        public void PutString(string key, string value) => values[key] = value;

        public void PutBoolean(string key, bool value) => values[key] = value;

        public void PutInt(string key, int value) => values[key] = value;

        public void PutLong(string key, long value) => values[key] = value;

        public void PutDouble(string key, double value) => values[key] = value;

        public void PutStringArrayList(string key, IList<string> value) => values[key] = value;

        public void PutSerializable(string key, Java.Lang.Object value) => values[key] = value;

        public void PutBundle(string key, Bundle value) => values[key] = value;

        public string GetString(string key) => Get(key) as string;

        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;

        public bool GetBoolean(string key) => Get(key) is bool b && b;

        public bool GetBoolean(string key, bool defaultValue) => Get(key) is bool b ? b : defaultValue;

        public int GetInt(string key) => Get(key) is int i ? i : 0;

        public int GetInt(string key, int defaultValue) => Get(key) is int i ? i : defaultValue;

        public long GetLong(string key) => Get(key) is long l ? l : 0;

        public double GetDouble(string key) => Get(key) is double d ? d : 0;

        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;

        public Bundle GetBundle(string key) => Get(key) as Bundle;

        public override string ToString() => "Bundle[" + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)) + "]";
    }

    /// <summary>
    /// Android version codes.
    /// </summary>
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
        Q = 29,
    }

    /// <summary>
    /// The device's build.
    /// </summary>
    public static class Build
    {
        public static string Manufacturer => "StandIn";

        public static string Model => "Device";

        /// <summary>
        /// The Android version.
        /// </summary>
        public static class VERSION
        {
            /// <summary>
            /// Gets or sets the API level the device reports (28).
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;

            public static string Release => "9";
        }
    }

    /// <summary>
    /// The main looper (there is one thread).
    /// </summary>
    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper() => MainLooper;
    }

    /// <summary>
    /// Posts work to the main queue.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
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

        public void RemoveCallbacks(Action action)
        {
            MainLoop.RemoveDelayed(action);
        }

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
        }
    }

    /// <summary>
    /// Storage locations; external storage is a folder in the device's data folder.
    /// </summary>
    public class Environment : Java.Lang.Object
    {
        public static string DirectoryDownloads => "Download";

        public static string DirectoryDocuments => "Documents";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(Host.DataFolder, "external"));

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

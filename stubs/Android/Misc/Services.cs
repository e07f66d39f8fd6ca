// Stand-in for the rest of the platform the app touches: Android.Manifest and Android.Resource
// (framework ids), Android.Provider.Settings, Android.Webkit (WebView records and follows URLs),
// Android.Media/Opengl (imported only), Firebase (messaging, instance id, analytics, performance),
// Crashlytics, Play services (availability, tasks) and Plugin.FilePicker (returns the file the
// Device was told to pick).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using StandIn;

namespace Android
{
    /// <summary>
    /// Manifest constants.
    /// </summary>
    public sealed class Manifest
    {
        /// <summary>
        /// Permission names.
        /// </summary>
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string LocationHardware = "android.permission.LOCATION_HARDWARE";
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadSms = "android.permission.READ_SMS";
            public const string ReceiveSms = "android.permission.RECEIVE_SMS";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string SendSms = "android.permission.SEND_SMS";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string WriteContacts = "android.permission.WRITE_CONTACTS";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string WriteSms = "android.permission.WRITE_SMS";
        }
    }

    /// <summary>
    /// The framework's own resource ids.
    /// </summary>
    public sealed class Resource
    {
        /// <summary>
        /// Framework view ids.
        /// </summary>
        public static class Id
        {
            public const int Content = 16908290;
            public const int Message = 16908299;
        }
    }
}

namespace Android.OS
{
    /// <summary>
    /// A window token.
    /// </summary>
    public interface IBinder : Runtime.IJavaObject
    {
    }

    /// <summary>
    /// A binder.
    /// </summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }
}

namespace Android.Views
{
    /// <summary>
    /// A layout could not be inflated.
    /// </summary>
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message, System.Exception inner) : base(message + (inner == null ? string.Empty : " --> " + inner))
        {
        }
    }
}

namespace Android.Provider
{
    /// <summary>
    /// System settings.
    /// </summary>
    public sealed class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

        /// <summary>
        /// Secure settings; the device id is fixed.
        /// </summary>
        public sealed class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5fa1e2d3c4b5a697" : null;
        }
    }
}

namespace Android.Media
{
    /// <summary>
    /// Audio (imported by the app; unused).
    /// </summary>
    public class AudioManager : Java.Lang.Object
    {
    }
}

namespace Android.Opengl
{
    /// <summary>
    /// OpenGL (imported by the app; unused).
    /// </summary>
    public class GLES20 : Java.Lang.Object
    {
    }
}

namespace Android.Webkit
{
    using Android.Views;

    /// <summary>
    /// A web page view: LoadUrl records the address; the Device's web command navigates it.
    /// </summary>
    public class WebView : ViewGroup
    {
        //fields
        private static readonly System.Net.Http.HttpClient Http = new System.Net.Http.HttpClient();
        private readonly List<string> history = new List<string>();
        private WebViewClient client;

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient value) => client = value;

        public void LoadUrl(string url) => Load(url);

        private void Load(string url)
        {
            history.Add(url);
            Url = url;
            // A loopback page (the replacement API's hosted pages) is fetched as a phone would; the
            // fetch is what completes a hosted payment, card update or signing.
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.Scheme == Uri.UriSchemeHttp && uri.IsLoopback)
            {
                Http.GetAsync(uri).ContinueWith(t => t.Exception, TaskScheduler.Default).Wait();
            }
            MainLoop.Post(() => Finish(url));
        }

        private void Finish(string url)
        {
            client?.OnPageFinished(this, url);
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (CanGoBack())
            {
                history.RemoveAt(history.Count - 1);
                Url = history[history.Count - 1];
                MainLoop.Post(() => Finish(Url));
            }
        }
    }

    /// <summary>
    /// Web view settings (kept, not used).
    /// </summary>
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    /// <summary>
    /// The app's hooks into page loading.
    /// </summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}

namespace Android.Gms.Common
{
    /// <summary>
    /// Play services result codes.
    /// </summary>
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    /// <summary>
    /// Play services are always available here.
    /// </summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => false;

        public string GetErrorString(int errorCode) => "SUCCESS";
    }
}

namespace Android.Gms.Tasks
{
    /// <summary>
    /// A Play services task (complete when made).
    /// </summary>
    public class Task : Java.Lang.Object
    {
        internal Task(Java.Lang.Object result)
        {
            Result = result;
        }

        public Java.Lang.Object Result { get; }
    }
}

namespace Android.Gms.Extensions
{
    using System.Threading.Tasks;

    /// <summary>
    /// Awaits Play services tasks.
    /// </summary>
    public static class TasksExtensions
    {
        public static Task<TResult> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : class, Runtime.IJavaObject
        {
            return Task.FromResult(task.Result as TResult);
        }
    }
}

namespace Firebase
{
    /// <summary>
    /// The Firebase app (nothing to set up).
    /// </summary>
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp Instance { get; } = new FirebaseApp();

        public static FirebaseApp InitializeApp(Context context) => Instance;
    }
}

namespace Firebase.Iid
{
    using Android.Gms.Tasks;

    /// <summary>
    /// An instance id and its push token.
    /// </summary>
    public interface IInstanceIdResult : Android.Runtime.IJavaObject
    {
        string Token { get; }
    }

    /// <summary>
    /// Gives the push token, made once per install and kept beside the preferences.
    /// </summary>
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token
        {
            get
            {
                var store = SharedPreferences.Open("com.google.firebase.iid");
                string token = store.GetString("token", null);
                if (token == null)
                {
                    token = Guid.NewGuid().ToString("N").Substring(0, 11) + ":APA91b" + Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                    store.Edit().PutString("token", token).Apply();
                }
                return token;
            }
        }

        public Task GetInstanceId() => new Task(new Result(Token));

        private class Result : Java.Lang.Object, IInstanceIdResult
        {
            public Result(string token)
            {
                Token = token;
            }

            public string Token { get; }
        }
    }
}

namespace Firebase.Messaging
{
    /// <summary>
    /// A push message: data keys, and maybe a notification part.
    /// </summary>
    public class RemoteMessage : Java.Lang.Object
    {
        //fields
        private readonly Notification notification;

        /// <summary>
        /// Makes a message as the Device delivers it (body null for a data-only message).
        /// </summary>
        public RemoteMessage(IDictionary<string, string> data, string body, string from = "/topics/all")
        {
            Data = data;
            From = from;
            notification = body == null ? null : new Notification(body);
        }

        public IDictionary<string, string> Data { get; }

        public string From { get; }

        public Notification GetNotification() => notification;

        /// <summary>
        /// The notification part.
        /// </summary>
        public class Notification : Java.Lang.Object
        {
            internal Notification(string body)
            {
                Body = body;
            }

            public string Body { get; }
        }
    }

    /// <summary>
    /// Receives push messages and new tokens; the Device constructs the app's subclass.
    /// </summary>
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string p0)
        {
        }
    }
}

namespace Firebase.Analytics
{
    using Android.OS;

    /// <summary>
    /// Analytics: events are only logged.
    /// </summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void LogEvent(string name, Bundle parameters) => Log.Debug("FA", "event " + name + " " + parameters);

        public void SetCurrentScreen(Android.App.Activity activity, string screenName, string screenClassOverride) => Log.Debug("FA", "screen " + screenName);

        public void SetUserId(string id)
        {
        }

        public void SetUserProperty(string name, string value)
        {
        }

        /// <summary>
        /// Standard event names.
        /// </summary>
        public static class Event
        {
            public const string EcommercePurchase = "ecommerce_purchase";
        }

        /// <summary>
        /// Standard parameter names.
        /// </summary>
        public static class Param
        {
            public const string Currency = "currency";
            public const string Value = "value";
            public const string TransactionId = "transaction_id";
            public const string Tax = "tax";
        }
    }
}

namespace Firebase.Perf
{
    /// <summary>
    /// Performance monitoring (a flag only).
    /// </summary>
    public class FirebasePerformance : Java.Lang.Object
    {
        public static FirebasePerformance Instance { get; } = new FirebasePerformance();

        public bool PerformanceCollectionEnabled { get; set; }
    }
}

namespace Firebase.Perf.Metrics
{
    /// <summary>
    /// Traces a method (ignored).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AddTraceAttribute : Attribute
    {
        public string Name { get; set; }

        public bool Enabled { get; set; }
    }
}

namespace Crashlytics
{
    /// <summary>
    /// Crash reports: values and exceptions are only logged.
    /// </summary>
    public class Crashlytics : Java.Lang.Object
    {
        public static void SetInt(string key, int value) => Log.Debug("Crashlytics", key + "=" + value);
    }
}

namespace Plugin.FilePicker.Abstractions
{
    /// <summary>
    /// A picked file.
    /// </summary>
    public class FileData : IDisposable
    {
        public FileData(string fileName, Func<Stream> streamGetter)
        {
            FileName = fileName;
            getter = streamGetter;
        }

        private readonly Func<Stream> getter;

        public string FileName { get; set; }

        public byte[] DataArray
        {
            get
            {
                using (var s = getter())
                using (var m = new MemoryStream())
                {
                    s.CopyTo(m);
                    return m.ToArray();
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Picks files.
    /// </summary>
    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    using Plugin.FilePicker.Abstractions;

    /// <summary>
    /// The file picker: returns the file the Device was told to pick (then nothing, as if cancelled).
    /// </summary>
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new DevicePicker();

        /// <summary>
        /// Gets or sets the path the next pick returns.
        /// </summary>
        public static string NextPath { get; set; }

        private class DevicePicker : IFilePicker
        {
            public Task<FileData> PickFile(string[] allowedTypes = null)
            {
                string path = NextPath;
                NextPath = null;
                if (path == null)
                {
                    return Task.FromResult<FileData>(null);
                }
                return Task.FromResult(new FileData(System.IO.Path.GetFileName(path), () => File.OpenRead(path)));
            }
        }
    }
}

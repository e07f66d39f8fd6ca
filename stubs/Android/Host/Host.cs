// Stand-in for Android's system server as the app sees it: the activity stack and lifecycle,
// intents that leave the app, broadcasts, runtime permissions, notifications, open dialogs,
// toasts and snackbars, and the SharedPreferences store kept in the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace StandIn
{
    /// <summary>
    /// The phone's state that outlives single activities.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Gets the device's data folder (the app's files dir; preferences live in it).
        /// </summary>
        public static string DataFolder { get; internal set; } = Path.Combine(Path.GetTempPath(), "standin-device");

        /// <summary>
        /// Gets the activity stack, bottom first.
        /// </summary>
        public static List<Activity> Activities { get; } = new List<Activity>();

        /// <summary>
        /// Gets the registered broadcast receivers.
        /// </summary>
        public static List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> Receivers { get; } = new List<(BroadcastReceiver, IntentFilter, Context)>();

        /// <summary>
        /// Gets the dialogs that are showing, oldest first.
        /// </summary>
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();

        /// <summary>
        /// Gets the messages (toasts, snackbars, notifications, intents that leave the app) since the Device last printed.
        /// </summary>
        public static List<string> Events { get; } = new List<string>();

        /// <summary>
        /// Gets the posted notifications, in order.
        /// </summary>
        public static List<Notification> Notifications { get; } = new List<Notification>();

        /// <summary>
        /// Gets the permissions granted so far (normal ones always are).
        /// </summary>
        public static HashSet<string> Granted { get; } = new HashSet<string>();

        /// <summary>
        /// Gets the snackbar shown last, if it is still showing (its action can be pressed).
        /// </summary>
        public static Android.Support.Design.Widget.Snackbar Snackbar { get; internal set; }

        /// <summary>
        /// Gets the resumed activity on top, or null when the app is closed.
        /// </summary>
        public static Activity Top => Activities.LastOrDefault(a => !a.IsFinishing) ?? Activities.LastOrDefault();

        internal static void Reset(string dataFolder)
        {
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            Activities.Clear();
            Receivers.Clear();
            Dialogs.Clear();
            Events.Clear();
            Notifications.Clear();
            Granted.Clear();
            Snackbar = null;
            SharedPreferences.Stores.Clear();
        }

        internal static void StartActivity(Context from, Intent intent)
        {
            if (intent.Component == null)
            {
                // An intent with no component is only logged here. Android would resolve it
                // against the installed apps' intent filters and throw ActivityNotFoundException
                // when nothing matches.
                Events.Add("outside the app: " + intent);
                return;
            }
            MainLoop.Post(() => Launch(new Intent(intent)));
        }

        private static void Launch(Intent intent)
        {
            var type = intent.Component;
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            bool clearTop = intent.Flags.HasFlag(ActivityFlags.ClearTop);
            // From the manifest attribute only singleTop is honored here. A singleTask or
            // singleInstance activity gets a new instance, unlike Android, which brings back the
            // existing one.
            bool singleTop = intent.Flags.HasFlag(ActivityFlags.SingleTop) || attribute?.LaunchMode == LaunchMode.SingleTop;
            if (clearTop && existing != null)
            {
                foreach (var a in Activities.Skip(Activities.IndexOf(existing) + 1).ToList())
                {
                    Remove(a, false);
                }
            }
            var top = Top;
            if (existing != null && existing == top && singleTop)
            {
                if (top.IsResumed)
                {
                    top.PerformPause();
                }
                top.Intent = intent;
                top.PerformNewIntent(intent);
                top.PerformResume();
                return;
            }
            if (existing != null && clearTop)
            {
                Remove(existing, false);
            }
            if (top != null && top.IsResumed)
            {
                top.PerformPause();
            }
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformResume();
            }
            if (top != null && top != Top && top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
            {
                Finish(top);
            }
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            MainLoop.Post(() => Remove(activity, true));
        }

        internal static void FinishAll()
        {
            foreach (var a in Activities.ToList())
            {
                Finish(a);
            }
        }

        private static void Remove(Activity activity, bool resumeNext)
        {
            if (!Activities.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == Activities.Last();
            activity.IsFinishing = true;
            if (activity.IsResumed)
            {
                activity.PerformPause();
            }
            Activities.Remove(activity);
            foreach (var d in Dialogs.Where(d => d.Owner == activity).ToList())
            {
                Dialogs.Remove(d);
            }
            // Removal here goes only as far as PerformPause and this flag, while Android goes on
            // to call onStop and onDestroy.
            activity.IsDestroyed = true;
            var next = Activities.LastOrDefault();
            if (resumeNext && wasTop && next != null && !next.IsResumed && !next.IsFinishing)
            {
                next.PerformResume();
            }
        }

        internal static void SendBroadcast(Intent intent)
        {
            MainLoop.Post(() =>
            {
                // Receivers are matched on action alone, unlike Android, whose filter matching
                // also checks categories and data.
                foreach (var r in Receivers.Where(r => r.Filter.Actions.Contains(intent.Action)).ToList())
                {
                    r.Receiver.OnReceive(r.Context, intent);
                }
            });
        }

        internal static Permission Check(string permission)
        {
            // Only the three permissions listed in Dangerous count as normal here, while Android
            // has many more normal install-time permissions.
            return Granted.Contains(permission) || !Dangerous(permission) ? Permission.Granted : Permission.Denied;
        }

        private static bool Dangerous(string permission)
        {
            return !(permission == Android.Manifest.Permission.Internet || permission == Android.Manifest.Permission.AccessNetworkState || permission == Android.Manifest.Permission.UseFingerprint);
        }

        internal static void RequestPermissions(Activity activity, Android.Support.V4.App.Fragment fragment, string[] permissions, int requestCode)
        {
            MainLoop.Post(() =>
            {
                // Every request is granted at once with no dialog, unlike Android, where the user
                // may deny it.
                var results = permissions.Select(p => Permission.Granted).ToArray();
                Granted.UnionWith(permissions);
                Events.Add("permission granted: " + string.Join(", ", permissions));
                if (fragment != null)
                {
                    fragment.OnRequestPermissionsResult(requestCode, permissions, results);
                }
                else
                {
                    activity.OnRequestPermissionsResult(requestCode, permissions, results);
                }
            });
        }

        internal static void Notify(int id, Notification notification)
        {
            // Each call appends, so posting the same id twice adds a second entry. Android's
            // notify replaces the notification that has that id.
            Notifications.Add(notification);
            Events.Add("notification " + id + ": " + notification.Title + " - " + notification.Text);
        }
    }

    /// <summary>
    /// One SharedPreferences store, written to DataFolder/shared_prefs/NAME.json on Apply/Commit.
    /// </summary>
    public class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        //fields
        internal static readonly Dictionary<string, SharedPreferences> Stores = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, JsonElement> values;
        private readonly string file;

        private SharedPreferences(string name)
        {
            // The store is a JSON file here, whereas Android keeps shared_prefs/NAME.xml.
            file = Path.Combine(Host.DataFolder, "shared_prefs", name + ".json");
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
        }

        /// <summary>
        /// Opens the store with this name (one instance per name).
        /// </summary>
        public static SharedPreferences Open(string name)
        {
            if (!Stores.TryGetValue(name, out var store))
            {
                store = Stores[name] = new SharedPreferences(name);
            }
            return store;
        }

        /// <summary>
        /// A stored value of another type gives defValue here, unlike Android, which throws
        /// ClassCastException.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : defValue;

        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defValue;

        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }

        private class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences store;
            private readonly Dictionary<string, JsonElement> changes = new Dictionary<string, JsonElement>();
            private readonly HashSet<string> removed = new HashSet<string>();

            public Editor(SharedPreferences store)
            {
                this.store = store;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                changes[key] = JsonSerializer.SerializeToElement(value);
                removed.Remove(key);
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                if (value == null)
                {
                    return Remove(key);
                }
                return Put(key, value);
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                removed.Add(key);
                changes.Remove(key);
                return this;
            }

            public void Apply()
            {
                // The file is written at once, unlike Android's apply, which updates memory and
                // writes to disk in the background.
                Commit();
            }

            public bool Commit()
            {
                foreach (var key in removed)
                {
                    store.values.Remove(key);
                }
                foreach (var kv in changes)
                {
                    store.values[kv.Key] = kv.Value;
                }
                store.Save();
                return true;
            }
        }
    }
}

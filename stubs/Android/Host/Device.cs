// Stand-in for the phone and its user: starts the app's launcher activity, takes the device commands
// (tap, type, select, menu, dialog, back, push, notification, web, pick, airplane, launch, screen), runs pending work
// until idle after each, and prints the screen. Usable from the console program and from tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;

namespace StandIn
{
    /// <summary>
    /// The phone. One device runs at a time in a process (the platform's state is static).
    /// </summary>
    public class Device
    {
        //fields
        private readonly Assembly app;

        private Device(Assembly app)
        {
            this.app = app;
        }

        /// <summary>
        /// Gets the activity on top, or null when the app has closed.
        /// </summary>
        public Activity CurrentActivity => Host.Activities.LastOrDefault(a => !a.IsFinishing);

        /// <summary>
        /// Gets the dialog on top, or null.
        /// </summary>
        public Dialog CurrentDialog => Host.Dialogs.LastOrDefault();

        /// <summary>
        /// Gets the errors the app threw into the main loop so far.
        /// </summary>
        public IReadOnlyList<Exception> Errors => MainLoop.Errors;

        /// <summary>
        /// Starts the app: resets the platform, loads the app's resources, makes the data folder the
        /// app's files dir, runs the Application class (if any) and the MainLauncher activity.
        /// </summary>
        public static Device Start(Assembly app, string dataFolder)
        {
            var previous = MainLoop.Enter();
            try
            {
                MainLoop.Reset();
                Host.Reset(dataFolder);
                View.Focused = null;
                Plugin.Connectivity.CrossConnectivity.NetworkOn = true;
                Plugin.FilePicker.CrossFilePicker.NextPath = null;
                Inflater.ClearCache();
                AppResources.Load(app);
                var appType = app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
                var application = appType == null ? new Application() : (Application)CreateApplication(appType);
                Application.Context = application;
                application.OnCreate();
                Launch(app);
                MainLoop.RunUntilIdle();
                return new Device(app);
            }
            finally
            {
                SynchronizationContextRestore(previous);
            }
        }

        /// <summary>
        /// The app's icon is tapped: its MainLauncher activity starts.
        /// </summary>
        private static void Launch(Assembly app)
        {
            var launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No activity in " + app.GetName().Name + " has [Activity(MainLauncher = true)].");
            // The intent carries only ActionMain, without the launcher category and new-task flag
            // that an Android home screen adds when its icon is tapped, so an activity that checks
            // for those sees no launcher category here.
            Application.Context.StartActivity(new Android.Content.Intent(Application.Context, launcher).SetAction(Android.Content.Intent.ActionMain));
        }

        private static object CreateApplication(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            return ctor != null ? ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(type, true);
        }

        private static void SynchronizationContextRestore(System.Threading.SynchronizationContext previous)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(previous);
        }

        /// <summary>
        /// Runs one command, runs pending work until idle, and returns the screen.
        /// </summary>
        public string Execute(string command)
        {
            var previous = MainLoop.Enter();
            string error = null;
            try
            {
                MainLoop.RunUntilIdle();
                error = Run(command.Trim());
                MainLoop.RunUntilIdle();
            }
            catch (DeviceException ex)
            {
                error = ex.Message;
            }
            catch (Exception ex)
            {
                error = "app error: " + ex.GetType().FullName + ": " + ex.Message;
                MainLoop.RunUntilIdle();
            }
            finally
            {
                SynchronizationContextRestore(previous);
            }
            return (error != null ? "! " + error + "\n" : string.Empty) + Screen();
        }

        private string Run(string command)
        {
            if (command.Length == 0 || command.StartsWith("#"))
            {
                return null;
            }
            string[] parts = command.Split(new[] { ' ' }, 2);
            string verb = parts[0].ToLowerInvariant();
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "tap":
                    return Tap(Need(args, 1)[0], args.Length > 1 ? int.Parse(args[1]) : 0);
                case "type":
                    {
                        var p = rest.Split(new[] { ' ' }, 2);
                        return Type(p[0], p.Length > 1 ? p[1] : string.Empty);
                    }
                case "select":
                    return Select(Need(args, 2)[0], int.Parse(args[1]));
                case "menu":
                    return Menu(Need(args, 1)[0]);
                case "dialog":
                    return PressDialog(Need(args, 1)[0]);
                case "back":
                    return Back();
                case "push":
                    return Push(rest);
                case "notification":
                    return OpenNotification(int.Parse(Need(args, 1)[0]));
                case "web":
                    return Web(rest);
                case "pick":
                    Plugin.FilePicker.CrossFilePicker.NextPath = rest.Length == 0 ? null : rest;
                    return null;
                case "airplane":
                    Plugin.Connectivity.CrossConnectivity.NetworkOn = !string.Equals(rest, "on", StringComparison.OrdinalIgnoreCase);
                    return null;
                case "launch":
                    Launch(app);
                    return null;
                case "refresh":
                    return Refresh(Need(args, 1)[0]);
                case "screen":
                    return null;
                default:
                    return "unknown command: " + verb;
            }
        }

        private static string[] Need(string[] args, int count)
        {
            if (args.Length < count)
            {
                throw new DeviceException("missing arguments");
            }
            return args;
        }

        /// <summary>
        /// The roots the user can reach: the top dialog if one is open (it is modal), else the activity.
        /// </summary>
        private IEnumerable<View> Roots()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                return new[] { dialog.Root };
            }
            var activity = CurrentActivity;
            return activity == null ? Enumerable.Empty<View>() : new[] { activity.Window.DecorView };
        }

        /// <summary>
        /// Gets the views the screen shows, in order (hidden views, closed drawers and the
        /// undisplayed children of switchers are left out).
        /// </summary>
        private static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.ShownChildren.ToList())
                {
                    foreach (var v in Shown(child))
                    {
                        yield return v;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the Nth shown view with this id name on the reachable screen, or null.
        /// </summary>
        public View Find(string idName, int index = 0)
        {
            return Roots().SelectMany(Shown).Where(v => AppResources.IdName(v.Id) == idName).Skip(index).FirstOrDefault();
        }

        /// <summary>
        /// Gets the text of the shown view with this id (text views) or null.
        /// </summary>
        public string Text(string idName) => (Find(idName) as TextView)?.Text;

        private View Need(string idName, int index = 0)
        {
            return Find(idName, index) ?? throw new DeviceException("no view '" + idName + "'" + (index > 0 ? " #" + index : string.Empty) + " on the screen");
        }

        private string Tap(string idName, int index)
        {
            var view = Need(idName, index);
            if (!Enabled(view))
            {
                return idName + " is disabled";
            }
            if (view is EditText)
            {
                view.RequestFocus();
            }
            view.PerformClick();
            if (view is AbsSpinner)
            {
                WindowFocusBack(view);
            }
            return null;
        }

        /// <summary>
        /// A spinner's drop-down closed: the window gets its focus back.
        /// </summary>
        private static void WindowFocusBack(View view)
        {
            foreach (var v in view.RootView.Walk().ToList())
            {
                v.OnWindowFocusChanged(true);
            }
        }

        /// <summary>
        /// Any disabled ancestor blocks the tap here. On Android, disabling a ViewGroup does not
        /// disable its children, and an enabled child under a disabled parent still takes clicks.
        /// </summary>
        private static bool Enabled(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (!v.Enabled)
                {
                    return false;
                }
            }
            return true;
        }

        private string Type(string idName, string text)
        {
            var view = Need(idName) as TextView ?? throw new DeviceException(idName + " is not a text field");
            if (!Enabled(view))
            {
                return idName + " is disabled";
            }
            view.RequestFocus();
            if (view.Text.Length > 0)
            {
                view.Replace(0, view.Text.Length, string.Empty);
            }
            foreach (char c in text)
            {
                // Only '.' is sent with a real key code; every other character goes out as
                // Keycode.Unknown, so a key listener can tell apart only the period. On Android,
                // each key of a hardware keyboard has its own code, and soft keyboards mostly
                // commit text without key events at all. A listener that returns true swallows the
                // character, so it is never inserted.
                var key = c == '.' ? Keycode.Period : Keycode.Unknown;
                if (view.DispatchKeyEvent(new KeyEvent(key)))
                {
                    continue;
                }
                int at = view.SelectionEnd;
                if (at > view.Text.Length)
                {
                    at = view.Text.Length;
                }
                view.Replace(at, at, c.ToString());
            }
            return null;
        }

        private string Select(string idName, int position)
        {
            var view = Need(idName);
            switch (view)
            {
                case AbsSpinner spinner:
                    if (position < 0 || position >= spinner.Count)
                    {
                        return idName + " has no item " + position;
                    }
                    spinner.PerformClick();
                    spinner.SetSelection(position);
                    WindowFocusBack(spinner);
                    return null;
                case RecyclerView recycler:
                    if (position < 0 || position >= recycler.ChildCount)
                    {
                        return idName + " has no row " + position;
                    }
                    recycler.GetChildAt(position).PerformClick();
                    return null;
                default:
                    return idName + " has no items";
            }
        }

        private string Menu(string idName)
        {
            var activity = CurrentActivity ?? throw new DeviceException("the app is closed");
            foreach (var view in activity.Window.DecorView.Walk())
            {
                if (view is NavigationView nav && nav.Menu.FindItem(AppResources.Lookup("Id", idName)) is IMenuItem navItem)
                {
                    nav.Pick(navItem);
                    return null;
                }
                if (view is BottomNavigationView bottom && bottom.Menu.FindItem(AppResources.Lookup("Id", idName)) is IMenuItem bottomItem)
                {
                    bottom.Pick(bottomItem);
                    return null;
                }
            }
            return "no menu item '" + idName + "'";
        }

        private string PressDialog(string which)
        {
            var dialog = CurrentDialog;
            if (dialog == null)
            {
                if (Host.Snackbar?.ActionText != null && (which == "action" || which == "positive"))
                {
                    Host.Snackbar.PressAction();
                    return null;
                }
                return "no dialog is open";
            }
            if (dialog.Press(which))
            {
                return null;
            }
            return Tap(which, 0);
        }

        private string Back()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    // Android's dialog calls Cancel on back, which fires the cancel listener and
                    // then dismisses. Here Dismiss is called directly.
                    dialog.Dismiss();
                }
                return null;
            }
            var activity = CurrentActivity ?? throw new DeviceException("the app is closed");
            activity.PerformBackPressed();
            return null;
        }

        private string Refresh(string idName)
        {
            var view = Need(idName) as SwipeRefreshLayout ?? throw new DeviceException(idName + " does not refresh");
            view.Pull();
            return null;
        }

        private string Push(string rest)
        {
            var data = new Dictionary<string, string>();
            string body = null;
            string key = null;
            foreach (var token in rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = token.IndexOf('=');
                if (eq > 0)
                {
                    key = token.Substring(0, eq);
                    string value = token.Substring(eq + 1);
                    if (key == "body")
                    {
                        body = value;
                    }
                    else
                    {
                        data[key] = value;
                    }
                }
                else if (key == "body")
                {
                    body += " " + token;
                }
                else if (key != null)
                {
                    data[key] += " " + token;
                }
            }
            var type = app.GetTypes().FirstOrDefault(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && t.GetMethod("OnMessageReceived").DeclaringType == t)
                ?? throw new DeviceException("the app has no FirebaseMessagingService that receives messages");
            // Each push builds a fresh service instance and calls OnCreate on it, but never
            // OnDestroy. On Android the system creates and destroys the service itself. Every
            // message goes to OnMessageReceived, including one with only a body, whereas Firebase
            // shows a notification-only message in the system tray while the app is in the
            // background.
            var service = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(type, true);
            service.OnCreate();
            service.OnMessageReceived(new Firebase.Messaging.RemoteMessage(data, body));
            return null;
        }

        /// <summary>
        /// The user taps the Nth posted notification: its content intent starts its activity.
        /// </summary>
        private string OpenNotification(int index)
        {
            if (index < 0 || index >= Host.Notifications.Count)
            {
                return "no notification " + index;
            }
            // The activity starts straight from the intent wrapped by the content intent, rather
            // than by sending the pending intent as the system does when a notification is tapped.
            Host.StartActivity(Application.Context, Host.Notifications[index].ContentIntent.Intent);
            return null;
        }

        private string Web(string url)
        {
            var web = Roots().SelectMany(Shown).OfType<Android.Webkit.WebView>().FirstOrDefault() ?? throw new DeviceException("no web view on the screen");
            web.LoadUrl(url);
            return null;
        }

        /// <summary>
        /// Prints the screen: the activity and its fragments, messages since the last print, an open
        /// dialog with its buttons, and each shown view with an id (rows of lists indexed).
        /// </summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            var activity = CurrentActivity;
            if (activity == null)
            {
                sb.AppendLine("(app closed)");
            }
            else
            {
                sb.Append("== ").Append(activity.GetType().Name);
                var fragments = Fragments((activity as FragmentActivity)?.ManagerOrNull).ToList();
                if (fragments.Count > 0)
                {
                    sb.Append("  [").Append(string.Join(", ", fragments)).Append("]");
                }
                sb.AppendLine();
            }
            foreach (var e in Host.Events)
            {
                sb.Append("   ").AppendLine(e);
            }
            Host.Events.Clear();
            foreach (var e in MainLoop.Errors)
            {
                sb.Append("   app error: ").Append(e.GetType().FullName).Append(": ").AppendLine(e.Message);
            }
            MainLoop.Errors.Clear();
            if (activity != null)
            {
                Print(sb, activity.Window.DecorView, "  ");
            }
            foreach (var dialog in Host.Dialogs)
            {
                sb.Append("-- dialog");
                if (dialog.Fragment != null)
                {
                    sb.Append(" ").Append(dialog.Fragment.GetType().Name);
                }
                if (!string.IsNullOrEmpty(dialog.Title))
                {
                    sb.Append(" \"").Append(dialog.Title).Append("\"");
                }
                foreach (var b in dialog.Buttons)
                {
                    sb.Append(" [").Append(b.Which).Append(": ").Append(b.Text).Append("]");
                }
                sb.AppendLine();
                Print(sb, dialog.Root, "  ");
            }
            return sb.ToString();
        }

        private static IEnumerable<string> Fragments(FragmentManager manager)
        {
            if (manager == null)
            {
                yield break;
            }
            foreach (var f in manager.Added)
            {
                var children = Fragments(f.ChildManagerOrNull).ToList();
                yield return f.GetType().Name + (children.Count > 0 ? " > " + string.Join(", ", children) : string.Empty);
            }
        }

        private static void Print(StringBuilder sb, View view, string indent)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            string name = AppResources.IdName(view.Id);
            if (name != null && view.Id != Android.Resource.Id.Content)
            {
                sb.Append(indent).Append(name).Append(' ').Append(view.GetType().Name);
                string state = State(view);
                if (state.Length > 0)
                {
                    sb.Append(' ').Append(state);
                }
                sb.AppendLine();
            }
            if (view is ViewGroup group)
            {
                bool list = view is RecyclerView;
                int index = 0;
                foreach (var child in group.ShownChildren.ToList())
                {
                    if (list)
                    {
                        sb.Append(indent).Append("  [").Append(index++).Append("] ").AppendLine(Describe(child));
                        Print(sb, child, indent + "      ");
                    }
                    else
                    {
                        Print(sb, child, indent);
                    }
                }
            }
        }

        private static string Describe(View row)
        {
            var parts = Shown(row).Select(v => v is CompoundButton c ? (c.Checked ? "[x] " : "[ ] ") + c.Text : v is TextView t && t.Text.Length > 0 ? t.Text : null).Where(s => s != null);
            return string.Join(" | ", parts).Replace("\n", " ");
        }

        private static string State(View view)
        {
            var parts = new List<string>();
            switch (view)
            {
                case CompoundButton c:
                    parts.Add((c.Checked ? "[x]" : "[ ]") + (c.Text.Length > 0 ? " \"" + c.Text + "\"" : string.Empty));
                    break;
                case EditText e:
                    parts.Add(e.InputType.HasFlag(Android.Text.InputTypes.TextVariationPassword) && e.Text.Length > 0 ? "\"" + new string('*', e.Text.Length) + "\"" : "\"" + e.Text + "\"");
                    if (e.Text.Length == 0 && !string.IsNullOrEmpty(e.Hint))
                    {
                        parts.Add("(hint: " + e.Hint + ")");
                    }
                    break;
                case TextView t:
                    parts.Add("\"" + t.Text.Replace("\n", "\\n") + "\"");
                    break;
                case AbsSpinner s:
                    parts.Add(s.SelectedItemPosition < 0 ? "(nothing selected)" : "selected " + s.SelectedItemPosition + ": \"" + Describe(s.Adapter.GetView(s.SelectedItemPosition, null, s)) + "\"");
                    parts.Add(s.Count + " items: " + string.Join(" / ", Enumerable.Range(0, s.Count).Select(i => i + "=" + Describe(s.Adapter.GetDropDownView(i, null, s)))));
                    break;
                case ImageView i when i.ImageBitmap != null:
                    parts.Add("bitmap " + i.ImageBitmap.Width + "x" + i.ImageBitmap.Height);
                    break;
                case RecyclerView r:
                    parts.Add(r.ChildCount + " rows");
                    break;
                case SwipeRefreshLayout sr:
                    if (sr.Refreshing)
                    {
                        parts.Add("(refreshing)");
                    }
                    break;
                case Android.Webkit.WebView w:
                    parts.Add("url: " + w.Url);
                    break;
                case DrawerLayout d:
                    parts.Add(d.OpenDrawerView != null ? "(drawer open)" : "(drawer closed)");
                    break;
                case NavigationView n:
                    parts.Add("menu: " + MenuText(n.Menu));
                    break;
                case BottomNavigationView b:
                    parts.Add("menu: " + MenuText(b.Menu));
                    break;
                case Android.Support.V7.Widget.Toolbar tb:
                    if (tb.Title != null)
                    {
                        parts.Add("\"" + tb.Title + "\"");
                    }
                    break;
            }
            if (!view.Enabled)
            {
                parts.Add("(disabled)");
            }
            return string.Join(" ", parts);
        }

        private static string MenuText(IMenu menu)
        {
            return string.Join(", ", ((Menu)menu).All.Where(i => i.IsVisible).Select(i => (i.IsChecked ? "*" : string.Empty) + AppResources.IdName(i.ItemId) + " \"" + i.Title + "\""));
        }

        /// <summary>
        /// A command the device cannot carry out (printed, not thrown to the caller).
        /// </summary>
        private class DeviceException : Exception
        {
            public DeviceException(string message) : base(message)
            {
            }
        }
    }
}

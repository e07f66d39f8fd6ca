/*
 * Shows the tutorial welcome screen, logs its view to analytics, and marks the tutorial as shown
 * in the default shared preferences as soon as the screen is set up. One button opens the
 * tutorial, and a skip link goes straight to the main activity. Both paths finish this screen, so
 * Back does not return to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

namespace FenlaNex.Droid
{
    [Activity(Label = "ActivityGetStarted", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class ActivityGetStarted : AppCompatActivity
    {
        private Button buttonGetStarted;
        private TextView textViewSkip;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_getstarted);
            // On Lollipop and later, clears the translucent status flag so the window draws its
            // own bar backgrounds. It then ORs the light navigation and light status bits into the
            // current system UI flags, keeping any bits already set.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
            {
                Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                var decor = Window.DecorView;
                var flags = (int)decor.SystemUiVisibility;
                flags |= (int)Android.Views.SystemUiFlags.LightNavigationBar;
                flags |= (int)Android.Views.SystemUiFlags.LightStatusBar;
                decor.SystemUiVisibility = (Android.Views.StatusBarVisibility)flags;
            }
            UIReference();
            UIClickEvent();
        }

        void UIReference()
        {
            // The analytics context is set before the screen name and view events are logged.
            LogEvent.SetContext(this);
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.TutorialWelcome,
                                      Java.Lang.Class.FromType(typeof(ActivityGetStarted)).Name);
            LogEvent.TutorialWelcomeScreenView();
            LogEvent.CE_TutorialWelcomeScreenView();

            //Set pref for first time user
            ISharedPreferences preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            buttonGetStarted = FindViewById<Button>(Resource.Id.button_get_started);
            textViewSkip = FindViewById<TextView>(Resource.Id.textview_skip);
            // This is written during setup, before any tap. LoginActivity.GotoMainActivity then
            // sends later logins to ActivityMain even if the user leaves this screen without
            // choosing.
            preferences.Edit().PutBoolean(Constants.PrefIsTutorialShown, true).Apply();
        }

        void UIClickEvent()
        {
            buttonGetStarted.Click += (s, e) =>
            {
                GotoTutorial();
            };

            textViewSkip.Click += (s, e) =>
            {
                GotoMainActivity();
            };
        }

        private void GotoMainActivity()
        {
            LogEvent.CE_TutorialWelcomeSkipLinkTap();
            var intent = new Intent(this, typeof(ActivityMain));
            // With ClearTop, if ActivityMain is already in the task, the activities above it are
            // cleared.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            this.Finish();
        }
        private void GotoTutorial()
        {
            LogEvent.CE_TutorialWelcomeGetStartedLinkTap();
            var intent = new Intent(this, typeof(ActivityTutorial));
            // false marks ActivityTutorial as reached from this welcome flow rather than from the
            // menu.
            intent.PutExtra(Constants.ARG_IS_FROM_MENU, false);
            StartActivity(intent);
            this.Finish();
        }
    }
}

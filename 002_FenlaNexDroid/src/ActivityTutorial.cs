using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The app tutorial: nine TutorialSlideFragment pages shown one at a time in a container, with
    /// Next, Skip and, on the last page, Done. Opened from the drawer (ARG_IS_FROM_MENU true) it
    /// just closes at the end; opened after the welcome screen it goes on to ActivityMain.
    /// </summary>
    [Activity(Label = "ActivityTutorial", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ActivityTutorial : AppCompatActivity
    {
        //fields
        const int PageCount = 9;
        Button _buttonNext;
        Button _buttonDone;
        TextView _textViewSkip;
        int _pageNumber;
        bool _isFromMenu;

        /// <summary>
        /// The dashboard data the slides read; pages 7 and 9 show other images for a pre-install
        /// account.
        /// </summary>
        public ViewModelDashboard viewModelTutorial;

        readonly string[] _screenNames = { AnalyticsConst.ScreenName.TutorialScreen1, AnalyticsConst.ScreenName.TutorialScreen2, AnalyticsConst.ScreenName.TutorialScreen3, AnalyticsConst.ScreenName.TutorialScreen4, AnalyticsConst.ScreenName.TutorialScreen5, AnalyticsConst.ScreenName.TutorialScreen6, AnalyticsConst.ScreenName.TutorialScreen7, AnalyticsConst.ScreenName.TutorialScreen8, AnalyticsConst.ScreenName.TutorialScreen9 };
        readonly Action[] _screenViewEvents = { LogEvent.TutorialStep1ScreenView, LogEvent.TutorialStep2ScreenView, LogEvent.TutorialStep3ScreenView, LogEvent.TutorialStep4ScreenView, LogEvent.TutorialStep5ScreenView, LogEvent.TutorialStep6ScreenView, LogEvent.TutorialStep7ScreenView, LogEvent.TutorialStep8ScreenView, LogEvent.TutorialStep9ScreenView };
        readonly Action[] _ceScreenViewEvents = { LogEvent.CE_TutorialStep1ScreenView, LogEvent.CE_TutorialStep2ScreenView, LogEvent.CE_TutorialStep3ScreenView, LogEvent.CE_TutorialStep4ScreenView, LogEvent.CE_TutorialStep5ScreenView, LogEvent.CE_TutorialStep6ScreenView, LogEvent.CE_TutorialStep7ScreenView, LogEvent.CE_TutorialStep8ScreenView, LogEvent.CE_TutorialStep9ScreenView };
        readonly Action[] _nextEvents = { LogEvent.CE_TutorialStep1NextLinkTap, LogEvent.CE_TutorialStep2NextLinkTap, LogEvent.CE_TutorialStep3NextLinkTap, LogEvent.CE_TutorialStep4NextLinkTap, LogEvent.CE_TutorialStep5NextLinkTap, LogEvent.CE_TutorialStep6NextLinkTap, LogEvent.CE_TutorialStep7NextLinkTap, LogEvent.CE_TutorialStep8NextLinkTap, LogEvent.CE_TutorialStep9NextLinkTap };
        readonly Action[] _skipEvents = { LogEvent.CE_TutorialStep1SkipLinkTap, LogEvent.CE_TutorialStep2SkipLinkTap, LogEvent.CE_TutorialStep3SkipLinkTap, LogEvent.CE_TutorialStep4SkipLinkTap, LogEvent.CE_TutorialStep5SkipLinkTap, LogEvent.CE_TutorialStep6SkipLinkTap, LogEvent.CE_TutorialStep7SkipLinkTap, LogEvent.CE_TutorialStep8SkipLinkTap, LogEvent.CE_TutorialStep9SkipLinkTap };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_tutorial);
            UIReference();
            UIClickEvent();
            LogEvent.TutorialStart();
            ShowPage(1);
        }

        void UIReference()
        {
            LogEvent.SetContext(this);
            _isFromMenu = Intent.GetBooleanExtra(Constants.ARG_IS_FROM_MENU, false);
            // Read by the slides in their OnViewCreated, so it is loaded before the first page.
            viewModelTutorial = new ViewModelDashboard();
            viewModelTutorial.SetDashboardData();
            _buttonNext = FindViewById<Button>(Resource.Id.buttonNext);
            _buttonDone = FindViewById<Button>(Resource.Id.buttonDone);
            _textViewSkip = FindViewById<TextView>(Resource.Id.textViewSkip);
        }

        void UIClickEvent()
        {
            _buttonNext.Click += ButtonNext_Click;
            _buttonDone.Click += ButtonDone_Click;
            _textViewSkip.Click += TextViewSkip_Click;
        }

        //Event
        void ButtonNext_Click(object sender, EventArgs e)
        {
            _nextEvents[_pageNumber - 1]();
            if (_pageNumber < PageCount)
            {
                ShowPage(_pageNumber + 1);
            }
        }

        void ButtonDone_Click(object sender, EventArgs e)
        {
            LogEvent.CE_TutorialDoneLinkTap();
            LogEvent.TutorialComplete();
            FinishTutorial();
        }

        void TextViewSkip_Click(object sender, EventArgs e)
        {
            _skipEvents[_pageNumber - 1]();
            FinishTutorial();
        }

        /// <summary>
        /// Puts slide pageNumber (1 to 9) in the container; the last page shows Done instead of Next
        /// and Skip.
        /// </summary>
        void ShowPage(int pageNumber)
        {
            try
            {
                _pageNumber = pageNumber;
                Android.Support.V4.App.FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(Resource.Id.tutorialContainer, TutorialSlideFragment.NewInstance(pageNumber));
                fragmentTransaction.CommitAllowingStateLoss();

                bool isLastPage = pageNumber == PageCount;
                _buttonNext.Visibility = isLastPage ? ViewStates.Gone : ViewStates.Visible;
                _textViewSkip.Visibility = isLastPage ? ViewStates.Gone : ViewStates.Visible;
                _buttonDone.Visibility = isLastPage ? ViewStates.Visible : ViewStates.Gone;

                LogEvent.SetCurrentScreen(this, _screenNames[pageNumber - 1], null);
                _screenViewEvents[pageNumber - 1]();
                _ceScreenViewEvents[pageNumber - 1]();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// From the drawer the main screen is still below, so the tutorial only closes; after the
        /// welcome screen the main screen is opened.
        /// </summary>
        void FinishTutorial()
        {
            if (!_isFromMenu)
            {
                var intent = new Intent(this, typeof(ActivityMain));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            }
            Finish();
        }
    }
}

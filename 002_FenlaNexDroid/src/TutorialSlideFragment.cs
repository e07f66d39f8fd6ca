/*
 * One page of the tutorial pager. NewInstance stores a 1-based page number in the fragment
 * arguments. Once the view exists, the title, description and image come from three parallel
 * arrays at index pageNumber - 1. OnViewCreated runs UIReference, ReadBundle, UIClickEvent and
 * SetData in that order, because SetData needs both the widgets and _pageNumber. On pages 7 and 9
 * a different image is used when the tutorial activity's account is pre-install.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class TutorialSlideFragment : Fragment
    {
        private View _view;
        ImageView _imageViewSlide;
        TextView _textViewTitle;
        TextView _textViewDescription;
        /// <summary>
        /// This has nine entries, one per page, in the same order as _tutorialTitle and
        /// _description. The ninth entry is tutorialscreen10.
        /// </summary>
        readonly int[] _tutorialImages = { Resource.Drawable.tutorialscreen1, Resource.Drawable.tutorialscreen2, Resource.Drawable.tutorialscreen3, Resource.Drawable.tutorialscreen4, Resource.Drawable.tutorialscreen5, Resource.Drawable.tutorialscreen6, Resource.Drawable.tutorialscreen7, Resource.Drawable.tutorialscreen8, Resource.Drawable.tutorialscreen10 };
        string[] _tutorialTitle = { "Home Screen", "Home Screen", "Home Screen", "Payments", "Payments", "Knowledge Center", "Get Started", "Get Started", "Get Started" };
        readonly string[] _description = { "The home screen provides you with important information about your account, including account status and next calibration date.", "Check your account status and get friendly alerts to help you manage your account.", "Know when your account needs your attention. Get clear alerts and actions required to return you to green status.", "Making a payment is now easier and faster.", "View your balance due and make payments using a debit/credit card. Also view previous account activity.", "Have a question? Use our new Knowledge Library to find your answers and watch educational videos.", "Now that you know how to use the app,\nget started by signing your lease.", "Not installed yet? Your lease will be available following installation.", "For information about how to use your Fenlanex device, reference your User Manual." };
        int _pageNumber;
        ActivityTutorial _activityTutorial;

        /// <summary>
        /// Android recreates fragments through this empty constructor. The arguments Bundle then
        /// restores the page number.
        /// </summary>
        public TutorialSlideFragment()
        {
        }

        /// <summary>
        /// For example, NewInstance(3) stores 3 under "PageNumber", and that page shows "Home
        /// Screen" with tutorialscreen3.
        /// </summary>
        public static TutorialSlideFragment NewInstance(int pageNumber)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("PageNumber", pageNumber);
            TutorialSlideFragment tutorialSlideFragment = new TutorialSlideFragment();
            tutorialSlideFragment.Arguments = bundle;
            return tutorialSlideFragment;
        }

        /// <summary>
        /// Without arguments, _pageNumber stays 0. SetData's index of -1 then throws, and the catch
        /// there only logs it.
        /// </summary>
        private void ReadBundle()
        {
            if (this.Arguments != null)
            {
                this._pageNumber = Arguments.GetInt("PageNumber");
            }
        }

        #region VIEWS OVERRIDE

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);           
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
           _view = inflater.Inflate(Resource.Layout.Fragment_TutorialSlide, container,false);            
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.UIReference();
            this.ReadBundle();
            this.UIClickEvent();
            this.SetData();

        }
        #endregion

        #region PRIVATE METHOD
        private void UIReference()
        {
            // The host must be ActivityTutorial, because SetData reads its viewModelTutorial to
            // check pre-install.
            _activityTutorial = (ActivityTutorial)this.Activity;
            

            _imageViewSlide = _view.FindViewById<ImageView>(Resource.Id.imgSlide);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.tvTitle);
            _textViewDescription = _view.FindViewById<TextView>(Resource.Id.tvDescription);

        }

        /// <summary>
        /// No handlers are attached. The pages are display only.
        /// </summary>
        private void UIClickEvent()
        {

        }
        private void SetData()
        {
            try
            {
				GC.Collect();

                // Pages 1 to 9 map to indexes 0 to 8. Any number outside that range throws, and
                // the catch below only logs it, so the widgets keep their layout defaults.
                _textViewTitle.Text = _tutorialTitle[_pageNumber-1];
                _textViewDescription.Text = _description[_pageNumber - 1];
                // Page 7 and page 9 each swap to their own pre-install image. Every other page
                // uses the regular image list.
                if (_pageNumber == 7 && _activityTutorial.viewModelTutorial.account.IsPreInstall)
                {
                    _imageViewSlide.SetImageResource(Resource.Drawable.pre_install_pdfScreenshot);
                }
                else if (_pageNumber == 9 && _activityTutorial.viewModelTutorial.account.IsPreInstall)
                {
                    _imageViewSlide.SetImageResource(Resource.Drawable.tutorialscreen10v1);
                }
                else
                {
                    _imageViewSlide.SetImageResource(_tutorialImages[_pageNumber-1]);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged through LogWrapper at info level and not rethrown.
                LogWrapper.Info(ex.Message);             
            }
          
        }

        #endregion
    }
}

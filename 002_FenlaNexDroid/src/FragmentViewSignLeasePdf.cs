/*
 * Fragment that loads profile data and passes the most recent received lease to a PDFViewer, which
 * fetches and shows the signed document. OnCreateView inflates the layout, hides the download
 * button and logs view events. It then runs Classinitialization before
 * ViewSignLeasePdfServiceCall, because the second step reads _profileViewModel, which the first
 * creates. OnResume reports the screen name to analytics each time the fragment comes back.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using System;
using System.Linq;

namespace FenlaNex.Droid
{
    public class FragmentViewSignLeasePdf : Fragment
    {
        #region Variable


        View _view;        
        
		FloatingActionButton _fabDownload { get; set; }
        private ViewModelProfile _profileViewModel;
      
        #endregion      

        #region Views Override
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.ViewLease);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.Fragment_ViewSignLeasePdf, container, false);
            _fabDownload = _view.FindViewById<FloatingActionButton>(Resource.Id.fabDownload);
            // Invisible keeps the button's space in the layout. Nothing in this class shows it
            // again.
            _fabDownload.Visibility = ViewStates.Invisible;
            LogEvent.SetContext(this.Activity);
            LogEvent.CE_AgreementView();
            LogEvent.LeaseAgreementView();

            Classinitialization();
            ViewSignLeasePdfServiceCall();
            return _view;
        }
        #endregion

        #region Private Mehtod
        
        private void Classinitialization()
        {
            _profileViewModel = new ViewModelProfile();
            // The lease list read below comes from this profile load. Without it
            // CustomerLeaseListData would not be filled.
            _profileViewModel.GetProfileData();
        }

        

        private void ViewSignLeasePdfServiceCall()
        {
            try
            {
                if (_profileViewModel.CustomerLeaseListData != null)
                {
                    // This takes the lease with the latest LeaseBeginDate among those with
                    // IsLeaseReceived true. For example, with a newer lease not yet received and
                    // an older one received, the older one is chosen. If none is received, the
                    // result is null and no viewer is created.
                    var customerLease = _profileViewModel.CustomerLeaseListData
                        .OrderByDescending(x => x.LeaseBeginDate)
                        .FirstOrDefault(rc => rc.IsLeaseReceived == true);
                    
                if (customerLease != null)
                {
                    var pdfViewer = new PDFViewer((ActivityMain)this.Activity);
                    // The activity is cast to ActivityMain for the viewer, so this fragment must
                    // be hosted by ActivityMain or the cast throws into the catch below.
                    pdfViewer.ViewSignDocumentServiceCall(customerLease, this.Activity,GetString(Resource.String.DownLoadSuccessFull));
                }
               
                }
            }
            catch (Exception ex)
            {
                // A failure is only written to the console, and the method returns normally.
                Console.WriteLine(ex.StackTrace);
            }
        }

        
        #endregion
    }
}

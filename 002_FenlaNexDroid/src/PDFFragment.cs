using Android.OS;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows a PDF that ActivityMain has saved (Arguments[PrefUrl] is its local path;
    /// Arguments[PrefUserManual] tells the user manual from a lease). The file is named on screen
    /// with its path and is left where it was saved.
    /// </summary>
    public class PDFFragment : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        TextView _textViewFileName;
        TextView _textViewFilePath;
        bool _isUserManual;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_pdf, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            LogEvent.SetContext(Activity);
            _textViewFileName = _view.FindViewById<TextView>(Resource.Id.textViewFileName);
            _textViewFilePath = _view.FindViewById<TextView>(Resource.Id.textViewFilePath);
            string path = Arguments?.GetString(Constants.PrefUrl) ?? string.Empty;
            _isUserManual = Arguments != null && Arguments.GetBoolean(Constants.PrefUserManual);
            _textViewFileName.Text = System.IO.Path.GetFileName(path);
            _textViewFilePath.Text = path;
            if (!_isUserManual)
            {
                LogEvent.LeaseAgreementView();
                LogEvent.CE_AgreementView();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, _isUserManual ? AnalyticsConst.ScreenName.UserManual : AnalyticsConst.ScreenName.ViewLease, null);
        }
    }
}

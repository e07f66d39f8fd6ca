using Android.Graphics;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows a PDF that ActivityMain has saved (Arguments[PrefUrl] is its local path;
    /// Arguments[PrefUserManual] tells the user manual from a lease). The file is named on screen
    /// with its path, its pages are shown one under another, and it is left where it was saved.
    /// </summary>
    public class PDFFragment : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        TextView _textViewFileName;
        TextView _textViewFilePath;
        LinearLayout _linearLayoutPdfPages;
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
            _linearLayoutPdfPages = _view.FindViewById<LinearLayout>(Resource.Id.linearLayoutPdfPages);
            string path = Arguments?.GetString(Constants.PrefUrl) ?? string.Empty;
            _isUserManual = Arguments != null && Arguments.GetBoolean(Constants.PrefUserManual);
            _textViewFileName.Text = System.IO.Path.GetFileName(path);
            _textViewFilePath.Text = path;
            ShowPages(path);
            if (!_isUserManual)
            {
                LogEvent.LeaseAgreementView();
                LogEvent.CE_AgreementView();
            }
        }

        /// <summary>
        /// Renders each page of the PDF at path into an image added to the page list.
        /// </summary>
        void ShowPages(string path)
        {
            PdfRenderer pdfRenderer = new PdfRenderer(ParcelFileDescriptor.Open(new Java.IO.File(path), ParcelFileMode.ReadOnly));
            for (int i = 0; i < pdfRenderer.PageCount; i++)
            {
                PdfRenderer.Page page = pdfRenderer.OpenPage(i);
                Bitmap bitmap = Bitmap.CreateBitmap(page.Width, page.Height, Bitmap.Config.Argb8888);
                page.Render(bitmap, null, null, PdfRenderMode.ForDisplay);
                page.Close();
                ImageView imageViewPdfPage = (ImageView)LayoutInflater.From(Activity).Inflate(Resource.Layout.item_pdf_page, _linearLayoutPdfPages, false);
                imageViewPdfPage.SetImageBitmap(bitmap);
                _linearLayoutPdfPages.AddView(imageViewPdfPage);
            }
            // The renderer closes the file descriptor it was given.
            pdfRenderer.Close();
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, _isUserManual ? AnalyticsConst.ScreenName.UserManual : AnalyticsConst.ScreenName.ViewLease, null);
        }
    }
}

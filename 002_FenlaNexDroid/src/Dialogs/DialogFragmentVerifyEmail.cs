using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shown at sign-in when the e-mail address is not verified yet. The resend button raises
    /// EventSendResponse, so the caller can send the verification e-mail again, and closes the
    /// dialog; the close image only closes it.
    /// </summary>
    public class DialogFragmentVerifyEmail : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonResend;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<ResponseCodeEventArgs> EventSendResponse;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_verify_email, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonResend = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Email Verification";
            _textViewMessage.Text = "Your email address is not verified yet. Please open the link in the verification email, or tap Resend to get a new one.";
            _buttonResend.Click += ButtonResend_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonResend_Click(object sender, EventArgs e)
        {
            EventSendResponse?.Invoke(this, new ResponseCodeEventArgs());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

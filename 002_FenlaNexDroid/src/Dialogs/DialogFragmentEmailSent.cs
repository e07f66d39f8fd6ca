/*
 * Shows a fixed notice: OnCreateView sets both texts from literals. The close image is the one
 * control, and its handler reports to the caller through ImageViewCloseClick before finishing the
 * dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user that the password reset e-mail has been sent. The close image raises
    /// ImageViewCloseClick and closes the dialog.
    /// </summary>
    public class DialogFragmentEmailSent : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ImageViewCloseClick;

        public static DialogFragmentEmailSent NewInstance(Bundle bundle)
        {
            DialogFragmentEmailSent fragment = new DialogFragmentEmailSent();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_email_sent, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Email Sent";
            _textViewMessage.Text = "We have sent you an email with a link to reset your password.";
            // Closing is the only action wired here; no button is looked up in this layout.
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // The event is raised before Dismiss, so a subscriber runs while the dialog is still
            // on screen. Without subscribers, the null-conditional call does nothing and the
            // dialog only closes.
            ImageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

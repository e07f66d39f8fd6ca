/*
 * Announces a lease extension with a message from the caller and lets the user go on to sign the
 * new lease. The message travels in the bundle under ARG_MESSAGE; NewInstance sets the bundle as
 * Arguments and OnCreateView reads it. The sign button and the close image each raise their own
 * event before dismissing, so the caller decides what signing opens. Closing the dialog any other
 * way raises neither event.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user the lease was extended (ARG_MESSAGE) and offers to sign the new lease. The
    /// button raises ButtonSignLeaseClick and the close image ImageViewCloseClick; both close the
    /// dialog.
    /// </summary>
    public class DialogFragmentSuccessLeaseExtended : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonSignLease;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ImageViewCloseClick;
        public event EventHandler<DialogEventArg> ButtonSignLeaseClick;

        public static DialogFragmentSuccessLeaseExtended NewInstance(Bundle bundle)
        {
            DialogFragmentSuccessLeaseExtended fragment = new DialogFragmentSuccessLeaseExtended();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_success_lease_extended, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonSignLease = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Lease Extended";
            // If the bundle lacks ARG_MESSAGE, GetString returns null.
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_MESSAGE);
            _buttonSignLease.Click += ButtonSignLease_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonSignLease_Click(object sender, EventArgs e)
        {
            // Raised before Dismiss, so the subscriber acts while the dialog is still shown; with
            // no subscriber the click only closes it.
            ButtonSignLeaseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // Same order as the sign button: notify first, then close.
            ImageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

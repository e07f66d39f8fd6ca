/*
 * Wraps a fee consent. NewInstance keeps the bundle as Arguments, and OnCreateView takes the title
 * from AppConstant and builds the message around the amount in the bundle. Both controls end in
 * Dismiss, and only the button raises ButtonAcceptContinueClick first, so a caller hears about
 * consent and nothing about a close.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Asks the user to accept the lockout reset fee from ARG_CALIBRATION_AMOUNT. The button
    /// raises ButtonAcceptContinueClick and closes the dialog; the close image only closes it.
    /// </summary>
    public class DialogFragmentRequestLockoutReset : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonAcceptContinue;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ButtonAcceptContinueClick;

        /// <summary>
        /// OnCreateView reads Arguments without a null check, so build the dialog here with a
        /// bundle that holds ARG_CALIBRATION_AMOUNT.
        /// </summary>
        public static DialogFragmentRequestLockoutReset NewInstance(Bundle bundle)
        {
            DialogFragmentRequestLockoutReset fragment = new DialogFragmentRequestLockoutReset();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_request_lockout_reset, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonAcceptContinue = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = AppConstant.NeedAction.NEEDACTION_RESET_LOCKOUT;
            // The amount string follows the dollar sign as given: "75" yields "A lockout reset fee
            // of $75 will be charged to your account." A missing key yields null, which
            // concatenates as empty text.
            _textViewMessage.Text = "A lockout reset fee of $" + Arguments.GetString(Constants.ARG_CALIBRATION_AMOUNT) + " will be charged to your account.";
            _buttonAcceptContinue.Click += ButtonAcceptContinue_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonAcceptContinue_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none, the dialog only closes.
            ButtonAcceptContinueClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

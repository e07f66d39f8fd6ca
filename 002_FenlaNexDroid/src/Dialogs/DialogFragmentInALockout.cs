/*
 * Builds the fee message from the bundle kept by NewInstance and wires two controls whose handlers
 * both end in Dismiss. Only the accept path raises an event, so a caller waiting on
 * ButtonAcceptContinueClick gets no call when the user backs out.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user the vehicle is in a lockout and asks them to accept the reset fee from
    /// ARG_CALIBRATION_AMOUNT. The button raises ButtonAcceptContinueClick and closes the dialog;
    /// the close image only closes it.
    /// </summary>
    public class DialogFragmentInALockout : DialogFragment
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
        /// OnCreateView reads Arguments without a null check, so create the dialog here with a
        /// bundle that carries ARG_CALIBRATION_AMOUNT.
        /// </summary>
        public static DialogFragmentInALockout NewInstance(Bundle bundle)
        {
            DialogFragmentInALockout fragment = new DialogFragmentInALockout();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_in_a_lockout, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonAcceptContinue = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "You Are In A Lockout";
            // The amount is inserted as given after the dollar sign: "50" gives "...a lockout
            // reset fee of $50 will be charged...". If the key is missing, the null string
            // concatenates as empty text.
            _textViewMessage.Text = "Your vehicle is in a lockout. To reset it, a lockout reset fee of $" + Arguments.GetString(Constants.ARG_CALIBRATION_AMOUNT) + " will be charged to your account.";
            _buttonAcceptContinue.Click += ButtonAcceptContinue_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonAcceptContinue_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none, the dialog just closes.
            ButtonAcceptContinueClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

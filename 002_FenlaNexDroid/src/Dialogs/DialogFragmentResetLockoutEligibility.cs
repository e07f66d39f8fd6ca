/*
 * Shows two caller-supplied texts under a fixed title. NewInstance keeps the bundle as Arguments,
 * and OnCreateView copies ARG_MESSAGE and ARG_SUB_MESSAGE into separate views and wires the two
 * controls. The button raises ButtonCallServiceCenterClick before closing, while the close image
 * raises nothing, so a caller sees an event only when the button is chosen.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user why the lockout cannot be reset here (ARG_MESSAGE) and what to do
    /// (ARG_SUB_MESSAGE). The button raises ButtonCallServiceCenterClick and closes the dialog; the
    /// close image only closes it.
    /// </summary>
    public class DialogFragmentResetLockoutEligibility : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        TextView _textViewSubMessage;
        Button _buttonCallSupport;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ButtonCallServiceCenterClick;

        /// <summary>
        /// Arguments is read without a null check, so create the dialog here with a bundle that
        /// holds both keys.
        /// </summary>
        public static DialogFragmentResetLockoutEligibility NewInstance(Bundle bundle)
        {
            DialogFragmentResetLockoutEligibility fragment = new DialogFragmentResetLockoutEligibility();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_reset_lockout_eligibility, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            // This layout needs a third text view with this id; the result is used unchecked, so a
            // layout without it makes OnCreateView throw.
            _textViewSubMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogSubMessage);
            _buttonCallSupport = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Contact Support";
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_MESSAGE);
            _textViewSubMessage.Text = Arguments.GetString(Constants.ARG_SUB_MESSAGE);
            _buttonCallSupport.Click += ButtonCallSupport_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallSupport_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none, the dialog only closes.
            ButtonCallServiceCenterClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

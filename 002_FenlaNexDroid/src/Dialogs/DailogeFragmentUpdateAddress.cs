/*
 * Builds a confirm-or-cancel dialog. NewInstance stores the caller's bundle as Arguments, and
 * OnCreateView fills the title and message and wires both controls. Each click handler then ends
 * in Dismiss. Only the button path reports back, through ButtonAcceptContinueClick, so a
 * subscriber hears of a confirmation and gets no call when the image closes the dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Asks the user to confirm an address change, with the message from
    /// ARG_UPDATE_ADDRESS_MESSAGE. The button raises ButtonAcceptContinueClick and closes the
    /// dialog; the close image only closes it, so the address is not sent.
    /// </summary>
    public class DailogeFragmentUpdateAddress : DialogFragment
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
        /// The bundle becomes Arguments, which OnCreateView reads without a null check, so create
        /// the dialog through this method; one made with the plain constructor has no Arguments.
        /// </summary>
        public static DailogeFragmentUpdateAddress NewInstance(Bundle bundle)
        {
            DailogeFragmentUpdateAddress fragment = new DailogeFragmentUpdateAddress();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_update_address, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonAcceptContinue = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Update Address";
            // GetString returns null when the key is absent from the bundle.
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_UPDATE_ADDRESS_MESSAGE);
            _buttonAcceptContinue.Click += ButtonAcceptContinue_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonAcceptContinue_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none, the null-conditional call is skipped and
            // the dialog still closes.
            ButtonAcceptContinueClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

/*
 * Shows a one-message notice. NewInstance stores the bundle as Arguments, OnCreateView sets a
 * fixed title and takes the message from that bundle, and the close image is the only control it
 * wires.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows the message passed in ARG_MESSAGE, such as a password reset or a payment that went
    /// through. The close image raises imageViewCloseClick and closes the dialog.
    /// </summary>
    public class DialogFragmentAttention : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> imageViewCloseClick;

        /// <summary>
        /// OnCreateView reads Arguments without a null check, so build the dialog here with a
        /// bundle that holds ARG_MESSAGE.
        /// </summary>
        public static DialogFragmentAttention NewInstance(Bundle bundle)
        {
            DialogFragmentAttention fragment = new DialogFragmentAttention();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_attention, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Attention";
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_MESSAGE);
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // The event fires before Dismiss, so a subscriber runs while the dialog is still
            // showing; with no subscriber the dialog just closes.
            imageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

/*
 * Shows a fixed confirmation that the lockout was reset and lets the caller react when the user
 * closes it. NewInstance stores the bundle as the fragment's Arguments. OnCreateView inflates the
 * layout, sets both texts and wires up the close image. The click handler then notifies
 * subscribers before dismissing the dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user that the lockout has been reset. The close image raises
    /// imageViewCloseClick and closes the dialog.
    /// </summary>
    public class DialogFragmentResetLockoutSuccess : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> imageViewCloseClick;

        /// <summary>
        /// Arguments is the fragment argument bundle, which Android restores when it recreates the
        /// fragment; this dialog does not read it.
        /// </summary>
        public static DialogFragmentResetLockoutSuccess NewInstance(Bundle bundle)
        {
            DialogFragmentResetLockoutSuccess fragment = new DialogFragmentResetLockoutSuccess();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_reset_lockout_success, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Lockout Reset Complete";
            _textViewMessage.Text = "Your lockout has been reset.";
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss, while the dialog is still attached; if there are
            // none, the dialog just closes.
            imageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

/*
 * Shows a confirmation whose title and message both come from AppConstant rather than from the
 * bundle, though NewInstance still keeps the bundle as Arguments. Each of the two controls raises
 * its own event and then closes the dialog. This lets a caller tell a request to call the service
 * center apart from a plain close.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user that the lockout reset was ordered and the next step is an appointment at
    /// the service center. The button raises ButtonCallServiceCenterClick and the close image
    /// ImageViewCloseClick; both close the dialog.
    /// </summary>
    public class DialogFragmentLockoutResetOrdered : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonCallServiceCenter;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ButtonCallServiceCenterClick;
        public event EventHandler<DialogEventArg> ImageViewCloseClick;

        public static DialogFragmentLockoutResetOrdered NewInstance(Bundle bundle)
        {
            DialogFragmentLockoutResetOrdered fragment = new DialogFragmentLockoutResetOrdered();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_lockout_reset_ordered, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonCallServiceCenter = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            // These texts are shared constants, so changing them also changes any other place that
            // reads them.
            _textViewTitle.Text = AppConstant.NeedAction.NEEDACTION_RESET_ORDERED;
            _textViewMessage.Text = AppConstant.RESET_LOCKOUT_INPROGRESS_LEGACY;
            _buttonCallServiceCenter.Click += ButtonCallServiceCenter_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallServiceCenter_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none subscribed, the null-conditional call is
            // skipped and the dialog only closes.
            ButtonCallServiceCenterClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // Because this is a separate event, a close can be handled apart from the call button.
            ImageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

/*
 * Tells a customer the installation still needs scheduling and offers a call to the service
 * center. NewInstance stores the bundle as Arguments. OnCreateView, however, builds its title from
 * AppConstant.NeedAction.NEEDACTION_SCHEDULE_INSTALLATION and its message from a fixed string, not
 * from the bundle. The button and the close image each raise their own event and then dismiss, so
 * the caller can tell which one the user chose.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Asks a customer whose installation is not scheduled yet to call and schedule it. The
    /// button raises ButtonCallServiceCenterClick and the close image ImageViewCloseClick; both
    /// close the dialog.
    /// </summary>
    public class DialogFragmentScheduleInstallation : DialogFragment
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

        public static DialogFragmentScheduleInstallation NewInstance(Bundle bundle)
        {
            DialogFragmentScheduleInstallation fragment = new DialogFragmentScheduleInstallation();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_schedule_installation, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonCallServiceCenter = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = AppConstant.NeedAction.NEEDACTION_SCHEDULE_INSTALLATION;
            _textViewMessage.Text = "Your installation is not scheduled yet. Call us to schedule your installation appointment.";
            // The handlers are attached to the views just inflated, so each created view gets one
            // subscription per control.
            _buttonCallServiceCenter.Click += ButtonCallServiceCenter_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallServiceCenter_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; if none are attached, the click only closes the
            // dialog.
            ButtonCallServiceCenterClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // The close image has its own event, separate from the call button's, so a caller can
            // subscribe to either one or to both.
            ImageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

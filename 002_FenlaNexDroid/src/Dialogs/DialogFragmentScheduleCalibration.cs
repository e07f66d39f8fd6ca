/*
 * Shows a calibration message supplied by the caller and offers a call to the service center. The
 * caller puts the message in the bundle under ARG_SCHEDULE_CALIBRATION_MESSAGE and passes the
 * bundle to NewInstance. OnCreateView reads the message when the view is built, so the key must be
 * in place before the dialog is shown. Each of the two click handlers raises its own event and
 * then dismisses, so the caller can tell which control the user tapped.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows how to complete the calibration: the message from ARG_SCHEDULE_CALIBRATION_MESSAGE.
    /// The button raises ButtonCallServiceCenterClick and the close image ImageViewCloseClick;
    /// both close the dialog.
    /// </summary>
    public class DialogFragmentScheduleCalibration : DialogFragment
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

        /// <summary>
        /// The bundle becomes Arguments, which Android keeps and restores with the fragment, so the
        /// message is still there if the fragment is recreated.
        /// </summary>
        public static DialogFragmentScheduleCalibration NewInstance(Bundle bundle)
        {
            DialogFragmentScheduleCalibration fragment = new DialogFragmentScheduleCalibration();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_schedule_calibration, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonCallServiceCenter = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            _textViewTitle.Text = "Complete Calibration";
            // Bundle.GetString returns null when the key is missing.
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_SCHEDULE_CALIBRATION_MESSAGE);
            _buttonCallServiceCenter.Click += ButtonCallServiceCenter_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallServiceCenter_Click(object sender, EventArgs e)
        {
            // The event is raised before Dismiss, so the subscriber still has the dialog attached;
            // if nothing is subscribed, the click only closes the dialog.
            ButtonCallServiceCenterClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            ImageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

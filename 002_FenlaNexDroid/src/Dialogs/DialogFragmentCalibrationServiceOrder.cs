/*
 * Reports a calibration order. NewInstance keeps the bundle as Arguments, and OnCreateView builds
 * the message from the date string and the past-due flag in it. Both controls report to the caller
 * through separate events before closing, so a caller can tell a request to call the service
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
    /// Confirms that a calibration service was ordered, with the date from ARG_CALIBRATION_DATE;
    /// ARG_IS_PAST_DUE picks the wording for a calibration that is already past due. The button
    /// raises ButtonCallServiceCenterClick and the close image ImageViewCloseClick; both close the
    /// dialog.
    /// </summary>
    public class DialogFragmentCalibrationServiceOrder : DialogFragment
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
        /// The bundle is read in OnCreateView without a null check, so create the dialog through
        /// this method.
        /// </summary>
        public static DialogFragmentCalibrationServiceOrder NewInstance(Bundle bundle)
        {
            DialogFragmentCalibrationServiceOrder fragment = new DialogFragmentCalibrationServiceOrder();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_calibration_service_order, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonCallServiceCenter = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            // The date is used as a ready-made string and inserted into the message as it is;
            // nothing here parses or formats it.
            string calibrationDate = Arguments.GetString(Constants.ARG_CALIBRATION_DATE);
            _textViewTitle.Text = "Calibration Service Ordered";
            // GetBoolean returns false when ARG_IS_PAST_DUE is absent, so a bundle without the
            // flag gets the plain wording of the else branch.
            if (Arguments.GetBoolean(Constants.ARG_IS_PAST_DUE))
            {
                _textViewMessage.Text = "Your calibration service has been ordered. Your calibration is past due, so please complete it by " + calibrationDate + " to avoid a lockout.";
            }
            else
            {
                _textViewMessage.Text = "Your calibration service has been ordered. Please complete your calibration by " + calibrationDate + ".";
            }
            _buttonCallServiceCenter.Click += ButtonCallServiceCenter_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallServiceCenter_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none, the dialog only closes.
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

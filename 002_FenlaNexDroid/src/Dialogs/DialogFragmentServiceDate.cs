using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Text;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows the calibration message passed in ARG_CALIBRATION_DAYS, which is HTML. The caller
    /// sets Arguments after NewInstance, so they are read when the view is made. Only the review
    /// message (ARG_IS_REVIEW) invites a call, so only then is the call button shown; it raises
    /// ButtonCallServiceCenterClick. The close image raises imageViewCloseClick. Both close the dialog.
    /// </summary>
    public class DialogFragmentServiceDate : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonCallServiceCenter;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> imageViewCloseClick;
        public event EventHandler<DialogEventArg> ButtonCallServiceCenterClick;

        public static DialogFragmentServiceDate NewInstance()
        {
            return new DialogFragmentServiceDate();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_service_date, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonCallServiceCenter = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            bool isReview = Arguments.GetBoolean(Constants.ARG_IS_REVIEW);
            _textViewTitle.Text = isReview ? AppConstant.NeedAction.NEEDACTION_CALIBRATION_PAST_DUE : "Calibration";
            _textViewMessage.TextFormatted = HtmlCompat.FromHtml(Arguments.GetString(Constants.ARG_CALIBRATION_DAYS), HtmlCompat.FromHtmlModeCompact);
            _buttonCallServiceCenter.Visibility = isReview ? ViewStates.Visible : ViewStates.Gone;
            _buttonCallServiceCenter.Click += ButtonCallServiceCenter_Click;
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ButtonCallServiceCenter_Click(object sender, EventArgs e)
        {
            ButtonCallServiceCenterClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            imageViewCloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

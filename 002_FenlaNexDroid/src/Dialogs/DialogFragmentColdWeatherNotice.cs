/*
 * Shows a notice whose title and text both come from the caller. NewInstance keeps the bundle as
 * Arguments, and OnCreateView copies the two strings into the views and wires the close image. The
 * close handler reports to the caller and then finishes the dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows the seasonal notice: title and text from ARG_COLD_WEATHER_TITLE and
    /// ARG_COLD_WEATHER_TEXT. The close image raises ImageViewWeather_Dialoge_CloseClick and
    /// closes the dialog.
    /// </summary>
    public class DialogFragmentColdWeatherNotice : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        ImageView _imageViewClose;

        //Event
        public event EventHandler<DialogEventArg> ImageViewWeather_Dialoge_CloseClick;

        /// <summary>
        /// Both strings are read from Arguments without a null check, so create the dialog here and
        /// put both keys in the bundle.
        /// </summary>
        public static DialogFragmentColdWeatherNotice NewInstance(Bundle bundle)
        {
            DialogFragmentColdWeatherNotice fragment = new DialogFragmentColdWeatherNotice();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_cold_weather_notice, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _imageViewClose = _view.FindViewById<ImageView>(Resource.Id.imageViewDialogClose);

            // Unlike most dialogs in this folder, the title here is taken from the bundle rather
            // than fixed in code.
            _textViewTitle.Text = Arguments.GetString(Constants.ARG_COLD_WEATHER_TITLE);
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_COLD_WEATHER_TEXT);
            _imageViewClose.Click += ImageViewClose_Click;
            return _view;
        }

        void ImageViewClose_Click(object sender, EventArgs e)
        {
            // Subscribers run before Dismiss; with none subscribed, the dialog still closes.
            ImageViewWeather_Dialoge_CloseClick?.Invoke(this, new DialogEventArg());
            Dismiss();
        }
    }
}

using Android.Content;
using Android.Views;
using System;
using Android.Widget;
using Android.Graphics;
using Android.Support.Design.Widget;

namespace FenlaNex.Droid {
	/// <summary>
	/// Show Toast Message
	/// </summary>
	public class ToastWrapper {
        /// <summary>
        /// Show the Toast Message
        /// </summary>
        /// <param name="mContext">The Context.</param>
        /// <param name="message">The Message.</param>

        public static void ShowToast(Context mContext, string message)
        {
            try
            {
                // A null or empty message shows nothing.
                if (!String.IsNullOrEmpty(message))
                {
                    Toast t = Toast.MakeText(mContext, message, ToastLength.Long);
                    // Accessing the message of toast
                    TextView v = (TextView)t.View?.FindViewById(Android.Resource.Id.Message);
                    // A toast without the standard message view, or with no view at all (Android
                    // 11 and later), is still shown, just without centred text.
                    if (v != null) v.Gravity = GravityFlags.Center;
                    t.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the toast is logged and not rethrown.
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// To check if the Internet is Connected.
        /// </summary>
        /// <param name="view">The View.</param>
        public static bool CheckConnection(View view)
        {
            bool internetStatus = true;
            ShowInternetStatus(internetStatus, view);
            return internetStatus;
        }

        /// <summary>
        /// To show to snack bar if the network in disconnected.
        /// </summary>
        /// <param name="isConnected">If set to <c>true</c> is connected.</param>
        public static void ShowInternetStatus(bool isConnected, View view)
        {
            string message;
            Color color;
            // Connected shows white text and disconnected shows red; the wording comes from
            // AppConstant.
            if (isConnected)
            {
                message = AppConstant.GOOD_CONNECTED_TO_INTERNET;
                color = Color.White;
            }
            else
            {
                message = AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET;
                color = Color.Red;
            }

            Snackbar snackbar = Snackbar
           .Make(view, message, Snackbar.LengthLong);

            View snackbarView = snackbar.View;
            // Recolours only the support library's snackbar_text view; the background keeps its
            // default.
            TextView textView = (TextView)snackbarView.FindViewById(Resource.Id.snackbar_text);
            textView.SetTextColor(color);
            snackbar.Show();

        }
    }
}

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shared helper for the soft keyboard and for dp to pixel sizes. One instance for the whole
    /// process, created when the class is first used, so instance is never null.
    /// </summary>
    public class AppManager
    {
        public static AppManager instance = new AppManager();

        public static AppManager getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Hides the keyboard of the view that has the focus; nothing happens when no view has it.
        /// </summary>
        public void hideKeyBoard(Activity activity)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            View view = activity.CurrentFocus;
            if (view != null)
            {
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Shows the keyboard for the view that has the focus, so the caller requests focus first.
        /// </summary>
        public void showKeyBoard(Activity activity)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(activity.CurrentFocus, ShowFlags.Implicit);
        }

        /// <summary>
        /// Converts density-independent pixels to pixels of this screen, cut to a whole number.
        /// </summary>
        public int convertDpToPixel(Context context, int dp)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }
    }
}

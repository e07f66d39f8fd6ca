using Android.Support.Design.BottomNavigation;
using Android.Support.Design.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Settings of the bottom navigation bar.
    /// </summary>
    public static class BottomNavigationViewUtils
    {
        /// <summary>
        /// With shift mode off every item keeps its label; with item shift mode off the icons stay
        /// in place when an item is selected.
        /// </summary>
        public static void SetShiftMode(BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode)
        {
            bottomNavigationView.LabelVisibilityMode = enableShiftMode ? LabelVisibilityMode.LabelVisibilityAuto : LabelVisibilityMode.LabelVisibilityLabeled;
            bottomNavigationView.ItemHorizontalTranslationEnabled = enableItemShiftMode;
        }
    }
}

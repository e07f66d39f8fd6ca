/*
 * Keeps typed references to the notification screen's widgets: two return-home buttons, a view
 * switcher, the list container with its RecyclerView, the empty-state container and the
 * swipe-refresh wrapper. Construct it with the root view and call SetReference before using any
 * field. Unlike the other controls, these fields use lower-case names.
 */
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class NotificationControl
    {
        #region VariableModels
        public View ViewRef;
        public Button buttonReturnHome;
        public Button buttonReturnHomeNList;
        public SwipeRefreshLayout swipeRefreshLayout;
        public ViewSwitcher viewSwitchernotification;
        public LinearLayout linearLayoutNotificationList;
        public RecyclerView recylerViewNotificationList;
        public LinearLayout linearLayoutNoNotification;
        #endregion
        #region Public Method
        public NotificationControl(View view)
        {
            ViewRef = view;
        }

        public void SetReference()
        {
            buttonReturnHome = ViewRef.FindViewById<Button>(Resource.Id.btnReturnHome);
            // The two buttons have distinct ids, so a handler attached to one does not fire for
            // the other.
            buttonReturnHomeNList = ViewRef.FindViewById<Button>(Resource.Id.btnReturnHomeNList);
            viewSwitchernotification = ViewRef.FindViewById<ViewSwitcher>(Resource.Id.viewSwitchernotification);
            linearLayoutNotificationList = ViewRef.FindViewById<LinearLayout>(Resource.Id.llAlreadyNotification);
            linearLayoutNoNotification = ViewRef.FindViewById<LinearLayout>(Resource.Id.llNoNotification);
            recylerViewNotificationList = ViewRef.FindViewById<RecyclerView>(Resource.Id.rvNotification);
            // Every lookup is relative to ViewRef. An id missing from the inflated layout leaves
            // its field null.
            swipeRefreshLayout = ViewRef.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
        }

        #endregion

    }
}

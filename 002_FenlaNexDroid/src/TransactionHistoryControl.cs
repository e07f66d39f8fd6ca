/*
 * Gathers the widgets of the transaction history screen: the pull-to-refresh layout, the history
 * list, the days spinner with its dropdown arrow, the full statement link and a ViewSwitcher from
 * the viewSwitcher_list_empty id. The fields are null until SetReference runs on the inflated
 * view.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    public class TransactionHistoryControl
    {
        public View ViewRef;
        public Android.Support.V4.Widget.SwipeRefreshLayout SwipeRefreshLayout;
        public TextView TextViewRequestFullStatement;
        public ImageView ImageViewDropDown;
        public Android.Support.V7.Widget.RecyclerView RecyclerViewTransectionHistory;
        public CustomSpinner SpinnerDays;
        public ViewSwitcher ViewSwitcher;
        public TransactionHistoryControl(View view)
        {
            this.ViewRef = view;
        }

        public void SetReference()
        {
            this.SwipeRefreshLayout = ViewRef.FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.refresher);
            this.RecyclerViewTransectionHistory = ViewRef.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.recycler_view_transection_history);

            this.ImageViewDropDown = this.ViewRef.FindViewById<ImageView>(Resource.Id.image_view_dropdown);
            this.TextViewRequestFullStatement = this.ViewRef.FindViewById<TextView>(Resource.Id.textview_request_full_statement);
            // OR-ing in the flag keeps the paint's existing flags and adds underlining to the full
            // statement text.
            this.TextViewRequestFullStatement.PaintFlags |= PaintFlags.UnderlineText;
            this.SpinnerDays = this.ViewRef.FindViewById<CustomSpinner>(Resource.Id.spinner_days);
            this.ViewSwitcher = this.ViewRef.FindViewById<ViewSwitcher>(Resource.Id.viewSwitcher_list_empty);
        }
    }
}

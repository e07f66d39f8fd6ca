/*
 * Holds the widgets of the lease extension screen: the constructor only stores the root view, and
 * SetReference must be called afterwards to look up the extend button, the days spinner, the
 * dropdown arrow image and the end date text by resource id.
 */
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    public class LeaseExtentionControl
    {
        public View ViewRef;
        public Button ButtonExtendLease;
        public CustomSpinner SpinnerPeriodDays;
        public ImageView ImageViewDropDown;
        public TextView TextViewLeaseEndDate;
        public LeaseExtentionControl(View view)
        {
            this.ViewRef = view;
        }

        public void SetReference()
        {
            this.ImageViewDropDown = this.ViewRef.FindViewById<ImageView>(Resource.Id.image_view_dropdown);
            this.ButtonExtendLease = this.ViewRef.FindViewById<Button>(Resource.Id.button_extend_lease);
            this.SpinnerPeriodDays = this.ViewRef.FindViewById<CustomSpinner>(Resource.Id.spinner_days);
            this.TextViewLeaseEndDate = this.ViewRef.FindViewById<TextView>(Resource.Id.textview_lease_end_date);
        }
    }
}

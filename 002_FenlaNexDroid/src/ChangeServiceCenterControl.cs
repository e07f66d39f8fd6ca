/*
 * Keeps typed references to the widgets of the change-service-center layout so a screen can use
 * them as fields. The constructor only stores the root view. SetReference must run before any
 * widget field is read, because every widget field stays null until then. SetReference also sets
 * the starting state: the set-default button is disabled, and the distance label and radio button
 * are hidden.
 */
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class ChangeServiceCenterControl
    {
        #region Variable
        public View ViewRef;
        public ImageView ImageViewSearch;
        public EditText EditTextZipCode;
        public Button ButtonSetDefault;
        public TextView TextViewServiceCenterName;
        public TextView TextViewServiceCenterAddress;
        public TextView TextViewDistance;
        public LinearLayout LinearLayoutDirection;
        public AppCompatRadioButton RadioButtonServiceCenter;
        public ViewSwitcher ViewSwitcher;
        public SwipeRefreshLayout SwipeRefreshLayout;
        public RecyclerView RecyclerViewServiceCenter;
        #endregion

        #region PublicMethod
        public ChangeServiceCenterControl(View view)
        {
            ViewRef = view;
        }

        /// <summary>
        /// Each lookup searches only under ViewRef. FindViewById returns null for an id that is not
        /// in that layout, so the Enabled and Visibility lines below would then throw.
        /// </summary>
        public void SetReference()
        {
            ImageViewSearch = ViewRef.FindViewById<ImageView>(Resource.Id.imgSearch);
            EditTextZipCode = ViewRef.FindViewById<EditText>(Resource.Id.etEnterZip);
            ButtonSetDefault = ViewRef.FindViewById<Button>(Resource.Id.btnSetAdefault);
            // The button starts disabled, and this class never enables it again, so the owning
            // screen must do that.
            ButtonSetDefault.Enabled = false;
            TextViewServiceCenterName = ViewRef.FindViewById<TextView>(Resource.Id.tvCenterName);
            TextViewServiceCenterAddress = ViewRef.FindViewById<TextView>(Resource.Id.TvCenterAddress);
            TextViewDistance = ViewRef.FindViewById<TextView>(Resource.Id.tvCenterDistance);
            // Gone removes the label from layout measuring, so it takes no space until someone
            // makes it visible.
            TextViewDistance.Visibility = ViewStates.Gone;
            LinearLayoutDirection = ViewRef.FindViewById<LinearLayout>(Resource.Id.llDirection);
            RadioButtonServiceCenter = ViewRef.FindViewById<AppCompatRadioButton>(Resource.Id.radioServiceCenter);
            RadioButtonServiceCenter.Visibility = ViewStates.Gone;
            ViewSwitcher = ViewRef.FindViewById<ViewSwitcher>(Resource.Id.viewSwitcherChangeServiceCenter);
            SwipeRefreshLayout = ViewRef.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
            RecyclerViewServiceCenter = ViewRef.FindViewById<RecyclerView>(Resource.Id.rvSearchResult);            
        }
        #endregion
             
    }
}

/*
 * Keeps typed references to the home screen's widgets: status header, service date card, service
 * center details, action-needed and news lists, and several action cards and disabled-gray
 * overlays. The constructor stores the root view, and SetReference must run before any field is
 * read. SetReference also hides the scroll container, the call row and the order-lockout card. The
 * owning screen has to make them visible again, for example once data has loaded. Ids such as
 * llDirection, tvCenterName, TvCenterAddress and SwipeRefreshLayout also appear in
 * ChangeServiceCenterControl. Each control searches only its own root, so they do not collide.
 */
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class HomeControl
    {
        #region Variable
        public View ViewRef;
        public SwipeRefreshLayout SwipeRefreshLayout;
        /// <summary>
        /// Despite its name, this holds the NestedScrollView that wraps the screen content, looked
        /// up by svRoot.
        /// </summary>
        public NestedScrollView RelativeLayoutRoot;
        public LinearLayout LinearLayoutDirection;
        public LinearLayout LinearLayoutCall;
        public LinearLayout LinearLayoutFind;
        public RecyclerView RecyclerViewAction;
        public RecyclerView RecyclerViewNews;
        public ImageView ImageViewInfoIcon;
        public CardView CardViewServiceDate;
        public CardView CardViewPaymentOption;
        public CardView CardViewOrderLockout;
        public View ViewPatch1;
        public View ViewPatch2;
        public ImageView ImageViewChangeServiceCenter;
        public CardView CardViewReportMaintenance;
        /// <summary>
        /// Bound to textViewEquipmentName, so a layout change must keep that id.
        /// </summary>
        public TextView TextViewVehicalName;
        public TextView TextviewReportMaintenance;
        public RelativeLayout RelativeLayoutDisableGray;
        public TextView TextViewInALockout;
        public TextView TextViewFind;
        public LinearLayout LinearLayoutVehicalReportDisableGray;
        public ImageView ImageViewStatus;
        public TextView TextViewStatus;
        public TextView TextViewStatusMessage;
        public TextView TextViewServiceDateTitle;
        public TextView TextViewServiceDate;
        public TextView TextViewServiceDateDigit;
        /// <summary>
        /// Bound to tvCenterName, which is the same id ChangeServiceCenterControl uses for its
        /// center name.
        /// </summary>
        public TextView TextViewServiceCenterCity;
        public TextView TextViewServiceCenterAddress;
        public View ViewAccountStatus;
        public View ViewActionStatus;
        public TextView TextviewActionNeeded;
        public CardView CardViewActionNeeded;
        public LinearLayout LinearLayoutFlash;
        #endregion

        #region Public Method
        public HomeControl(View view)
        {
            ViewRef = view;
        }

        /// <summary>
        /// Lookups are grouped by widget kind. Their order does not matter, except that each
        /// Visibility line must follow its own lookup.
        /// </summary>
        public void SetReference()
        {
            
            SwipeRefreshLayout = ViewRef.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
            RelativeLayoutRoot = ViewRef.FindViewById<NestedScrollView>(Resource.Id.svRoot);
            // The whole content starts hidden, so only the swipe-refresh container shows until the
            // screen reveals the content.
            RelativeLayoutRoot.Visibility = ViewStates.Gone;
            
            ImageViewStatus = ViewRef.FindViewById<ImageView>(Resource.Id.imgStatus);
            ImageViewInfoIcon = ViewRef.FindViewById<ImageView>(Resource.Id.imgInfoIcon);
            RecyclerViewAction = ViewRef.FindViewById<RecyclerView>(Resource.Id.rvActionnNeeded);
            RecyclerViewNews = ViewRef.FindViewById<RecyclerView>(Resource.Id.rvNews);
            // The untyped FindViewById returns a plain View. These two status views are used only
            // as Views, for example for background or visibility.
            ViewAccountStatus = ViewRef.FindViewById(Resource.Id.viewAccountStatus);
            ViewActionStatus = ViewRef.FindViewById(Resource.Id.viewActionStatus);
            ImageViewChangeServiceCenter = ViewRef.FindViewById<ImageView>(Resource.Id.imgChangeServiceCenter);
            LinearLayoutDirection = ViewRef.FindViewById<LinearLayout>(Resource.Id.llDirection);
            LinearLayoutCall = ViewRef.FindViewById<LinearLayout>(Resource.Id.llCall);
            // The call row starts Gone, and nothing in this class shows it again.
            LinearLayoutCall.Visibility = ViewStates.Gone;
            LinearLayoutFind = ViewRef.FindViewById<LinearLayout>(Resource.Id.llFind);
            LinearLayoutVehicalReportDisableGray = ViewRef.FindViewById<LinearLayout>(Resource.Id.llVehicalReportDisableGray);

            TextViewStatus = ViewRef.FindViewById<TextView>(Resource.Id.tvStatus);
            // The status message field reads the generic tvContent id.
            TextViewStatusMessage = ViewRef.FindViewById<TextView>(Resource.Id.tvContent);
            TextViewServiceDateTitle = ViewRef.FindViewById<TextView>(Resource.Id.tvServiceDateTitle);
            TextViewServiceDate = ViewRef.FindViewById<TextView>(Resource.Id.tvServiceDate);
            TextViewServiceCenterCity = ViewRef.FindViewById<TextView>(Resource.Id.tvCenterName);
            TextViewServiceCenterAddress = ViewRef.FindViewById<TextView>(Resource.Id.TvCenterAddress);
            TextviewActionNeeded = ViewRef.FindViewById<TextView>(Resource.Id.tvActionNeeded);
            TextViewServiceDateDigit = ViewRef.FindViewById<TextView>(Resource.Id.tvServiceDateDigit);
            TextViewInALockout = ViewRef.FindViewById<TextView>(Resource.Id.tvInALockOut);
            TextViewVehicalName = ViewRef.FindViewById<TextView>(Resource.Id.textViewEquipmentName);
            TextviewReportMaintenance = ViewRef.FindViewById<TextView>(Resource.Id.tvReportMaintenance); 
            TextViewFind = ViewRef.FindViewById<TextView>(Resource.Id.tvFind);
            
            CardViewServiceDate = ViewRef.FindViewById<CardView>(Resource.Id.cvServiceDate);
            CardViewPaymentOption = ViewRef.FindViewById<CardView>(Resource.Id.cvPaymentOption);
            CardViewOrderLockout = ViewRef.FindViewById<CardView>(Resource.Id.cvOrderLockout);
            // The order-lockout card starts Gone. The owning screen decides when it applies.
            CardViewOrderLockout.Visibility = ViewStates.Gone;
            CardViewActionNeeded= ViewRef.FindViewById<CardView>(Resource.Id.cvActionNeeded);
            CardViewReportMaintenance = ViewRef.FindViewById<CardView>(Resource.Id.cvReportMaintenance);
            RelativeLayoutDisableGray = ViewRef.FindViewById<RelativeLayout>(Resource.Id.rlDisableGray);
            
            ViewPatch1 = ViewRef.FindViewById<View>(Resource.Id.viewPatch1);
            ViewPatch2 = ViewRef.FindViewById<View>(Resource.Id.viewPatch2);
            // LinearLayoutFlash is looked up last. As with every field here, it is null if the
            // layout lacks llFlash.
            LinearLayoutFlash = ViewRef.FindViewById<LinearLayout>(Resource.Id.llFlash);

        }
        #endregion
    }
}

using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Views;

namespace FenlaNex.Droid
{

    /// <summary>
    /// Draws divider drawables over the RecyclerView's children after they are painted. Each
    /// child's LayoutParameters must be MarginLayoutParams, or the cast in the draw loops throws.
    /// </summary>
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Horizontal (0) draws lines between rows and Vertical (1) draws lines between columns.
        /// Any other value, Grid (2) included, draws both.
        /// </summary>
        private readonly Drawable mDivider; public const int Horizontal = 0; public const int Vertical = 1; public const int Grid = 2; private int orientation;

        /// <summary>
        /// Intializes the DividerItemDecoration : default orientation is Horizontal.
        /// </summary>
        /// <param name="divider"> The drawable</param>
        public DividerItemDecoration(Drawable divider)
        {
            mDivider = divider;
            // Horizontal means lines under each item, as in a vertically scrolling list.
            this.orientation = DividerItemDecoration.Horizontal;
        }

        /// <summary>
        /// Intializes the DividerItemDecoration : can stack Horizontal and Vertical dividers or draw a grid divider.
        /// </summary>
        /// <param name="divider"> The drawable</param>
        /// <param name="orientation"> Define it as Horizontal, Vertical or Grid</param>
		public DividerItemDecoration(Drawable divider, int orientation)
		{
			mDivider = divider;
            // The value is not checked; an unknown value falls through to drawing both kinds of
            // divider.
            this.orientation = orientation;
		}

        /// <summary>
        /// OnDrawOver paints on top of the children rather than beneath them. GetItemOffsets is not
        /// overridden, so no room is reserved and the divider overlaps whatever lies past each
        /// child's margin.
        /// </summary>
        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {

            if (orientation == Horizontal)
            {
                this.DrawHorizontal(c, parent);
            }
            else if (orientation == Vertical)
            { 
                this.DrawVertical(c, parent);
            }
            else
            {
                // Horizontal lines are drawn first and vertical ones second, so vertical lines
                // paint over horizontal ones where they cross.
                this.DrawHorizontal(c, parent);
                this.DrawVertical(c, parent);
            }
        }

        /// <summary>
        /// Draws a line right of each child that spans the parent's padded height, whatever the
        /// child's own top and bottom.
        /// </summary>
        void DrawVertical (Canvas c, RecyclerView parent)
		{
			var top = parent.PaddingTop;
			var bottom = parent.Height - parent.PaddingBottom;

			var childCount = parent.ChildCount;
			// Stops one short of the last attached child, so nothing follows the final visible
			// item. With zero or one child nothing is drawn. Only attached children count, not the
			// adapter's item count.
			for (int i = 0; i < childCount - 1; i++)
			{
				var child = parent.GetChildAt(i);

				var p = (ViewGroup.MarginLayoutParams)child.LayoutParameters;
				// Example: Right 300, RightMargin 8 and IntrinsicWidth 2 give bounds from x 308 to
				// 310.
				var left = child.Right + p.RightMargin;
				// A drawable with no intrinsic width reports -1, so right ends up left of left and
				// nothing visible is drawn.
				var right = left + mDivider.IntrinsicWidth;

				mDivider.SetBounds(left, top, right, bottom);
				mDivider.Draw(c);
			}
		}

		/// <summary>
		/// Draws a line under each child that spans the parent's padded width.
		/// </summary>
		void DrawHorizontal (Canvas c, RecyclerView parent)
		{
			var left = parent.PaddingLeft;
			var right = parent.Width - parent.PaddingRight;

			var childCount = parent.ChildCount;
			for (int i = 0; i < childCount - 1; i++)
			{
				var child = parent.GetChildAt(i);

				var p = (ViewGroup.MarginLayoutParams)child.LayoutParameters;
				// Example: Bottom 200, BottomMargin 4 and IntrinsicHeight 1 give bounds from y 204
				// to 205.
				var top = child.Bottom + p.BottomMargin;
				var bottom = top + mDivider.IntrinsicHeight;

				mDivider.SetBounds(left, top, right, bottom);
				mDivider.Draw(c);
			}
		}

	}

    /// <summary>
    /// Space is in pixels and goes on every side of an item, with the top side applied only to the
    /// first item.
    /// </summary>
    class SpacesItemDecoration : RecyclerView.ItemDecoration
    {
        private int space;

        public SpacesItemDecoration(int space)
        {
            this.space = space;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // The base call zeroes outRect, and every side is then set explicitly.
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Left = space;
            outRect.Right = space;
            outRect.Bottom = space;

            // Add top margin only for the first item to avoid double space between items
            if (parent.GetChildLayoutPosition(view) == 0)
            {
                // Example: with space 16 the first item gets 16 above it, and every later gap is
                // one item's 16 bottom.
                outRect.Top = space;
            }
            else
            {
                // Applies to any view not at position 0, including one mid-removal that reports
                // -1.
                outRect.Top = 0;
            }
        }
    }
    /// <summary>
    /// This class use used to request the permission.
    /// </summary>
    public class RuntimePermissions
    {
        /// <summary>
        /// Set on each RequestRuntimePermissions call. The private request methods read it, so they
        /// must only run after that.
        /// </summary>
        private Android.App.Activity mActivity;

        private static string[] PERMISSIONS_EXTERNALSTORAGE = {
        Android.Manifest.Permission.WriteExternalStorage,
      Android.Manifest.Permission.ReadExternalStorage
    };


        private static string[] PERMISSIONS_CALENDAR = {
        Android.Manifest.Permission.ReadCalendar,
      Android.Manifest.Permission.WriteCalendar
    };


        private static string[] PERMISSIONS_CAMERA = {
	    Android.Manifest.Permission.Camera
	};


        private static string[] PERMISSIONS_CONTACT = {
        Android.Manifest.Permission.ReadContacts,
      Android.Manifest.Permission.WriteContacts
    };


        private static string[] PERMISSIONS_LOCATION = {
	    Android.Manifest.Permission.AccessCoarseLocation,
	  Android.Manifest.Permission.AccessFineLocation,
	  Android.Manifest.Permission.LocationHardware
	};


        private static string[] PERMISSIONS_MICROPHONE = {
	    Android.Manifest.Permission.RecordAudio
	};


        private static string[] PERMISSIONS_PHONE = {
	    Android.Manifest.Permission.CallPhone
	};


        private static string[] PERMISSIONS_SMS = {
        Android.Manifest.Permission.ReadSms,
      Android.Manifest.Permission.ReceiveSms,
      Android.Manifest.Permission.SendSms,
      Android.Manifest.Permission.WriteSms
    };

        private static string[] PERMISSIONS_INTERNET = {
        Android.Manifest.Permission.Internet};



        /// <summary>
        /// Select the type of Permission you want and function classes Android.Support.V4.App.ActivityCompat.RequestPermissions with array of Permission.
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="typeOfPermission"></param>

        public void RequestRuntimePermissions(Android.App.Activity activity, int typeOfPermission)
        {
            this.mActivity = activity;
            // Values are matched against AppConstant.Permission, and an unknown value requests
            // nothing. The same enum value becomes the request code, so the activity's result
            // callback can tell which group answered. The request is asynchronous: nothing is
            // granted when this returns.
            switch (typeOfPermission)
            {
                case (int)AppConstant.Permission.CALENDAR:
                    this.CalendarPermission();
                    break;
                case (int)AppConstant.Permission.CAMERA:
                    this.CameraPermission();
                    break;
                case (int)AppConstant.Permission.CONTACT:
                    this.ContactPermission();
                    break;
                case (int)AppConstant.Permission.LOCATION:
                    this.LocationPermission();
                    break;
                case (int)AppConstant.Permission.MICROPHONE:
                    this.MicrophonePermission();
                    break;
                case (int)AppConstant.Permission.PHONE:
                    this.PhonePermission();
                    break;
                case (int)AppConstant.Permission.SMS:
                    this.SmsPermission();
                    break;
                case (int)AppConstant.Permission.STORAGE:
                    this.StoragePermission();
                    break;
                case (int)AppConstant.Permission.INTERNET:
                    this.InternetPermission();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Click event of Storage permission call this method for request Storage Permission
        /// </summary>

        private void StoragePermission()
        {
            // Only one member of the group is checked. If that one is granted the whole array is
            // skipped, even when another member is still denied.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this.mActivity, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {

                // Permission has not been granted and must be requested.
                Android.Support.V4.App.ActivityCompat.RequestPermissions(this.mActivity, PERMISSIONS_EXTERNALSTORAGE,
                     (int)AppConstant.Permission.STORAGE);
            }
        }

        /// <summary>
        ///     Click event of Calendar permission call this method for request Calendar Permission
        /// </summary>

        private void CalendarPermission()
        {
            // Only WriteCalendar decides whether both calendar permissions are requested.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.WriteCalendar) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_CALENDAR,
                      (int)AppConstant.Permission.CALENDAR);
            }
        }


        /// <summary>
        ///     Click event of Camera permission call this method for request Camera Permission
        /// </summary> 
        private void CameraPermission()
        {
            // Camera permission is not granted
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
            {
                // Camera permission has not been granted yet. Request it directly.
                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_CAMERA,
                     (int)AppConstant.Permission.CAMERA);
            }
        }


        /// <summary>
        ///     Click event of Contact permission call this method for request Contact Permission
        /// </summary>
        private void ContactPermission()
        {
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.WriteContacts) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_CONTACT,
                      (int)AppConstant.Permission.CONTACT);
            }
        }


        /// <summary>
        ///     Click event of Location permission call this method for request Location Permission
        /// </summary>
        private void LocationPermission()
        {
            // Only fine location is checked before the full location array is requested.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_LOCATION,
                      (int)AppConstant.Permission.LOCATION);
            }
        }


        /// <summary>
        ///     Click event of Microphone permission call this method for request Microphone Permission
        /// </summary>

        private void MicrophonePermission()
        {
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.RecordAudio) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_MICROPHONE,
                      (int)AppConstant.Permission.MICROPHONE);
            }
        }


        /// <summary>
        ///     Click event of Phone permission call this method for request Phone Permission
        /// </summary>
        private void PhonePermission()
        {
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.CallPhone) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_PHONE,
                      (int)AppConstant.Permission.PHONE);
            }
        }


        /// <summary>
        ///     Click event of Sms permission call this method for request Sms Permission
        /// </summary>
        private void SmsPermission()
        {
            // Only SendSms is checked before all four SMS permissions are requested.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.SendSms) != Android.Content.PM.Permission.Granted)
            {

                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_SMS,
                      (int)AppConstant.Permission.SMS);
            }
        }

        private void InternetPermission()
        {
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(mActivity, Android.Manifest.Permission.Internet) != Android.Content.PM.Permission.Granted)
            {
                Android.Support.V4.App.ActivityCompat.RequestPermissions(mActivity, PERMISSIONS_INTERNET,
                      (int)AppConstant.Permission.INTERNET);
            }
        }
    }
}

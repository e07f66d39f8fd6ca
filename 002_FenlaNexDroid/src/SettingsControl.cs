/*
 * Keeps typed references to the settings screen's widgets: the notification switch and its label,
 * the collapsible change-password section with its two password fields and buttons, and the
 * app-version label. SettingsFragment constructs it with its inflated view and calls SetReference
 * before touching any field.
 */
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class SettingsControl
    {
        #region Variable
        public View ViewRef;
        public LinearLayout LinearLayoutChangepassword;
        /// <summary>
        /// This is the collapsible part. SettingsFragment tests its Visibility to decide whether a
        /// tap opens or closes the section.
        /// </summary>
        public LinearLayout LinearLayoutChangepasswordDetail;        
        public EditText EditTextNewPassword;
        public EditText EditTextConfirmPassword;
        public TextView TextViewChangePassword;
        public ImageView ImageViewChangePassword;
        public Button ButtonChangepasswordCancle;
        public Button ButtonChangepasswordSave;
        public TextView TextViewAppVersion;
        public TextView TextViewNotification;
        public Switch SwitchNotification;
        #endregion
        #region Public Method
        public SettingsControl(View view)
        {
            ViewRef = view;
        }
        public void SetReference()
        {            
            TextViewNotification = ViewRef.FindViewById<TextView>(Resource.Id.tvNotification);
            SwitchNotification = ViewRef.FindViewById<Switch>(Resource.Id.swtNotification);            
            // These lookups cast the untyped FindViewById result instead of using the generic
            // form. A missing id still yields null, because casting null gives null.
            ButtonChangepasswordCancle = (Button)ViewRef.FindViewById(Resource.Id.btnChangepasswordCancle);
            ButtonChangepasswordSave = (Button)ViewRef.FindViewById(Resource.Id.btnChangepasswordSave);
            ImageViewChangePassword = (ImageView)ViewRef.FindViewById(Resource.Id.imgChangePassword);
            TextViewChangePassword = (TextView)ViewRef.FindViewById(Resource.Id.tvChangePassword);
            EditTextNewPassword = (EditText)ViewRef.FindViewById(Resource.Id.etChangeNewPassword);
            EditTextConfirmPassword = (EditText)ViewRef.FindViewById(Resource.Id.etChangeCPassword);
            LinearLayoutChangepassword = ViewRef.FindViewById<LinearLayout>(Resource.Id.llChangepassword);
            LinearLayoutChangepasswordDetail = ViewRef.FindViewById<LinearLayout>(Resource.Id.llChangepasswordDetail);
            // SettingsFragment fills this label with the package version name right after
            // SetReference.
            TextViewAppVersion = ViewRef.FindViewById<TextView>(Resource.Id.tvAppVersion);
        }
        #endregion

    }
}

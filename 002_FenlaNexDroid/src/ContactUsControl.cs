/*
 * Keeps typed references to the contact form's widgets: email and message fields, the submit
 * button, the subject spinner and its drop-down icon. Construct it with the inflated root, then
 * call SetReference before reading any field, because the fields stay null until then.
 */
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    public class ContactUsControl
    {
        #region Variable
        public View ViewRef;
        public EditText EditTextEmail;
        public EditText EditTextMessage;
        public Button ButtonSubmit;
        public CustomSpinner SpinnerSubject;
        public ImageView ImageViewDropDown;
        #endregion
        #region Public Method
        public ContactUsControl(View view)
        {
            ViewRef = view;
        }

        public void SetReference()
        {
            EditTextEmail = ViewRef.FindViewById<EditText>(Resource.Id.etEmailContactUs);
            EditTextMessage = ViewRef.FindViewById<EditText>(Resource.Id.etMessage);
            ButtonSubmit = ViewRef.FindViewById<Button>(Resource.Id.btnFeedbackSubmit);
            SpinnerSubject = ViewRef.FindViewById<CustomSpinner>(Resource.Id.spinnerSubject);
            ImageViewDropDown = ViewRef.FindViewById<ImageView>(Resource.Id.imgDropDown);
        }
        #endregion
    }
}

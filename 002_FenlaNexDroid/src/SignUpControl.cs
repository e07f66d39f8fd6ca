using Android.Graphics;
using Android.Support.V7.App;
using Android.Widget;
using Java.Lang;

namespace FenlaNex.Droid
{
    public class SignUpControl
    {
        readonly AppCompatActivity _context;
        public TextView TextViewSignIN;
        public TextView TextViewCopyRight;
        public EditText EditTextCustomerId;
        public EditText EditTextSSN;
        public EditText EditTextBillingZipCode;
        public EditText EditTextDob;
        public Button ButtonSignUp;
        public TextView TextViewError;
        public Button ButtonGetCustomerID;

        public SignUpControl(AppCompatActivity context)
        {
            _context = context;

        }

        public void SetReference()
        {
            TextViewSignIN = _context.FindViewById<TextView>(Resource.Id.textViewsignIn);
            TextViewCopyRight = _context.FindViewById<TextView>(Resource.Id.textViewCopyRight);
            // The customer id, SSN, billing zip code and Dob entries are only located here; no
            // input type or formatting is applied to them.
            EditTextCustomerId = _context.FindViewById<EditText>(Resource.Id.editTextCustomerId);
            EditTextSSN = _context.FindViewById<EditText>(Resource.Id.editTextSSN);
            EditTextBillingZipCode = _context.FindViewById<EditText>(Resource.Id.editTextBillingzipcode);
            EditTextDob = _context.FindViewById<EditText>(Resource.Id.editTextDob);
            // The sign-in link is underlined as soon as it is found, so it must exist in the
            // layout. The views looked up after it are stored without being touched.
            TextViewSignIN.PaintFlags |= PaintFlags.UnderlineText;
            ButtonSignUp = _context.FindViewById<Button>(Resource.Id.buttonSignUp);
            TextViewError = _context.FindViewById<TextView>(Resource.Id.textViewError);
            ButtonGetCustomerID = _context.FindViewById<Button>(Resource.Id.btnCuid);
        }
    }
}

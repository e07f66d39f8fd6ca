/*
 * Collects the forgot-password screen's views from the given activity into public fields. The
 * fields stay null until SetReference runs after the activity's layout is set, and the sign-in and
 * sign-up links are underlined.
 */
using Android.Graphics;
using Android.Support.V7.App;
using Android.Widget;
using Java.Lang;

namespace FenlaNex.Droid
{
    public class ForgotPasswordControl
    {
        readonly AppCompatActivity _context;
        public EditText EditTextemail;
        public TextView TextViewCopyRight;
        public TextView TextViewSignIn;
        public TextView TextViewSignUp;
        public TextView TextViewError;
        public Button ButtonSend;

        public ForgotPasswordControl(AppCompatActivity context)
        {
            _context = context;
        }

        public void SetReference()
        {
            TextViewError = _context.FindViewById<TextView>(Resource.Id.textViewError);
            TextViewCopyRight = _context.FindViewById<TextView>(Resource.Id.textViewCopyRight);
            EditTextemail = _context.FindViewById<EditText>(Resource.Id.editTextEmail);
            ButtonSend = _context.FindViewById<Button>(Resource.Id.btnSend);
            TextViewSignIn = _context.FindViewById<TextView>(Resource.Id.textViewsignIn);
            TextViewSignUp = _context.FindViewById<TextView>(Resource.Id.textViewsignUp);

            // Both link views must exist in the layout, since a null lookup would fail on these
            // lines. OR-ing keeps the existing paint flags.
            TextViewSignIn.PaintFlags |= PaintFlags.UnderlineText;
            TextViewSignUp.PaintFlags |= PaintFlags.UnderlineText;
        }
    }
}

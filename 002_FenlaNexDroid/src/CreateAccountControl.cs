/*
 * Holds view references for the create-account layout, looked up on the activity passed in. Every
 * public field stays null until SetReference runs, so the owner must call it after SetContentView
 * with that layout.
 */
using Android.Graphics;
using Android.Support.V7.App;
using Android.Widget;
using Java.Lang;

namespace FenlaNex.Droid
{
    public class CreateAccountControl
    {
        readonly AppCompatActivity _context;
        public TextView TextViewStartOver;
        public TextView TextViewCopyRight;
        public EditText EditTextemail;
        public EditText EditTextPassword;
        public EditText EditTextConfirmPassword;
        public TextView TextViewError;
        public Button ButtonCreateAccount;

        public CreateAccountControl(AppCompatActivity context)
        {
            _context = context;
        }

        public void SetReference()
        {
            TextViewError = _context.FindViewById<TextView>(Resource.Id.textViewError);
            TextViewCopyRight = _context.FindViewById<TextView>(Resource.Id.textViewCopyRight);
            EditTextemail = _context.FindViewById<EditText>(Resource.Id.editTextEmail);
            EditTextPassword = _context.FindViewById<EditText>(Resource.Id.editTextpassword);
            EditTextConfirmPassword = _context.FindViewById<EditText>(Resource.Id.editTextComfirmPassword);
            ButtonCreateAccount = _context.FindViewById<Button>(Resource.Id.buttonCreateAccount);
            TextViewStartOver = _context.FindViewById<TextView>(Resource.Id.textViewStartOver);
            // Requires the start-over view to exist in the inflated layout, since FindViewById
            // yields null otherwise and this line dereferences it. OR-ing UnderlineText keeps the
            // paint's other flags.
            TextViewStartOver.PaintFlags |= PaintFlags.UnderlineText;
        }
    }
}

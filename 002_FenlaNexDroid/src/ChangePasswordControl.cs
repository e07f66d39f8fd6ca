/*
 * Holds the widgets of the forced password change screen, looked up from the activity given to the
 * constructor. The constructor only stores the activity, so every public field stays null until
 * SetReference runs.
 */
using Android.Support.V7.App;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Widget references for the forced password change screen (layout activity_resetpassword);
    /// SetReference must run after SetContentView.
    /// </summary>
    public class ChangePasswordControl
    {
        /// <summary>
        /// The activity whose current content view SetReference searches.
        /// </summary>
        readonly AppCompatActivity _context;
        public TextView TextViewCopyRight;
        public TextView TextViewError;
        public EditText EditTextNewPassword;
        public EditText EditTextConfirmPassword;
        public Button ButtonReset;

        public ChangePasswordControl(AppCompatActivity context)
        {
            _context = context;
        }

        public void SetReference()
        {
            // FindViewById returns null for an id that is not in the current layout, leaving that
            // field null.
            TextViewCopyRight = _context.FindViewById<TextView>(Resource.Id.textViewCopyRight);
            TextViewError = _context.FindViewById<TextView>(Resource.Id.textViewError);
            EditTextNewPassword = _context.FindViewById<EditText>(Resource.Id.editTextNewPassword);
            EditTextConfirmPassword = _context.FindViewById<EditText>(Resource.Id.editTextConfirmPassword);
            ButtonReset = _context.FindViewById<Button>(Resource.Id.buttonReset);
        }
    }
}

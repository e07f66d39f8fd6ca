/*
 * Looks up the login screen's views on the given activity into public fields. The fields stay null
 * until SetReference runs against the inflated login layout. The forgot-password, sign-up and
 * get-a-quote links are underlined as soon as each one is found.
 */
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;

namespace FenlaNex.Droid
{
    public class LoginControl
    {
        AppCompatActivity _appCompatActivity;
        public TextView ForgotPasswordTextView;
        public EditText UserNameEditText;
        public EditText PasswordEditText;
        public TextView SignUpTextView;
        public TextView ErrorTextView;
        public TextView GetQuoteTextView;
        public Button LoginButton;
        public AppCompatCheckBox RememberMeCheckBox;
        public LoginControl(AppCompatActivity context)
        {
            _appCompatActivity = context;
        }
        public void SetReference()
        {
            // Each link is underlined right after its lookup, so every one of them must exist in
            // the layout or the next line fails on null. OR-ing keeps the paint's other flags.
            ForgotPasswordTextView = (TextView)_appCompatActivity.FindViewById(Resource.Id.textViewForgotpassword);
            ForgotPasswordTextView.PaintFlags |= PaintFlags.UnderlineText;
            SignUpTextView = (TextView)_appCompatActivity.FindViewById(Resource.Id.textViewsignUp);
            SignUpTextView.PaintFlags |= PaintFlags.UnderlineText;
            GetQuoteTextView = _appCompatActivity.FindViewById<TextView>(Resource.Id.getaquote_tv);
            GetQuoteTextView.PaintFlags |= PaintFlags.UnderlineText;
            ErrorTextView = _appCompatActivity.FindViewById<TextView>(Resource.Id.textViewError);

            UserNameEditText = (EditText)_appCompatActivity.FindViewById(Resource.Id.editTextemail);
            PasswordEditText = (EditText)_appCompatActivity.FindViewById(Resource.Id.editTextpassword);
            // The remember-me view is cast to AppCompatCheckBox, so the layout must supply that
            // type or a subtype under this id.
            RememberMeCheckBox = (AppCompatCheckBox)_appCompatActivity.FindViewById(Resource.Id.rememberMeCheckBox);

            LoginButton = (Button)_appCompatActivity.FindViewById(Resource.Id.buttonLogin);
        }
    }
}

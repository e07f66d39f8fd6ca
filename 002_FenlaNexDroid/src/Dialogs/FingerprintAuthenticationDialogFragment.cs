using Android.Support.V4.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Fingerprint sign-in dialog. Only its callback is here: LoginActivity implements it, and
    /// nothing in the app shows this dialog.
    /// </summary>
    public class FingerprintAuthenticationDialogFragment : DialogFragment
    {
        /// <summary>
        /// Called back once the fingerprint has been accepted.
        /// </summary>
        public interface IOnAuthenticateResponse
        {
            void OnSuccess();
        }
    }
}

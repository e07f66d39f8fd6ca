/*
 * Contract for showing an error message as an alert in a given activity.
 */
using Android.Support.V7.App;

namespace FenlaNex.Droid.Utility.AlertManager
{
    public interface IAlertDialog
    {
        void ShowAlert(AppCompatActivity context, string StrErrorMessage);
    }
}

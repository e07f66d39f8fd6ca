using Android.Support.V7.App;
using FenlaNex.Droid.Utility.AlertManager;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows a message in a dialog with a single Ok button that only closes it. The dialog cannot
    /// be cancelled with Back or an outside tap.
    /// </summary>
    public class AppAlertDialog : IAlertDialog
    {
        public static void ShowAlert(AppCompatActivity context, string StrErrorMessage)
        {
            AlertDialog.Builder alertDialog = new AlertDialog.Builder(context);
            alertDialog.SetMessage(StrErrorMessage);
            alertDialog.SetCancelable(false);
            alertDialog.SetPositiveButton("Ok", (senderAlert, args) =>
            {
            });
            alertDialog.Show();
        }

        void IAlertDialog.ShowAlert(AppCompatActivity context, string StrErrorMessage)
        {
            ShowAlert(context, StrErrorMessage);
        }
    }
}

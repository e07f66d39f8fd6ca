/*
 * Shows a fixed account notice. OnCreateView sets a literal title and the AppConstant message and
 * wires the OK button, whose handler only closes the dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Tells the user that the account is no longer active. The button only closes the dialog.
    /// </summary>
    public class DialogFragmentNotActive : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonOk;

        /// <summary>
        /// No Arguments are read and there is no NewInstance, so the plain constructor is enough to
        /// create this dialog.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_not_active, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonOk = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);

            _textViewTitle.Text = "Account Not Active";
            _textViewMessage.Text = AppConstant.Dialog_User_Is_Not_Active;
            _buttonOk.Click += ButtonOk_Click;
            return _view;
        }

        void ButtonOk_Click(object sender, EventArgs e)
        {
            // No event is declared, so the caller is not told when the user closes it.
            Dismiss();
        }
    }
}

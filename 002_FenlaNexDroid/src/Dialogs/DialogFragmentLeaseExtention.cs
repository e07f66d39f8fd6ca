/*
 * Shows a fixed notice. OnCreateView sets the title and message from literals and wires the OK
 * button, whose handler closes the dialog.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shown when "12+" months is picked: a lease that long can't be extended in the app. The
    /// button only closes the dialog.
    /// </summary>
    public class DialogFragmentLeaseExtention : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewTitle;
        TextView _textViewMessage;
        Button _buttonOk;

        public static DialogFragmentLeaseExtention NewInstance(Bundle bundle)
        {
            DialogFragmentLeaseExtention fragment = new DialogFragmentLeaseExtention();
            fragment.Arguments = bundle;
            return fragment;
        }

        /// <summary>
        /// Runs each time the dialog's view is created; each run inflates a fresh layout and
        /// attaches the OK handler to its new button.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_lease_extention, container, false);
            _textViewTitle = _view.FindViewById<TextView>(Resource.Id.textViewDialogTitle);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonOk = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);

            _textViewTitle.Text = "Extend Lease";
            // The 12-month limit in this text is wording only; no value is checked here.
            _textViewMessage.Text = "To extend your lease by more than 12 months, please contact customer service.";
            _buttonOk.Click += ButtonOk_Click;
            return _view;
        }

        void ButtonOk_Click(object sender, EventArgs e)
        {
            // The class declares no event, so closing passes nothing back to the caller.
            Dismiss();
        }
    }
}

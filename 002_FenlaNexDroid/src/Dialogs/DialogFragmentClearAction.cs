/*
 * Shows one message and an OK button. NewInstance keeps the bundle as Arguments, and OnCreateView
 * copies ARG_CLEAR_ACTION_MESSAGE into the message view. The button closes the dialog without
 * telling the caller anything, since the class declares no event.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows the message passed in ARG_CLEAR_ACTION_MESSAGE, for an action that cannot go ahead
    /// now. The button only closes the dialog.
    /// </summary>
    public class DialogFragmentClearAction : DialogFragment
    {
        //fields
        View _view;
        TextView _textViewMessage;
        Button _buttonOk;

        /// <summary>
        /// OnCreateView reads Arguments without a null check, so build the dialog here with a
        /// bundle.
        /// </summary>
        public static DialogFragmentClearAction NewInstance(Bundle bundle)
        {
            DialogFragmentClearAction fragment = new DialogFragmentClearAction();
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.dialog_fragment_clear_action, container, false);
            _textViewMessage = _view.FindViewById<TextView>(Resource.Id.textViewDialogMessage);
            _buttonOk = _view.FindViewById<Button>(Resource.Id.buttonDialogAction);

            // If the key is absent from the bundle, GetString returns null.
            _textViewMessage.Text = Arguments.GetString(Constants.ARG_CLEAR_ACTION_MESSAGE);
            _buttonOk.Click += ButtonOk_Click;
            return _view;
        }

        void ButtonOk_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}

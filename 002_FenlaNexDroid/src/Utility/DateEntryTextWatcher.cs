using System.Text;
using Android.Text;
using Android.Widget;

namespace FenlaNex.Droid.Utility
{
    /// <summary>
    /// Keeps a date field in the MM/DD/YYYY shape while the user types: only digits are kept (at
    /// most eight) and a "/" is put after the month and the day once more digits follow.
    /// </summary>
    public class DateEntryTextWatcher : Java.Lang.Object, ITextWatcher
    {
        //fields
        readonly EditText _editText;
        readonly IDateEntryTextWatcherListener _listener;
        bool _isFormatting;

        /// <summary>
        /// Told each time the watcher has rewritten the field.
        /// </summary>
        public interface IDateEntryTextWatcherListener
        {
            void onSetText(EditText editText);
        }

        public DateEntryTextWatcher(EditText editText, IDateEntryTextWatcherListener listener)
        {
            _editText = editText;
            _listener = listener;
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
        }

        /// <summary>
        /// "01151980" becomes "01/15/1980"; "011" becomes "01/1". Setting the text from here raises
        /// this method again, which the flag turns into a no-op.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (_isFormatting)
            {
                return;
            }

            string text = s.ToString();
            StringBuilder digits = new StringBuilder();
            foreach (char character in text)
            {
                if (char.IsDigit(character) && digits.Length < 8)
                {
                    digits.Append(character);
                }
            }

            StringBuilder formatted = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i == 2 || i == 4)
                {
                    formatted.Append('/');
                }
                formatted.Append(digits[i]);
            }

            if (formatted.ToString() != text)
            {
                _isFormatting = true;
                _editText.Text = formatted.ToString();
                _editText.SetSelection(_editText.Text.Length);
                _isFormatting = false;
                _listener.onSetText(_editText);
            }
        }
    }
}

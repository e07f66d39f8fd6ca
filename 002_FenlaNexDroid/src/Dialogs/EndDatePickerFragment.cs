using System;
using Android.OS;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Date picker for the second date. It opens at the selected date, does not offer days before
    /// the minimum date, and passes the picked date to the handler.
    /// </summary>
    public class EndDatePickerFragment : Android.Support.V4.App.DialogFragment, Android.App.DatePickerDialog.IOnDateSetListener
    {
        public const string TAG = "X:EndDatePickerFragment";

        //fields
        Action<DateTime> _dateSelectedHandler;
        DateTime _minDate;
        DateTime _selectedDate;

        public static EndDatePickerFragment NewInstance(Action<DateTime> onDateSelected, DateTime minDate, DateTime selectedDate)
        {
            EndDatePickerFragment fragment = new EndDatePickerFragment();
            fragment._dateSelectedHandler = onDateSelected;
            fragment._minDate = minDate;
            fragment._selectedDate = selectedDate;
            return fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The picker counts months from 0, and takes its minimum as milliseconds since
            // 1970 UTC; the minimum day starts at local midnight.
            Android.App.DatePickerDialog dialog = new Android.App.DatePickerDialog(Activity, this, _selectedDate.Year, _selectedDate.Month - 1, _selectedDate.Day);
            dialog.DatePicker.MinDate = new DateTimeOffset(_minDate.Date).ToUnixTimeMilliseconds();
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            _dateSelectedHandler(new DateTime(year, month + 1, dayOfMonth));
        }
    }
}

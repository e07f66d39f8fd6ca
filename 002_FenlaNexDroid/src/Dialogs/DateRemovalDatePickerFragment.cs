using System;
using Android.OS;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Date picker for the device removal date. It opens at the given date and passes the picked
    /// date to the handler.
    /// </summary>
    public class DateRemovalDatePickerFragment : Android.Support.V4.App.DialogFragment, Android.App.DatePickerDialog.IOnDateSetListener
    {
        //fields
        Action<DateTime> _dateSelectedHandler;
        DateTime _selectedDate;

        public static DateRemovalDatePickerFragment NewInstance(Action<DateTime> onDateSelected, DateTime selectedDate)
        {
            DateRemovalDatePickerFragment fragment = new DateRemovalDatePickerFragment();
            fragment._dateSelectedHandler = onDateSelected;
            fragment._selectedDate = selectedDate;
            return fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The picker counts months from 0.
            return new Android.App.DatePickerDialog(Activity, this, _selectedDate.Year, _selectedDate.Month - 1, _selectedDate.Day);
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            _dateSelectedHandler(new DateTime(year, month + 1, dayOfMonth));
        }
    }
}

using System;
using Android.OS;

namespace FenlaNex.Droid.Controller.TimePicker
{
    /// <summary>
    /// Time picker that opens at the given time (12-hour clock) and passes the picked time to the
    /// handler, on the date of the given time.
    /// </summary>
    public class TimePickerFragment : Android.Support.V4.App.DialogFragment, Android.App.TimePickerDialog.IOnTimeSetListener
    {
        public const string TAG = "X:TimePickerFragment";

        //fields
        Action<DateTime> _timeSelectedHandler;
        DateTime _selectedTime;

        public static TimePickerFragment NewInstance(Action<DateTime> onTimeSelected, DateTime selectedTime)
        {
            TimePickerFragment fragment = new TimePickerFragment();
            fragment._timeSelectedHandler = onTimeSelected;
            fragment._selectedTime = selectedTime;
            return fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Android.App.TimePickerDialog(Activity, this, _selectedTime.Hour, _selectedTime.Minute, false);
        }

        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            _timeSelectedHandler(_selectedTime.Date.AddHours(hourOfDay).AddMinutes(minute));
        }
    }
}

// Stand-in for Android.App.Dialog (and DatePickerDialog/TimePickerDialog) and
// Android.Support.V7.App's AppCompatDialog and AlertDialog with its Builder. A shown dialog is kept
// in StandIn.Host.Dialogs so the Device can print it and press its buttons.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    /// <summary>
    /// A window over the activity.
    /// </summary>
    public class Dialog : Java.Lang.Object
    {
        //fields
        private readonly Window window;

        public Dialog(Context context)
        {
            window = new Window(context);
            Owner = context as Activity ?? Host.Top;
        }

        internal Activity Owner { get; }

        internal Android.Support.V4.App.DialogFragment Fragment { get; set; }

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        /// <summary>
        /// Gets the title (for printing).
        /// </summary>
        public virtual string Title { get; private set; }

        public void SetContentView(View view)
        {
            window.Content.RemoveAllViews();
            window.Content.AddView(view);
        }

        public void SetCancelable(bool flag) => Cancelable = flag;

        public View FindViewById(int id) => window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => window.DecorView.FindViewById<T>(id);

        internal View Root => window.DecorView;

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            IsShowing = true;
            Host.Dialogs.Add(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Host.Dialogs.Remove(this);
            Fragment?.DialogClosed();
        }

        /// <summary>
        /// Gets the buttons the Device can press: positive, negative, neutral.
        /// </summary>
        internal virtual IEnumerable<(string Which, string Text)> Buttons => Array.Empty<(string, string)>();

        /// <summary>
        /// Presses a button (the Device's dialog command); false when there is none.
        /// </summary>
        internal virtual bool Press(string which) => false;
    }

    /// <summary>
    /// A date picker dialog; its positive button reports the date it holds.
    /// </summary>
    public class DatePickerDialog : Dialog
    {
        //fields
        private readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetContentView(DatePicker);
        }

        public DatePicker DatePicker { get; }

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        internal override IEnumerable<(string Which, string Text)> Buttons => new[] { ("positive", "OK"), ("negative", "Cancel") };

        internal override bool Press(string which)
        {
            if (which == "positive")
            {
                Dismiss();
                listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
                return true;
            }
            if (which == "negative")
            {
                Dismiss();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Told the picked date.
        /// </summary>
        public interface IOnDateSetListener : Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    /// <summary>
    /// A time picker dialog; its positive button reports the time it holds.
    /// </summary>
    public class TimePickerDialog : Dialog
    {
        //fields
        private readonly IOnTimeSetListener listener;
        private readonly int hour;
        private readonly int minute;

        /// <summary>
        /// The is24HourView argument is ignored and no TimePicker is built, so the hour and minute
        /// stay as given here, unlike Android's dialog, which shows a picker whose time the user
        /// can change.
        /// </summary>
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.listener = listener;
            hour = hourOfDay;
            this.minute = minute;
        }

        internal override IEnumerable<(string Which, string Text)> Buttons => new[] { ("positive", "OK " + hour.ToString("00") + ":" + minute.ToString("00")), ("negative", "Cancel") };

        internal override bool Press(string which)
        {
            if (which == "positive")
            {
                Dismiss();
                // The listener gets a null view and the constructor's hour and minute, whereas
                // Android passes the dialog's TimePicker and its current time.
                listener?.OnTimeSet(null, hour, minute);
                return true;
            }
            if (which == "negative")
            {
                Dismiss();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Told the picked time.
        /// </summary>
        public interface IOnTimeSetListener : Runtime.IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}

namespace Android.Widget
{
    using Android.Util;

    /// <summary>
    /// Holds a date (month 0-11).
    /// </summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public long MinDate { get; set; }

        /// <summary>
        /// The date is stored exactly as given, unlike Android's DatePicker, which clamps it into
        /// the MinDate to MaxDate range.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    /// <summary>
    /// Holds a time.
    /// </summary>
    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.App
{
    /// <summary>
    /// The app-compat dialog.
    /// </summary>
    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// A dialog with a title, a message or a view, and up to three buttons.
    /// </summary>
    public class AlertDialog : AppCompatDialog
    {
        //fields
        private readonly List<(string Which, string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(string, string, EventHandler<DialogClickEventArgs>)>();
        private readonly string title;

        internal AlertDialog(Context context, Builder builder) : base(context)
        {
            title = builder.title;
            var layout = new LinearLayout(context);
            if (builder.customTitle != null)
            {
                (builder.customTitle.Parent as ViewGroup)?.RemoveView(builder.customTitle);
                layout.AddView(builder.customTitle);
            }
            if (builder.message != null)
            {
                layout.AddView(new TextView(context) { Id = Android.Resource.Id.Message, Text = builder.message });
            }
            if (builder.view != null)
            {
                (builder.view.Parent as ViewGroup)?.RemoveView(builder.view);
                layout.AddView(builder.view);
            }
            SetContentView(layout);
            SetCancelable(builder.cancelable);
            Add("positive", builder.positive);
            Add("negative", builder.negative);
        }

        private void Add(string which, (string Text, EventHandler<DialogClickEventArgs> Handler)? button)
        {
            if (button != null)
            {
                buttons.Add((which, button.Value.Text, button.Value.Handler));
            }
        }

        public override string Title => title;

        internal override IEnumerable<(string Which, string Text)> Buttons
        {
            get
            {
                foreach (var b in buttons)
                {
                    yield return (b.Which, b.Text);
                }
            }
        }

        internal override bool Press(string which)
        {
            foreach (var b in buttons)
            {
                if (b.Which == which)
                {
                    b.Handler?.Invoke(this, new DialogClickEventArgs());
                    Dismiss();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects a dialog's settings; each Create/Show uses the current ones.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            //fields
            private readonly Context context;
            internal string title;
            internal string message;
            internal Android.Views.View view;
            internal Android.Views.View customTitle;
            internal bool cancelable = true;
            internal (string, EventHandler<DialogClickEventArgs>)? positive;
            internal (string, EventHandler<DialogClickEventArgs>)? negative;

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string value)
            {
                title = value;
                return this;
            }

            public Builder SetCustomTitle(Android.Views.View value)
            {
                customTitle = value;
                return this;
            }

            public Builder SetMessage(string value)
            {
                message = value;
                return this;
            }

            public Builder SetMessage(Java.Lang.ICharSequence value) => SetMessage(value?.ToString());

            public Builder SetView(Android.Views.View value)
            {
                view = value;
                return this;
            }

            public Builder SetCancelable(bool value)
            {
                cancelable = value;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                positive = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                negative = (text, handler);
                return this;
            }

            public AlertDialog Create() => new AlertDialog(context, this);

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}

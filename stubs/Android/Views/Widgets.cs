// Stand-in for Android.Widget's plain widgets and layouts: TextView/EditText with text watchers,
// buttons, compound buttons (check box, radio in a group, switch), images, layouts, scroll views,
// view switchers and Toast.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    /// <summary>
    /// A text label; setting Text raises the text-changed events, as setText does.
    /// </summary>
    public class TextView : View
    {
        //fields
        private string text = string.Empty;
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        private Chars editable;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public virtual string Text
        {
            get => text;
            set => Replace(0, text.Length, value ?? string.Empty);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Chars(text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }

        public float TextSize { get; set; } = 14;

        public GravityFlags Gravity { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public Typeface Typeface { get; set; } = Typeface.Default;

        public Text.InputTypes InputType { get; set; }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public IEditable EditableText => editable ?? (editable = new Chars(this));

        public int Length() => text.Length;

        public void SetText(int resid) => Text = Context.GetString(resid);

        public void SetTextColor(Color color)
        {
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void SetSelection(int index) => SetSelection(index, index);

        public void SetSelection(int start, int stop)
        {
            if (start < 0 || stop > text.Length || start > text.Length)
            {
                throw new Java.Lang.IndexOutOfBoundsException("setSpan (" + start + " ... " + stop + ") ends beyond length " + text.Length);
            }
            SelectionStart = start;
            SelectionEnd = stop;
        }

        /// <summary>
        /// Replaces a range of the text and runs the watchers (before, on, after), as an edit does.
        /// </summary>
        internal void Replace(int start, int end, string insert)
        {
            string old = text;
            int before = end - start;
            var beforeArgs = new TextChangedEventArgs(new Chars(old), before, insert.Length);
            foreach (var w in watchers.ToList())
            {
                w.BeforeTextChanged(new Chars(old), start, before, insert.Length);
            }
            BeforeTextChanged?.Invoke(this, beforeArgs);
            text = old.Substring(0, start) + insert + old.Substring(end);
            SelectionStart = SelectionEnd = start + insert.Length;
            foreach (var w in watchers.ToList())
            {
                w.OnTextChanged(new Chars(text), start, before, insert.Length);
            }
            foreach (var w in watchers.ToList())
            {
                w.AfterTextChanged(EditableText);
            }
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(EditableText));
        }
    }

    /// <summary>
    /// An editable text field; the Device types into it.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A push button.
    /// </summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A button with a checked state; a click toggles it before the Click handlers run.
    /// </summary>
    public abstract class CompoundButton : Button
    {
        //fields
        private bool isChecked;
        private bool broadcasting;

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public IOnCheckedChangeListener OnCheckedChangeListener { get; set; }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                if (broadcasting)
                {
                    return;
                }
                broadcasting = true;
                try
                {
                    OnCheckedChangeListener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    (Parent as RadioGroup)?.ChildChecked(this);
                }
                finally
                {
                    broadcasting = false;
                }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        /// <summary>
        /// A checked change.
        /// </summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }

        /// <summary>
        /// Handles checked changes.
        /// </summary>
        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }
    }

    /// <summary>
    /// A check box.
    /// </summary>
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A radio button: a click only checks it; in a RadioGroup it unchecks its siblings.
    /// </summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }

    /// <summary>
    /// An on/off switch.
    /// </summary>
    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// An image.
    /// </summary>
    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : new StandInDrawable();
        }

        /// <summary>
        /// Gets the bitmap last set (for printing).
        /// </summary>
        public Bitmap ImageBitmap { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            ImageBitmap = bm;
        }
    }

    /// <summary>
    /// An image button.
    /// </summary>
    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Children in a row or column.
    /// </summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Children placed relative to each other.
    /// </summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Children stacked on each other.
    /// </summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetMeasureAllChildren(bool measureAll)
        {
        }
    }

    /// <summary>
    /// A group of radio buttons, one checked at a time.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal void ChildChecked(CompoundButton button)
        {
            if (!button.Checked)
            {
                return;
            }
            foreach (var other in Children.OfType<RadioButton>().Where(b => b != button && b.Checked))
            {
                other.Checked = false;
            }
        }
    }

    /// <summary>
    /// A vertical scroller.
    /// </summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    /// <summary>
    /// Shows one child at a time (child 0 first).
    /// </summary>
    public class ViewAnimator : FrameLayout
    {
        //fields
        private int displayed;

        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int DisplayedChild
        {
            get => displayed;
            set => displayed = ChildCount == 0 ? 0 : ((value % ChildCount) + ChildCount) % ChildCount;
        }

        public View CurrentView => GetChildAt(displayed);

        public void ShowNext() => DisplayedChild = displayed + 1;

        public void ShowPrevious() => DisplayedChild = displayed - 1;

        internal override IEnumerable<View> ShownChildren => CurrentView == null ? Enumerable.Empty<View>() : new[] { CurrentView };
    }

    /// <summary>
    /// A view animator of two children.
    /// </summary>
    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// How long a toast shows.
    /// </summary>
    public enum ToastLength
    {
        Long = 1,
    }

    /// <summary>
    /// A short message; Show records it for the Device.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(Context context, string text)
        {
            var layout = new LinearLayout(context);
            layout.AddView(new TextView(context) { Id = Android.Resource.Id.Message, Text = text });
            View = layout;
        }

        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text);

        public void Show()
        {
            var message = View.FindViewById<TextView>(Android.Resource.Id.Message);
            Host.Events.Add("toast: " + (message?.Text ?? string.Empty));
        }
    }
}

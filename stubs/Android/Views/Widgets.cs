// Stand-in for Android.Widget's plain widgets and layouts: TextView/EditText with text watchers,
// buttons, compound buttons (check box, radio in a group, switch), images, layouts, scroll views,
// view switchers, progress bars and Toast.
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

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        //Event
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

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

        public Java.Lang.ICharSequence HintFormatted
        {
            get => new Chars(Hint);
            set => Hint = value?.ToString();
        }

        public string Error { get; set; }

        public float TextSize { get; set; } = 14;

        public GravityFlags Gravity { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public Typeface Typeface { get; set; } = Typeface.Default;

        public Text.InputTypes InputType { get; set; }

        public Views.InputMethods.ImeAction ImeOptions { get; set; }

        public Text.Method.IMovementMethod MovementMethod { get; set; }

        public Text.Method.ITransformationMethod TransformationMethod { get; set; }

        public int CurrentTextColor { get; private set; }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public IEditable EditableText => editable ?? (editable = new Chars(this));

        public int Length() => text.Length;

        public void SetText(int resid) => Text = Context.GetString(resid);

        public void SetText(string value, BufferType type) => Text = value;

        public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();

        public void SetHintTextColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public void SetMaxLines(int maxLines)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetAllCaps(bool allCaps)
        {
        }

        public void SetHighlightColor(Color color)
        {
        }

        public void SetLinkTextColor(Color color)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);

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

        public void SelectAll() => SetSelection(0, text.Length);

        public void Append(string value) => Replace(text.Length, text.Length, value);

        /// <summary>
        /// Replaces a range of the text and runs the watchers (before, on, after), as an edit does.
        /// </summary>
        internal void Replace(int start, int end, string insert)
        {
            string old = text;
            int before = end - start;
            var beforeArgs = new TextChangedEventArgs(new Chars(old), start, before, insert.Length);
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
            TextChanged?.Invoke(this, new TextChangedEventArgs(new Chars(text), start, before, insert.Length));
            foreach (var w in watchers.ToList())
            {
                w.AfterTextChanged(EditableText);
            }
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(EditableText));
        }

        internal bool OnEditorAction(Views.InputMethods.ImeAction action)
        {
            var args = new EditorActionEventArgs(false, action, null);
            EditorAction?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// How SetText keeps the text.
        /// </summary>
        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        /// <summary>
        /// An editor action (Done, Next, ...).
        /// </summary>
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Views.InputMethods.ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public Views.InputMethods.ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }
    }

    /// <summary>
    /// An editable text field; the Device types into it.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal override bool OnKeyDefault(KeyEvent e)
        {
            if (e.Action != KeyEventActions.Down)
            {
                return false;
            }
            if (e.KeyCode == Keycode.Del && SelectionStart > 0)
            {
                Replace(SelectionStart - 1, SelectionStart, string.Empty);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A text that auto-completes (here an EditText).
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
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

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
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

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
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

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => OnCheckedChangeListener = listener;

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
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A radio button: a click only checks it; in a RadioGroup it unchecks its siblings.
    /// </summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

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
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn { get; set; }

        public string TextOff { get; set; }
    }

    /// <summary>
    /// A toggle button.
    /// </summary>
    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context)
        {
        }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// An image.
    /// </summary>
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        /// <summary>
        /// Gets the resource last set (for printing).
        /// </summary>
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            Drawable = resId == 0 ? null : new StandInDrawable(resId);
        }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageBitmap(Bitmap bm) => Drawable = new StandInDrawable(0);

        public void SetColorFilter(Color color)
        {
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        /// <summary>
        /// How an image scales.
        /// </summary>
        public enum ScaleType
        {
            Center,
            CenterCrop,
            CenterInside,
            FitCenter,
            FitXy,
        }
    }

    /// <summary>
    /// An image button.
    /// </summary>
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A progress bar.
    /// </summary>
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Progress { get; set; }

        public int Max { get; set; } = 100;

        public bool Indeterminate { get; set; }
    }

    /// <summary>
    /// Empty space.
    /// </summary>
    public class Space : View
    {
        public Space(Context context) : base(context)
        {
        }

        public Space(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Orientation of a linear layout.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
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

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        public void SetGravity(GravityFlags gravity)
        {
        }

        /// <summary>
        /// Layout params with weight.
        /// </summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }

            public new GravityFlags Gravity { get; set; }
        }
    }

    /// <summary>
    /// Children placed relative to each other.
    /// </summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Layout params with rules.
        /// </summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public void AddRule(LayoutRules verb)
            {
            }

            public void AddRule(LayoutRules verb, int subject)
            {
            }
        }
    }

    /// <summary>
    /// RelativeLayout rules.
    /// </summary>
    public enum LayoutRules
    {
        Below = 3,
        AlignParentBottom = 12,
        CenterInParent = 13,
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

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SetMeasureAllChildren(bool measureAll)
        {
        }

        /// <summary>
        /// Layout params with gravity.
        /// </summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = (int)gravity;
            }
        }
    }

    /// <summary>
    /// A table (a column of rows).
    /// </summary>
    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context)
        {
        }

        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A row of a table.
    /// </summary>
    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
        }

        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A group of radio buttons, one checked at a time.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        //Event
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId { get; private set; } = -1;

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
            CheckedRadioButtonId = button.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        internal override void OnChildAdded(View child)
        {
            if (child is RadioButton r && r.Checked)
            {
                ChildChecked(r);
            }
        }

        public void Check(int id)
        {
            if (FindViewById(id) is RadioButton r)
            {
                r.Checked = true;
            }
        }

        public void ClearCheck()
        {
            foreach (var b in Children.OfType<RadioButton>())
            {
                b.Checked = false;
            }
            CheckedRadioButtonId = -1;
        }

        /// <summary>
        /// The checked button of a group changed.
        /// </summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    /// <summary>
    /// A vertical scroller.
    /// </summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool FullScroll(FocusSearchDirection direction) => true;

        public void ScrollTo(int x, int y)
        {
        }

        public void SmoothScrollTo(int x, int y)
        {
        }
    }

    /// <summary>
    /// A horizontal scroller.
    /// </summary>
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Shows one child at a time (child 0 first).
    /// </summary>
    public class ViewAnimator : FrameLayout
    {
        //fields
        private int displayed;

        public ViewAnimator(Context context) : base(context)
        {
        }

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

        public void SetInAnimation(Context context, int resourceID)
        {
        }

        public void SetOutAnimation(Context context, int resourceID)
        {
        }

        internal override IEnumerable<View> ShownChildren => CurrentView == null ? Enumerable.Empty<View>() : new[] { CurrentView };
    }

    /// <summary>
    /// A view animator of two children.
    /// </summary>
    public class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context)
        {
        }

        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A view animator that flips through children.
    /// </summary>
    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context) : base(context)
        {
        }

        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// How long a toast shows.
    /// </summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>
    /// A short message; Show records it for the Device.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(Context context, string text, ToastLength duration)
        {
            var layout = new LinearLayout(context);
            layout.AddView(new TextView(context) { Id = Android.Resource.Id.Message, Text = text });
            View = layout;
            Duration = duration;
        }

        public View View { get; set; }

        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId), duration);

        public void SetText(string text) => View.FindViewById<TextView>(Android.Resource.Id.Message).Text = text;

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            var message = View.FindViewById<TextView>(Android.Resource.Id.Message);
            Host.Events.Add("toast: " + (message?.Text ?? string.Empty));
        }

        public void Cancel()
        {
        }
    }
}

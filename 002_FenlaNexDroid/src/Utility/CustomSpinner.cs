using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Fenlanex;

namespace FenlaNex.Droid.Utility
{
    /// <summary>
    /// A Spinner that tells a listener when its drop-down opens and closes (the screens turn their
    /// arrow image), fills itself from day or subject lists, and can report a selection even when
    /// the same position is selected again.
    /// </summary>
    public class CustomSpinner : Spinner
    {
        //fields
        IOnSpinnerEventsListener _listener;
        AdapterView.IOnItemSelectedListener _itemSelectedEvenIfUnchangedListener;
        bool _openInitiated;

        /// <summary>
        /// The adapter SetSpinnerAdapter made; callers refresh it after changing the list.
        /// </summary>
        public BaseAdapter<DayModel> dayAdapter;

        /// <summary>
        /// The constructor used when the spinner is inflated from a layout.
        /// </summary>
        public CustomSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Open and close callbacks of the drop-down.
        /// </summary>
        public interface IOnSpinnerEventsListener
        {
            void OnSpinnerOpened();

            void OnSpinnerClosed();
        }

        public void SetSpinnerEventsListener(IOnSpinnerEventsListener onSpinnerEventsListener)
        {
            _listener = onSpinnerEventsListener;
        }

        /// <summary>
        /// True from the tap that opens the drop-down until it closes again.
        /// </summary>
        public bool HasBeenOpened()
        {
            return _openInitiated;
        }

        /// <summary>
        /// A tap on the spinner opens its drop-down.
        /// </summary>
        public override bool PerformClick()
        {
            _openInitiated = true;
            if (_listener != null)
            {
                _listener.OnSpinnerOpened();
            }
            return base.PerformClick();
        }

        /// <summary>
        /// The window gets its focus back when the drop-down closes, with or without a pick.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);
            if (HasBeenOpened() && hasWindowFocus)
            {
                _openInitiated = false;
                if (_listener != null)
                {
                    _listener.OnSpinnerClosed();
                }
            }
        }

        public void SetSpinnerAdapter(List<DayModel> dayModels, Context context)
        {
            dayAdapter = new DayAdapter(context, dayModels);
            Adapter = dayAdapter;
        }

        public void SetSpinnerAdapterForSubject(List<SubjectModal> subjectModals, Context context)
        {
            Adapter = new SubjectAdapter(context, subjectModals);
        }

        /// <summary>
        /// The listener hears every selection, and also a SetSelection call that keeps the same
        /// position, which the Spinner itself does not report.
        /// </summary>
        public void SetOnItemSelectedEvenIfUnchangedListener(AdapterView.IOnItemSelectedListener listener)
        {
            if (_itemSelectedEvenIfUnchangedListener == null)
            {
                ItemSelected += CustomSpinner_ItemSelected;
            }
            _itemSelectedEvenIfUnchangedListener = listener;
        }

        public override void SetSelection(int position)
        {
            bool sameSelected = position == SelectedItemPosition;
            base.SetSelection(position);
            ReportUnchangedSelection(sameSelected, position);
        }

        public override void SetSelection(int position, bool animate)
        {
            bool sameSelected = position == SelectedItemPosition;
            base.SetSelection(position, animate);
            ReportUnchangedSelection(sameSelected, position);
        }

        void ReportUnchangedSelection(bool sameSelected, int position)
        {
            if (sameSelected && _itemSelectedEvenIfUnchangedListener != null)
            {
                _itemSelectedEvenIfUnchangedListener.OnItemSelected(this, SelectedView, position, Adapter.GetItemId(position));
            }
        }

        //Event
        void CustomSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _itemSelectedEvenIfUnchangedListener.OnItemSelected(this, e.View, e.Position, e.Id);
        }

        /// <summary>
        /// Fills a spinner_default_text_item_layout row; drop-down rows show the selected entry
        /// highlighted and a disabled one greyed.
        /// </summary>
        static View GetRow(LayoutInflater inflater, Context context, View convertView, ViewGroup parent, string text, bool isSelected, bool isDisable, bool isDropDown)
        {
            View view = convertView ?? inflater.Inflate(Resource.Layout.spinner_default_text_item_layout, parent, false);
            TextView textView = view.FindViewById<TextView>(Resource.Id.spinner_default_text_item_layout_item_name_tv);
            textView.Text = text;
            if (isDropDown)
            {
                LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.spinner_default_text_item_layout_item_name_pl);
                if (isSelected)
                {
                    textView.SetTextColor(Color.ParseColor(context.GetString(Resource.Color.customColorblack)));
                    layout.SetBackgroundColor(Color.ParseColor(context.GetString(Resource.Color.customgreyColorTranslucent)));
                }
                else
                {
                    // Recycled rows are reset, so an earlier highlight does not stay.
                    int textColor = isDisable ? Resource.Color.iL_asphalt_gray : Resource.Color.customColorblack;
                    textView.SetTextColor(Color.ParseColor(context.GetString(textColor)));
                    layout.SetBackgroundColor(Color.Transparent);
                }
            }
            return view;
        }

        /// <summary>
        /// Rows of a DayModel list.
        /// </summary>
        class DayAdapter : BaseAdapter<DayModel>
        {
            readonly LayoutInflater _inflater;
            readonly Context _context;
            readonly List<DayModel> _itemList;

            public DayAdapter(Context context, List<DayModel> items)
            {
                _inflater = LayoutInflater.FromContext(context);
                _context = context;
                _itemList = items;
            }

            public override DayModel this[int position] => _itemList[position];

            public override int Count => _itemList.Count;

            public override long GetItemId(int position) => position;

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                DayModel dayModel = _itemList[position];
                return GetRow(_inflater, _context, convertView, parent, dayModel.Day, dayModel.IsSelected, dayModel.IsDisable, false);
            }

            public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            {
                DayModel dayModel = _itemList[position];
                return GetRow(_inflater, _context, convertView, parent, dayModel.Day, dayModel.IsSelected, dayModel.IsDisable, true);
            }
        }

        /// <summary>
        /// Rows of a SubjectModal list.
        /// </summary>
        class SubjectAdapter : BaseAdapter<SubjectModal>
        {
            readonly LayoutInflater _inflater;
            readonly Context _context;
            readonly List<SubjectModal> _itemList;

            public SubjectAdapter(Context context, List<SubjectModal> items)
            {
                _inflater = LayoutInflater.FromContext(context);
                _context = context;
                _itemList = items;
            }

            public override SubjectModal this[int position] => _itemList[position];

            public override int Count => _itemList.Count;

            public override long GetItemId(int position) => position;

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                return GetRow(_inflater, _context, convertView, parent, _itemList[position].Subject, _itemList[position].IsSelected, false, false);
            }

            public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            {
                return GetRow(_inflater, _context, convertView, parent, _itemList[position].Subject, _itemList[position].IsSelected, false, true);
            }
        }
    }
}

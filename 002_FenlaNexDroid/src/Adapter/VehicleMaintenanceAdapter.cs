/*
 * Supplies RepairTypeModel items to a spinner-style list. The closed view and the dropdown rows
 * both show the item's ReapiarTypeValue in the same inflated layout. In the dropdown, rows whose
 * IsSelected flag is set get a translucent grey background, and the other rows get a transparent
 * one. The list passed to the constructor is held by reference, so the adapter reads whatever that
 * list contains at the time it is queried.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Fenlanex;

namespace FenlaNex.Droid.Adapter
{
    public class VehicleMaintenanceAdapter : BaseAdapter<RepairTypeModel>
    {
        private readonly LayoutInflater inflater;
        /// <summary>
        /// Every lookup and Count read from this list, with no bounds checks beyond the list's own.
        /// </summary>
        private readonly List<RepairTypeModel> itemList;
        readonly Context context;

        /// <summary>
        /// This is static, so it is one value shared by every adapter instance.
        /// </summary>
        public static IOnClickListener onCheckedChangeListener { get; set; }

        public VehicleMaintenanceAdapter(Context context, List<RepairTypeModel> items) : base()
        {
            inflater = LayoutInflater.FromContext(context);
            itemList = items;
            this.context = context;
        }

        public override RepairTypeModel this[int index] => itemList[index];

        public override int Count => itemList.Count;

        /// <summary>
        /// The position doubles as the id, so an item's id changes if items before it are inserted
        /// or removed.
        /// </summary>
        public override long GetItemId(int position) => position;

        public RepairTypeModel GetItemAt(int position) => itemList[position];

        /// <summary>
        /// This matches the decimal text of id against each ReapiarTypeValue; for example, 5
        /// matches "5". With no match it returns 0, which is the same result as a match on the
        /// first row.
        /// </summary>
        public int GetItemPosition(int id)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (id.ToString().Equals(itemList[i].ReapiarTypeValue))
                {
                    return i;
                }
            }
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A non-null convertView is reused, and otherwise the layout is inflated without
            // attaching it, because the parent adds the row itself.
            View view = convertView ?? inflater.Inflate(Resource.Layout.spinner_default_text_item_layout, parent, false);
            RepairTypeModel types_obj = itemList[position];
            view.FindViewById<TextView>(Resource.Id.spinner_default_text_item_layout_item_name_tv).Text = types_obj.ReapiarTypeValue;
            return view;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            TextView textView;
            LinearLayout layout;
            View view = convertView ?? inflater.Inflate(Resource.Layout.spinner_default_text_item_layout, parent, false);
            textView = view.FindViewById<TextView>(Resource.Id.spinner_default_text_item_layout_item_name_tv);
            layout = view.FindViewById<LinearLayout>(Resource.Id.spinner_default_text_item_layout_item_name_pl);
            RepairTypeModel types_obj = itemList[position];
            textView.Text = types_obj.ReapiarTypeValue;


            // The text colour is the same in both branches, so only the Selected state and the
            // background mark the chosen row.
            if (types_obj.IsSelected)
            {
                view.Selected = true;
                textView.SetTextColor(Color.ParseColor(context.GetString(Resource.Color.customColorblack)));
                layout.SetBackgroundColor(Color.ParseColor(context.GetString(Resource.Color.customgreyColorTranslucent)));
            }
            else
            {
                // Recycled rows are reset, so an earlier highlight does not stay.
                view.Selected = false;
                textView.SetTextColor(Color.ParseColor(context.GetString(Resource.Color.customColorblack)));
                layout.SetBackgroundColor(Color.Transparent);
            }
            return view;
        }

        public interface IOnClickListener
        {
            void OnClickListener(int postion, View view);
        }
    }
}

/*
 * Turns a list of service centers into rows: the adapter inflates each row and hands the view
 * holder two callbacks, the holder wires its row, radio button and directions link to them, and
 * each tap comes back here as a position raised through ItemClick or DirectionItemClick. Selection
 * lives only in each ServiceCenter's IsSelected, which binding copies to the radio button.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fenlanex;

namespace FenlaNex.Droid.Adapter
{
    /// <summary>
    /// Lists the service centers a zip code search found, each with its address, distance and a
    /// radio button showing IsSelected. Tapping the row or its radio button raises ItemClick;
    /// tapping the directions link raises DirectionItemClick. The caller marks the selection
    /// and calls NotifyDataSetChanged.
    /// </summary>
    public class ChangeServiceCenterAdapter : RecyclerView.Adapter
    {
        //fields
        readonly LayoutInflater _inflater;

        /// <summary>
        /// The rows shown. The caller replaces or clears it and then calls NotifyDataSetChanged.
        /// </summary>
        public List<ServiceCenter> listServiceCenter { get; set; }

        //Event
        public event EventHandler<ClickEventArgs> ItemClick;
        public event EventHandler<ClickEventArgs> DirectionItemClick;

        public ChangeServiceCenterAdapter(Context context, List<ServiceCenter> serviceCenters)
        {
            _inflater = LayoutInflater.FromContext(context);
            listServiceCenter = serviceCenters;
        }

        /// <summary>
        /// listServiceCenter must not be null, because Count is read from it directly.
        /// </summary>
        public override int ItemCount => listServiceCenter.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = _inflater.Inflate(Resource.Layout.item_change_service_center, parent, false);
            // The holder gets this adapter's methods as callbacks, so its taps are raised as this
            // adapter's events.
            return new ChangeServiceCenterViewHolder(itemView, OnClick, OnDirectionClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ChangeServiceCenterViewHolder viewHolder = (ChangeServiceCenterViewHolder)holder;
            ServiceCenter serviceCenter = listServiceCenter[position];
            viewHolder.TextViewServiceCenterName.Text = serviceCenter.ServiceCenterName;
            viewHolder.TextViewServiceCenterAddress.Text = serviceCenter.FullAddress;
            // Distance is joined to the unit by string concatenation, so a Distance of 3 shows as
            // "3 miles".
            viewHolder.TextViewDistance.Text = serviceCenter.Distance + " miles";
            // This only mirrors the model. A tap does not change IsSelected here, so the check
            // marks follow the data again only after the caller updates the flags and rebinds.
            viewHolder.RadioButtonServiceCenter.Checked = serviceCenter.IsSelected;
        }

        void OnClick(int position)
        {
            // With no subscriber, a tap does nothing.
            ItemClick?.Invoke(this, new ClickEventArgs { Position = position });
        }

        void OnDirectionClick(int position)
        {
            DirectionItemClick?.Invoke(this, new ClickEventArgs { Position = position });
        }
    }

    public class ChangeServiceCenterViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewServiceCenterName { get; set; }
        public TextView TextViewServiceCenterAddress { get; set; }
        public TextView TextViewDistance { get; set; }
        public LinearLayout LinearLayoutDirection { get; set; }
        public RadioButton RadioButtonServiceCenter { get; set; }

        public ChangeServiceCenterViewHolder(View itemView, Action<int> clickListener, Action<int> directionClickListener) : base(itemView)
        {
            TextViewServiceCenterName = itemView.FindViewById<TextView>(Resource.Id.textViewRowCenterName);
            TextViewServiceCenterAddress = itemView.FindViewById<TextView>(Resource.Id.textViewRowCenterAddress);
            TextViewDistance = itemView.FindViewById<TextView>(Resource.Id.textViewRowCenterDistance);
            LinearLayoutDirection = itemView.FindViewById<LinearLayout>(Resource.Id.linearLayoutRowDirection);
            RadioButtonServiceCenter = itemView.FindViewById<RadioButton>(Resource.Id.radioButtonRowServiceCenter);
            // LayoutPosition is read when the tap happens, not when the holder is made. A recycled
            // holder therefore reports the row it shows now.
            itemView.Click += (s, e) => clickListener(LayoutPosition);
            // The radio button reports the same position as the row, so both raise ItemClick.
            RadioButtonServiceCenter.Click += (s, e) => clickListener(LayoutPosition);
            LinearLayoutDirection.Click += (s, e) => directionClickListener(LayoutPosition);
        }
    }
}

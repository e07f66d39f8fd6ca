/*
 * Binds a caller-owned list of DashboardActionModel items to RecyclerView rows and turns taps into
 * an event. OnCreateViewHolder gives each new DashboardActionViewHolder the adapter's private
 * OnClick as a plain Action<int>, so the holder never holds a reference to the adapter. The holder
 * wires both the row and its button to that callback. OnClick then wraps the position in
 * ClickEventArgs for ItemClick subscribers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Lists the dashboard's "action needed" cards: the action's name and its button caption.
    /// Tapping the row or its button raises ItemClick with the row's position, which indexes the
    /// same list the caller gave.
    /// </summary>
    public class DashboardActionAdapter : RecyclerView.Adapter
    {
        //fields
        readonly LayoutInflater _inflater;
        /// <summary>
        /// Kept by reference, not copied. ItemCount reads Count on every call, so changes the
        /// caller makes to this list appear once RecyclerView is told of them.
        /// </summary>
        readonly List<DashboardActionModel> _dashboardActionModels;

        //Event
        public event EventHandler<ClickEventArgs> ItemClick;

        public DashboardActionAdapter(Context context, List<DashboardActionModel> dashboardActionModels)
        {
            _inflater = LayoutInflater.FromContext(context);
            _dashboardActionModels = dashboardActionModels;
        }

        public override int ItemCount => _dashboardActionModels.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = _inflater.Inflate(Resource.Layout.item_dashboard_action, parent, false);
            // The method group becomes the holder's callback once per created holder, not once per
            // bind.
            return new DashboardActionViewHolder(itemView, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder only ever creates
            // DashboardActionViewHolder.
            DashboardActionViewHolder viewHolder = (DashboardActionViewHolder)holder;
            DashboardActionModel dashboardActionModel = _dashboardActionModels[position];
            viewHolder.TextViewActionName.Text = dashboardActionModel.ActionName;
            viewHolder.ButtonAction.Text = dashboardActionModel.Action;
        }

        void OnClick(int position)
        {
            // With no subscriber the null-conditional call drops the tap silently.
            ItemClick?.Invoke(this, new ClickEventArgs { Position = position });
        }
    }

    public class DashboardActionViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewActionName { get; set; }
        public Button ButtonAction { get; set; }

        public DashboardActionViewHolder(View itemView, Action<int> clickListener) : base(itemView)
        {
            TextViewActionName = itemView.FindViewById<TextView>(Resource.Id.textViewActionName);
            ButtonAction = itemView.FindViewById<Button>(Resource.Id.buttonAction);
            // LayoutPosition is read when the tap happens, not when the holder is built, so a
            // recycled holder reports the row it currently shows.
            itemView.Click += (s, e) => clickListener(LayoutPosition);
            // The button reports the same position as the row, so subscribers cannot tell the two
            // taps apart.
            ButtonAction.Click += (s, e) => clickListener(LayoutPosition);
        }
    }
}

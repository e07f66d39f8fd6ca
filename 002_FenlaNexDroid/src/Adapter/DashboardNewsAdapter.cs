/*
 * Shows news titles in a RecyclerView and forwards taps to an IActionOnClickListener given at
 * construction. OnCreateViewHolder binds the listener's OnClick into each new
 * DashboardNewsViewHolder, and the holder calls it with the row's current position.
 * OnBindViewHolder only sets the title text.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Lists the dashboard's news tiles by title. The list is kept by reference, so the caller
    /// refills it and calls NotifyDataSetChanged. A tap calls the listener with the row's position.
    /// </summary>
    public class DashboardNewsAdapter : RecyclerView.Adapter
    {
        //fields
        readonly LayoutInflater _inflater;
        readonly List<DashboardNewsModel> _dashboardNewsModels;
        /// <summary>
        /// Must not be null. OnCreateViewHolder turns its OnClick into a delegate, and that throws
        /// NullReferenceException on a null instance when the first row is created.
        /// </summary>
        readonly IActionOnClickListener _actionOnClickListener;

        public DashboardNewsAdapter(Context context, List<DashboardNewsModel> dashboardNewsModels, IActionOnClickListener actionOnClickListener)
        {
            _inflater = LayoutInflater.FromContext(context);
            _dashboardNewsModels = dashboardNewsModels;
            _actionOnClickListener = actionOnClickListener;
        }

        public override int ItemCount => _dashboardNewsModels.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = _inflater.Inflate(Resource.Layout.item_dashboard_news, parent, false);
            // The delegate is bound to this listener instance once per holder.
            return new DashboardNewsViewHolder(itemView, _actionOnClickListener.OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            DashboardNewsViewHolder viewHolder = (DashboardNewsViewHolder)holder;
            viewHolder.TextViewNewsTitle.Text = _dashboardNewsModels[position].Title;
        }

        /// <summary>
        /// Nested, so implementers name it as DashboardNewsAdapter.IActionOnClickListener.
        /// </summary>
        public interface IActionOnClickListener
        {
            void OnClick(int position);
        }
    }

    public class DashboardNewsViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewNewsTitle { get; set; }

        public DashboardNewsViewHolder(View itemView, System.Action<int> clickListener) : base(itemView)
        {
            TextViewNewsTitle = itemView.FindViewById<TextView>(Resource.Id.textViewNewsTitle);
            // LayoutPosition is read at tap time, so a recycled holder reports its current row.
            itemView.Click += (s, e) => clickListener(LayoutPosition);
        }
    }
}

/*
 * Shows a caller-owned list of CustomerLease entries, each with its description and a begin-to-end
 * date range. Taps go to an IOnViewButtonClickListener given at construction. OnCreateViewHolder
 * binds the listener's OnViewButtonClick into each new ViewLeaseViewHolder. The holder wires both
 * the row and its View button to it, passing the row's current position. The caller uses that
 * position to index its own list.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Lists the customer's leases with their dates and a View button. Tapping the row or the
    /// button calls the listener with the row's position in the given list.
    /// </summary>
    public class ViewLeaseAdapter : RecyclerView.Adapter
    {
        //fields
        readonly List<CustomerLease> _customerLeases;
        /// <summary>
        /// Must not be null. OnCreateViewHolder makes a delegate from its method, which throws
        /// NullReferenceException on a null instance.
        /// </summary>
        readonly IOnViewButtonClickListener _onViewButtonClickListener;

        public ViewLeaseAdapter(List<CustomerLease> customerLeases, IOnViewButtonClickListener onViewButtonClickListener)
        {
            _customerLeases = customerLeases;
            _onViewButtonClickListener = onViewButtonClickListener;
        }

        public override int ItemCount => _customerLeases.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.item_view_lease, parent, false);
            // One delegate per created holder, shared by the row and the button.
            return new ViewLeaseViewHolder(itemView, _onViewButtonClickListener.OnViewButtonClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewLeaseViewHolder viewHolder = (ViewLeaseViewHolder)holder;
            CustomerLease customerLease = _customerLeases[position];
            viewHolder.TextViewLeaseDescription.Text = customerLease.LeaseDescription;
            // Example: a lease from its begin date to its end date shows as the two dates joined
            // by " - ", each in DATEFORMAT_MMDDYYYY.
            viewHolder.TextViewLeaseDate.Text = customerLease.LeaseBeginDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY) + " - " + customerLease.LeaseEndDate.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
        }

        /// <summary>
        /// Nested, so implementers name it as ViewLeaseAdapter.IOnViewButtonClickListener.
        /// </summary>
        public interface IOnViewButtonClickListener
        {
            void OnViewButtonClick(int position);
        }
    }

    public class ViewLeaseViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewLeaseDescription { get; set; }
        public TextView TextViewLeaseDate { get; set; }
        public Button ButtonViewLease { get; set; }

        public ViewLeaseViewHolder(View itemView, System.Action<int> clickListener) : base(itemView)
        {
            TextViewLeaseDescription = itemView.FindViewById<TextView>(Resource.Id.textViewLeaseDescription);
            TextViewLeaseDate = itemView.FindViewById<TextView>(Resource.Id.textViewLeaseDate);
            ButtonViewLease = itemView.FindViewById<Button>(Resource.Id.buttonViewLease);
            itemView.Click += (s, e) => clickListener(LayoutPosition);
            // The button and the row report the same LayoutPosition, read at tap time, so a
            // recycled holder points at its current row.
            ButtonViewLease.Click += (s, e) => clickListener(LayoutPosition);
        }
    }
}

/*
 * Binds a RecyclerView row's text view and reports clicks on the row to a callback as the row's
 * position.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;

namespace FenlaNex.Droid.Adapter
{
    public class ViewHolderDetail : RecyclerView.ViewHolder
    {
        public TextView TextviewDetails { get; set; }

        public ViewHolderDetail(View itemView, Action<int> clickListener) : base(itemView)
        {
            TextviewDetails = itemView.FindViewById<TextView>(Resource.Id.txtSetupItem);

            // LayoutPosition is read when the click happens, so the callback gets the row's
            // current position.
            itemView.Click += (s, e) => clickListener(LayoutPosition);
        }
    }
}

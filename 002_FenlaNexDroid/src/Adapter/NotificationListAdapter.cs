/*
 * Renders one flat list that mixes date-heading items and notification items, each item carrying
 * its own view type. GetItemViewType passes the item's getType() to RecyclerView. RecyclerView
 * then asks OnCreateViewHolder for a matching holder and recycles holders within that type.
 * OnBindViewHolder picks its branch from the holder's class and casts the list item to the
 * matching subclass. Every item whose type is TYPE_HEADING must therefore be a
 * NotificationHeading, and every other item a NotificationDetails, or the cast throws
 * InvalidCastException. Only detail holders get a click callback.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace FenlaNex.Droid.Adapter
{
    /// <summary>
    /// Lists notifications under one date heading per day. Headings and notifications are rows of
    /// the one list, told apart by their getType(). Tapping a notification raises ItemClick with
    /// its position in that list; headings do not react.
    /// </summary>
    public class NotificationListAdapter : RecyclerView.Adapter
    {
        //fields
        readonly List<ListItemNotification> _listItemNotifications;

        //Event
        public event EventHandler<int> ItemClick;

        /// <summary>
        /// Kept by reference; the caller owns the order of headings and details.
        /// </summary>
        public NotificationListAdapter(List<ListItemNotification> listItemNotifications)
        {
            _listItemNotifications = listItemNotifications;
        }

        public override int ItemCount => _listItemNotifications.Count;

        public override int GetItemViewType(int position)
        {
            // This value decides both which holder is created and which cast OnBindViewHolder
            // performs.
            return _listItemNotifications[position].getType();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            LayoutInflater inflater = LayoutInflater.FromContext(parent.Context);
            // Any type other than TYPE_HEADING gets a detail holder, so the item at that position
            // must be a NotificationDetails.
            if (viewType == ListItemNotification.TYPE_HEADING)
            {
                return new NotificationHeadingViewHolder(inflater.Inflate(Resource.Layout.item_notification_heading, parent, false));
            }
            return new NotificationDetailViewHolder(inflater.Inflate(Resource.Layout.item_notification_detail, parent, false), OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The holder's class was chosen from this same position's view type, so it agrees with
            // the item's subclass.
            if (holder is NotificationHeadingViewHolder headingViewHolder)
            {
                NotificationHeading notificationHeading = (NotificationHeading)_listItemNotifications[position];
                // heading is formatted as a date with the app-wide DATEFORMAT_MMDDYYYY pattern.
                headingViewHolder.TextViewHeading.Text = notificationHeading.heading.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
            }
            else
            {
                NotificationDetailViewHolder detailViewHolder = (NotificationDetailViewHolder)holder;
                Notification notification = ((NotificationDetails)_listItemNotifications[position]).notification;
                detailViewHolder.TextViewTitle.Text = notification.Title;
                detailViewHolder.TextViewDescription.Text = notification.Description;
            }
        }

        void OnClick(int position)
        {
            // The position counts heading rows too. With one heading followed by two
            // notifications, a tap on the first notification reports 1, not 0.
            ItemClick?.Invoke(this, position);
        }
    }

    public class NotificationHeadingViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewHeading { get; set; }

        public NotificationHeadingViewHolder(View itemView) : base(itemView)
        {
            TextViewHeading = itemView.FindViewById<TextView>(Resource.Id.textViewNotificationHeading);
        }
    }

    public class NotificationDetailViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextViewTitle { get; set; }
        public TextView TextViewDescription { get; set; }

        public NotificationDetailViewHolder(View itemView, Action<int> clickListener) : base(itemView)
        {
            TextViewTitle = itemView.FindViewById<TextView>(Resource.Id.textViewNotificationTitle);
            TextViewDescription = itemView.FindViewById<TextView>(Resource.Id.textViewNotificationDescription);
            // LayoutPosition is read when tapped, so it always matches the item currently bound.
            itemView.Click += (s, e) => clickListener(LayoutPosition);
        }
    }
}

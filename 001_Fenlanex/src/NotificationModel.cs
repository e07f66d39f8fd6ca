using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SQLite;

namespace FenlaNex
{
    //This class serves as the Model for the Notifications call.
    public class NotificationsModel
    {
		/// <summary>
		/// Carries no fields, so it serializes as an empty JSON object.
		/// </summary>
		public NotificationsModel()
		{
		}
    }

	//This class serves as the Model for the Notifications call. It is the response to the request from the phone to the
	//server.
	public class NotificationsResponseModel
	{
		public NotificationsResponseModel()
		{
			// Starts the list empty so a new instance can be iterated without a null check; a JSON
			// null for this key still replaces it with null.
			getNotificationLists = new List<Notification>();
		}

		//Customer ID
		public int CustomerID { get; set; }

		//List of notifications.
		public List<Notification> getNotificationLists { get; set; }
	}

	//This class further defines the discreet entries within the list of notifications. Each entry is its own notification object.
	public class Notification
	{
		/// <summary>
		/// NotificationQueueID defaults to -1 so a notification without a server id is
		/// distinguishable from id 0.
		/// </summary>
		public Notification()
		{
		}

		//Notification Queue ID
		public int NotificationQueueID { get; set; } = -1;

		//Title
		public string Title { get; set; }

		//Description
		public string Description { get; set; }

		//Create Date
		public DateTime CreateDate { get; set; }

		//Status Code
		public int StatusCode { get; set; }
	}

	//This abstract class is a skeleton for the notification model.
	public abstract class ListItemNotification
	{
		/// <summary>
		/// Type tags let a single list mix date headings and notification rows; subclasses return
		/// one of these two values.
		/// </summary>
		public const int TYPE_HEADING = 1;
		public const int TYPE_DETAIL = 2;

		public abstract int getType();
	}

	//See ListItemNotification. Notification Details table.
	public class NotificationDetails : ListItemNotification
	{
		public Notification notification { get; set; }

		/// <summary>
		/// Always TYPE_DETAIL; the wrapped notification may still be null.
		/// </summary>
		public override int getType()
		{
			return TYPE_DETAIL;
		}
	}

	//See ListItemNotification. Notification Header table.
	public class NotificationHeading : ListItemNotification
	{
		public DateTime heading { get; set; }

		/// <summary>
		/// Always TYPE_HEADING; heading is a DateTime and is never null.
		/// </summary>
		public override int getType()
		{
			return TYPE_HEADING;
		}
	}

	//This class serves as is the model for the Notification Status Details.
	[Table("NotificationStatusDetails")]
	public class NotificationStatusDetails
	{
		//Notification ID
		[PrimaryKey]
		[Column("notificationid")]
		[JsonProperty("NotificationID")]
		public string NotificationID { get; set; }

		//Create Date
		[Column("createdate")]
		[JsonProperty("CreateDate")]
		public DateTime CreateDate { get; set; }

		//Is Read or not already read.
		[Column("isread")]
		[JsonProperty("IsRead")]
		public bool IsRead { get; set; }

		//Body of the notification.
		[Column("body")]
		[JsonProperty("Body")]
		public string Body { get; set; }

		//Title of the notification.
		[Column("title")]
		[JsonProperty("Title")]
		public string Title { get; set; }
	}
}

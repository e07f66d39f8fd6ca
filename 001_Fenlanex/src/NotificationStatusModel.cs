using Newtonsoft.Json;
using System;

namespace FenlaNex
{
	//This class serves as the Model for the notification status. It sends comething to the server with which
	//to prepare a response.
	public class NotificationStatusModel
	{
		/// <summary>
		/// The id is a string here although Notification uses an int; callers convert between them.
		/// </summary>
		public string NotificationQueueID { get; set; }
		public DateTime? Deliver { get; set; }

		/// <summary>
		/// Nullable so the request can leave delivery or read time unset instead of sending
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? Read { get; set; }
	}
}

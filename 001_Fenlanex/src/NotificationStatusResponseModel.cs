using Newtonsoft.Json;
using System.Linq;

namespace FenlaNex
{
	//This class serves as the Model for the notification status. It is the response to the request from the phone to the
	//server.
	public class NotificationStatusResponseModel
	{
		/// <summary>
		/// A missing key deserializes to false.
		/// </summary>
		public bool IsUpdated { get; set; }
	}
}

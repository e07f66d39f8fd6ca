using Newtonsoft.Json;
namespace FenlaNex
{
    //This class serves as the Model for the Notification Token call. It sends the device token
    //to the server.
    public class NotificationTokenModel
    {
        /// <summary>
        /// All three are strings sent by property name; null when not set.
        /// </summary>
        public string Token { get; set; }
        public string DeviceOS { get; set; }
        public string DeviceID { get; set; }
    }
}

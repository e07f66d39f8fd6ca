using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the Notification Token Response call. It is the response from the server
    //for the token send.
    public class NotificationTokenResponseModel
    {
        /// <summary>
        /// A missing key deserializes to false.
        /// </summary>
        public bool IsUpdated { get; set; }
    }
}

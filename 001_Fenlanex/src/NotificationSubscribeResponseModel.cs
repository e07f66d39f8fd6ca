using Newtonsoft.Json;
namespace FenlaNex
{
    //This class serves as the Model for the Notification Subscribe Response call. It confims the status (on or off)
    //to the phone in order to modify the setting on/off.
    public class NotificationSubscribeResponseModel
    {
        /// <summary>
        /// Holds the state the server reports back; false when the key is absent.
        /// </summary>
        public bool IsSubscribed { get; set; }
    }
}

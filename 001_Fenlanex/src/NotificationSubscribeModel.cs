namespace FenlaNex
{
    //This class serves as the Model for the Notification Subscribe call. It sends the status (on or off)
    //to the server in order to modify the setting on/off.
    public class NotificationSubscribeModel
    {
        /// <summary>
        /// Sent by property name; IsSubscribed is false unless set.
        /// </summary>
        public string DeviceID { get; set; }
        public bool IsSubscribed { get; set; }
    }
}

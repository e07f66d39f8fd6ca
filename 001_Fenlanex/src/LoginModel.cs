using Newtonsoft.Json;
namespace FenlaNex
{
    //This class serves as the Model for the login call. It sends comething to the server with which
    //to prepare a response.
    public class LoginModel
    {
        /// <summary>
        /// Serialized by property name; null fields are sent as JSON null unless the serializer
        /// settings skip them.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DeviceID { get; set; }
    }
}

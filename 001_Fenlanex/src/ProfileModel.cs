using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the profile call. It sends comething to the server with which
    //to prepare a response.
    public class ProfileModel
    {
        /// <summary>
        /// String sent by property name; null when unset.
        /// </summary>
        public string AddressType { get; set; }
    }
}

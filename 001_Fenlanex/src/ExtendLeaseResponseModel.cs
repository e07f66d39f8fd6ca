using Newtonsoft.Json;
using System.Linq;

namespace FenlaNex
{
    //This class serves as the Model for the extend lease call. It is the response to the request from the phone to the
    //server.
    public class ExtendLeaseResponseModel
    {
        /// <summary>
        /// Without a JsonProperty, Json.NET matches this by property name; a missing key leaves
        /// false.
        /// </summary>
        public bool LeaseExtensionSuccessful { get; set; }       
    }
}

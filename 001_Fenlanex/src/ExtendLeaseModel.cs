using Newtonsoft.Json;
namespace FenlaNex
{
    //This class serves as the Model for the extend lease call. It sends comething to the server with which
    //to prepare a response.
    public class ExtendLeaseModel
    {
        /// <summary>
        /// Sent as a string, so its format is whatever the caller builds; no date parsing happens
        /// here.
        /// </summary>
        public string NewLeaseEndDate { get; set; }
    }
}

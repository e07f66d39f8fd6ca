using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the lockout fee call. It sends comething to the server with which
    //to prepare a response.
    public class LockoutFeeModel
    {
        /// <summary>
        /// Sent as a plain int by property name; unset stays 0.
        /// </summary>
        public int CalledFrom { get; set; }
    }
}

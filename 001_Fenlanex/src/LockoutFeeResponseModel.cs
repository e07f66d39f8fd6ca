using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the lockout fee call. It is the response to the request from the phone to the
    //server.
    public class LockoutFeeResponseModel
    {       
        /// <summary>
        /// Decimal keeps the fee exact; a missing key yields 0.
        /// </summary>
        public decimal LockoutCost { get; set; }            
    }
}

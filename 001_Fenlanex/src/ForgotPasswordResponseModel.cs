using Newtonsoft.Json;
using System.Linq;

namespace FenlaNex
{
    //This class serves as the Model for the password reset call. It is the response to the request from the phone to the
    //server.
    public class ForgotPasswordResponseModel
    {
        /// <summary>
        /// A missing IsSuccess key deserializes to false, and NewPassword stays null.
        /// </summary>
        public bool IsSuccess { get; set; }
        public string NewPassword { get; set; }
    }
}

using Newtonsoft.Json;
namespace FenlaNex
{
    //This class serves as the Model for the password reset call. It sends comething to the server with which
    //to prepare a response.
    public class ForgotPasswordModel
    {
        /// <summary>
        /// Both fields serialize by property name; either stays null when the caller does not set
        /// it.
        /// </summary>
        public string GeneratedPassword { get; set; }
        public string EmailAddress { get; set; }
    }
}

/*
 * Holds the sign-up fields sent to create an account, along with the flags and code returned about
 * the result.
 */
using Newtonsoft.Json;

namespace FenlaNex
{
    public class CreateAccountModel
    {
        public string EmailAddress { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public string Last4SSN { get; set; }

        public string PostalCode { get; set; }

        public string DOB { get; set; }

        /// <summary>
        /// It defaults to -1 rather than 0, so an instance whose id was never assigned can be told
        /// apart from one set to zero.
        /// </summary>
        public int CustomerID { get; set; } = -1;

        public string UserID { get; set; }
    }

    /// <summary>
    /// Create account response model.
    /// </summary>
    public class CreateAccountResponseModel
    {
        public bool IsAccountCreated { get; set; }

        public string ValidationCode { get; set; }

        public bool EmailAlreadyExist { get; set; }
    }
}

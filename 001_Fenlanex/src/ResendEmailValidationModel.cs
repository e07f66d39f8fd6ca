namespace FenlaNex
{
    /// <summary>
    /// The resend email validation model.
    /// </summary>
    public class ResendEmailValidationModel
    {
        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }
    }
}

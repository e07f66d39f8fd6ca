namespace FenlaNex
{
    /// <summary>
    /// The resend email validation response model.
    /// </summary>
    public class ResendEmailValidationResponseModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether is email sent.
        /// </summary>
        public bool IsEmailSent { get; set; }
    }
}

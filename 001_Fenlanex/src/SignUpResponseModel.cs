namespace FenlaNex
{
    /// <summary>
    /// The sign up response.
    /// </summary>
    public class SignUpResponseModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the user has a web account.
        /// </summary>
        public bool IsUserHasWebAccount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is User Valid.
        /// </summary>
        public bool IsUserValid { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Texting option is subscribe or not.
        /// </summary>
        public bool TextingOptIn { get; set; }
    }
}

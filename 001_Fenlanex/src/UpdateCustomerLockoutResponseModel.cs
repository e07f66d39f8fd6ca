namespace FenlaNex
{
    /// <summary>
    /// The update customer lockout response model.
    /// </summary>
    public class UpdateCustomerLockoutResponseModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the reset was successful.
        /// </summary>
        /// <value>
        /// <c>true</c> if the reset was successful; otherwise, <c>false</c>.
        /// </value>
        public bool ResetSuccessful { get; set; }
    }
}

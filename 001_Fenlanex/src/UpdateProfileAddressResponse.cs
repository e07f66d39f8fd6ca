namespace FenlaNex
{
    /// <summary>
    /// The update profile address response.
    /// </summary>
    public class UpdateProfileAddressResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is updated.
        /// </summary>
        public bool IsUpdated { get; set; }
    }
}

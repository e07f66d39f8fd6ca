namespace FenlaNex
{
    /// <summary>
    /// The Sertifi lease response model.
    /// </summary>
    public class SertifiLeaseResponseModel
    {
        /// <summary>
        /// Gets or sets the envelop ID.
        /// </summary>
        public string EnvelopeID { get; set; }

        /// <summary>
        /// Gets or sets the recipient url.
        /// </summary>
        public string RecipientURL { get; set; }
    }
}

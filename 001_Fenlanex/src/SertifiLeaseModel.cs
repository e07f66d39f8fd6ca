namespace FenlaNex
{
    /// <summary>
    /// The Sertifi lease model.
    /// </summary>
    public class SertifiLeaseModel
    {
        /// <summary>
        /// Gets or sets the customer lease id.
        /// </summary>
        public int CustomerLeaseID { get; set; }

        /// <summary>
        /// Gets or sets the recipient name.
        /// </summary>
        public string RecipientName { get; set; }

        /// <summary>
        /// Gets or Sets the envelope ID.
        /// </summary>
        public string EnvelopeID { get; set; }
    }
}

namespace FenlaNex
{
    /// <summary>
    /// The Transaction History model.
    /// </summary>
    public class TransactionHistotryModel
    {
        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is new version or not.
        /// </summary>
        public bool IsNewVersion { get; set; } = true;
    }
}

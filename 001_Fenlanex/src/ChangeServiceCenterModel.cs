namespace Fenlanex
{
    /// <summary>
    /// Request body for the service centre search.
    /// </summary>
    public class ChangeServiceCenterModel
    {
        /// <summary>
        /// Gets or sets PostalCode
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets Distance
        /// </summary>
        public int Distance { get; set; } = 50;

        /// <summary>
        /// Gets or sets StateCode
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// Gets or sets IsInternalCall
        /// </summary>
        public bool IsInternalCall { get; set; }

        /// <summary>
        /// Gets or sets LanguageID
        /// </summary>
        public int LanguageID { get; set; }
    }
}

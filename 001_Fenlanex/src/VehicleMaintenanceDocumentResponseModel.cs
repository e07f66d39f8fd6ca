namespace Fenlanex
{
    /// <summary>
    /// Reply carrying the document as a string.
    /// </summary>
    public class VehicleMaintenanceDocumentResponseModel
    {
        /// <summary>
        /// Gets or sets Document
        /// </summary>
        public string Document { get; set; }
    }
}

namespace Fenlanex
{
    /// <summary>
    /// Request body that asks for a state's vehicle maintenance document.
    /// </summary>
    public class VehicleMaintenanceDocumentModel
    {
        /// <summary>
        /// Gets or sets StateCode
        /// </summary>
        public string StateCode { get; set; }
    }
}

namespace Fenlanex
{
    /// <summary>
    /// Reply body telling whether the switch was stored.
    /// </summary>
    public class InsertServiceCenterResponseModel
    {
        /// <summary>
        /// Gets or sets IsUpdated
        /// </summary>
        public bool IsUpdated { get; set; }
    }
}

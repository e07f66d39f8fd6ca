namespace Fenlanex
{
    /// <summary>
    /// Request body that records a switch from one service centre to another by ID.
    /// </summary>
    public class InsertServiceCenterModel
    {
        /// <summary>
        /// Gets or sets PreviousServiceCenterID
        /// </summary>
        public int PreviousServiceCenterID { get; set; }

        /// <summary>
        /// Gets or sets CurrentServiceCenterID
        /// </summary>
        public int CurrentServiceCenterID { get; set; }
    }
}

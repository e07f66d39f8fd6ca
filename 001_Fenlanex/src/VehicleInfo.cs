namespace FenlaNex
{
    /// <summary>
    /// Vehicle information.
    /// </summary>
    public class VehicleInfo
    {
        /// <summary>
        /// Gets or sets the vehicle details.
        /// </summary>
        public string VehicleDetails { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is selected.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets the customerID.
        /// </summary>
        public int CustomerId { get; set; }
    }
}

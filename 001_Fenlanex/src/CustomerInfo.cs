namespace Fenlanex
{
    /// <summary>
    /// Basic customer details for display.
    /// </summary>
    public class CustomerInfo
    {
        /// <summary>
        /// Gets or sets CustomerName
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets PhoneNumber
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets CustomerStatus
        /// </summary>
        public string CustomerStatus { get; set; }

        /// <summary>
        /// Gets or sets CustomerType
        /// </summary>
        public string CustomerType { get; set; }

    }
}

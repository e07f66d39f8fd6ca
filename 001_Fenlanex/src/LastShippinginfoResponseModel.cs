namespace Fenlanex
{
    /// <summary>
    /// Reply for the most recent shipment.
    /// </summary>
    public class LastShippinginfoResponseModel
    {
        /// <summary>
        /// Gets or sets OrderDate
        /// </summary>
        public string OrderDate { get; set; }

        /// <summary>
        /// Gets or sets OrderStatus
        /// </summary>
        public string OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets ShipmentDate
        /// </summary>
        public string ShipmentDate { get; set; }

        /// <summary>
        /// Gets or sets TrackingNumber
        /// </summary>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Gets or sets Carrier
        /// </summary>
        public string Carrier { get; set; }

        /// <summary>
        /// Gets or sets ShipToName
        /// </summary>
        public string ShipToName { get; set; }

        /// <summary>
        /// Gets or sets ShipToAddress1
        /// </summary>
        public string ShipToAddress1 { get; set; }

        /// <summary>
        /// Gets or sets ShipToAddress2
        /// </summary>
        public string ShipToAddress2 { get; set; }

        /// <summary>
        /// Gets or sets ShipToCity
        /// </summary>
        public string ShipToCity { get; set; }

        /// <summary>
        /// Gets or sets ShipToState
        /// </summary>
        public string ShipToState { get; set; }

        /// <summary>
        /// Gets or sets ShipToZip
        /// </summary>
        public string ShipToZip { get; set; }
    }
}

using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the Recal or Calibration call. It sends to the server from the phone
    //to prepare a response.
    public class RecalOrderModel
    {
        /// <summary>
        /// Mirrors the recalibration information response. IsShippingAddressChanged is set by the
        /// caller and is not derived from the address fields.
        /// </summary>
        public int CurrentOdometerReading { get; set; }
        public bool IsExpeditedShipping { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        /// <summary>
        /// Defaults to false, so an order sent without setting it reads as unchanged.
        /// </summary>
        public bool IsShippingAddressChanged { get; set; }
    }
}

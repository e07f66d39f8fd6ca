using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the recalibration call. It is the response to the request from the phone to the
    //server.
    public class RecalInformationResponseModel
    {
        /// <summary>
        /// ErrorCode is 0 when the key is absent. The default ship-to fields prefill the order
        /// request and are null when not sent.
        /// </summary>
        public int ErrorCode { get; set; }
        public bool IsExpeditedShippingAvailable { get; set; }
        public bool CanChangeShippingAddress { get; set; }

        /// <summary>
        /// Each field maps to the same-named ShipTo field of the order request; null when omitted.
        /// </summary>
        public string DefaultShipToName { get; set; }
        public string DefaultShipToAddress1 { get; set; }
        public string DefaultShipToAddress2 { get; set; }
        public string DefaultShipToCity { get; set; }
        public string DefaultShipToState { get; set; }
        public string DefaultShipToZip { get; set; }

    }
}

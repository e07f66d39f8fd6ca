using Newtonsoft.Json;

namespace FenlaNex
{
    //This class serves as the Model for the recalibration call. It sends comething to the server with which
    //to prepare a response.
    public class RecalInformationModel
    {
        /// <summary>
        /// Int sent by property name; 0 when unset.
        /// </summary>
        public int CurrentOdometerReading { get; set; }
    }
}

namespace Fenlanex
{
    /// <summary>
    /// Reply body for the calibration notice call.
    /// </summary>
    public class CalibrationMessageResponseModel
    {
        /// <summary>
        /// Gets or sets CalibrationMessage
        /// </summary>
        public string CalibrationMessage { get; set; }
    }
}

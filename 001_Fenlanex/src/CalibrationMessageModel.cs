using System;

namespace Fenlanex
{
    /// <summary>
    /// Request body for the calibration notice call, kept so the call can be repeated after a token
    /// refresh.
    /// </summary>
    public class CalibrationMessageModel
    {
        /// <summary>
        /// Gets or sets CalibrationType
        /// </summary>
        public int CalibrationType { get; set; }

        /// <summary>
        /// Gets or sets StateCode
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// Gets or sets DeviceType
        /// </summary>
        public int DeviceType { get; set; }

        /// <summary>
        /// Gets or sets NextCalibrationDate
        /// </summary>
        public DateTime NextCalibrationDate { get; set; }
    }
}

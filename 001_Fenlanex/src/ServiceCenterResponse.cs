namespace Fenlanex
{
    using System.Collections.Generic;

    /// <summary>
    /// Service center reposnse.
    /// </summary>
    public class ServiceCenterResponse
    {
        /// <summary>
        /// Gets or sets the service centers.
        /// </summary>
        /// <value>The service centers.</value>
        public List<ServiceCenter> ServiceCenters { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Fenlanex.ServiceCenterResponse"/> status.
        /// </summary>
        /// <value><c>true</c> if status; otherwise, <c>false</c>.</value>
        public bool Status { get; set; }
    }
}

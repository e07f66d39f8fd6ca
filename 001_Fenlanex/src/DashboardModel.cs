using Newtonsoft.Json;

namespace FenlaNex
{
    /// <summary>
    /// Dashboard model.
    /// </summary>
    public class DashboardModel
    {
        /// <summary>
        /// Sent on sign-in to identify the handset.
        /// </summary>
        public string DeviceID { get; set; }
    }
}

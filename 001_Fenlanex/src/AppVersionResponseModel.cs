using System;
using Newtonsoft.Json;

namespace FenlaNex
{
    /// <summary>
    /// App Version Response model.
    /// </summary>
    public class AppVersionResponseModel
    {
        /// <summary>
        /// When true the app should block use until updated, as opposed to an optional update.
        /// </summary>
        public bool IsForceUpdate { get; set; }

        public bool IsUpdateAvailable { get; set; }

        public string AppLink { get; set; }
    }
}

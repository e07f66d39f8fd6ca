// Stand-in for Xam.Plugin.Connectivity (not served here): only CrossConnectivity.Current.IsConnected,
// which the library reads before each call. It reports the device's network state; the Android
// stand-in's Device switches it (airplane mode), and tests may too.
namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// The device's network state.
    /// </summary>
    public interface IConnectivity
    {
        /// <summary>
        /// Gets whether the device has a network.
        /// </summary>
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    /// <summary>
    /// Gives the connectivity of this device.
    /// </summary>
    public static class CrossConnectivity
    {
        /// <summary>
        /// Gets the current connectivity.
        /// </summary>
        public static IConnectivity Current { get; } = new DeviceConnectivity();

        /// <summary>
        /// Gets or sets whether the device's network is on (off in airplane mode).
        /// </summary>
        public static bool NetworkOn { get; set; } = true;

        private class DeviceConnectivity : IConnectivity
        {
            public bool IsConnected => NetworkOn;
        }
    }
}

// Stand-in for Xam.Plugin.DeviceInfo: the version and model of the machine the phone stand-in runs on.
using System;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation
    {
        public string Version => Environment.OSVersion.Version.ToString();
        /// <summary>
        /// Host machine name, not the device model the plugin gives.
        /// </summary>
        public string Model => Environment.MachineName;
    }
}

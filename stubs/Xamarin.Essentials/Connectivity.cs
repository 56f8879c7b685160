// Stand-in for Xamarin.Essentials Connectivity: answers from the machine's network interfaces, or
// None while the environment variable RALLELIA_NETWORK is "none" (the phone's network down).
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public static class Connectivity
    {
        static IEnumerable<NetworkInterface> Up =>
            NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up);

        static bool IsLoopback(NetworkInterface i) => i.NetworkInterfaceType == NetworkInterfaceType.Loopback;

        /// <summary>
        /// Any interface other than loopback that is up counts as Internet here, with no
        /// reachability check; Xamarin.Essentials tells Local and ConstrainedInternet apart.
        /// </summary>
        public static NetworkAccess NetworkAccess =>
            System.Environment.GetEnvironmentVariable("RALLELIA_NETWORK") == "none" ? NetworkAccess.None
            : Up.Any(i => !IsLoopback(i)) ? NetworkAccess.Internet : Up.Any() ? NetworkAccess.Local : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            Up.Where(i => !IsLoopback(i)).Select(i =>
                i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionProfile.WiFi
                : i.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? ConnectionProfile.Ethernet
                : ConnectionProfile.Unknown).Distinct().ToList();
    }
}

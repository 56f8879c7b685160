/*
 * Reports network state as text and measures round-trip latency, using Xamarin.Essentials for the
 * access level and connection profiles and System.Net Ping for the round trips. The three static
 * methods share no state and can be called in any order. Each returns a plain value: a message, a
 * comma-separated list, or a millisecond average.
 */
using System;
using System.Net.NetworkInformation;
using Xamarin.Essentials;

namespace RalleLia.Helpers
{
    public static class ConnectivityData
    {
        public static string NetworkAccess()
        {
            // Stays empty if Connectivity.NetworkAccess holds a value that none of the cases below
            // match.
            string message = "";
            switch (Connectivity.NetworkAccess)
            {
                case Xamarin.Essentials.NetworkAccess.Unknown:
                    message = "Connected to internet";
                    break;

                case Xamarin.Essentials.NetworkAccess.None:
                    message = "No internet available";
                    break;

                case Xamarin.Essentials.NetworkAccess.Local:
                    message = "Only local network access";
                    break;

                case Xamarin.Essentials.NetworkAccess.ConstrainedInternet:
                    message = "Connected, but limited internet access such as behind a network login page";
                    break;

                case Xamarin.Essentials.NetworkAccess.Internet:
                    message = "Connected to internet";
                    break;
            }

            return message;
        }

        public static string ConnectivityType()
        {
            var profiles = Connectivity.ConnectionProfiles;
            // Each profile is written by its enum name, so WiFi and Cellular give "WiFi,Cellular",
            // and no profiles give an empty string.
            return string.Join(",", profiles);
        }

        public static double PingTimeAverage()
        {
            try
            {
                long totalTime = 0;
                string hostNameOrAddress = "timeservice.example";
                // Per-ping timeout, in milliseconds.
                int timeout = 120;

                using (Ping pingSender = new Ping())

                for (int i = 0; i < 4; i++)
                {
                    // The four pings run one after another. The first reply that is not a success
                    // ends the method with -1, so an average is returned only when all four
                    // succeed.
                    PingReply reply = pingSender.Send(hostNameOrAddress, timeout);
                    if (reply.Status == IPStatus.Success)
                    {
                        totalTime += reply.RoundtripTime;
                    }
                    else
                        return -1;
                }

                // This is integer division of the summed round trips, so 10+11+12+13 = 46 ms gives
                // 11, which is then widened to double.
                return totalTime / 4;
            }
            catch (Exception e)
            {
                // An exception thrown by Ping is reported as -1, the same value as a failed reply.
                return -1;
            }
        }
    }
}

// Stand-in for the services that the app's Android/iOS projects hand in through DependencyService
// (badge, permissions, analytics, image resizing, rating, time zone). Each does the plain work a
// machine without a phone can do, and prints what the phone would show.
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.ChronosAnalytics;
using RalleLia.Dependencies;
using RalleLia.Interfaces;

namespace Stubs.Platform
{
    public class DeviceServices : IAppBadge, IAppPermissions, IImageResizer, IRateApp, IDateTimeUtils, IFirebaseAnalyticsService
    {
        public static int Badge { get; private set; }

        public void SetNumberPendingMessages(int number) { Badge = number; PlatformStub.Log($"[badge] {number}"); }

        public Task RequestLocationPermissionsAsync() => Task.CompletedTask;
        public Task RequestCameraPermissionsAsync() => Task.CompletedTask;

        // No image library here: the picture is handed on at its own size.
        public byte[] ResizeImage(byte[] imageData, float width, float height) => imageData;

        public void LaunchRateDialog() => PlatformStub.Log("[rate] rate dialog");

        // The phone's Olson time zone: RALLELIA_TIMEZONE, or else the zone of the position the
        // location stand-in gives (Madrid).
        public string GetTimeZoneName() => System.Environment.GetEnvironmentVariable("RALLELIA_TIMEZONE") ?? "Europe/Madrid";

        public bool modeDevelop { get; set; }
        public bool modeDebug { get; set; }
        public void LogEvent(string eventId, string screenName, string screenClass) { }
        public void LogEvent(string eventId, string paramName, string value, string screenName, string screenClass) { }
        public void LogEvent(string eventId, IDictionary<string, string> parameters, string screenName, string screenClass) { }
        public void LogEventDebug(string eventId, IDictionary<string, string> parameters) { }
        public void LogScreenView(string screenName, string screenClass) { }
        public void SetUserId(string userId) { }
        public void SetUserParams(IDictionary<string, string> UserParams) { }
        public void InitUserParams() { }
    }
}

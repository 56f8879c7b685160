/*
 * Contracts for two analytics back ends. One is a general tracker set up by id, user and company.
 * The other logs events, with optional parameters and screen context, sets the user's identity and
 * properties, and has develop and debug mode switches.
 */
using Xamarin.Forms;

namespace RalleLia.ChronosAnalytics
{
    public interface IAnalytics
    {
        /// <summary>
        /// Returns IAnalytics, so other calls can be chained after setup.
        /// </summary>
        IAnalytics InitWithId(string analyticsId);

        void SetUserId(string id);

        void SetCompanyData(long customerId, string customerName);
        void TrackScreenAsync(string screen);

        void SendEventAsyc(string category, string eventToTrack);
    }

    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventId, string screenName, string screenClass);
        void LogEvent(string eventId, string paramName, string value, string screenName, string screenClass);
        /// <summary>
        /// Takes the IDictionary&lt;string,string&gt; shape that FirebaseParams.Params produces.
        /// </summary>
        void LogEvent(string eventId, System.Collections.Generic.IDictionary<string, string> parameters, string screenName, string screenClass);
        /// <summary>
        /// Has no screen arguments and takes the same shape as ParamsDebug.
        /// </summary>
        void LogEventDebug(string eventId, System.Collections.Generic.IDictionary<string, string> parameters);
        void LogScreenView(string screenName, string screenClass);
        void SetUserId(string userId);
        void SetUserParams(System.Collections.Generic.IDictionary<string, string> UserParams);
        void InitUserParams();

        bool modeDevelop { get; set; }
        bool modeDebug { get; set; }
    }
}

/*
 * Contract for logging events and screens. The three LogEvent overloads send no parameters, a
 * single name-value pair, or a whole map of the same type as FirebaseParams.Params.
 */
using System.Collections.Generic;

namespace RalleLia.Analytics
{
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventId, string screenName, string screenClass);
        void LogEvent(string eventId, string paramName, string value, string screenName, string screenClass);
        void LogEvent(string eventId, IDictionary<string, string> parameters, string screenName, string screenClass);
        void LogScreenView(string screenName, string screenClass);
        void SetUserId(string userId);
        void SetUserParams(IDictionary<string, string> UserParams);
        void InitUserParams();
    }
}

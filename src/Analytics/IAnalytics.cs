/*
 * Analytics contract in which InitWithId returns the instance, so setup can be chained before
 * setting the user and company and tracking screens and events.
 */
using RalleLia.ChronosApi.Models;

namespace RalleLia.Analytics
{
    public interface IAnalytics
    {
        IAnalytics InitWithId(string analyticsId);

        void SetUserId(string id);

        void SetCompanyData(long customerId, string customerName);

        void TrackScreenAsync(string screen);

        void SendEventAsyc(string category, string eventToTrack);
    }
}

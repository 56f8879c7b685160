/*
 * Fetches the available time zones as a string-to-string dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ITimeZoneApiClient: IBaseApiClient
    {
        Task<Dictionary<string, string>> GetTimeZonesAsync();
    }
}

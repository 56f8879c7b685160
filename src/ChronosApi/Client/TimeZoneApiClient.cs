/*
 * Fetches the server's time-zone map as string pairs from the TimeZones controller root.
 */
using RalleLia.ChronosApi.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
  public class TimeZoneApiClient : BaseApiClient, ITimeZoneApiClient
  {
    public TimeZoneApiClient() : base()
    {
      BaseURL += "TimeZones/";
    }

    public async Task<Dictionary<string, string>> GetTimeZonesAsync()
    {
      var data = await GetAsync("");
      Dictionary<string, string> result = null;
      // An empty reply gives an empty dictionary, while malformed JSON is swallowed and leaves
      // null, so callers must handle both.
      if (!string.IsNullOrEmpty(data))
      {
        try
        {
          result = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);
        }
        catch (System.Exception) { }
      }
      else
      { result = new Dictionary<string, string>(); }

      return result;
    }
  }
}

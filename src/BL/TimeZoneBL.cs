/*
 * Reads the server's time-zone map of string pairs. It can also return the map inverted, so that
 * each original value becomes a key and points back to its original key.
 */
using RalleLia.ChronosApi.Client;
using RalleLia.ChronosApi.Exceptions;
using RalleLia.ChronosApi.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class TimeZoneBL
    {
        private ITimeZoneApiClient _timeZoneApiClient;
        public TimeZoneBL(ITimeZoneApiClient timeZoneApiClient)
        {
            _timeZoneApiClient = timeZoneApiClient;
        }

        public async Task<Dictionary<string, string>> GetTimeZonesAsync()
        {
            return await _timeZoneApiClient.GetTimeZonesAsync();
        }

        /// <summary>
        /// A null map from the client yields null, not an empty dictionary. If two keys share a
        /// value, Dictionary.Add throws ArgumentException and the catch rethrows it unchanged, so
        /// no partial result is returned.
        /// </summary>
        public async Task<Dictionary<string, string>> GetTimeZonesDescriptionAsKeyAsync()
        {
            Dictionary<string, string> dictReverse = null;
            try
            {
                var dictTimeZones = await _timeZoneApiClient.GetTimeZonesAsync();

                if (dictTimeZones != null)
                {
                    dictReverse = new Dictionary<string, string>();

                    foreach (var item in dictTimeZones)
                    {
                        dictReverse.Add(item.Value, item.Key);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return dictReverse;
        }
    }
}

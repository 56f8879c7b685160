/*
 * Supplies the server's time-zone list through an injected store, either as returned (id to
 * description) or inverted so a chosen description can be mapped back to its id.
 */
using RalleLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Exceptions;

namespace RalleLia.BL
{
    public class TimeZonesBL
    {
        private ITimeZones timeZonesStore;

        /// <summary>
        /// The store defaults to null, and both methods call it without checking.
        /// </summary>
        public TimeZonesBL(ITimeZones _timeZonesStore = null)
        {
            timeZonesStore = _timeZonesStore;
        }

        /// <summary>
        /// Return the timezones from the server.
        /// Key: TimeZone ID
        /// Value: TimeZone description
        /// </summary>
        /// <returns>Key: TimeZone ID / Value: TimeZone description</returns>
        public async Task<Dictionary<string, string>> GetTimeZonesAsync()
        {

            try
            {
                return await timeZonesStore.GetTimeZonesAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Return the timezones from the server.
        /// Key: TimeZone description 
        /// Value: TimeZone ID
        /// </summary>
        /// Key: TimeZone description 
        /// Value: TimeZone ID
        /// <exception cref="RentariaException">Custom exception from rentaria operations</exception>
        public async Task<Dictionary<string, string>> GetTimeZonesDescriptionAsKeyAsync()
        {
            Dictionary<string, string> dictReverse = null;

            try
            {
                var dictTimeZones = await timeZonesStore.GetTimeZonesAsync();

                if (dictTimeZones != null)
                {
                    dictReverse = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> kvp in dictTimeZones)
                    {
                        // Add throws on a repeated description. That exception is rethrown by the
                        // general catch below.
                        dictReverse.Add(kvp.Value, kvp.Key);
                    }
                }
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

            // Null when the store returned null.
            return dictReverse;
        }
    }
}

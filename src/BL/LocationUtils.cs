/*
 * Reads the device position through the Geolocator plugin, can turn it into a readable address,
 * and records the outcome in GeoInformation.Source. A position in
 * GlobalVariables.PeriodicGeoLocation less than two minutes old is reused instead of querying the
 * GPS. A fresh fix with both coordinates rewrites that shared entry with the current UTC time.
 * CheckPeriodicLocationAsync refreshes the entry when it is missing or older than ten minutes, and
 * AreLocationServicesEnabled runs the same availability test without requesting a position.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System.Threading;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;

namespace RalleLia.BL
{
    public class LocationUtils
    {
        /// <summary>
        /// Exceptions raised while locating are turned into a Source value rather than rethrown,
        /// and Address starts as an empty string so callers can always read it.
        /// </summary>
        public static async Task<GeoInformation> GetLocationInformationAsync(bool doReverseGeocoding)
        {
            // Marks coordinates taken from the shared cache so the cache is not rewritten with its
            // own values at the end.
            bool isCachedPosition = false; 
            var geoInformation = new GeoInformation();
            geoInformation.Address = "";
            if (CrossGeolocator.IsSupported){
				var locator = CrossGeolocator.Current;
                CancellationToken token = new CancellationTokenSource().Token;
				try
				{
					if (locator.IsGeolocationAvailable)
					{

						if (locator.IsGeolocationEnabled)
						{
							Position position = null;

							//Check if we have a recent PeriodicGeoLocation we can use to not do another device GPS location.
							GlobalVariables gv = GlobalVariables.Instance;

							if (gv.PeriodicGeoLocation != null)
							{
								var dif = DateTime.UtcNow.Subtract(gv.PeriodicGeoLocation.Date);
                                // Example: a cached fix from 90 seconds ago gives 1.5 minutes and
                                // is reused, while one from 3 minutes ago leads to a new GPS
                                // request.
                                if (dif.TotalMinutes < 2)
                                {
                                    position = new Position();
                                    position.Latitude = gv.PeriodicGeoLocation.Latitude;
                                    position.Longitude = gv.PeriodicGeoLocation.Longitude;
                                    isCachedPosition = true;
                                }
							}

                            if(position == null){
								TimeSpan timeout = TimeSpan.FromMinutes(1);
								// Waits up to one minute for a fresh fix.
								position = await locator.GetPositionAsync(timeout, token, false);
                            }
							
							if (position != null)
							{
								geoInformation.Latitude = position.Latitude;
								geoInformation.Longitude = position.Longitude;
								// Source is GPS even when the coordinates came from the cache.
								geoInformation.Source = ELocationSource.GPS;
                                geoInformation.Address = "";

								//Geocoding must be done
								if (doReverseGeocoding)
								{
									// Only the first address is used; if there is none, the
									// address fields stay unset and Address stays empty.
									Address address = (await locator.GetAddressesForPositionAsync(position, null)).FirstOrDefault();
									if (address != null)
									{
										string name = address.Thoroughfare ?? "";
										string postalNumber = address.SubThoroughfare ?? "";
										string city = address.Locality ?? "";
										// Example: "Main St", "5", "Springfield" and "Spain" give
										// "Main St 5 , Springfield (Spain)"; missing parts leave
										// extra spaces instead of being dropped.
										if (city.Length > 0) city = ", " + city;
										string country = address.CountryName ?? "";
										if (country.Length > 0) country = "(" + country + ")";
										// These fields keep the raw values, which may be null,
										// unlike the padded strings used to build Address.
										geoInformation.Street = address.Thoroughfare;
										geoInformation.PostalCode = address.PostalCode;
										geoInformation.Locality = address.Locality;
										geoInformation.Address = name + " " + postalNumber + " " + city + " " + country;
										geoInformation.CountryCode = address.CountryCode;
										geoInformation.CountryName = address.CountryName;
										geoInformation.State = address.SubAdminArea;
									}
								}
							}
							else
							{
								geoInformation.Source = ELocationSource.CannotDetect;
							}
						}
						else
						{
							geoInformation.Source = ELocationSource.NotAuthorized;
						}
					}
                    else
                    {
                        geoInformation.Source = ELocationSource.NotAuthorized;
                    }
				}
				catch (Exception ex)
				{
					// If coordinates were already set, for instance when reverse geocoding throws
					// after a fix, the result keeps Source GPS and its coordinates; only failures
					// before a fix are classified.
					if (!geoInformation.Latitude.HasValue)
					{
						var geoEx = ex as GeolocationException;
						// An Unauthorized geolocation error maps to NotAuthorized; any other
						// exception maps to CannotDetect.
						geoInformation.Source = (geoEx != null && geoEx.Error == GeolocationError.Unauthorized) ? ELocationSource.NotAuthorized : ELocationSource.CannotDetect;
					}
				}
			}else{
				geoInformation.Source = ELocationSource.NotAuthorized;
			}

            // we only update the periodic location if there was no cached location.
            if (isCachedPosition == false && geoInformation != null)
            {
                if (geoInformation.Latitude.HasValue)
                {
                    if (geoInformation.Longitude.HasValue)
                    {
                        try
                        {
                            GlobalVariables gv = GlobalVariables.Instance;
                            gv.PeriodicGeoLocation = new PeriodicGeoLocation();
                            gv.PeriodicGeoLocation.Latitude = Convert.ToDouble(geoInformation.Latitude);
                            gv.PeriodicGeoLocation.Longitude = Convert.ToDouble(geoInformation.Longitude);
                            // Both the two-minute reuse check and the ten-minute refresh check
                            // measure against this UTC timestamp.
                            gv.PeriodicGeoLocation.Date = DateTime.UtcNow;
                        }
                        catch { }
                    }
                }
            }

			return geoInformation;
        }

        /// <summary>
        /// Example: an entry stored 11 minutes ago triggers a GPS refresh, and one stored exactly
        /// 10 minutes ago does not, because the test is strictly greater than ten.
        /// </summary>
        public static async Task CheckPeriodicLocationAsync()
        {
            GlobalVariables gv = GlobalVariables.Instance;
            if (gv.PeriodicGeoLocation != null)
            {
                var dif = DateTime.UtcNow.Subtract(gv.PeriodicGeoLocation.Date);
                if (dif.TotalMinutes > 10)
                {
                    await GetLocationInformationAsync(false);
                }
            }
            else
            {
                await GetLocationInformationAsync(false);
            }
        }


		/// <summary>
		/// Returns false when the plugin is unsupported, and true only when geolocation is both
		/// available and enabled.
		/// </summary>
		public static bool AreLocationServicesEnabled(){
            bool rV = false;

			if (CrossGeolocator.IsSupported)
			{
				var locator = CrossGeolocator.Current;
				rV = (locator.IsGeolocationAvailable && locator.IsGeolocationEnabled);
			}

            return rV;
		}
    }
}

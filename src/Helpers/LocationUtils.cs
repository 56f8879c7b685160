/*
 * Gets the device position through the Geolocator plugin and keeps the logged user's last fix in
 * SessionData.PeriodicGeoLocation as a short-lived cache. GetLocationInformationAsync reuses that
 * cache while it is under two minutes old; otherwise it asks the OS, can reverse-geocode an
 * address, and maps unavailability or errors to an ELocationSource value.
 * CheckPeriodicLocationAsync and GetLocationsAttemptsAsync both call it to refresh the cache: the
 * first when the stored fix is missing or over ten minutes old, the second several times before a
 * time record. AreLocationServicesEnabled reports availability without requesting a position.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RalleLia.Exceptions;

namespace RalleLia.Helpers
{
    public class LocationUtils
    {

        public static async Task<GeoInformation> GetLocationInformationAsync(bool doReverseGeocoding, User user)
        {
            // Set when the fix comes from SessionData, so the final block doesn't rewrite the
            // cache and its timestamp keeps the time of the real fix.
            bool isCachedPosition = false;

            GeoInformation geoInformation = new GeoInformation();
            // Address starts empty rather than null, so callers get "" when reverse geocoding is
            // not done or finds nothing.
            geoInformation.Address = "";

            if (CrossGeolocator.IsSupported)
            {
                var locator = CrossGeolocator.Current;
                var cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;

                try
                {
                    if (locator.IsGeolocationAvailable)
                    {
                        if (locator.IsGeolocationEnabled)
                        {
                            Position position = null;

                            //Compruebo si tengo una localización cacheada en Session
                            if (user == SessionData.LoggedUser && SessionData.PeriodicGeoLocation != null)
                            {
                                DateTime tsNow = System.DateTime.UtcNow;
                                TimeSpan tsSpan = tsNow.Subtract(SessionData.PeriodicGeoLocation.Date);

                                // Example: a fix stored 90 seconds ago is 1.5 minutes old and is
                                // reused, while one stored 150 seconds ago is 2.5 minutes old and
                                // a new position is requested; other users never read the cache.
                                if (tsSpan.TotalMinutes < 2)
                                {
                                    position = new Position();
                                    position.Latitude = SessionData.PeriodicGeoLocation.Latitude;
                                    position.Longitude = SessionData.PeriodicGeoLocation.Longitude;

                                    isCachedPosition = true;
                                }
                            }


                            //Solicito al SO las coordenadas actuales
                            if (position == null)
                            {
                                var timespan = TimeSpan.FromMinutes(1);
                                // Waits up to one minute for a fix; any exception from this call
                                // lands in the catch below and is reported as NotAuthorized.
                                position = await locator.GetPositionAsync(timespan, token, false);
                            }

                            // A null position returned without an exception is the only case
                            // reported as CannotDetect.
                            if (position == null)
                            {
                                geoInformation.Source = ELocationSource.CannotDetect;
                            }
                            else
                            {
                                geoInformation.Latitude = position.Latitude;
                                geoInformation.Longitude = position.Longitude;
                                geoInformation.Source = ELocationSource.GPS;
                                geoInformation.Address = "";

                                if (doReverseGeocoding == true)
                                {
                                    var viewModel = await locator.GetAddressesForPositionAsync(position);
                                    // Only the first geocoded address is used; if there is none,
                                    // Address stays empty and the street fields stay unset.
                                    var address = viewModel.FirstOrDefault();

                                    if (address != null)
                                    {

                                        string calle = address.Thoroughfare ?? "";
                                        string numero = address.SubThoroughfare ?? "";
                                        string localidad = address.Locality ?? "";
                                        if (localidad.Length > 0)
                                        {
                                            localidad = ", " + localidad;
                                        }
                                        string pais = address.CountryName ?? "";
                                        if (pais.Length > 0)
                                        {
                                            pais = "(" + pais + ")";
                                        }

                                        geoInformation.Street = address.Thoroughfare;
                                        geoInformation.PostalCode = address.PostalCode;
                                        geoInformation.Locality = address.Locality;

                                        // Example: street "Main St", number "5", locality
                                        // "Springfield" and country "Utopia" give "Main St 5 ,
                                        // Springfield (Utopia)"; the fixed spaces remain when
                                        // parts are empty.
                                        geoInformation.Address = calle + " " + numero + " " + localidad + " " + pais;
                                        geoInformation.CountryCode = address.CountryCode;
                                        geoInformation.CountryName = address.CountryName;
                                        geoInformation.State = address.SubAdminArea;
                                    }
                                }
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
                catch
                {
                    // Any exception, including one from the position or geocoding calls, is
                    // reported as NotAuthorized, and Latitude, Longitude and Address keep whatever
                    // was set before it.
                    geoInformation.Source = ELocationSource.NotAuthorized;
                }
            }
            else
            {
                geoInformation.Source = ELocationSource.NotAuthorized;
            }

            //Almaceno la última ubicación para los controles periódicos
            if (user == SessionData.LoggedUser && !isCachedPosition && geoInformation != null)
            {
                // Coordinates are cached whenever they were set, even if reverse geocoding failed
                // afterwards; conversion errors are swallowed so a cache write never fails the
                // lookup.
                if (geoInformation.Latitude != null && geoInformation.Longitude != null)
                {
                    try
                    {
                        SessionData.PeriodicGeoLocation = new PeriodicGeoLocation();
                        SessionData.PeriodicGeoLocation.Latitude = Convert.ToDouble(geoInformation.Latitude);
                        SessionData.PeriodicGeoLocation.Longitude = Convert.ToDouble(geoInformation.Longitude);
                        SessionData.PeriodicGeoLocation.Date = System.DateTime.UtcNow;
                    }
                    catch { }
                }
            }

            return geoInformation;
        }

        public static async Task CheckPeriodicLocationAsync(User user)
        {
            //Solo se obtiene para el usuario logueado
            if (user == SessionData.LoggedUser)
            {
                if (SessionData.PeriodicGeoLocation != null)
                {
                    DateTime tsNow = System.DateTime.UtcNow;
                    TimeSpan tsSpan = tsNow.Subtract(SessionData.PeriodicGeoLocation.Date);

                    // Example: a fix 9 minutes old is left alone, while one 11 minutes old
                    // triggers a fresh request, which skips the two-minute cache and stores the
                    // new fix.
                    if (tsSpan.TotalMinutes > 10)
                    {
                        await GetLocationInformationAsync(false, user);
                    }
                }
                else
                {
                    await GetLocationInformationAsync(false, user);
                }
            }
        }

        public static bool AreLocationServicesEnabled()
        {
            bool areLocationServicesEnabled = false;
            if (CrossGeolocator.IsSupported)
            {
                var locator = CrossGeolocator.Current;

                // False when the plugin is unsupported, the device has no geolocation, or
                // geolocation is switched off.
                areLocationServicesEnabled = locator.IsGeolocationAvailable && locator.IsGeolocationEnabled;
            }

            return areLocationServicesEnabled;
        }

        public static async Task GetLocationsAttemptsAsync(User user)
        {
            try
            {
                //Se realiza una serie de intentos para obtener la ubicación antes de fichar porque si la localización no es requerida, en ocasiones no se puede obtener la ubicación en el momento del fichaje
                int nAttemps = 0;

                do
                {
                    // Only for users required to send their location with a time record, and only
                    // when when-in-use permission is already granted; permission is checked here,
                    // never requested.
                    if (user.RequestLocationOnTimeRecord == true)
                    {
                        var accessStatus = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.LocationWhenInUse>();
                        if (accessStatus == PermissionStatus.Granted)
                        {
                            // For the logged user, once an attempt stores a fix, later attempts
                            // within two minutes just read the cache, so new OS requests happen
                            // only while earlier attempts have failed.
                            await GetLocationInformationAsync(false, user);
                        }
                    }

                    nAttemps++;
                    // The do-while runs at least once even if LOCATIONATTEMPTS is zero or less,
                    // with a 500 ms pause after each attempt.
                    await Task.Delay(500);

                } while (nAttemps < Startup.LOCATIONATTEMPTS);
            }
            catch (Exception)
            {
                //Error que se produce pero no es controlado. 
            }
        }
    }
}

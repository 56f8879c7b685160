/*
 * Fetches licence information from the 'Licences/' endpoints: the current licence, and three
 * yes/no checks of whether the account has been premium overall, on Android or on iOS.
 * GetLicenceAsync deserializes the JSON and then fills ExpiresDate by parsing the
 * ExpiresDateInString text. The boolean checks read the response as a JSON boolean and return
 * false when it is null.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class LicencesDataStore : BaseDataStore, ILicences
    {
        public LicencesDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Licences/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }
        }

        public async Task<Licence> GetLicenceAsync()
        {
            try
            {
                var content = await GetAsync("GetLicences", true);
                Licence licence = null;
                // A null response gives a null licence, which the next check skips and the method
                // returns as is.
                if (content != null)
                {
                    licence = JsonConvert.DeserializeObject<Licence>(content);
                }
                if (licence != null && !string.IsNullOrEmpty(licence.ExpiresDateInString))
                {
                    try
                    {
                        // The text must be exactly fourteen digits: year, month, day, 24-hour
                        // hour, minute and second. Any other shape throws, and the exception is
                        // swallowed below, so ExpiresDate keeps whatever value deserialization
                        // gave it.
                        licence.ExpiresDate = DateTime.ParseExact(licence.ExpiresDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        //Ignore
                    }
                }
                return licence;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> HasItBeenPremium()
        {
            try
            {
                var content = await GetAsync("HasItBeenPremium", true);

                // Null content short-circuits to false without deserializing. Otherwise the text
                // 'true' or 'false' is parsed as a JSON boolean.
                return (content != null && JsonConvert.DeserializeObject<bool>(content));
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> HasItBeenPremiumAndroid()
        {
            try
            {
                // Works the same way as HasItBeenPremium; only the endpoint name differs.
                var content = await GetAsync("HasItBeenPremiumAndroid", true);

                return (content != null && JsonConvert.DeserializeObject<bool>(content));
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> HasItBeenPremiumIOS()
        {
            try
            {
                // Works the same way as HasItBeenPremium; only the endpoint name differs.
                var content = await GetAsync("HasItBeenPremiumIOS", true);

                return (content != null && JsonConvert.DeserializeObject<bool>(content));
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}

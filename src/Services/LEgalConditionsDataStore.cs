/*
 * Queries and records acceptance of legal conditions, identified by an ELegalConditionType,
 * through the 'LegalConditions/' endpoints. The two boolean methods compare the raw response text
 * case-insensitively with 'TRUE'. GetLastVersionAsync deserializes the text into a LegalCondition
 * instead. The constructor sets BaseURL and the shared HttpClient used by the inherited helpers.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class LEgalConditionsDataStore : BaseDataStore, ILegalConditions
    {

        public LEgalConditionsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "LegalConditions/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }
        }

        public async Task<bool> HasSignedLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                // A defined enum member is interpolated by its name, so the query carries the
                // member name rather than its numeric value.
                var content = await GetAsync($"HasSignedLastVersion?type={type}", true);

                // ToUpper makes 'true' and 'True' count as true, and any other text returns false.
                // A null response throws NullReferenceException, which is rethrown.
                if (content.ToUpper() == "TRUE")
                    return true;
                else
                    return false;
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

        public async Task<bool> SignLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                // Signing is done with a GET request, and the reply is read the same way as in
                // HasSignedLastVersionAsync.
                var content = await GetAsync($"SignLastVersion?type={type}", true);

                if (content.ToUpper() == "TRUE")
                    return true;
                else
                    return false;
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

        public async Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                LegalCondition legalCondition = null;
                // This request passes false as the last argument, unlike the two methods above.
                var content = await GetAsync($"GetLastVersion?type={type}", false);

                // Only null is checked before deserializing; empty text is not tested here.
                if (content != null)
                    legalCondition = JsonConvert.DeserializeObject<LegalCondition>(content);

                return legalCondition;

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

using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class LegalConditionsClient : BaseApiClient,ILegalConditionsClient
    {
        public LegalConditionsClient():base()
        {
            this.BaseURL += "LegalConditions/";
        }
        
        /// <summary>
        /// Returns the last version of the legal conditions document
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public async Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type)
        {
            LegalCondition result = null;

            var response = await GetAsync($"GetLastVersion?type={type}");
            if (response != null)
            {
                result = JsonConvert.DeserializeObject<LegalCondition>(response);
            }

            return result;
        }

        /// <summary>
        /// Determines if the user has signed the last version
        /// </summary>
        /// <returns></returns>
        public async Task<bool> HasSignedLastVersion(ELegalConditionType type)
        {
            var response = await GetAsync($"HasSignedLastVersion?type={type}");
            return response.ToUpper() == "TRUE";
        }

        /// <summary>
        /// Returns if the user has signed the last version of the document
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SignLastVersion(ELegalConditionType type)
        {
            var response = await GetAsync($"SignLastVersion?type={type}");
            return response.ToUpper() == "TRUE";
        }
    }
}

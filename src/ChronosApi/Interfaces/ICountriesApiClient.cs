/*
 * Country lookup contract. Unlike most clients here it does not extend IBaseApiClient, so it takes
 * no access token.
 */
using RalleLia.ChronosApi.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ICountriesApiClient
    {
        Task<List<CountryISO3166>> GetAllAsync();

        /// <summary>
        ///  Given a country code returns the list of states.
        /// </summary>
        /// <param name="countryCode">Code of the country in ISO 3166-1 "alpha-2"</param>
        /// <returns></returns>
        Task<List<string>> GetCountryStatesAsync(string countryCode);
    }
}

/*
 * Static helpers that fetch the list of countries or one country's states, each creating a new
 * countries API client per call and returning its awaited result unchanged.
 */
using RalleLia.ChronosApi.Client;
using RalleLia.ChronosApi.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class CountriesUtils
    {
        public static async Task<List<CountryISO3166>> GetAllAsync()
        {
            CountriesApiClient _Client = new CountriesApiClient();
            return await _Client.GetAllAsync();
        }

        public static async Task<List<string>> GetCountryStatesAsync(string countryCode)
        {
            CountriesApiClient _Client = new CountriesApiClient();
            // The country code is passed on as given, with no checking here.
            return await _Client.GetCountryStatesAsync(countryCode);
        }
    }
}

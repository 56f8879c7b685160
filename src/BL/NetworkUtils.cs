/*
 * Tests internet reachability with a GET to the Google home page and a five-second timeout. It
 * returns true only for a success status code, and false on any exception, including a timeout.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.BL
{
	public class NetworkUtils
    {
        public NetworkUtils()
        {
        }

		public static async Task<bool> CheckInternetConnectionAsync()
        {
            bool result = false;
            try
            {
                using (HttpClient httpClient = new HttpClient { Timeout = new TimeSpan(0, 0, 5), BaseAddress = new Uri("https://www.google.com") })
                using (HttpResponseMessage response = await httpClient.GetAsync("/"))

                result = response.IsSuccessStatusCode;
            }catch{}


            return result;

        }


    }
}

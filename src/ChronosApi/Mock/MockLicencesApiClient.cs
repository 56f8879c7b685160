/*
 * ILicencesApiClient implementation that reports no licence: GetLicencesAsync yields null, so
 * callers must cope with a null Licence, and HasItBeenPremium yields false.
 */
using System.Threading.Tasks;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;

namespace RalleLia.ChronosApi.Mock
{
    public class MockLicencesApiClient : ILicencesApiClient
    {
        public MockLicencesApiClient()
        {
        }

        public async Task<Licence> GetLicencesAsync()
        {
            return null;
        }

        public async Task<bool> HasItBeenPremium()
        {
            return false;
        }


        public void SetAccessToken(string accessToken)
        {
        }
    }
}

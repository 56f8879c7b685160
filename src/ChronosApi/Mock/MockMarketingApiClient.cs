/*
 * IMarketingClient implementation whose SendMessageToMarketingAsync completes at once with true
 * for any message, and whose SetAccessToken ignores the token.
 */
using System.Threading.Tasks;
using RalleLia.ChronosApi.Interfaces;

namespace RalleLia.ChronosApi.Mock
{
    public class MockMarketingApiClient : IMarketingClient
    {
        public MockMarketingApiClient()
        {
        }

        public async Task<bool> SendMessageToMarketingAsync(string message)
        {
            return true;
        }

        public void SetAccessToken(string accessToken)
        {
        }
    }
}

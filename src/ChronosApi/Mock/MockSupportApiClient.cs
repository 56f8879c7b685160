/*
 * ISupportClient implementation: SendMessageToSupportAsync returns true at once for any message,
 * and SetAccessToken ignores its token.
 */
using System.Threading.Tasks;
using RalleLia.ChronosApi.Interfaces;

namespace RalleLia.ChronosApi.Mock
{
    public class MockSupportApiClient : ISupportClient
    {
        public MockSupportApiClient()
        {
        }

        public async Task<bool> SendMessageToSupportAsync(string message)
        {
            return true;
        }

        public void SetAccessToken(string accessToken)
        {
        }
    }
}

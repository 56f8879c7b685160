/*
 * Thin business layer for contacting support: it forwards a message text to the injected support
 * client and returns that client's success flag unchanged.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class SupportBL
    {
        private ISupportClient _supportClient;

        public SupportBL(ISupportClient supportClient)
        {
            _supportClient = supportClient;
        }

        public async Task<bool> SendMessageToSupportAsync(string message)
        {
            return await _supportClient.SendMessageToSupportAsync(message);
        }
    }
}

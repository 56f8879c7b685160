/*
 * Marketing message contract with the same shape as ISupportClient, differing only in the team the
 * message targets.
 */
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IMarketingClient : IBaseApiClient
    {
        /// <summary>
        /// Send a message to marketing team
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>True if sent, False if not.</returns>
        Task<bool> SendMessageToMarketingAsync(string message);
    }
}

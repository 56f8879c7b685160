/*
 * Support message contract with the same shape as IMarketingClient, differing only in the team the
 * message targets.
 */
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ISupportClient: IBaseApiClient
    {
        /// <summary>
        /// Send a message to support team
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>True if sent, False if not.</returns>
        Task<bool> SendMessageToSupportAsync(string message);
    }
}

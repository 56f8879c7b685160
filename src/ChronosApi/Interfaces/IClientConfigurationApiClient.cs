/*
 * Fetches notification hub details from the server through a client that takes an access token.
 */
using RalleLia.ChronosApi.Models;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IClientConfigurationApiClient: IBaseApiClient
    {
        Task<NotificationsHubInfo> GetNotificationHubInfoAsync();
    }
}

/*
 * Passes requests for notification hub connection details straight through to an injected
 * configuration API client, adding no logic of its own, so callers get exactly what the client
 * returns.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class ClientConfigurationBL
    {
        #region Fields

        /// <summary>
        /// Set only by the constructor; a null client is stored as given and fails on the first
        /// call.
        /// </summary>
        private IClientConfigurationApiClient _ClientConfigurationApiClient;

        #endregion Fields

        #region Constructors

        public ClientConfigurationBL(IClientConfigurationApiClient clientConfigurationApiClient)
        {
            _ClientConfigurationApiClient = clientConfigurationApiClient;
        }

        #endregion Constructors

        #region Methods

        public async Task<NotificationsHubInfo> GetNotificationHubInfoAsync()
        {
            return await _ClientConfigurationApiClient.GetNotificationHubInfoAsync();
        }

        #endregion Methods
    }
}

/*
 * Sends a free-text message through an injected IMarketing store and returns the store's bool as
 * is. Any failure from the store is rethrown to the caller.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Interfaces;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class MarketingBL
    {
        IMarketing marketingStore;
        public MarketingBL(IMarketing _marketingStore = null)
        {
            marketingStore = _marketingStore;
        }

        /// <summary>
        /// The message is forwarded unchanged; nothing here checks whether it is null or empty.
        /// </summary>
        public async Task<bool> SendMessageToMarketingAsync(string message)
        {
            try
            {
                return await marketingStore.SendMessageToMarketingAsync(message);
            }

            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

/*
 * Passes licence queries to an injected ILicences store. One call fetches the current licence.
 * Three calls return whether premium status has been held: overall, on Android only and on iOS
 * only. Results come back unchanged, and failures are rethrown.
 */
using RalleLia.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Models;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class LicencesBL
    {
        /// <summary>
        /// Set only by the constructor; every method calls through it.
        /// </summary>
        ILicences licencesStore;
        public LicencesBL(ILicences _licencesStore = null)
        {
            licencesStore = _licencesStore;
        }

        public async Task<Licence> GetLicenceAsync()
        {
            try
            {
                return await licencesStore.GetLicenceAsync();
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

        /// <summary>
        /// The store method has no Async suffix but is still awaited. The result is returned
        /// unchanged.
        /// </summary>
        public async Task<bool> HasItBeenPremiumAsync()
        {
            try
            {
                return await licencesStore.HasItBeenPremium();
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

        /// <summary>
        /// Asks the Android-specific store check; HasItBeenPremiumAsync uses a separate store
        /// method.
        /// </summary>
        public async Task<bool> HasItBeenPremiumAndroidAsync()
        {
            try
            {
                return await licencesStore.HasItBeenPremiumAndroid();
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

        /// <summary>
        /// iOS counterpart of the Android check above; the same pass-through pattern.
        /// </summary>
        public async Task<bool> HasItBeenPremiumIOSAsync()
        {
            try
            {
                return await licencesStore.HasItBeenPremiumIOS();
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

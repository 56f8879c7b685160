/*
 * Passes legal-conditions checks to an injected ILegalConditions store, using the condition type
 * to pick the document. A caller can check whether the latest version of a condition type has been
 * signed, fetch that version, and sign it. Each method returns the store's result unchanged and
 * rethrows any failure.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Interfaces;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class LegalConditionsBL
    {
        ILegalConditions legalConditionsStore;
        public LegalConditionsBL(ILegalConditions _legalConditionsStore = null)
        {
            legalConditionsStore = _legalConditionsStore;
        }

        /// <summary>
        /// Returns the store's answer as is. Both the version lookup and the signed state are
        /// worked out by the store.
        /// </summary>
        public async Task<bool> HasSignedLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                return await legalConditionsStore.HasSignedLastVersionAsync(type);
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
        /// Returns the store's bool unchanged, so a false from the store is passed on rather than
        /// raised as an error.
        /// </summary>
        public async Task<bool> SignLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                return await legalConditionsStore.SignLastVersionAsync(type);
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
        /// Uses the same ELegalConditionType key as the check and sign methods above.
        /// </summary>
        public async Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type)
        {
            try
            {
                return await legalConditionsStore.GetLastVersionAsync(type);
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

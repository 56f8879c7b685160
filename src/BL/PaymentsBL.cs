/*
 * Passes subscription and payment calls to an injected IPayments store. GetSubscriptionPage adds
 * the device language to the request. The Apple and Android receipt methods turn any failure into
 * false instead of rethrowing it. The other methods return the store's result unchanged and
 * rethrow failures, so a caller handles errors differently depending on the method.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class PaymentsBL
    {
        /// <summary>
        /// Set only by the constructor; every method calls through it.
        /// </summary>
        IPayments paymentsStore;
        public PaymentsBL(IPayments _paymentsStore = null)
        {
            paymentsStore = _paymentsStore;
        }

        public async Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences)
        {
            try
            {
                // The language comes from LanguageUtils.Detect() on each call, not from the
                // caller. The returned string is whatever the store gives back for that interval,
                // licence count and language.
                return await paymentsStore.GetSubscriptionPage(interval, numberOfLicences, LanguageUtils.Detect());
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

        public async Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences)
        {
            try
            {
                // Sends the interval and licence count unchanged and returns nothing. The caller
                // learns of a problem only through an exception.
                await paymentsStore.RequestModifySubscriptionAsync(interval, numberOfLicences);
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

        public async Task<double> GetPlanPriceAsync(EProductPlans plan, ELicenceInterval interval)
        {
            try
            {
                // Returns the price as a double exactly as the store gives it. No rounding or
                // currency handling is done here.
                return await paymentsStore.GetPlanPriceAsync(plan, interval);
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

        public async Task<ScheduleChange> GetScheduledChangesAsync()
        {
            try
            {
                return await paymentsStore.GetScheduledChangesAsync();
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

        public async Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode)
        {
            try
            {
                return await paymentsStore.ProcessApplePaymentAsync(receipt, promotionalCode);
            }
            catch (RentariaException)
            {
                // Unlike the rest of the layer, a failure here becomes false, so the caller gets
                // the same value for a failed call as for a store that answered false.
                return false;
            }
            catch (Exception)
            {
                
                return false;
            }
        }

        public async Task<bool> ProcessAndroidPaymentAsync(AndroidReceipt receipt, string promotionalCode)
        {
            try
            {
                // Same contract as the Apple method: it returns the store's bool on success and
                // false on any exception.
                return await paymentsStore.ProcessAndroidPaymentAsync(receipt, promotionalCode);
            }
            catch (RentariaException)
            {
                return false;
            }
            catch (Exception)
            {
             
                return false;
            }
        }
    }
}

/*
 * Thin business layer over the payment API client. Each method forwards its arguments to the
 * matching IPaymentApiClient call and returns the result unchanged. GetSubscriptionPage is the one
 * exception: it also adds the value of LanguageUtils.Detect().
 */
using System;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;

namespace RalleLia.BL
{
	public class PaymentBL
    {
        private IPaymentApiClient _paymentApiClient;

        public PaymentBL(IPaymentApiClient paymentApiClient)
        {
            _paymentApiClient = paymentApiClient;
        }

		/// <summary>
		/// The language is detected at call time, so each request carries whatever Detect returns
		/// at that moment.
		/// </summary>
		public async Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences)
        {
            return await _paymentApiClient.GetSubscriptionPage(
                              interval,
                              numberOfLicences,
                              LanguageUtils.Detect()
                          );
        }

		public async Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences)
        {
            await _paymentApiClient.RequestModifySubscriptionAsync(
                              interval,
                              numberOfLicences
                          );
        }

        public async Task<double> GetPlanPriceAsync(
                          EProductPlans plan,
                          ELicenceInterval interval)
        {
            return await _paymentApiClient.GetPlanPriceAsync(plan, interval);
        }

		public async Task<ScheduleChange> GetScheduledChangesAsync()
        {
            return await _paymentApiClient.GetScheduledChangesAsync();
        }

		/// <summary>
		/// Receipt and promotional code are passed through exactly as given; this layer checks
		/// neither.
		/// </summary>
		public async Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode)
        {
            return await _paymentApiClient.ProcessApplePaymentAsync(receipt, promotionalCode);
        }
    }
}

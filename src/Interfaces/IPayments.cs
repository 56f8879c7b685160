/*
 * Contract for payments. It covers a subscription page, modifying a subscription, plan price
 * lookup, scheduled changes, and processing Apple or Android receipts with a promotional code.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IPayments
    {
        /// <summary>
        /// Takes an interval, a licence count and a language, and returns a string.
        /// </summary>
        Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences, ELanguages language);
        Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences);
        Task<double> GetPlanPriceAsync(EProductPlans plan, ELicenceInterval interval);
        Task<ScheduleChange> GetScheduledChangesAsync();
        /// <summary>
        /// Both receipt calls return a bool and take the promotional code as a plain string.
        /// </summary>
        Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode);
        Task<bool> ProcessAndroidPaymentAsync(AndroidReceipt receipt, string promotionalCode);
    }
}

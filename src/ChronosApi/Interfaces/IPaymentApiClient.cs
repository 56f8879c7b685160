/*
 * Payment contract: a subscription page as a string for a given interval, licence count and
 * language, subscription changes, plan prices as double, scheduled changes, and Apple receipt
 * processing with a promotional code.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IPaymentApiClient: IBaseApiClient
    {
        Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences, ELanguages language);
        Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences);
        Task<double> GetPlanPriceAsync(EProductPlans plan, ELicenceInterval interval);
        Task<ScheduleChange> GetScheduledChangesAsync();
        Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode);
    }
}

/*
 * Reads the current customer and updates its billing information, reporting the update's success
 * as a boolean.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Interfaces;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ICustomersApiClient: IBaseApiClient
    {
        Task<bool> UpdateBillingInformation(BillingInformation billingInformation);
        Task<Customer> GetCustomerAsync();
    }
}

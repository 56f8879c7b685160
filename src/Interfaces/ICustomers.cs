/*
 * Contract with one parameterless awaitable call that returns a Customer.
 */
using RalleLia.Models;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ICustomers
    {
        Task<Customer> GetCustomerAsync();
    }
}

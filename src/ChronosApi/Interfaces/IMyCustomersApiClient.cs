/*
 * CRUD contract for the customer's own clients. Adding takes AddMyCustomerDTO, updating and
 * reading by id use MyCustomerDTO, and deletion takes only the long id.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IMyCustomersApiClient : IBaseApiClient
    {
        Task<List<GetAllDTO>> GetAllAsync();
        Task AddAsync(AddMyCustomerDTO myCustomerDTO);
        Task UpdateAsync(MyCustomerDTO myCustomerDTO);
        Task DeleteAsync(long myCustomerId);
        Task<MyCustomerDTO> GetByIdAsync(long myCustomerId);
    }
}

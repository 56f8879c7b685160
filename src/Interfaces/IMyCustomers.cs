/*
 * Contract for customer records: get one by id, list all as summaries, add from an add-DTO,
 * update, or delete by id.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IMyCustomers
    {
        Task<MyCustomerDTO> GetByIdAsync(long myCustomerId);
        Task<List<GetAllDTO>> GetAllAsync();
        Task AddAsync(AddMyCustomerDTO myCustomerDTO);
        Task UpdateAsync(MyCustomerDTO myCustomerDTO);
        Task DeleteAsync(long myCustomerId);
    }
}

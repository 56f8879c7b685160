/*
 * Passes customer operations to an injected IMyCustomers store. Add and update take plain values
 * from the screen and build the DTO here, so callers do not need the DTO types. Reads and deletes
 * forward their arguments directly. All failures are rethrown.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class MyCustomersBL
    {
        /// <summary>
        /// Set only by the constructor; it must hold a store before any method is called.
        /// </summary>
        IMyCustomers myCustomersStore;
        public MyCustomersBL(IMyCustomers _myCustomersStore = null)
        {
            myCustomersStore = _myCustomersStore;
        }

        public async Task<MyCustomerDTO> GetByIdAsync(long myCustomerId)
        {
            try
            {
                return await myCustomersStore.GetByIdAsync(myCustomerId);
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
        /// Returns GetAllDTO items, a different type from the MyCustomerDTO returned by
        /// GetByIdAsync.
        /// </summary>
        public async Task<List<GetAllDTO>> GetAllAsync()
        {
            try
            {
                return await myCustomersStore.GetAllAsync();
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

        public async Task AddAsync(string name)
        {
            try
            {
                // Only Name is filled in. Every other field of the new DTO keeps its default when
                // it is sent to the store.
                AddMyCustomerDTO myCustomer = new AddMyCustomerDTO();
                myCustomer.Name = name;
                await myCustomersStore.AddAsync(myCustomer);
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

        public async Task UpdateAsync(long id, string name)
        {
            try
            {
                // The DTO is built from just the id and name. Any other MyCustomerDTO fields go to
                // the store at their default values.
                var myCustomer = new MyCustomerDTO();
                myCustomer.Id = id;
                myCustomer.Name = name;
                await myCustomersStore.UpdateAsync(myCustomer);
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

        public async Task DeleteAsync(long myCustomerId)
        {
            try
            {
                // The id is forwarded unchecked; what happens with an unknown id depends on the
                // store.
                await myCustomersStore.DeleteAsync(myCustomerId);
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

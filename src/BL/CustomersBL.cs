/*
 * Fetches the company account as a Customer from an injected ICustomers store and returns it
 * unchanged; both catch clauses rethrow, so store failures reach the caller.
 */
using System;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;

namespace RalleLia.BL
{
    #region public class CustomersBL
    public class CustomersBL
    {
        #region Private Attributes
        private ICustomers customersStore;
        #endregion

        #region Public Constructors
        /// <summary>
        /// The store defaults to null and GetCustomerAsync uses it without a check, so one must be
        /// passed in.
        /// </summary>
        public CustomersBL(ICustomers _customersStore = null)
        {
            this.customersStore = _customersStore;
        }
        #endregion

        #region Public Override Methods: Get
        public async Task<Customer> GetCustomerAsync()
        {
            try
            {
                return await customersStore.GetCustomerAsync();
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
        #endregion
    }
    #endregion
}

/*
 * Asks an injected ICheckConnection store whether the server can be reached and turns every
 * failure into false, so callers get a plain yes or no and never an exception from the check.
 */
using System;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Interfaces;

namespace RalleLia.BL
{
    #region public class CheckConnectionBL
    public class CheckConnectionBL
    {
        #region Private Attributes
        private ICheckConnection checkConnectionStore;
        #endregion

        #region Public Constructors
        public CheckConnectionBL(ICheckConnection _checkConnectionStore = null)
        {
            this.checkConnectionStore = _checkConnectionStore;
        }
        #endregion

        #region Public Methods
        public async Task<bool> CheckConnectionAsync()
        {
            try
            {
                return await checkConnectionStore.CheckConnectionAsync();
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
        #endregion
    }
    #endregion
}

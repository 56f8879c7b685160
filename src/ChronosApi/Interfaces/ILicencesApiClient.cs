/*
 * Reads the current licence and whether the account has ever been premium.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ILicencesApiClient: IBaseApiClient
    {
        Task<Licence> GetLicencesAsync();
        Task<bool> HasItBeenPremium();
    }
}

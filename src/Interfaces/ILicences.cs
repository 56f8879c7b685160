/*
 * Contract that returns the Licence, plus three premium flags: general, Android and iOS.
 */
using RalleLia.Models;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ILicences
    {
        Task<Licence> GetLicenceAsync();

        Task<bool> HasItBeenPremium();
        Task<bool> HasItBeenPremiumAndroid();
        Task<bool> HasItBeenPremiumIOS();
    }
}

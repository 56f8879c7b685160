/*
 * Contract with one awaitable call that returns a bool for a connection check.
 */
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ICheckConnection
    {
        Task<bool> CheckConnectionAsync();
    }
}

/*
 * Contract that sends a message string and returns a success flag.
 */
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IMarketing
    {
        Task<bool> SendMessageToMarketingAsync(string message);
    }
}

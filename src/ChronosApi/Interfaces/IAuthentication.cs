/*
 * Contract for sign-in and email re-validation. Both members report success as a boolean rather
 * than returning a token.
 */
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IAuthentication
    {
        Task<bool> AuthenticateAsync(string email, string password);
        Task<bool> ResendEmailValidationAsync(string email);
    }
}

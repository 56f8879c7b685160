/*
 * Contract whose login call returns a tuple of success flag, error message and suspension date.
 */
using System;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IAuthentication
    {
        Task<(bool authenticated, String messageError, DateTime suspensionDate)> AuthenticateAsync(String email, String password);
        Task<bool> ResendEmailValidationAsync(string email);
    }
}

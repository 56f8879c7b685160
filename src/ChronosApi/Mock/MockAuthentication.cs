/*
 * IAuthentication implementation that accepts any credentials: AuthenticateAsync awaits
 * MockUtilities.SimulateLoad and then returns true, and ResendEmailValidationAsync returns true at
 * once.
 */
using RalleLia.ChronosApi.Interfaces;
using System;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    public class MockAuthentication : IAuthentication
    {
        public MockAuthentication()
        {
        }

        public async Task<bool> AuthenticateAsync(string email, string password)
        {
            await MockUtilities.SimulateLoad();
            return true;
        }

        public async Task<bool> ResendEmailValidationAsync(string email)
        {
            return true;
        }
    }
}

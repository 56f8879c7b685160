/*
 * ILegalConditionsClient implementation: the parameterless GetLastVersionAsync awaits
 * MockUtilities.SimulateLoad and returns a fixed last-version record with id, product and version
 * all 1. The type-specific calls throw NotSupportedException, and SetAccessToken does nothing.
 */
using System;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;

namespace RalleLia.ChronosApi.Mock
{
    public class MockLegalConditionsApiClient : ILegalConditionsClient
    {
        public MockLegalConditionsApiClient()
        {
        }

        public async Task<LegalCondition> GetLastVersionAsync()
        {
            await MockUtilities.SimulateLoad();

            return new LegalCondition
            {
                id = 1,
                isLastVersion = true,
                product = 1,
                publicURL="http://www.google.com",
                version = 1
            };
        }

        public Task<LegalCondition> GetLastVersionAsync(ELegalConditionType type)
        {
            // These methods are not async, so the exception is thrown at the call itself, not
            // stored in a returned Task.
            throw new NotSupportedException();
        }

        public Task<bool> HasSignedLastVersion(ELegalConditionType type)
        {
            throw new NotSupportedException();
        }

        public void SetAccessToken(string accessToken)
        {
        }

        public Task<bool> SignLastVersion(ELegalConditionType type)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Base for the API client contracts, each of which receives its access token through
 * SetAccessToken.
 */
namespace RalleLia.ChronosApi.Interfaces
{
    public interface IBaseApiClient
    {
        void SetAccessToken(string accessToken);
    }
}

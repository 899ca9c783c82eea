/*
 * Asks the server for the client app version through the shared IApiClient, as a GET on a fixed v2
 * route with no query parameters. The number arrives wrapped with the status code.
 */
using AssetManagement.Core.App.Common.Interfaces.Api;
using AssetManagement.Core.Models.APIResponses;

namespace AssetManagement.API.Client
{
    public class GetAppVersionApi : IGetAppVersionApi
    {
        private readonly IApiClient _apiClient;

        public GetAppVersionApi(IApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public Task<APIGetEntityResponse<int>> GetClientAppVersion()
        {
            return _apiClient.GetEntity<int>("/api/v2/get-client-app-version", new Dictionary<string, string>());
        }
    }
}

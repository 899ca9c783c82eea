/*
 * Contract for fetching the client app version, wrapped with its HTTP status.
 */
using AssetManagement.Core.Models.APIResponses;

namespace AssetManagement.Core.App.Common.Interfaces.Api
{
    public interface IGetAppVersionApi
    {
        Task<APIGetEntityResponse<int>> GetClientAppVersion();
    }
}

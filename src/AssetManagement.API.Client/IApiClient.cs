using AssetManagement.Core.Models.APIResponses;

namespace AssetManagement.API.Client
{
    /// <summary>
    /// Calls the product's API. Each call answers the HTTP status and, on success, the entity.
    /// </summary>
    public interface IApiClient
    {
        Task<APIGetEntityResponse<TResult>> PostEntity<TResult, TRequest>(string url, TRequest request);

        Task<APIGetEntityResponse<T>> GetEntity<T>(string url, Dictionary<string, string> queryParams);
    }
}

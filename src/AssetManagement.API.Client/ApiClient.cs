/*
 * Wraps an injected HttpClient so that callers can post JSON or send GETs with query strings.
 * Every call returns an APIGetEntityResponse that holds the status code, and the body is parsed
 * into the entity only when the status is a success.
 */
using System.Net.Http.Json;
using AssetManagement.Core.Models.APIResponses;
using Microsoft.AspNetCore.WebUtilities;

namespace AssetManagement.API.Client
{
    public class ApiClient : IApiClient
    {
        private readonly HttpClient _httpClient;

        public ApiClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<APIGetEntityResponse<TResult>> PostEntity<TResult, TRequest>(string url, TRequest request)
        {
            return await ReadResponse<TResult>(await _httpClient.PostAsJsonAsync(url, request));
        }

        public async Task<APIGetEntityResponse<T>> GetEntity<T>(string url, Dictionary<string, string> queryParams)
        {
            // AddQueryString appends each pair URL-encoded, and an empty dictionary leaves the URL
            // unchanged.
            return await ReadResponse<T>(await _httpClient.GetAsync(QueryHelpers.AddQueryString(url, queryParams)));
        }

        private static async Task<APIGetEntityResponse<T>> ReadResponse<T>(HttpResponseMessage response)
        {
            var result = new APIGetEntityResponse<T> { StatusCode = response.StatusCode };

            // On a failure status the body is never read, so Entity keeps the default of T, which
            // is null or 0 for int.
            if (response.IsSuccessStatusCode)
            {
                result.Entity = await response.Content.ReadFromJsonAsync<T>();
            }

            return result;
        }
    }
}

using System.Net;
using AssetManagement.Core.App.Common.Interfaces.Authentication;
using AssetManagement.Core.Common.Models;
using AssetManagement.Core.Models.Authentication;

namespace AssetManagement.API.Client
{
    /// <summary>
    /// Posts the password changes; a failed call comes back as an invalid result with its status.
    /// </summary>
    public class PasswordApi : IChangePasswordApi, IForgotPasswordApi
    {
        private readonly IApiClient _apiClient;

        public PasswordApi(IApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public Task<ValidationResultModel> ChangePasswordAdvisor(ChangePasswordModel model)
        {
            return Post("/api/v2/change-password-advisor", model);
        }

        /// <summary>
        /// The model's token is sent as the page holds it, URL-encoded; the server decodes it.
        /// </summary>
        public Task<ValidationResultModel> ResetForgotPassword(ForgotPasswordModel model)
        {
            return Post("/api/v2/reset-forgot-password", model);
        }

        private async Task<ValidationResultModel> Post<TRequest>(string url, TRequest model)
        {
            var result = await _apiClient.PostEntity<ValidationResultModel, TRequest>(url, model);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return new ValidationResultModel { FailedReasons = new List<string> { "Server Error" } };
        }
    }
}

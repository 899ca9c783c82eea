/*
 * Wraps admin-side calls to the v2 HTTP API behind the injected IApiClient and turns each response
 * into its entity or null. Each method builds its input, awaits the client, and returns the entity
 * only when the status is 200. The input is a filter and pagination body for the POST, or a
 * publicId query dictionary for the GETs. On any other status, GetAdvisors and GetAdvisor raise a
 * generic error alert through Alerts before returning null. The dashboard and key methods return
 * null silently, so every caller has to check for null.
 */
using System.Net;
using AssetManagement.API.Client;
using AssetManagement.Core.Common.Models;
using AssetManagement.Core.Models.APIRequests;
using AssetManagement.Core.Models.APIResponses;
using AssetManagement.Core.Models.Authentication;
using AssetManagement.Core.Models.Blockchain;
using AssetManagement.Core.Models.Common;
using AssetManagement.Core.Models.SigningKeys;
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Common.Code;
using AssetManagement.UI.Common.Code.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using AssetManagement.Core.App.Common.Interfaces.Utilities;
using AssetManagement.Core.App.Common.Models;

namespace AssetManagement.UI.Admin.Code
{
    public class AdminApplication : AppBase
    {
        /// <summary>
        /// Set once in the constructor and used by every API method; no other per-instance state is
        /// kept here.
        /// </summary>
        private readonly IApiClient _apiClient;

        /// <summary>
        /// Alerts, connection, configuration and navigation go to AppBase; only the API client is
        /// kept by this class.
        /// </summary>
        public AdminApplication(
            IAlertsEngine alerts,
            IServerConnectionManager serverConnection,
            IConfiguration config,
            NavigationManager navigation,
            IApiClient apiClient)
            : base(alerts, serverConnection, config, navigation)
        {
            _apiClient = apiClient;
        }

        #region API

        #region Advisors

        /// <summary>
        /// A null pagination is passed through unchanged in the request body, leaving paging to the
        /// server.
        /// </summary>
        public async Task<PagedResults<AdvisorModel>> GetAdvisors(UserFilterModel filter, PaginationModel pagination = null)
        {
            var request = new FilterEntityRequestModel<UserFilterModel>();
            request.Filter = filter;
            request.Pagination = pagination;

            var result =
                await _apiClient.PostEntity<PagedResults<AdvisorModel>, FilterEntityRequestModel<UserFilterModel>>("/api/v2/admin/get-advisors", request);

            // Only exactly 200 counts as success, so for example a 201 or 204 also takes the alert
            // path below.
            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            // The message is a fixed text rather than anything the server returned, and the
            // timestamp is local time.
            var alert = new AlertModel();
                alert.Timestamp = DateTime.Now;
                alert.Message = "Server Error";
                alert.Icon = AlertIcons.ClearInfo;
                alert.Type = AlertType.Error;

                Alerts.RaiseAlertEvent(alert);
            // Null after the alert means callers cannot tell a failed call from an empty result
            // without checking the alert.
            return null;
        }

        public async Task<AdvisorModel> GetAdvisor(int publicId)
        {
            // Builds the same single-entry dictionary that CreateQueryParam returns, for example
            // publicId 42 becomes "publicId"="42".
            var queryParams = new Dictionary<string, string> { { "publicId", publicId.ToString() } };

            var result = await _apiClient.GetEntity<AdvisorModel>("/api/v2/admin/get-advisor", queryParams);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            var alert = new AlertModel();
                alert.Timestamp = DateTime.Now;
                alert.Message = "Server Error";
                alert.Icon = AlertIcons.ClearInfo;
                alert.Type = AlertType.Error;

                Alerts.RaiseAlertEvent(alert);

            return null;
        }

        /// <summary>
        /// The deserialized entity is itself an APIGetEntityResponse wrapper, so callers receive
        /// that wrapper and unwrap the dashboard model themselves.
        /// </summary>
        public async Task<APIGetEntityResponse<AdvisorPrimaryDashboardModel>> GetPrimaryDashboard(int publicId)
        {
            var queryParams = CreateQueryParam(publicId);

            var result = await _apiClient.GetEntity<APIGetEntityResponse<AdvisorPrimaryDashboardModel>>("/api/v2/get-advisor-primary-dashboard", queryParams);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern as GetPrimaryDashboard, against the daily AUM balances
        /// endpoint, with no alert on failure.
        /// </summary>
        public async Task<APIGetEntityResponse<AdvisorAUMBalancesDashboarModel>> GetAUMBalancesDashboar(int publicId)
        {
            var queryParams = CreateQueryParam(publicId);

            var result = await _apiClient.GetEntity<APIGetEntityResponse<AdvisorAUMBalancesDashboarModel>>("/api/v2/get-advisor-daily-aum-balances", queryParams);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern for the advisor fee metrics; any non-200 status yields null.
        /// </summary>
        public async Task<APIGetEntityResponse<AdvisorFeesDashboardModel>> GetAdvisorFeeDashboardMetrics(int publicId)
        {
            var queryParams = CreateQueryParam(publicId);

            var result = await _apiClient.GetEntity<APIGetEntityResponse<AdvisorFeesDashboardModel>>("/api/v2/get-advisor-fees-dashboard-metrics", queryParams);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return null;
        }

        /// <summary>
        /// Follows the same pattern for the client info metrics; any non-200 status yields null.
        /// </summary>
        public async Task<APIGetEntityResponse<AdvisorClientInfoDashboardModel>> GetAdvisorClientInfoDashboardMetrics(int publicId)
        {
            var queryParams = CreateQueryParam(publicId);

            var result = await _apiClient.GetEntity<APIGetEntityResponse<AdvisorClientInfoDashboardModel>>("/api/v2/get-advisor-client-info-dashboard-metrics", queryParams);

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return null;
        }

        /// <summary>
        /// The administrator's current signing key, or null without any alert on a non-200 status.
        /// </summary>
        public async Task<SigningKeyModel> GetCurrentKey()
        {
            // An empty dictionary is passed because this endpoint takes no query parameters.
            var result = await _apiClient.GetEntity<SigningKeyModel>("/api/v2/admin/get-current-key", new Dictionary<string, string>());

            if (result.StatusCode == HttpStatusCode.OK)
            {
                return result.Entity;
            }

            return null;
        }

        /// <summary>
        /// Returns a new dictionary on each call, so callers may modify it without affecting other
        /// requests.
        /// </summary>
        private static Dictionary<string, string> CreateQueryParam(int publicId)
        {
            return new Dictionary<string, string> { { "publicId", publicId.ToString() } };
        }

        #endregion

        #endregion

    }
}

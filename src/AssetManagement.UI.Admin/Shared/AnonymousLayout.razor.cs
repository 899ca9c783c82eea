/*
 * When Program.ApplyApiVersionCheck is on, initialization asks the server for the client app
 * version and compares it with Program.ClientAppVersion. A mismatch opens the "appVersionModal"
 * dialog through JavaScript, and a match navigates to /login. Rendering errors go through an
 * ErrorBoundary: the OnError handler logs the exception to Application Insights in the background
 * and sets a generic message, while OnParametersSet calls Recover so that new parameters clear the
 * failed state.
 */
using AssetManagement.Core.App.Common.Interfaces.Api;
using AssetManagement.Core.Models.APIResponses;
using AssetManagement.Core.Models.Blockchain;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace AssetManagement.UI.Admin.Shared
{
    public partial class AnonymousLayout
    {
        [Inject]
        NavigationManager? Navigation { get; set; }

        [Inject]
        private IJSRuntime? JS { get; set; }
        [Inject]
        private IGetAppVersionApi? AppVersionApi { get; set; }

        private ErrorBoundary? errorBoundary;
        private bool ShowError { get; set; } = false;
        private string ErrorMessageGeneric { get; set; } = "";

        protected override async Task OnInitializedAsync()
        {
            if (Program.ApplyApiVersionCheck)
            {
                APIGetEntityResponse<int>? clientAppVersionFromServerResponse = await AppVersionApi.GetClientAppVersion();

                if (Program.ClientAppVersion != clientAppVersionFromServerResponse.Entity)
                {
                    await JS.InvokeVoidAsync("openModal", "appVersionModal");
                }
                else
                {
                    Navigation.NavigateTo("/login", false);
                }
            }
        }

        protected override void OnParametersSet()
        {
            // Null until the boundary is rendered; Recover resets it so the content renders again
            // instead of the error view.
            errorBoundary?.Recover();
        }

        private void OnError(Exception ex)
        {
            _ = Task.Run(async () => await AppInsights.TrackException(new BlazorApplicationInsights.Error() { Message = ex.Message, Stack = ex.StackTrace }));
            
            ShowError = true;
            ErrorMessageGeneric = "An error occured - refresh page";
        }

        [Inject]
        BlazorApplicationInsights.IApplicationInsights AppInsights { get; set; }
    }
}

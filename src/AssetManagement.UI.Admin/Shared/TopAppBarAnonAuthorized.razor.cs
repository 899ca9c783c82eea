/*
 * Top app bar that sets up the navigation toggle in JavaScript on initialization, hands sign-out
 * to the parent through the SignOutMethod callback, and offers an advisor search. SearchAdvisors
 * fills Results from AdminApp, ClearSearchResults empties them after a short delay, and GoToResult
 * clears them before moving to the chosen advisor's details page.
 */
using AssetManagement.Core.App.Common.Interfaces.Users;
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Admin.Code;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.JSInterop;

namespace AssetManagement.UI.Admin.Shared
{
    public partial class TopAppBarAnonAuthorized
    {
        [Inject]
        IClientUsersService? UserService { get; set; }

        [Inject]
        AdminApplication? AdminApp { get; set; }

        [Parameter]
        public EventCallback SignOutMethod { get; set; }

        [Inject]
        SignOutSessionStateManager? SignOutManager { get; set; }

        [Inject]
        NavigationManager? Navigation { get; set; }

        [Parameter]
        public string HomeUrl { get; set; } = "/";
        
        [Inject]
        IJSRuntime? JS { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await JS.InvokeVoidAsync("initNavigationToggle");
        }

        protected override void OnAfterRender(bool firstRender)
        {
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        private async Task InvokeSignOutMethod()
        {
            // The parent supplies the actual sign-out behaviour.
            await SignOutMethod.InvokeAsync();
        }

        public string SearchTerm { get; set; } = string.Empty;
        private List<AdvisorModel> Results { get; set; } = new List<AdvisorModel>();

        private async Task SearchAdvisors()
        {
            // Needs at least four characters, so a term like "abc" clears the list without calling
            // the server.
            if (SearchTerm.Length > 3)
            {
                var resp = await AdminApp.GetAdvisors(new UserFilterModel() { SearchText = SearchTerm, IncludeWalletData = false });

                // Null or empty Items both end in an empty list rather than keeping older matches.
                if (resp.Items?.Count > 0)
                {
                    Results = resp.Items;
                }
                else
                {
                    Results.Clear();
                }
            }
            else
            {
                Results.Clear();
            }
            // Re-renders so the new or cleared Results show.
            StateHasChanged();
        }

        private async Task ClearSearchResults()
        {
            await Task.Delay(250);  //let the searchadvisors get triggered first on onfocus.  dismisspookup instead of default to avoid onblur click issues.
            Results.Clear();
            SearchTerm = string.Empty;
            StateHasChanged();
        }

        private async Task GoToResult(int publicId)
        {
            Results.Clear();
            // Client-side navigation to the details route built from the advisor's public id, so
            // 42 gives /advisor/details/42.
            Navigation.NavigateTo($"/advisor/details/{publicId}", false);
        }

        private async Task NavToggleClick()
        {
            await JS.InvokeVoidAsync("navToggleClick");
        }
    }
}

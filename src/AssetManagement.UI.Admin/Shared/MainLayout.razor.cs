/*
 * Gives the main layout the navigation manager and sign-out session state manager by injection;
 * this code-behind adds no logic of its own.
 */
using Microsoft.AspNetCore.Components;
using AssetManagement.Core.App.Common.Interfaces.Api;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.Authorization;

namespace AssetManagement.UI.Admin.Shared
{
    public partial class MainLayout : LayoutComponentBase
    {
        [Inject]
        NavigationManager? Navigation { get; set; }

        [Inject]
        SignOutSessionStateManager? SignOutManager { get; set; }
    }
}

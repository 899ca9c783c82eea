/*
 * Security page. On initialization it fetches the current signing key from AdminApplication and
 * stores it in the static Program.CurrentKey, which the Key property reads back.
 */
using AssetManagement.Core.Models.SigningKeys;
using AssetManagement.UI.Admin.Code;
using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace AssetManagement.UI.Admin.Pages.Security;

[Authorize]
[Layout(typeof(SecureLayout))]
[Route("/security")]

public partial class Index : ComponentBase
{

    [Inject]
    NavigationManager NavigationManager { get; set; }

    [Inject]
    AdminApplication AdminApp { get; set; }

    #region Lifecycle

    #endregion

    #region Internal Properties

    public SigningKeyModel Key
    {
        get
        {
            // Key reads shared static state, so until OnInitializedAsync finishes it returns
            // whatever Program.CurrentKey already held.
            return Program.CurrentKey;
        }
    }

    #endregion

    #region External Methods

    protected override async Task OnInitializedAsync()
    {
        // This assignment replaces the value for every reader of Program.CurrentKey, not just this
        // page.
        Program.CurrentKey = await AdminApp.GetCurrentKey();
    }

    #endregion
}

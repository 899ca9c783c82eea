/*
 * Change-password page. It binds a ChangePasswordModel to an EditContext created at initialization
 * and validates it on submit. It then calls the advisor change-password API and either navigates
 * home or shows the returned failure reasons.
 */
using AssetManagement.Core.App.Common.Interfaces.Authentication;
using AssetManagement.Core.Models.Authentication;
using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace AssetManagement.UI.Admin.Pages.ChangePassword;

[Authorize]
[Layout(typeof(SecureLayout))]
[Route("/changepassword")]
public partial class Index : ComponentBase
{
    [Inject]
    IChangePasswordApi ChangePasswordApi { get; set; }
    [Inject]
    NavigationManager NavigationManager { get; set; }

    private EditContext EC { get; set; }
    private List<string> Errors { get; set; } = new List<string>();
    private ChangePasswordModel ChangePasswordModel = new ChangePasswordModel();

    #region Lifecycle

    protected override void OnInitialized()
    {
        // The EditContext must wrap the same model instance that gets sent, because
        // HandleChangePassword validates through EC but submits ChangePasswordModel.
        EC = new EditContext(ChangePasswordModel);

        base.OnInitialized();
    }

    #endregion

    #region Methods

    private async Task HandleChangePassword()
    {
        // When validation fails, no request is sent and Errors keeps its previous contents.
        if (EC.Validate())
        {
            var result = await ChangePasswordApi.ChangePasswordAdvisor(ChangePasswordModel);

            // On success it goes to the root without a forced reload and without replacing the
            // history entry.
            if (result.IsValid)
            {
                //Navigate
                NavigationManager.NavigateTo("/", false, false);
            }
            else
            {
                // The whole list is replaced by the API's reasons rather than appended to.
                Errors = result.FailedReasons;
            }
        }
    }
    #endregion
}

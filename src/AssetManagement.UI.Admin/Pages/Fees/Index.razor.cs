using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace AssetManagement.UI.Admin.Pages.Fees;

[Authorize]
[Layout(typeof(SecureLayout))]
[Route("/fees")]

public partial class Index : ComponentBase
{
}

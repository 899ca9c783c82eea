using AssetManagement.UI.Admin.Shared;

namespace AssetManagement.UI.Admin.Pages
{
    /// <summary>
    /// Applies Authorize and SecureLayout by default to pages in this namespace unless a page
    /// overrides them.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.Layout(typeof(SecureLayout))]
    public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
    {        
    }
}

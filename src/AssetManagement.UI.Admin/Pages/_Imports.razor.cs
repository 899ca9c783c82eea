/*
 * Empty component class carrying the Authorize and SecureLayout attributes; it renders nothing
 * itself.
 */
using AssetManagement.UI.Admin.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace AssetManagement.UI.Admin.Pages
{
    [Authorize]
    [Layout(typeof(SecureLayout))]
    public class _Imports : ComponentBase
    {        
    }
}

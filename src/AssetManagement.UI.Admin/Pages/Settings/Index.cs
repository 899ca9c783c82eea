/*
 * Serves the signed-in /settings route inside SecureLayout and renders one fixed block of markup:
 * a dark header row with the Settings heading and empty action and tab cells, then a body whose
 * only content is the text "Not Implemented". It has no state, parameters or injected services, so
 * every render produces the same output.
 */
using AssetManagement.UI.Admin.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace AssetManagement.UI.Admin.Pages.Settings
{
    [Authorize]
    [Layout(typeof(SecureLayout))]
    [Route("/settings")]
    public class Index : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"card-description-list-galmeno\"><div class=\"card-description-list-row-header-galmeno card-description-list-row-header-dark-galmeno with-tabs\"><div class=\"section-heading-with-action-and-tabs\"><div class=\"cell\"></div>\r\n\r\n            <div class=\"cell cell-header\"><h2>Settings</h2></div>\r\n\r\n            <div class=\"cell cell-action\"></div>\r\n\r\n            <div class=\"cell cell-tabs\"></div></div></div>\r\n\r\n    <div class=\"card-description-list-row-body-galmeno\"><div class=\"page-component-content-wrapper\"><div class=\"page-component-flex\"><div class=\"page-component-flex-row\">\r\n\r\n                    Not Implemented\r\n\r\n                </div></div></div></div></div>");
        }
    }
}

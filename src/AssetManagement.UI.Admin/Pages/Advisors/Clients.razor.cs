/*
 * Renders the clients page for one advisor, shown only to authorized users inside SecureLayout.
 * Each time the route parameter is set, the advisor is fetched through AdminApp, and nothing is
 * rendered until that fetch gives a non-null advisor. The markup is a header with two tabs above
 * an empty body: Advisor Details navigates to the details page, while Clients is static and marked
 * active.
 */
using AssetManagement.Core.Models.Common;
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Admin.Code;
using AssetManagement.UI.Admin.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace AssetManagement.UI.Admin.Pages.Advisors
{
	[Authorize]
	[Layout(typeof(SecureLayout))]
	[Route("/advisor/clients/{AdvisorId:int}")]
	public class Clients : ComponentBase
	{
		[Inject] private IJSRuntime JS { get; set; }
		[Inject] private AdminApplication AdminApp { get; set; }
		[Inject] private NavigationManager NavigationManager { get; set; }

		public AdvisorModel? Advisor { get; set; }

		private PaginationModel Pagination = new PaginationModel();
    private List<UserModel> AdvisorClients = new();

		public AdvisorPrimaryDashboardModel PrimaryDashboard { get; set; } = null;

		public AdvisorClientInfoDashboardModel ClientInfo { get; set; }
		public AdvisorFeesDashboardModel FeesDashboardMetrics { get; set; } = null;

		/// <summary>
		/// Bound from the {AdvisorId:int} route segment, so a path with a non-numeric segment does
		/// not match this page.
		/// </summary>
		[Parameter] public int AdvisorId { get; set; }

		/// <summary>
		/// Runs on first load and again whenever AdvisorId changes. For example, going from
		/// /advisor/clients/3 to /advisor/clients/4 reuses this component and loads advisor 4.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{
			Advisor = await AdminApp.GetAdvisor(AdvisorId);
		}

		public void GoToAdvisorDetails()
		{
			NavigationManager.NavigateTo($"/advisor/details/{AdvisorId}");
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Renders nothing while Advisor is null, either because the fetch has not finished or
			// because it returned null.
			if (Advisor == null)
				return;

			// Sequence numbers are fixed literals so Blazor's diffing can match frames across
			// renders; keep them unique and increasing when editing.
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "card-description-list-galmeno");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "card-description-list-row-header-galmeno card-description-list-row-header-dark-galmeno with-tabs");

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "section-heading-with-action-and-tabs");
			builder.AddMarkupContent(6, "<div class=\"cell\"></div>\n");
			builder.AddMarkupContent(7, "<div class=\"cell cell-header\"><h2>Advisor Clients</h2></div>\n<div class=\"cell cell-action\"></div>\n");

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "cell cell-tabs");

			builder.OpenElement(10, "ul");
			builder.AddAttribute(11, "class", "tabs-galmeno color-scheme-primary");

			builder.OpenElement(12, "li");
			builder.OpenElement(13, "button");
			builder.AddAttribute(14, "aria-label", "Advisor Details");
			builder.AddAttribute(15, "type", "button");
			builder.AddAttribute(16, "class", "button-unstyled-galmeno text-button-galmeno button-galmeno button-tab-galmeno button-enhance-press");
			builder.OpenElement(17, "span");
			builder.AddAttribute(18, "class", "button-text-mask-galmeno");
			builder.AddAttribute(19, "data-text", "Advisor Details");
			// The handler sits on the inner span, so only a click that lands on the span
			// navigates.
			builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToAdvisorDetails));
			builder.AddContent(21, "Advisor Details");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(22, "\n");
			builder.AddMarkupContent(23, "<li><button aria-label=\"Clients\" type=\"button\" class=\"button-unstyled-galmeno text-button-galmeno button-galmeno button-tab-galmeno button-enhance-press is-active\"><span class=\"button-text-mask-galmeno\" data-text=\"Clients\">Clients</span></button></li>");

			// Closes the ul, the tabs cell, the heading row and the header in that order; the
			// outer container is closed at the end.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(24, "\n");
			builder.AddMarkupContent(25, "<div class=\"card-description-list-row-body-galmeno\"><div class=\"page-component-content-wrapper\"><div class=\"page-component-flex\"><div class=\"page-component-flex-row\"></div></div></div></div>");

			builder.CloseElement();
		}
	}
}

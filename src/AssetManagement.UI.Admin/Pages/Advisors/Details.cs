/*
 * Shows the details page for one advisor, chosen by the integer id in the route, and builds its
 * markup by hand rather than from a Razor template. OnParametersSetAsync loads the advisor first
 * and then, in order, the primary dashboard, the daily AUM balances, the two AUM bar charts, the
 * fee metrics with their line chart, and the client counts with their pie chart. Each chart is
 * drawn by a JavaScript function that finds its canvas by id, so the canvases in the static chart
 * row must already be rendered when those calls run. The ShowDashboard and ShowClientList flags
 * switch between the dashboard and the client list, and GoToAdvisorDetails redraws the charts
 * after switching back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using AssetManagement.Core.Models.Common;
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Admin.Code;
using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace AssetManagement.UI.Admin.Pages.Advisors
{
    /// <summary>
    /// The int constraint means only numeric segments match this route, and the matched value is
    /// bound to AdvisorId.
    /// </summary>
    [Authorize]
    [Layout(typeof(SecureLayout))]
    [Route("/advisor/details/{AdvisorId:int}")]
    public class Details : ComponentBase
    {
        private const string ColumnCss = "col-xl-3 col-lg-6 col-md-6 col-sm-12";
        /// <summary>
        /// The first column has no left padding and the others have a 10px gutter, so the four
        /// cards in a row line up with the page edge.
        /// </summary>
        private const string FirstColumnStyle = "padding: 0px 0px 0px 0px;";
        private const string ColumnStyle = "padding: 0px 0px 0px 10px;";

        private const string HeaderMarkup =
            "<div class=\"card-description-list-row-header-galmeno card-description-list-row-header-dark-galmeno with-tabs\">" +
            "<div class=\"section-heading-with-action-and-tabs\">" +
            "<div class=\"cell\"></div>" +
            "<div class=\"cell cell-header\"><h2>Advisor Details</h2></div>" +
            "<div class=\"cell cell-action\"></div>" +
            "<div class=\"cell cell-tabs\"></div>" +
            "</div></div>";

        /// <summary>
        /// The canvas ids here (aumBitcoin, aumDollar, feesPendingLine, pendingVsLive) are the
        /// first arguments of the renderChart, renderLineChart and renderPieChart calls below, so
        /// renaming one means changing both places.
        /// </summary>
        private const string ChartsRowMarkup =
            "<div class=\"row\">" +
            "<div class=\"col-xl-3 col-lg-6 col-md-6 col-sm-12\" style=\"padding: 0px 0px 0px 0px;\"><div><canvas id=\"aumBitcoin\" class=\"chart-galmeno\" width=\"275\" height=\"275\" style=\"display: block;\"></canvas></div></div>" +
            "<div class=\"col-xl-3 col-lg-6 col-md-6 col-sm-12\" style=\"padding: 0px 0px 0px 10px;\"><div><canvas id=\"aumDollar\" class=\"chart-galmeno\" width=\"275\" height=\"275\" style=\"display: block;\"></canvas></div></div>" +
            "<div class=\"col-xl-3 col-lg-6 col-md-6 col-sm-12\" style=\"padding: 0px 0px 0px 10px;\"><div style=\"width:100%;height:220px;\"><canvas id=\"feesPendingLine\" style=\"display: block;\"></canvas></div></div>" +
            "<div class=\"col-xl-3 col-lg-6 col-md-6 col-sm-12\" style=\"padding: 0px 0px 0px 10px;\"><div><canvas id=\"pendingVsLive\" class=\"chart-galmeno\" style=\"display: block;\"></canvas></div></div>" +
            "</div>";

        /// <summary>
        /// This fills the fourth slot of the last dashboard row, which has only three cards, so
        /// that row keeps the same four-column grid.
        /// </summary>
        private const string EmptyColumnMarkup =
            "<div class=\"col-xl-3 col-lg-6 col-md-6 col-sm-12\" style=\"padding: 0px 0px 0px 10px;\"></div>";

        /// <summary>
        /// The sequence numbers are fixed literals, so Blazor's diffing matches the same elements
        /// across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing is rendered until the advisor has loaded, and nothing is rendered if the
            // lookup returns null.
            if (Advisor == null)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-description-list-galmeno");
            builder.AddMarkupContent(2, HeaderMarkup);

            // Four nested wrappers are opened here; together with the outer div they are closed by
            // the five CloseElement calls at the end.
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-description-list-row-body-galmeno");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "page-component-content-wrapper");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "page-component-flex");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "page-component-flex-row");

            builder.OpenComponent<ClientDetailsRow>(11);
            builder.AddAttribute(12, "LabelFirst", "Name");
            builder.AddAttribute(13, "ValueFirst", Advisor.FirstName + " " + Advisor.LastName);
            builder.AddAttribute(14, "LabelSecond", "Email");
            builder.AddAttribute(15, "ValueSecond", Advisor.Email);
            builder.CloseComponent();

            // The region gives RenderDashboard its own sequence-number space, so its numbers
            // starting at 0 do not clash with the ones used here.
            if (ShowDashboard == true)
            {
                builder.OpenRegion(16);
                RenderDashboard(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds three rows of four columns, with the static chart row placed between the first
        /// and second rows. When data is missing, first-row cards still render with a header and an
        /// empty body, while columns in the later rows stay empty.
        /// </summary>
        private void RenderDashboard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            // The null checks run when the column renders, and a null content fragment gives the
            // card no body.
            RenderColumn(builder, 4, FirstColumnStyle, column => RenderCard(column, "Client Holdings",
                PrimaryDashboard == null ? null : AmountContent(PrimaryDashboard.ClientBitcoinHoldings.BitcoinAmount, PrimaryDashboard.ClientBitcoinHoldings.DollarAmount)));
            RenderColumn(builder, 5, ColumnStyle, column => RenderCard(column, "Accrued Fees",
                FeesDashboardMetrics == null ? null : AmountContent(FeesDashboardMetrics.AccruedFees.BitcoinAmount, FeesDashboardMetrics.AccruedFees.DollarAmount)));
            RenderColumn(builder, 6, ColumnStyle, column => RenderCard(column, "Pending Fees",
                FeesDashboardMetrics == null ? null : AmountContent(FeesDashboardMetrics.TotalFeesPending.BitcoinAmount, FeesDashboardMetrics.TotalFeesPending.DollarAmount)));
            // A count of 3 renders as "3 Pending".
            RenderColumn(builder, 7, ColumnStyle, column => RenderCard(column, "Withdrawals",
                PrimaryDashboard == null ? null : TextContent(PrimaryDashboard.PendingWithdrawalsCount, " Pending")));
            builder.CloseElement();

            builder.AddMarkupContent(8, ChartsRowMarkup);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row");
            RenderColumn(builder, 11, FirstColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    RenderCard(column, "Total Fees Processed", AmountContent(FeesDashboardMetrics.TotalFeesProcessedBitcoin, FeesDashboardMetrics.TotalFeesProcessedUsd));
                }
            });
            RenderColumn(builder, 12, ColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    RenderCard(column, "Fee Process Threshold", AmountContent(FeesDashboardMetrics.FeesProcessThreshold.BitcoinAmount, FeesDashboardMetrics.FeesProcessThreshold.DollarAmount));
                }
            });
            RenderColumn(builder, 13, ColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    // The default fee is shown with no suffix, unlike the average fee, which gets
                    // " %".
                    RenderCard(column, "Default Fee", TextContent(FeesDashboardMetrics.DefaultFeePercent, null));
                }
            });
            RenderColumn(builder, 14, ColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    RenderCard(column, "Average Fee Charged", card =>
                    {
                        if (FeesDashboardMetrics != null)
                        {
                            TextContent(FeesDashboardMetrics.AverageFeeCharged, " %")(card);
                        }
                    });
                }
            });
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row");
            RenderColumn(builder, 17, FirstColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    // This card shows a fixed "1x" and does not read the metrics.
                    RenderCard(column, "Fee Process Multiple", card => card.AddMarkupContent(0, "<span>1x</span>"));
                }
            });
            RenderColumn(builder, 18, ColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    RenderCard(column, "Current Block Fee", AmountContent(FeesDashboardMetrics.CurrentBlockFee.BitcoinAmount, FeesDashboardMetrics.CurrentBlockFee.DollarAmount));
                }
            });
            RenderColumn(builder, 19, ColumnStyle, column =>
            {
                if (FeesDashboardMetrics != null)
                {
                    // The method group is converted to a RenderFragment and called with the card's
                    // builder.
                    RenderCard(column, "Last Fees Processed", RenderLastFeesProcessed);
                }
            });
            builder.AddMarkupContent(20, EmptyColumnMarkup);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// LastFeesProcessed is nullable. Null renders nothing, default(DateTime) renders an empty
        /// span, and any other value is converted to local time and shown as dd/MM/yyyy.
        /// </summary>
        private void RenderLastFeesProcessed(RenderTreeBuilder builder)
        {
            if (FeesDashboardMetrics != null)
            {
                if (FeesDashboardMetrics.LastFeesProcessed != null)
                {
                    if (FeesDashboardMetrics.LastFeesProcessed != default(DateTime))
                    {
                        builder.OpenElement(0, "span");
                        builder.AddContent(1, ((DateTime)FeesDashboardMetrics.LastFeesProcessed).ToLocalTime().ToString("dd/MM/yyyy"));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.AddMarkupContent(2, "<span></span>");
                    }
                }
            }
        }

        /// <summary>
        /// Each column is wrapped in a region keyed by the caller's sequence number, so the 0 to 3
        /// numbers inside can repeat across sibling columns without confusing diffing.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, int sequence, string style, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", ColumnCss);
            builder.AddAttribute(2, "style", style);
            builder.AddContent(3, content);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Passes the header text and the body fragment to CardDashboard as its Header and
        /// ChildContent parameters.
        /// </summary>
        private static void RenderCard(RenderTreeBuilder builder, string header, RenderFragment content)
        {
            builder.OpenComponent<CardDashboard>(0);
            builder.AddAttribute(1, "Header", header);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// The values are captured when the fragment is built and rendered through AddContent. For
        /// example, 0.5 and 30000 render as "0.5 ~ $" followed by "30000" in a second span.
        /// </summary>
        private static RenderFragment AmountContent(object bitcoinAmount, object dollarAmount) => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, bitcoinAmount);
            builder.AddContent(2, " ~ $");
            builder.CloseElement();
            builder.OpenElement(3, "span");
            builder.AddContent(4, dollarAmount);
            builder.CloseElement();
        };

        /// <summary>
        /// A null suffix is skipped, so only the value appears inside the span.
        /// </summary>
        private static RenderFragment TextContent(object value, string suffix) => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, value);
            if (suffix != null)
            {
                builder.AddContent(2, suffix);
            }
            builder.CloseElement();
        };

        [Parameter]
        public int AdvisorId { get; set; }

        /// <summary>
        /// Stays null until OnParametersSetAsync loads it, and BuildRenderTree checks it before
        /// drawing anything.
        /// </summary>
        public AdvisorModel Advisor { get; set; }

        /// <summary>
        /// Returns "is-active" when the matching view flag is set and an empty string otherwise.
        /// </summary>
        private string NavDashboardIsActiveCss { get { return ShowDashboard == true ? "is-active" : ""; } }

        private string NavClientListIsActiveCss { get { return ShowClientList == true ? "is-active" : ""; } }

        /// <summary>
        /// This runs on every parameter set, so moving to another advisor id reloads everything.
        /// The AUM bar charts are drawn only after LoadDailyAUMBalances has filled the fields they
        /// read.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            Advisor = await AdminApp.GetAdvisor(AdvisorId);
            // Requests a render so the advisor row and the chart canvases can be drawn before the
            // later chart calls.
            StateHasChanged();
            // The remaining loaders all read Advisor.PublicId, so they must not run without an
            // advisor.
            if (Advisor == null)
            {
                return;
            }

            await LoadPrimaryDashboard();

            await LoadDailyAUMBalances();

            // If the balances failed to load, the fields are still null, and renderChart receives
            // null labels and data.
            await ReloadCharts();

            await LoadFeeMetrics();

            await LoadClientInfo();
        }

        /// <summary>
        /// These fields hold JSON array strings that are passed unchanged to renderChart. They are
        /// null until LoadDailyAUMBalances has loaded the balances.
        /// </summary>
        public string AUMBalanceDataBtc;
        public string AUMBalanceDataUsd;
        public string AUMBalanceLabels;

        /// <summary>
        /// Both bar charts share the same label array. The data arguments are JSON strings built by
        /// LoadDailyAUMBalances.
        /// </summary>
        public async Task ReloadCharts()
        {
            await JS.InvokeVoidAsync("renderChart", "aumBitcoin", "bar", AUMBalanceLabels, "AUM BTC", AUMBalanceDataBtc);
            StateHasChanged();
            await JS.InvokeVoidAsync("renderChart", "aumDollar", "bar", AUMBalanceLabels, "AUM USD", AUMBalanceDataUsd);
            StateHasChanged();
        }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private AdminApplication AdminApp { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private PaginationModel Pagination = new PaginationModel();

        public AdvisorPrimaryDashboardModel PrimaryDashboard { get; set; } = null;

        private List<UserModel> Clients = new List<UserModel>();

        /// <summary>
        /// The two flags are always set as a pair by GoToClients and GoToAdvisorDetails, so only
        /// one view shows at a time.
        /// </summary>
        public bool ShowDashboard = true;

        public bool ShowClientList = false;

        public AdvisorFeesDashboardModel FeesDashboardMetrics { get; set; } = null;

        public AdvisorClientInfoDashboardModel ClientInfo { get; set; } = null;

        /// <summary>
        /// Hiding the dashboard takes its canvases out of the render tree, so the charts must be
        /// drawn again when the dashboard comes back.
        /// </summary>
        public void GoToClients()
        {
            ShowClientList = true;
            ShowDashboard = false;
        }

        /// <summary>
        /// The flags are flipped and the method yields, so the queued render puts back the
        /// canvases that the client list removed before all four charts are redrawn.
        /// </summary>
        public async Task GoToAdvisorDetails()
        {
            ShowClientList = false;
            ShowDashboard = true;

            StateHasChanged();
            await Task.Yield();

            // The primary dashboard and AUM balances are not fetched again; the bar charts are
            // redrawn from the fields loaded earlier.
            await ReloadCharts();
            await LoadFeeMetrics();
            await LoadClientInfo();
        }

        public async Task LoadPrimaryDashboard()
        {
            var primaryDashboardResponse = await AdminApp.GetPrimaryDashboard(Advisor.PublicId);
            // A null response or entity leaves PrimaryDashboard null, and the first-row cards then
            // render without a body.
            PrimaryDashboard = primaryDashboardResponse?.Entity;
            StateHasChanged();
        }

        public async Task LoadDailyAUMBalances()
        {
            var balancesResult = await AdminApp.GetAUMBalancesDashboar(Advisor.PublicId);
            // On a missing result the three chart fields keep whatever values they held before,
            // since they are not cleared.
            if (balancesResult?.Entity == null)
            {
                return;
            }

            // All three lists follow the order of ChartItems, so index i of each array describes
            // the same item. Two items give "[a,b]"-shaped arrays. Labels use ToShortDateString,
            // which follows the current culture.
            AUMBalanceDataBtc = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.AUMBalanceBitcoin).ToList());
            AUMBalanceDataUsd = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.AUMBalanceDollar).ToList());
            AUMBalanceLabels = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.Timestamp.ToShortDateString()).ToList());
        }

        private async Task LoadFeeMetrics()
        {
            var feesMetricsResult = await AdminApp.GetAdvisorFeeDashboardMetrics(Advisor.PublicId);

            // The field is assigned even when the result is null, so the fee cards disappear on a
            // failed load instead of showing stale numbers.
            FeesDashboardMetrics = feesMetricsResult?.Entity;
            if (FeesDashboardMetrics == null)
            {
                return;
            }

            // The labels, pending amounts and paid amounts are separate arrays, and the line chart
            // pairs them by index.
            string feesLineLabels = JsonSerializer.Serialize(FeesDashboardMetrics.FeesChartLabels.Select(x => x.ToLocalTime().ToString("dd/MM/yyyy")).ToList());
            string feesPendingJson = JsonSerializer.Serialize(FeesDashboardMetrics.PendingFeesChartData.Select(x => x.ItemAmount).ToList());
            string feesPaidJson = JsonSerializer.Serialize(FeesDashboardMetrics.PaidFeesChartData.Select(x => x.ItemAmount).ToList());

            await JS.InvokeVoidAsync("renderLineChart", "feesPendingLine", feesPendingJson, feesPaidJson, feesLineLabels);

            // Requests a render so the fee cards show the metrics just loaded.
            StateHasChanged();
        }

        private async Task LoadClientInfo()
        {
            var clientInfoResult = await AdminApp.GetAdvisorClientInfoDashboardMetrics(Advisor.PublicId);

            ClientInfo = clientInfoResult?.Entity;
            if (ClientInfo == null)
            {
                return;
            }

            // Pending comes first and live second, matching the label order below. For example, 3
            // pending and 7 live clients give the data "[3,7]" with the labels ["Pending
            // Clients","Live Clients"].
            List<int> pieChartData = new List<int>();
            pieChartData.Add(ClientInfo.PendingClientCount);
            pieChartData.Add(ClientInfo.LiveClientCount);

            string pieDataJson = JsonSerializer.Serialize(pieChartData);

            List<string> pieChartLabels = new List<string>();
            pieChartLabels.Add("Pending Clients");
            pieChartLabels.Add("Live Clients");

            string pieLabelsJson = JsonSerializer.Serialize(pieChartLabels);

            await JS.InvokeVoidAsync("renderPieChart", "pendingVsLive", pieDataJson, pieLabelsJson);

            StateHasChanged();
        }
    }
}

/*
 * Shows one advisor's dashboard. Whenever a non-null Advisor parameter arrives, it fetches the
 * primary dashboard figures and then the daily AUM balances from AdminApplication. It then draws
 * two bar charts, one for BTC and one for USD, through JavaScript interop. Both loaders depend on
 * the null check in OnParametersSetAsync, because they use Advisor without checking it themselves.
 */
using AssetManagement.Core.Common;
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Admin.Code;
using AssetManagement.UI.Admin.Shared;
using AssetManagement.UI.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using System.Text.Json;

namespace AssetManagement.UI.Admin.Pages.Advisors;

[Authorize]
[Layout(typeof(SecureLayout))]
public partial class AdvisorDashboard : ComponentBase
{

    #region Parameters & Injects

    [Inject]
    IJSRuntime JS { get; set; }

    [Inject]
    AdminApplication AdminApp { get; set; }

    [Parameter]
    public AdvisorModel? Advisor { get; set; } = null;

    #endregion

    #region Properties

    public AdvisorClientInfoDashboardModel ClientInfo { get; set; }
    public AdvisorPrimaryDashboardModel? PrimaryDashboard { get; set; } = null;
    public AdvisorFeesDashboardModel? FeesDashboardMetrics { get; set; } = null;

    #endregion

    #region Lifecycle

    protected override async Task OnParametersSetAsync()
    {
        // Both loaders dereference Advisor with the null-forgiving operator, so this guard is what
        // stops them from throwing when no advisor has been supplied.
        if (Advisor == null)
            return;

        await LoadPrimaryDashboard();
        await LoadDailyAUMBalances();
        StateHasChanged();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
    }
    #endregion

    #region Methods

    public async Task LoadPrimaryDashboard()
    {
        var primaryDashboardResponse = await AdminApp.GetPrimaryDashboard(Advisor!.PublicId);
        // A null response leaves PrimaryDashboard null, so the markup has to handle that case.
        PrimaryDashboard = primaryDashboardResponse?.Entity;

        StateHasChanged();
    }

    public async Task LoadDailyAUMBalances()
    {
        var balancesResult = await AdminApp.GetAUMBalancesDashboar(Advisor!.PublicId);
        if (balancesResult?.Entity == null)
            return;
        // Each series is passed to JavaScript as a JSON array string. All three lists are
        // projected from the same ChartItems in the same order, so label i matches BTC value i and
        // USD value i.
        var dataBTC = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.AUMBalanceBitcoin).ToList());
        var dataUSD = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.AUMBalanceDollar).ToList());
        var labels = JsonSerializer.Serialize(balancesResult.Entity.ChartItems.Select(x => x.Timestamp.ToShortDateString()).ToList());
        // renderChart receives the target name, chart type, label JSON, series title and data
        // JSON. The BTC and USD charts share one label set.
        await JS.InvokeVoidAsync("renderChart", "aumBitcoin", "bar", labels, "AUM BTC", dataBTC);
        StateHasChanged();
        await JS.InvokeVoidAsync("renderChart", "aumDollar", "bar", labels, "AUM USD", dataUSD);
        StateHasChanged();
    }

    #endregion
} 

// Stand-in for the product's API server: answers the admin portal's API calls from the data in a
// JSON file (the DataFile setting), kept in memory, and serves the portal itself.
using System.Net;
using System.Text.Json;
using AdminApi;
using AssetManagement.Core.Common.Models;
using AssetManagement.Core.Models.APIRequests;
using AssetManagement.Core.Models.APIResponses;
using AssetManagement.Core.Models.Authentication;
using AssetManagement.Core.Models.Users;

var builder = WebApplication.CreateBuilder(args);
var dataFile = Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["DataFile"] ?? "data.json");
var data = JsonSerializer.Deserialize<StandInData>(File.ReadAllText(dataFile), JsonSerializerOptions.Web);
var app = builder.Build();

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

AmountModel Amount(decimal bitcoin) =>
    new AmountModel { BitcoinAmount = bitcoin, DollarAmount = Math.Round(bitcoin * data.BtcUsdRate, 2) };

AdvisorModel ToModel(Advisor advisor) => new AdvisorModel
{
    Id = advisor.Id,
    PublicId = advisor.PublicId,
    FirstName = advisor.FirstName,
    LastName = advisor.LastName,
    Email = advisor.Email,
    ClientCountLive = advisor.Clients.Count(c => c.Live),
    ClientCountPending = advisor.Clients.Count(c => !c.Live)
};

// The dashboard routes answer an APIGetEntityResponse wrapper, which the client wraps again.
IResult ForAdvisor<T>(int publicId, Func<Advisor, T> answer)
{
    var advisor = data.Advisors.FirstOrDefault(a => a.PublicId == publicId);
    return advisor == null ? Results.NotFound() : Results.Ok(answer(advisor));
}

APIGetEntityResponse<T> Wrap<T>(T entity) => new APIGetEntityResponse<T> { StatusCode = HttpStatusCode.OK, Entity = entity };

app.MapPost("/api/v2/admin/get-advisors", (FilterEntityRequestModel<UserFilterModel> request) =>
{
    var text = request.Filter?.SearchText ?? "";
    var matches = data.Advisors
        .Where(a => $"{a.FirstName} {a.LastName}".Contains(text, StringComparison.OrdinalIgnoreCase)
            || a.Email.Contains(text, StringComparison.OrdinalIgnoreCase))
        .ToList();
    var page = request.Pagination == null
        ? matches
        : matches.Skip(request.Pagination.SkipItems).Take(request.Pagination.ItemsPerPage);

    return new PagedResults<AdvisorModel> { Items = page.Select(ToModel).ToList(), ItemsCount = matches.Count };
});

app.MapGet("/api/v2/admin/get-advisor", (int publicId) => ForAdvisor(publicId, ToModel));

app.MapGet("/api/v2/get-advisor-primary-dashboard", (int publicId) => ForAdvisor(publicId, a => Wrap(new AdvisorPrimaryDashboardModel
{
    ClientBitcoinHoldings = Amount(a.Clients.Sum(c => c.Bitcoin)),
    PendingWithdrawalsCount = a.Clients.Sum(c => c.PendingWithdrawals)
})));

app.MapGet("/api/v2/get-advisor-daily-aum-balances", (int publicId) => ForAdvisor(publicId, a => Wrap(new AdvisorAUMBalancesDashboarModel
{
    ChartItems = a.DailyBalances.OrderBy(b => b.Date).Select(b => new AUMBalanceChartItemModel
    {
        Timestamp = b.Date,
        AUMBalanceBitcoin = b.Bitcoin,
        AUMBalanceDollar = Amount(b.Bitcoin).DollarAmount
    }).ToList()
})));

app.MapGet("/api/v2/get-advisor-fees-dashboard-metrics", (int publicId) => ForAdvisor(publicId, a =>
{
    var dates = a.Fees.Select(f => f.Date).Distinct().OrderBy(d => d).ToList();
    var paid = a.Fees.Where(f => f.Paid).ToList();
    var pending = a.Fees.Where(f => !f.Paid).ToList();
    var processed = Amount(paid.Sum(f => f.Bitcoin));

    return Wrap(new AdvisorFeesDashboardModel
    {
        AccruedFees = Amount(a.Fees.Sum(f => f.Bitcoin)),
        TotalFeesPending = Amount(pending.Sum(f => f.Bitcoin)),
        TotalFeesProcessedBitcoin = processed.BitcoinAmount,
        TotalFeesProcessedUsd = processed.DollarAmount,
        FeesProcessThreshold = Amount(data.FeesProcessThreshold),
        DefaultFeePercent = data.DefaultFeePercent,
        AverageFeeCharged = a.Clients.Count == 0 ? 0 : Math.Round(a.Clients.Average(c => c.FeePercent), 2),
        CurrentBlockFee = Amount(data.CurrentBlockFee),
        LastFeesProcessed = paid.Count == 0 ? null : paid.Max(f => f.Date),
        FeesChartLabels = dates,
        PendingFeesChartData = dates.Select(d => new FeesChartItemModel { ItemAmount = pending.Where(f => f.Date == d).Sum(f => f.Bitcoin) }).ToList(),
        PaidFeesChartData = dates.Select(d => new FeesChartItemModel { ItemAmount = paid.Where(f => f.Date == d).Sum(f => f.Bitcoin) }).ToList()
    });
}));

app.MapGet("/api/v2/get-advisor-client-info-dashboard-metrics", (int publicId) => ForAdvisor(publicId, a => Wrap(new AdvisorClientInfoDashboardModel
{
    PendingClientCount = a.Clients.Count(c => !c.Live),
    LiveClientCount = a.Clients.Count(c => c.Live)
})));

app.MapGet("/api/v2/get-client-app-version", () => data.ClientAppVersion);

app.MapGet("/api/v2/get-btc-usd-rate", () => data.BtcUsdRate);

app.MapGet("/api/v2/admin/get-current-key", () => data.SigningKey);

app.MapPost("/api/v2/change-password-advisor", (ChangePasswordModel model) =>
{
    var result = new ValidationResultModel();
    lock (data)
    {
        if (model.CurrentPassword != data.Administrator.Password)
        {
            result.FailedReasons.Add("The current password is not correct.");
        }
        if (model.NewPassword != model.ConfirmNewPassword)
        {
            result.FailedReasons.Add("The new passwords do not match.");
        }
        result.IsValid = result.FailedReasons.Count == 0;
        if (result.IsValid)
        {
            data.Administrator.Password = model.NewPassword;
        }
    }
    return result;
});

// The page sends the token URL-encoded, so it is decoded before it is compared.
app.MapPost("/api/v2/reset-forgot-password", (ForgotPasswordModel model) =>
{
    var result = new ValidationResultModel();
    lock (data)
    {
        var administrator = data.Administrator;
        result.IsValid = administrator.PasswordResetToken != null
            && string.Equals(model.UserEmail, administrator.Email, StringComparison.OrdinalIgnoreCase)
            && WebUtility.UrlDecode(model.PasswordResetToken) == administrator.PasswordResetToken;
        if (result.IsValid)
        {
            administrator.Password = model.NewPassword;
            administrator.PasswordResetToken = null;
        }
        else
        {
            result.FailedReasons.Add("The reset link is not valid for this email.");
        }
    }
    return result;
});

app.MapFallbackToFile("index.html");

app.Run();

public partial class Program;

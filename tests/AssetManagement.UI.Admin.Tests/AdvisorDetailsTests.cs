/*
 * bUnit tests of the admin advisor pages, opened signed in through AdminTestContext helpers.
 * Dashboard cards are read by their header text. The JavaScript chart calls that bUnit's JSInterop
 * records are checked for their data and for being drawn again after the user leaves for the
 * client list and comes back.
 */
using AssetManagement.Core.Models.Users;
using AssetManagement.UI.Admin.Pages.Advisors;
using Microsoft.AspNetCore.Components;

namespace AssetManagement.UI.Admin.Tests
{
    public class AdvisorDetailsTests : AdminTestContext
    {
        /// <summary>
        /// Picks the one card whose header text equals the given header exactly and returns its
        /// body text. Single throws if no card or more than one card matches.
        /// </summary>
        private static string Card<T>(IRenderedComponent<T> view, string header) where T : IComponent =>
            view.FindAll(".card-dashboard-galmeno")
                .Single(card => card.QuerySelector(".card-dashboard-header").TextContent == header)
                .QuerySelector(".card-dashboard-body").TextContent;

        [Fact]
        public async Task DetailsShowsTheAdvisorTheCardsAndDrawsTheChartsAgainAfterTheClientList()
        {
            var app = OpenSignedIn("/advisor/details/1001");
            // Retries until renderPieChart has been invoked, so the assertions below read the page
            // and the recorded calls without waiting further.
            app.WaitForAssertion(() => JSInterop.VerifyInvoke("renderPieChart"));

            Assert.Contains("Olivia Bennett", app.Find(".client-details-row").TextContent);
            Assert.Contains("olivia.bennett@advisors.example", app.Find(".client-details-row").TextContent);
            // Interpolating a decimal uses the current culture, so the expected text is formatted
            // the same way the page formats it.
            Assert.Equal($"{8.6133m} ~ ${559864.50m}", Card(app, "Client Holdings"));
            // Accrued fees sum every fee entry, so they equal pending plus processed: 0.011628 +
            // 0.011886 = 0.023514, and 755.82 + 772.59 = 1528.41.
            Assert.Equal($"{0.023514m} ~ ${1528.41m}", Card(app, "Accrued Fees"));
            Assert.Equal($"{0.011628m} ~ ${755.82m}", Card(app, "Pending Fees"));
            Assert.Equal("0 Pending", Card(app, "Withdrawals"));
            Assert.Equal($"{0.011886m} ~ ${772.59m}", Card(app, "Total Fees Processed"));
            Assert.Equal($"{0.75m} %", Card(app, "Average Fee Charged"));
            Assert.Equal("10/12/2026", Card(app, "Last Fees Processed"));

            // In each recorded call, argument 0 identifies the chart and argument 4 holds its data
            // as a JSON array string.
            var bars = JSInterop.Invocations["renderChart"];
            Assert.Equal(new[] { "aumBitcoin", "aumDollar" }, bars.Select(call => call.Arguments[0]));
            // There are seven points, one per stored daily balance, in date order because the
            // server sorts the balances by date.
            Assert.Equal("[7.752,7.9242,8.0965,8.2688,8.441,8.6133,8.7856]", bars[0].Arguments[4]);
            // Each dollar point is its bitcoin point times the rate, rounded to cents. The same
            // rate turns 7.752 into 503880.00 and the 8.6133 holdings into 559864.50.
            Assert.StartsWith("[503880.00,515073.00,", (string)bars[1].Arguments[4]);

            var line = JSInterop.Invocations["renderLineChart"].Single();
            // Argument 1 is the pending series and argument 2 the paid one. They sum to the
            // Pending Fees and Total Fees Processed cards, with a 0 for each date that has no
            // entry of that kind. The last nonzero paid point falls on the fourth label, the date
            // that the Last Fees Processed card shows.
            Assert.Equal("[0,0,0,0,0.003618,0.003876,0.004134]", line.Arguments[1]);
            Assert.Equal("[0.002584,0.002842,0.003101,0.003359,0,0,0]", line.Arguments[2]);
            Assert.Equal("[\"07/12/2026\",\"08/12/2026\",\"09/12/2026\",\"10/12/2026\",\"11/12/2026\",\"12/12/2026\",\"13/12/2026\"]", line.Arguments[3]);

            var pie = JSInterop.Invocations["renderPieChart"].Single();
            // Both values are 2, so this check does not depend on their order.
            Assert.Equal("[2,2]", pie.Arguments[1]);

            var details = app.FindComponent<Details>();
            // Leaving for the client list and coming back redraws every chart, so each chart
            // function's call count doubles: two bar charts per visit give four.
            await details.InvokeAsync(details.Instance.GoToClients);
            await details.InvokeAsync(details.Instance.GoToAdvisorDetails);
            Assert.Equal(4, JSInterop.Invocations["renderChart"].Count);
            Assert.Equal(2, JSInterop.Invocations["renderLineChart"].Count);
            Assert.Equal(2, JSInterop.Invocations["renderPieChart"].Count);
        }

        [Fact]
        public async Task DashboardLoadsNothingWithoutAnAdvisorOrForOneTheServerLacksAndItsCardsAndChartsForOne()
        {
            // With no Advisor parameter, the dashboard makes no JavaScript calls.
            var dashboard = Render<AdvisorDashboard>();
            Assert.Empty(JSInterop.Invocations);

            // Awaited to the end of OnParametersSetAsync, where the server's 404s are read.
            var unknown = ParameterView.FromDictionary(new Dictionary<string, object> { [nameof(AdvisorDashboard.Advisor)] = new AdvisorModel { PublicId = 5 } });
            // PublicId 5 is used as an advisor the server does not have, and the dashboard then
            // draws nothing.
            await dashboard.InvokeAsync(() => dashboard.Instance.SetParametersAsync(unknown));
            Assert.Empty(JSInterop.Invocations);

            // Rendering again with a known advisor lets the loads succeed, and both bar charts are
            // drawn.
            dashboard.Render(parameters => parameters.Add(d => d.Advisor, new AdvisorModel { PublicId = 1002 }));

            dashboard.WaitForAssertion(() => Assert.Equal(2, JSInterop.Invocations["renderChart"].Count));
            Assert.Equal(new[] { "aumBitcoin", "aumDollar" }, JSInterop.Invocations["renderChart"].Select(call => call.Arguments[0]));
            // Only the shape is checked here: a bitcoin amount, then the dollar amount after " ~
            // $".
            Assert.Contains(" ~ $", Card(dashboard, "Client Holdings"));
        }

        [Fact]
        public void ClientsTabGoesBackToTheDetailsAddress()
        {
            var app = OpenSignedIn("/advisor/clients/1001");
            app.WaitForElement("span[data-text='Advisor Details']");

            Act(app, () => app.Find("span[data-text='Advisor Details']").Click());

            // The tab returns to the details route for the same PublicId.
            Assert.Equal("http://localhost/advisor/details/1001", Navigation.Uri);
        }
    }
}

/*
 * bUnit tests of the advisor list page, covering paging, the search form, column sorting, the
 * top-bar quick search, and the alert shown when an advisor call fails. Cells reads one column of
 * the advisors table by its cell class and trims the text, so the assertions compare plain names.
 */
namespace AssetManagement.UI.Admin.Tests
{
    public class AdvisorSearchTests : AdminTestContext
    {
        private static List<string> Cells(IRenderedComponent<App> app, string column) =>
            app.FindAll($"table[aria-label=Advisors] td.{column}").Select(cell => cell.TextContent.Trim()).ToList();

        [Fact]
        public void SearchTextNarrowsTheListAndPageLinksAskForThatPage()
        {
            var app = OpenSignedIn("/advisors");
            // An empty search matches every advisor, because Contains with an empty string is
            // always true; the first page shows ten of them.
            app.WaitForAssertion(() => Assert.Equal(10, Cells(app, "is-name").Count));
            Assert.Equal("Olivia Bennett", Cells(app, "is-name")[0]);

            // Clicking a page link sends a new request with that page's Pagination, and the server
            // skips the earlier matches.
            Act(app, () => app.FindAll(".pagination-page").Single(link => link.TextContent == "2").Click());
            app.WaitForAssertion(() => Assert.Equal(new[] { "Chloe Dubois", "Ethan Walsh", "Mei Tanaka", "Gabriel Santos" }, Cells(app, "is-name")));

            // The server matches the text case-insensitively against the full name or the email,
            // so upper-case text still finds one advisor.
            Act(app, () => app.Find("#name").Change("OKAFOR"));
            Act(app, () => app.Find("form").Submit());
            app.WaitForAssertion(() => Assert.Equal(new[] { "Marcus Okafor" }, Cells(app, "is-name")));
            Assert.Empty(app.FindAll(".pagination-page"));

            Act(app, () => app.Find("#name").Change("no such advisor"));
            // This time the search is sent with the Submit button rather than the form's submit
            // event.
            Click(app, "Submit");
            app.WaitForAssertion(() => Assert.Contains("No Advisors", app.Find("table[aria-label=Advisors] tbody").TextContent));
        }

        [Fact]
        public void SortArrowsOrderTheListByFirstNameAndByEmail()
        {
            var app = OpenSignedIn("/advisors");
            app.WaitForAssertion(() => Assert.Equal(10, Cells(app, "is-name").Count));
            var pageOne = Cells(app, "is-name");

            Act(app, () => app.Find("th.is-name .sort-device").Click());
            // The sorted rows are the same ten names as before, so sorting reorders the loaded
            // page instead of fetching another. A second click reverses the order.
            Assert.Equal(pageOne.OrderBy(name => name).ToList(), Cells(app, "is-name"));
            Act(app, () => app.Find("th.is-name .sort-device").Click());
            Assert.Equal(pageOne.OrderByDescending(name => name).ToList(), Cells(app, "is-name"));

            Act(app, () => app.Find("th.is-email .sort-device").Click());
            // Emails are compared with ordinal order here, while the names above use the default
            // culture-aware comparer.
            Assert.Equal(Cells(app, "is-email").OrderBy(email => email, StringComparer.Ordinal).ToList(), Cells(app, "is-email"));
        }

        /// <summary>
        /// Types into the top-bar search box: input sets the value, then a keyup event follows, as
        /// a real keystroke would raise it.
        /// </summary>
        private static void Type(IRenderedComponent<App> app, string text)
        {
            Act(app, () => app.Find("input.input-top-app-bar").Input(text));
            Act(app, () => app.Find("input.input-top-app-bar").KeyUp());
        }

        [Fact]
        public void QuickSearchListsFromFourCharactersAndOpensTheAdvisor()
        {
            var app = OpenSignedIn("/advisors");
            app.WaitForElement("input.input-top-app-bar");

            // Four characters list a match. Three characters, in the next step, leave the list
            // empty.
            Type(app, "Sofi");
            app.WaitForAssertion(() => Assert.Equal("Sofia Lindqvist", app.Find(".top-app-bar-search td.is-name").TextContent.Trim()));

            Type(app, "Sof");
            app.WaitForAssertion(() => Assert.Empty(app.FindAll(".top-app-bar-search td.is-name")));

            // The surname alone, in lower case, also finds the advisor, and its link opens that
            // advisor's details page by PublicId.
            Type(app, "lindqvist");
            app.WaitForElement(".top-app-bar-search td.is-name a");
            Act(app, () => app.Find(".top-app-bar-search td.is-name a").Click());
            Assert.Equal("http://localhost/advisor/details/1003", Navigation.Uri);
        }

        [Theory]
        [InlineData("/advisor/clients/5")]
        [InlineData("/advisor/details/5")]
        public void AFailedAdvisorCallShowsTheServerErrorAlert(string address)
        {
            var app = OpenSignedIn(address);

            app.WaitForAssertion(() => Assert.Contains("Server Error", app.Find(".alert-message").TextContent));
        }
    }
}

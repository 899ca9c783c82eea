/*
 * Checks the sign-in round trip: a signed-out visit to the root is redirected to login, and
 * clicking Log in returns to the root with the search page and the user's name shown.
 */
namespace AssetManagement.UI.Admin.Tests
{
    public class SignInTests : AdminTestContext
    {
        [Fact]
        public void SignedOutVisitGoesToLoginAndLogInComesBackSignedIn()
        {
            var app = Open("/");

            app.WaitForAssertion(() => Assert.Equal("http://localhost/login", Navigation.Uri));
            Click(app, "Log in");

            app.WaitForAssertion(() =>
            {
                Assert.Equal("http://localhost/", Navigation.Uri);
                Assert.Contains("Advisor Search", app.Markup);
                Assert.Contains("Alex Morgan", app.Find(".top-app-bar-galmeno").TextContent);
            });
        }
    }
}

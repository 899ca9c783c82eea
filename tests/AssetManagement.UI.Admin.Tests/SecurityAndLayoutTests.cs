/*
 * Tests the admin Blazor UI's security page, BTC rate display, app version check and layout error
 * handling. The AdminTestContext helpers (Open, OpenSignedIn, Click, Render) render pages against
 * the stub server, and the tests check the results through the rendered markup, Navigation and the
 * recorded JSInterop calls. Static values on Program (BtcUsdRate, ApplyApiVersionCheck,
 * CurrentNetwork) are set before rendering so that the app sees them from its first render.
 */
using AssetManagement.Core.Models.Blockchain;
using AssetManagement.UI.Admin.Shared;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace AssetManagement.UI.Admin.Tests
{
    public class SecurityAndLayoutTests : AdminTestContext
    {
        [Fact]
        public void SecurityShowsTheLoadedKeyWithItsAuthenticatorLink()
        {
            var app = OpenSignedIn("/security");

            // Waiting for the label first means the key has loaded, so the next two checks can
            // read the same element without waiting again.
            app.WaitForAssertion(() => Assert.Contains("Admin signing key", app.Find(".two-factor-key").TextContent));
            Assert.Contains("JBDUJ6KNLOQU7WGFHDTLU1RE", app.Find(".two-factor-key").TextContent);
            // The link must match exactly, with the space in the key label percent-encoded as %20.
            Assert.Equal("otpauth://totp/Admin%20signing%20key?secret=JBDUJ6KNLOQU7WGFHDTLU1RE", app.Find("a[href^=otpauth]").GetAttribute("href"));
        }

        [Fact]
        public void TheRateIsKeptForTheSessionAndAskedAgainAfterLogOut()
        {
            // A seeded rate is shown as it is; formatting with N2 in both places keeps the check
            // independent of culture.
            Program.BtcUsdRate = 123m;
            var app = OpenSignedIn("/settings");
            app.WaitForAssertion(() => Assert.Contains($"BTC {123m:N2} $", app.Find(".btc-price").TextContent));

            Click(app, "Log out");
            app.WaitForAssertion(() => Assert.Equal("http://localhost/login", Navigation.Uri));
            // Logging out clears the rate, so signing in again shows 65000 instead of the seeded
            // 123.
            Assert.Null(Program.BtcUsdRate);

            Click(app, "Log in");
            app.WaitForAssertion(() => Assert.Contains($"BTC {65000m:N2} $", app.Find(".btc-price").TextContent));
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void TheVersionCheckGoesToLoginOnTheSameVersionAndOpensTheDialogOnAnother(int serverVersion, bool dialog)
        {
            // Each case gets its own temp copy of the stub data, so the shared stub file stays
            // unchanged; Replace only matches the exact spacing "clientAppVersion": 1.
            var data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(data, File.ReadAllText("../../../../../stubs/AdminApi/data.json")
                .Replace("\"clientAppVersion\": 1", $"\"clientAppVersion\": {serverVersion}"));
            // Server is replaced before Open, so the app that is rendered reads the edited data
            // file.
            Server = Server.WithWebHostBuilder(host => host.UseSetting("DataFile", data));
            Program.ApplyApiVersionCheck = true;

            var app = Open("/forgotpassword/reset");

            // With server version 1 the app goes to login; with 2 the appVersionModal opens and
            // the reset URL stays.
            var address = dialog ? "http://localhost/forgotpassword/reset" : "http://localhost/login";
            app.WaitForAssertion(() => Assert.Equal(dialog, JSInterop.Invocations["openModal"].Any(call => (string)call.Arguments[0] == "appVersionModal")));
            app.WaitForAssertion(() => Assert.Equal(address, Navigation.Uri));
        }

        [Theory]
        [InlineData(BitcoinNetwork.Mainnet, "An error occured - refresh page")]
        [InlineData(BitcoinNetwork.Testnet, "page failed")]
        public void AnErrorInAPageShowsApplicationErrorAndIsTracked(BitcoinNetwork network, string text)
        {
            Program.CurrentNetwork = network;

            var layout = Render<AnonymousLayout>(parameters => parameters.Add(l => l.Body, _ => throw new InvalidOperationException("page failed")));

            Assert.Contains("Application Error", layout.Markup);
            // Mainnet shows a generic message and Testnet shows the exception text.
            Assert.Equal(text, layout.Find(".col-md-12 span").TextContent);
            Assert.Equal(network == BitcoinNetwork.Testnet, layout.FindAll(".testnet-banner").Count == 1);
            // The report is sent from a pooled thread after the render, so it is polled for.
            Assert.True(SpinWait.SpinUntil(() => JSInterop.Invocations["console.error"].Count == 1, DefaultWaitTimeout));
            Assert.Contains("page failed", (string)JSInterop.Invocations["console.error"][0].Arguments[0]);
        }
    }
}

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace AssetManagement.UI.Admin.Tests
{
    /// <summary>
    /// A bUnit context with the services registered as Program registers them, talking to the
    /// stand-in API server hosted in the test, and local storage kept by bUnit's JS interop.
    /// </summary>
    public abstract class AdminTestContext : BunitContext
    {
        protected readonly WebApplicationFactory<global::Program> Server = new WebApplicationFactory<global::Program>();

        protected AdminTestContext()
        {
            // bUnit's placeholders give way to the authorization that Program registers.
            Services.RemoveAll<IAuthorizationService>();
            Services.RemoveAll<IAuthorizationPolicyProvider>();
            var configuration = new ConfigurationBuilder().AddJsonFile("wwwroot/appsettings.json").Build();
            Program.ConfigureServices(Services, configuration, sp => Server.CreateClient());
            Program.BtcUsdRate = null;

            JSInterop.Mode = JSRuntimeMode.Loose;
            var storedName = JSInterop.Setup<string>("localStorage.getItem", _ => true).SetResult(null);
            JSInterop.SetupVoid("localStorage.setItem", invocation => { storedName.SetResult((string)invocation.Arguments[1]); return true; }).SetVoidResult();
            JSInterop.SetupVoid("localStorage.removeItem", invocation => { storedName.SetResult(null); return true; }).SetVoidResult();
        }

        protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

        /// <summary>
        /// Renders the whole app at the address, as a browser opening it.
        /// </summary>
        protected IRenderedComponent<App> Open(string address)
        {
            Navigation.NavigateTo(address);
            return Render<App>();
        }

        protected static void Click(IRenderedComponent<App> app, string buttonText)
        {
            app.WaitForAssertion(() => Assert.Contains(app.FindAll("button"), b => b.TextContent.Trim() == buttonText));
            app.FindAll("button").First(b => b.TextContent.Trim() == buttonText).Click();
        }

        protected IRenderedComponent<App> OpenSignedIn(string address)
        {
            var app = Open("/login");
            Click(app, "Log in");
            app.WaitForAssertion(() => Assert.Equal("http://localhost/", Navigation.Uri));
            Navigation.NavigateTo(address);
            return app;
        }

        protected override void Dispose(bool disposing)
        {
            Server.Dispose();
            base.Dispose(disposing);
        }
    }
}

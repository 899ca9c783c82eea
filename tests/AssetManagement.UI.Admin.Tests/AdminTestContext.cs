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
        protected WebApplicationFactory<global::Program> Server = new WebApplicationFactory<global::Program>();

        protected AdminTestContext()
        {
            // bUnit's placeholders give way to the authorization that Program registers.
            Services.RemoveAll<IAuthorizationService>();
            Services.RemoveAll<IAuthorizationPolicyProvider>();
            var configuration = new ConfigurationBuilder().AddJsonFile("wwwroot/appsettings.json").Build();
            Program.ConfigureServices(Services, configuration, sp => Server.CreateClient());
            Program.BtcUsdRate = null;

            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            JSInterop.Mode = JSRuntimeMode.Loose;
            storedName = JSInterop.Setup<string>("localStorage.getItem", _ => true).SetResult(null);
            JSInterop.SetupVoid("localStorage.setItem", invocation => { storedName.SetResult((string)invocation.Arguments[1]); return true; }).SetVoidResult();
            JSInterop.SetupVoid("localStorage.removeItem", invocation => { storedName.SetResult(null); return true; }).SetVoidResult();
        }

        private readonly JSRuntimeInvocationHandler<string> storedName;

        protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

        /// <summary>
        /// Renders the whole app at the address, as a browser opening it.
        /// </summary>
        protected IRenderedComponent<App> Open(string address)
        {
            Navigation.NavigateTo(address);
            return Render<App>();
        }

        /// <summary>
        /// Finds and acts on the renderer's dispatcher, so no render comes between the two.
        /// </summary>
        protected static void Act(IRenderedComponent<App> app, Action action)
        {
            app.InvokeAsync(action).GetAwaiter().GetResult();
        }

        protected static void Click(IRenderedComponent<App> app, string buttonText)
        {
            app.WaitForAssertion(() => Assert.Contains(app.FindAll("button"), b => b.TextContent.Trim() == buttonText));
            Act(app, () => app.FindAll("button").First(b => b.TextContent.Trim() == buttonText).Click());
        }

        /// <summary>
        /// Opens the address as after a reload, with the administrator's name already in local storage.
        /// </summary>
        protected IRenderedComponent<App> OpenSignedIn(string address)
        {
            storedName.SetResult("Alex Morgan");
            return Open(address);
        }

        protected override void Dispose(bool disposing)
        {
            Server.Dispose();
            base.Dispose(disposing);
        }
    }
}

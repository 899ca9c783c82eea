/*
 * Starts the admin Blazor WebAssembly app by mounting the root components, building the dependency
 * container and running it. ConfigureServices first copies settings into static properties that
 * the rest of the app reads. It then registers every service, each with its own instance per
 * scope. The HttpClient factory is passed in as an argument, so Main points it at the host's base
 * address while another caller can supply its own client.
 */
using AssetManagement.API.Client;
using AssetManagement.Core.App.Common.Interfaces.Api;
using AssetManagement.Core.App.Common.Interfaces.Authentication;
using AssetManagement.Core.App.Common.Interfaces.Users;
using AssetManagement.Core.App.Common.Interfaces.Utilities;
using AssetManagement.Core.Common.Services.Utilities;
using AssetManagement.Core.Models.Blockchain;
using AssetManagement.Core.Models.SigningKeys;
using AssetManagement.UI.Admin.Code;
using AssetManagement.UI.Admin.Code.Utilities;
using AssetManagement.UI.Common.Code;
using BlazorApplicationInsights;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using SignIn;

namespace AssetManagement.UI.Admin
{
    public class Program
    {
        public const int ClientAppVersion = 1;
        public const int AppApiVersion = 2;

        /// <summary>
        /// These are set from configuration in ConfigureServices. Being static, they are shared by
        /// the whole app rather than held per scope.
        /// </summary>
        public static BitcoinNetwork CurrentNetwork { get; set; }
        public static string AdminAppUrl { get; set; }
        public static string AdviserAppUrl { get; set; }
        public static string ClientAppUrl { get; set; }
        public static bool ApplyApiVersionCheck { get; set; }

        /// <summary>
        /// The BTC/USD rate, asked of the server once a session.
        /// </summary>
        public static decimal? BtcUsdRate { get; set; }

        public static SigningKeyModel CurrentKey { get; set; }

        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            // "#app" is the selector of the host-page element that App renders into, and
            // HeadOutlet renders at the end of the head element.
            builder.RootComponents.Add<App>("#app");
            builder.RootComponents.Add<HeadOutlet>("head::after");

            // The factory runs once per scope and gives a client whose relative URLs resolve
            // against the address the app was loaded from.
            ConfigureServices(builder.Services, builder.Configuration,
                sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });

            await builder.Build().RunAsync();
        }

        /// <summary>
        /// Reads the static settings and registers every service that the app injects.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services, IConfiguration configuration, Func<IServiceProvider, HttpClient> createHttpClient)
        {
            // GetValue gives the enum default, Mainnet, when the key is missing; a value that does
            // not parse as a member name throws.
            CurrentNetwork = configuration.GetValue<BitcoinNetwork>("CurrentNetwork");
            // Indexer reads give null for missing keys, so these URLs can be null.
            AdminAppUrl = configuration["AdminAppUrl"];
            AdviserAppUrl = configuration["AdviserAppUrl"];
            ClientAppUrl = configuration["ClientAppUrl"];
            // A missing key reads as false, which turns the check off.
            ApplyApiVersionCheck = configuration.GetValue<bool>("ApplyApiVersionCheck");

            // The instance is registered under IConfiguration, its declared type, so components
            // can inject it.
            services.AddSingleton(configuration);
            services.AddScoped(createHttpClient);
            services.AddScoped<IApiClient, ApiClient>();
            services.AddScoped<AdminApplication>();
            services.AddScoped<IAlertsEngine, AlertsEngine>();
            services.AddScoped<IServerConnectionManager, ServerConnectionManager>();
            services.AddScoped<IGetAppVersionApi, GetAppVersionApi>();
            // PasswordApi serves both password contracts through two separate registrations, so
            // one scope can hold two PasswordApi instances.
            services.AddScoped<IChangePasswordApi, PasswordApi>();
            services.AddScoped<IForgotPasswordApi, PasswordApi>();
            services.AddScoped<IClientUsersService, ClientUsersService>();
            services.AddScoped<IClearClientAppSessionData, ClearClientAppSessionData>();
            services.AddScoped<IClientPortalUrls, ClientPortalUrls>();
            services.AddScoped<IGetAppVersion, GetAppVersion>();
            services.AddScoped<IGetCurrentNetwork, GetCurrentNetwork>();
#pragma warning disable CS0618 // SignOutSessionStateManager is obsolete, and the layouts still inject it.
            services.AddScoped<SignOutSessionStateManager>();
#pragma warning restore CS0618
            services.AddScoped<IApplicationInsights, ApplicationInsights>();
            services.AddBlazoredLocalStorage();
            services.AddAuthorizationCore();
            // The provider is registered under its own type and then forwarded as
            // AuthenticationStateProvider, so both types resolve to the same instance within a
            // scope.
            services.AddScoped<SignInStateProvider>();
            services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<SignInStateProvider>());
        }
    }
}

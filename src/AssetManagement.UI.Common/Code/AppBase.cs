using AssetManagement.Core.App.Common.Interfaces.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;

namespace AssetManagement.UI.Common.Code
{
    /// <summary>
    /// Base of an app's API service: holds the alerts engine that its calls raise alerts on.
    /// </summary>
    public abstract class AppBase
    {
        protected AppBase(IAlertsEngine alerts, IServerConnectionManager serverConnection, IConfiguration config, NavigationManager navigation)
        {
            Alerts = alerts;
        }

        public IAlertsEngine Alerts { get; }
    }
}

using AssetManagement.Core.App.Common.Models;

namespace AssetManagement.Core.App.Common.Interfaces.Utilities
{
    public interface IAlertsEngine
    {
        /// <summary>
        /// Raised with each alert, for the component that shows alerts.
        /// </summary>
        event Action<AlertModel> AlertRaised;

        void RaiseAlertEvent(AlertModel alert);
    }
}

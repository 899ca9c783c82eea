using AssetManagement.Core.App.Common.Interfaces.Utilities;
using AssetManagement.Core.App.Common.Models;

namespace AssetManagement.UI.Common.Code
{
    /// <summary>
    /// Hands each raised alert on to whoever listens, the AlertMessage component.
    /// </summary>
    public class AlertsEngine : IAlertsEngine
    {
        public event Action<AlertModel> AlertRaised;

        public void RaiseAlertEvent(AlertModel alert)
        {
            AlertRaised?.Invoke(alert);
        }
    }
}

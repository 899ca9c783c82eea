/*
 * Clears the process-wide cached BTC/USD rate on Program when session data is reset.
 */
using AssetManagement.Core.App.Common.Interfaces.Authentication;

namespace AssetManagement.UI.Admin.Code
{
    public class ClearClientAppSessionData : IClearClientAppSessionData
    {
        public void ClearSessionData()
        {
            Program.BtcUsdRate = null;
        }
    }
}

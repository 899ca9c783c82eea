/*
 * Supplies the Bitcoin network currently set on Program through IGetCurrentNetwork, read fresh on
 * each call.
 */
using AssetManagement.Core.App.Common.Interfaces.Api;
using AssetManagement.Core.Models.Blockchain;

namespace AssetManagement.UI.Admin.Code.Utilities
{
    public class GetCurrentNetwork : IGetCurrentNetwork
    {
        public BitcoinNetwork GetNetwork()
        {
            return Program.CurrentNetwork;
        }
    }
}

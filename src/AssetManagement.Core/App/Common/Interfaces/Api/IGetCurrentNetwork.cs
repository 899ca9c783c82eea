/*
 * Contract for reading which Bitcoin network, main or test, the app targets.
 */
using AssetManagement.Core.Models.Blockchain;

namespace AssetManagement.Core.App.Common.Interfaces.Api
{
    public interface IGetCurrentNetwork
    {
        BitcoinNetwork GetNetwork();
    }
}

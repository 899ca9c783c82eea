/*
 * The two Bitcoin networks the app can target; Program reads one from configuration.
 */
namespace AssetManagement.Core.Models.Blockchain
{
    public enum BitcoinNetwork
    {
        Mainnet,
        Testnet
    }
}

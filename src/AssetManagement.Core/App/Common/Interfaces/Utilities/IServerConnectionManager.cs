/*
 * Interface with no members, registered per scope in the admin app's service setup.
 */
namespace AssetManagement.Core.App.Common.Interfaces.Utilities
{
    public interface IServerConnectionManager
    {
    }
}

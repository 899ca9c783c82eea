/*
 * Contract giving the base addresses of the admin, adviser and client portals as strings.
 */
namespace AssetManagement.Core.App.Common.Interfaces.Utilities
{
    public interface IClientPortalUrls
    {
        string AdminPortalUrl();
        string AdviserPortalUrl();
        string ClientPortalUrl();
    }
}

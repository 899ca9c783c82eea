/*
 * Exposes the admin, adviser and client portal URLs held statically on Program through
 * IClientPortalUrls, reading them on each call.
 */
using AssetManagement.Core.App.Common.Interfaces.Utilities;

namespace AssetManagement.UI.Admin.Code.Utilities
{
    public class ClientPortalUrls : IClientPortalUrls
    {
        public string AdminPortalUrl()
        {
            return Program.AdminAppUrl;
        }
        public string AdviserPortalUrl()
        {
            return Program.AdviserAppUrl;
        }
        public string ClientPortalUrl()
        {
            return Program.ClientAppUrl;
        }
    }
}

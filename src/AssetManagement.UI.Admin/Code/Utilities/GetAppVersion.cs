/*
 * Reports the API version number held statically on Program through IGetAppVersion.
 */
using AssetManagement.Core.Common.Services.Utilities;

namespace AssetManagement.UI.Admin.Code.Utilities
{
    public class GetAppVersion : IGetAppVersion
    {
        public int AppApiVersion()
        {
            return Program.AppApiVersion;
        }
    }

}

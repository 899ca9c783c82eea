/*
 * Contract that returns the app's API version as an integer.
 */
namespace AssetManagement.Core.Common.Services.Utilities
{
    public interface IGetAppVersion
    {
        int AppApiVersion();
    }
}

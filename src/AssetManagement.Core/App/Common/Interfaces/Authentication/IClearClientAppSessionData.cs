/*
 * Contract for one call that clears the app's stored session data.
 */
namespace AssetManagement.Core.App.Common.Interfaces.Authentication
{
    public interface IClearClientAppSessionData
    {
        void ClearSessionData();
    }
}

using AssetManagement.Core.App.Common.Interfaces.Utilities;

namespace AssetManagement.UI.Common.Code
{
    /// <summary>
    /// The server connection handed to AppBase; nothing in the admin portal calls it yet.
    /// </summary>
    public class ServerConnectionManager : IServerConnectionManager
    {
    }
}

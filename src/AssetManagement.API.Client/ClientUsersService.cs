using AssetManagement.Core.App.Common.Interfaces.Users;

namespace AssetManagement.API.Client
{
    /// <summary>
    /// The client users service; the admin portal injects it and calls none of its members yet.
    /// </summary>
    public class ClientUsersService : IClientUsersService
    {
    }
}

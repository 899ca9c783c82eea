/*
 * Interface with no members, which Program still registers with an implementation.
 */
namespace AssetManagement.Core.App.Common.Interfaces.Users
{
    public interface IClientUsersService
    {
    }
}

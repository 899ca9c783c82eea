/*
 * Empty user model with no properties.
 */
namespace AssetManagement.Core.Models.Users
{
    public class UserModel
    {
    }
}

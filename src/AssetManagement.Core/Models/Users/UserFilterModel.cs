/*
 * Filter for user lists: search text, and whether to include wallet data.
 */
namespace AssetManagement.Core.Models.Users
{
    public class UserFilterModel
    {
        public string SearchText { get; set; }
        public bool IncludeWalletData { get; set; }
    }
}

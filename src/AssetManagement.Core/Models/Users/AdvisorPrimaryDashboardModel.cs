/*
 * Top dashboard figures for an advisor: client bitcoin holdings and the number of pending
 * withdrawals.
 */
namespace AssetManagement.Core.Models.Users
{
    public class AdvisorPrimaryDashboardModel
    {
        public AmountModel ClientBitcoinHoldings { get; set; }
        public int PendingWithdrawalsCount { get; set; }
    }
}

/*
 * Chart series for an advisor's AUM balance, with one item per timestamp holding the balance in
 * bitcoin and in dollars.
 */
namespace AssetManagement.Core.Models.Users
{
    public class AdvisorAUMBalancesDashboarModel
    {
        public List<AUMBalanceChartItemModel> ChartItems { get; set; } = new List<AUMBalanceChartItemModel>();
    }

    public class AUMBalanceChartItemModel
    {
        public DateTime Timestamp { get; set; }
        public decimal AUMBalanceBitcoin { get; set; }
        public decimal AUMBalanceDollar { get; set; }
    }
}

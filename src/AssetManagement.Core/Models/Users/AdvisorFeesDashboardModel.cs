/*
 * Fee figures and chart data for one advisor's dashboard. Amounts come either as AmountModel pairs
 * or as separate bitcoin and dollar decimals.
 */
namespace AssetManagement.Core.Models.Users
{
    public class AdvisorFeesDashboardModel
    {
        public AmountModel AccruedFees { get; set; }
        public AmountModel TotalFeesPending { get; set; }
        public decimal TotalFeesProcessedBitcoin { get; set; }
        public decimal TotalFeesProcessedUsd { get; set; }
        public AmountModel FeesProcessThreshold { get; set; }
        public decimal DefaultFeePercent { get; set; }
        public decimal AverageFeeCharged { get; set; }
        public AmountModel CurrentBlockFee { get; set; }
        public DateTime? LastFeesProcessed { get; set; }
        /// <summary>
        /// These dates label the chart's x-axis. The pending and paid lists hold one item per
        /// label, in the same order.
        /// </summary>
        public List<DateTime> FeesChartLabels { get; set; } = new List<DateTime>();
        public List<FeesChartItemModel> PendingFeesChartData { get; set; } = new List<FeesChartItemModel>();
        public List<FeesChartItemModel> PaidFeesChartData { get; set; } = new List<FeesChartItemModel>();
    }

    /// <summary>
    /// One value of a fee chart series, in bitcoin.
    /// </summary>
    public class FeesChartItemModel
    {
        public decimal ItemAmount { get; set; }
    }
}

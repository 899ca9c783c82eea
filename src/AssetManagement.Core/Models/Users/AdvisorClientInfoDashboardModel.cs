/*
 * Counts of an advisor's pending and live clients, for the dashboard.
 */
namespace AssetManagement.Core.Models.Users
{
    public class AdvisorClientInfoDashboardModel
    {
        public int PendingClientCount { get; set; }
        public int LiveClientCount { get; set; }
    }
}

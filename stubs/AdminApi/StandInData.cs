// Stand-in for the product's API server: the data it answers from, read from a JSON file and
// kept in memory.
using AssetManagement.Core.Models.SigningKeys;

namespace AdminApi
{
    public class StandInData
    {
        public decimal BtcUsdRate { get; set; }
        public int ClientAppVersion { get; set; }
        public decimal FeesProcessThreshold { get; set; }
        public decimal DefaultFeePercent { get; set; }
        public decimal CurrentBlockFee { get; set; }
        public Administrator Administrator { get; set; }
        public SigningKeyModel SigningKey { get; set; }
        public List<Advisor> Advisors { get; set; } = new();
    }

    public class Administrator
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string PasswordResetToken { get; set; }
    }

    public class Advisor
    {
        public int Id { get; set; }
        public int PublicId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public List<Client> Clients { get; set; } = new();
        public List<DailyBalance> DailyBalances { get; set; } = new();
        public List<FeeEntry> Fees { get; set; } = new();
    }

    public class Client
    {
        public bool Live { get; set; }
        public decimal Bitcoin { get; set; }
        public decimal FeePercent { get; set; }
        public int PendingWithdrawals { get; set; }
    }

    public class DailyBalance
    {
        public DateTime Date { get; set; }
        public decimal Bitcoin { get; set; }
    }

    public class FeeEntry
    {
        public DateTime Date { get; set; }
        public decimal Bitcoin { get; set; }
        public bool Paid { get; set; }
    }
}

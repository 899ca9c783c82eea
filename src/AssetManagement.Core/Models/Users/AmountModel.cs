namespace AssetManagement.Core.Models.Users
{
    /// <summary>
    /// One amount in bitcoin together with its dollar value.
    /// </summary>
    public class AmountModel
    {
        public decimal BitcoinAmount { get; set; }
        public decimal DollarAmount { get; set; }
    }
}

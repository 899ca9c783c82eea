namespace AssetManagement.Core.Common.Models
{
    /// <summary>
    /// The outcome of a password call: valid, or the reasons it failed.
    /// </summary>
    public class ValidationResultModel
    {
        public bool IsValid { get; set; }
        public List<string> FailedReasons { get; set; } = new List<string>();
    }
}

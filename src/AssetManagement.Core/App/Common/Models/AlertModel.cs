/*
 * Data for one alert shown in the UI: when it happened, its text, its icon name and its type.
 */
namespace AssetManagement.Core.App.Common.Models
{
    public class AlertModel
    {
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public string Icon { get; set; }
        public AlertType Type { get; set; }
    }

    /// <summary>
    /// Error is the only member, so every alert carries that type.
    /// </summary>
    public enum AlertType
    {
        Error
    }
}

namespace AssetManagement.UI.Common.Code.Helpers
{
    /// <summary>
    /// The CSS classes of the icons that an alert shows.
    /// </summary>
    public static class AlertIcons
    {
        public const string ClearInfo = "alert-icon-clear-info";
    }
}

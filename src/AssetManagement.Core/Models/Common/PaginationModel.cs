namespace AssetManagement.Core.Models.Common
{
    public class PaginationModel
    {
        public int ItemsPerPage { get; set; }
        public int CurrentPage { get; set; }
        public int TotalItems { get; set; }

        /// <summary>
        /// The items on the pages before the current one.
        /// </summary>
        public int SkipItems => (CurrentPage - 1) * ItemsPerPage;
    }
}

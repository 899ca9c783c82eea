/*
 * One page of items plus ItemsCount, which is the total number of matches across all pages and not
 * the size of this page.
 */
namespace AssetManagement.Core.Common.Models
{
    public class PagedResults<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        public int ItemsCount { get; set; }
    }
}

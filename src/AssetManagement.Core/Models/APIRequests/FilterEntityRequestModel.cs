/*
 * Request body for list queries, pairing a filter of any type with paging settings that may be
 * left null.
 */
using AssetManagement.Core.Models.Common;

namespace AssetManagement.Core.Models.APIRequests
{
    public class FilterEntityRequestModel<T>
    {
        public T Filter { get; set; }
        public PaginationModel Pagination { get; set; }
    }
}

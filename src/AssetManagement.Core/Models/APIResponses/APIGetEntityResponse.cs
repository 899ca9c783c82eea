/*
 * Pairs the HTTP status code with the entity, which stays at its default unless the call
 * succeeded.
 */
using System.Net;

namespace AssetManagement.Core.Models.APIResponses
{
    public class APIGetEntityResponse<T>
    {
        public HttpStatusCode StatusCode { get; set; }
        public T Entity { get; set; }
    }
}

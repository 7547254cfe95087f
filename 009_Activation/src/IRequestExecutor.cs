/*
 * Contract for sending an API operation with request data, either blocking or as an awaitable
 * task.
 */
using System.Threading.Tasks;

namespace Activation
{
    public interface IRequestExecutor
    {
        /// <summary>
        /// The method defaults to GET when omitted.
        /// </summary>
        RestResponse Execute(ApiOperation operation, RequestData data, RestSharp.Method method = RestSharp.Method.GET);
        Task<RestResponse> ExecuteAsync(ApiOperation operation, RequestData data, RestSharp.Method method = RestSharp.Method.GET);
    }
}

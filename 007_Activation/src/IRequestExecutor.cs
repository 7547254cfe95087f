/*
 * Contract for sending an ApiRequest with options, asynchronously or blocking, and returning an
 * ApiResponse.
 */
using RestSharp;
using System.Threading.Tasks;

namespace Activation
{
    public interface IRequestExecutor
    {
        /// <summary>
        /// Omitting the method argument sends the request as RestSharp's GET.
        /// </summary>
        Task<ApiResponse> ExecuteAsync(ApiRequest request, RequestOptions options, Method method = Method.GET);
        ApiResponse Execute(ApiRequest request, RequestOptions options, Method method = Method.GET);
    }
}

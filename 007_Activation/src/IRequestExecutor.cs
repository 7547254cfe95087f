using RestSharp;
using System.Threading.Tasks;

namespace Activation
{
    /// <summary>
    /// Blocking and asynchronous forms take the same request, options and method.
    /// </summary>
    public interface IRequestExecutor
    {
        /// <summary>
        /// Method defaults to GET when omitted.
        /// </summary>
        Task<ApiResponse> ExecuteAsync(ApiRequest _token, RequestOptions _serviceName, RestSharp.Method _methods = Method.GET);
        ApiResponse Execute(ApiRequest _token, RequestOptions _serviceName, RestSharp.Method _methods = Method.GET);
    }
}

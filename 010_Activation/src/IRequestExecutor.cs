/*
 * Defines how a license action with request options is sent over HTTP, blocking or awaitable.
 */
using System.Threading.Tasks;
using RestSharp;

namespace Activation {

public interface IRequestExecutor
{
    /// <summary>
    /// Callers that omit the method get a GET request.
    /// </summary>
    ApiResponse Execute(LicenseAction action, RequestOptions options, Method method = Method.GET);
    Task<ApiResponse> ExecuteAsync(LicenseAction action, RequestOptions options, Method method = Method.GET);
}
}

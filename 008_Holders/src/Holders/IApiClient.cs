/*
 * Declares a client contract that runs a license action with query options, either blocking or as
 * a task.
 */
using System.Threading.Tasks;
using RestSharp;

namespace Holders
{
    public interface IApiClient
    {
        /// <summary>
        /// The RestSharp request method defaults to GET when omitted.
        /// </summary>
        ApiResult Execute(LicenseAction action, QueryOptions options, Method method = Method.GET);

        Task<ApiResult> ExecuteAsync(LicenseAction action, QueryOptions options, Method method = Method.GET);
    }
}

using RestSharp;
using System.Threading.Tasks;

namespace Activation
{
    /// <summary>
    /// Sends one request model to the activation server; ClientFactory.CreateSession hands out RestExecutor.
    /// </summary>
    public interface IRequestSender
    {
        ApiResponse Execute(RequestModel method, RequestOptions httpRequest, Method httpMethod = Method.GET);

        Task<ApiResponse> ExecuteAsync(RequestModel method, RequestOptions httpRequest, Method httpMethod = Method.GET);
    }
}

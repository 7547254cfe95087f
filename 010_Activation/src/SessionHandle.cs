using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace Activation
{
    /// <summary>
    /// Sends licence actions to the context's PostURL and reads the server's reply.
    /// </summary>
    internal sealed class SessionHandle : IRequestExecutor
    {
        public SessionHandle(ActivationClient context)
        {
            Context = context;
        }

        public ActivationClient Context { get; private set; }

        /// <summary>
        /// Sends the action with the options. CreateNew authenticates with the secret key, every
        /// other action with the activation key.
        /// </summary>
        /// <returns>The reply, or null when the server does not answer HTTP 200</returns>
        public ApiResponse Execute(LicenseAction action, RequestOptions options, Method method = Method.GET)
        {
            if (options == null) throw new ArgumentNullException("options");
            if (action == LicenseAction.Undefined) throw new ArgumentNullException("action");
            if (string.IsNullOrEmpty(Context.PostURL)) throw new Exception("PostURL is not set");
            if (action == LicenseAction.CreateNew && string.IsNullOrEmpty(Context.SecretKey))
                throw new Exception("Secret key is not provided");
            if (action != LicenseAction.CreateNew && string.IsNullOrEmpty(Context.ActivationKey))
                throw new Exception("Activation key is not provided");

            var client = new RestClient(Context.PostURL);
            var request = new RestRequest(method);
            request.AddHeader("Accept", "application/json");
            var description = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(LicenseAction).GetField(action.ToString()), typeof(DescriptionAttribute));
            request.AddParameter("action", description.Description);

            if (action == LicenseAction.CreateNew)
            {
                request.AddParameter("authKey", Context.SecretKey);
                request.AddParameter("startDate", options.StartDate.ToString("yyyy-MM-dd"));
                request.AddParameter("expiryDate", options.ExpiryDate.ToString("yyyy-MM-dd"));
                AddIfNotEmpty(request, "company", options.Company);
                AddIfNotEmpty(request, "phone", options.Phone);
            }
            else
            {
                request.AddParameter("authKey", Context.ActivationKey);
            }
            AddIfNotEmpty(request, "machineId", options.MachineId);
            AddIfNotEmpty(request, "productCode", options.ProductCode);
            AddIfNotEmpty(request, "email", options.Email);
            AddIfNotEmpty(request, "customerName", options.CustomerName);

            IRestResponse response = client.Execute(request);
            if (response.StatusCode != HttpStatusCode.OK) return null;
            return JsonConvert.DeserializeObject<ApiResponse>(response.Content);
        }

        public Task<ApiResponse> ExecuteAsync(LicenseAction action, RequestOptions options, Method method = Method.GET)
        {
            return Task.Run(() => Execute(action, options, method));
        }

        private static void AddIfNotEmpty(RestRequest request, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) request.AddParameter(name, value);
        }
    }
}

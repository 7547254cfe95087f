using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;

namespace Activation
{
    /// <summary>
    /// Sends the window's requests to the licence server named by the session.
    /// </summary>
    internal sealed class ActivationHandler : IRequestExecutor
    {
        public ActivationHandler(ActivationSession session)
        {
            Session = session;
        }

        public ActivationSession Session { get; private set; }

        /// <returns>The server's reply, or null when the status is not 200 or the body is empty.</returns>
        public ApiResponse Execute(ApiRequest request, RequestOptions options, Method method = Method.GET)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            if (request == ApiRequest.Unknown)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(Session.PostURL))
                throw new InvalidOperationException("Session.PostURL is empty: no request can be sent.");
            // Query and Activate both authenticate with the activation key.
            if (string.IsNullOrEmpty(Session.ActivationKey))
                throw new InvalidOperationException("Session.ActivationKey is empty: no request can be sent.");

            var client = new RestClient(Session.PostURL);
            var req = new RestRequest();
            req.Method = method;
            var field = typeof(ApiRequest).GetField(request.ToString());
            req.AddOrUpdateParameter("DataSource",
                ((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description);
            req.AddOrUpdateParameter("key", Session.ActivationKey);
            if (request == ApiRequest.Activate)
            {
                if (string.IsNullOrEmpty(options.Key))
                    throw new ArgumentException("Key (the machine code) must not be empty.");
                req.AddOrUpdateParameter("machineCode", options.Key);
                req.AddOrUpdateParameter("type", options.Type);
                req.AddOrUpdateParameter("timestamp", options.Timestamp.ToString("yyyy-MM-dd"));
                req.AddOrUpdateParameter("activationDate", options.ActivationDate.ToString("yyyy-MM-dd"));
                req.AddOrUpdateParameter("expirationDate", options.ExpirationDate.ToString("yyyy-MM-dd"));
                AddIfNotEmpty(req, "postalCode", options.PostalCode);
            }
            AddIfNotEmpty(req, "serialNumber", options.SerialNumber);
            AddIfNotEmpty(req, "userName", options.FullName);
            AddIfNotEmpty(req, "email", options.Email);
            AddIfNotEmpty(req, "productType", options.ProductType);

            var resp = client.Execute(req);
            if (resp.StatusCode != HttpStatusCode.OK)
                return null;
            return JsonConvert.DeserializeObject<ApiResponse>(resp.Content,
                new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore });
        }

        public Task<ApiResponse> ExecuteAsync(ApiRequest request, RequestOptions options, Method method = Method.GET)
        {
            // Exceptions of Execute surface when the task is awaited.
            return Task.Run(() => Execute(request, options, method));
        }

        private static void AddIfNotEmpty(RestRequest req, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                req.AddOrUpdateParameter(name, value);
        }
    }
}

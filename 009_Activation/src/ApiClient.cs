using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;

namespace Activation
{
    /// <summary>
    /// Sends the window's operations to the licence server named by the client settings.
    /// </summary>
    internal sealed class ApiClient : IRequestExecutor
    {
        public ApiClient(ActivationClient configuration)
        {
            Configuration = configuration;
        }

        public ActivationClient Configuration { get; private set; }

        /// <returns>The server's reply, or null when the status is not 200 or the body is empty.</returns>
        public RestResponse Execute(ApiOperation operation, RequestData data, Method method = Method.GET)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (operation == ApiOperation.Unknown)
                throw new ArgumentNullException("operation");
            if (string.IsNullOrEmpty(Configuration.PostURL))
                throw new InvalidOperationException("Configuration.PostURL is empty: no request can be sent.");
            // Register authenticates with the secret key, every other operation with the activation key.
            if (operation == ApiOperation.Register && string.IsNullOrEmpty(Configuration.SecretKey))
                throw new InvalidOperationException("Configuration.SecretKey is empty: no request can be sent.");
            if (operation != ApiOperation.Register && string.IsNullOrEmpty(Configuration.ActivationKey))
                throw new InvalidOperationException("Configuration.ActivationKey is empty: no request can be sent.");

            var client = new RestClient(Configuration.PostURL);
            var req = new RestRequest();
            req.Method = method;
            var field = typeof(ApiOperation).GetField(operation.ToString());
            req.AddOrUpdateParameter("DataSource",
                ((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description);
            if (operation == ApiOperation.Register)
            {
                if (string.IsNullOrEmpty(data.CardNum))
                    throw new ArgumentException("CardNum must not be empty.");
                req.AddOrUpdateParameter("key", Configuration.SecretKey);
                req.AddOrUpdateParameter("type", data.Type);
                req.AddOrUpdateParameter("createDate", data.CreateDate.ToString("yyyy-MM-dd"));
                req.AddOrUpdateParameter("updateDate", data.UpdateDate.ToString("yyyy-MM-dd"));
                req.AddOrUpdateParameter("expireDate", data.ExpireDate.ToString("yyyy-MM-dd"));
                AddIfNotEmpty(req, "machineCode", data.MachineCode);
                AddIfNotEmpty(req, "telephone", data.Telephone);
            }
            else
            {
                req.AddOrUpdateParameter("key", Configuration.ActivationKey);
            }
            AddIfNotEmpty(req, "cardNum", data.CardNum);
            AddIfNotEmpty(req, "userName", data.UserName);
            AddIfNotEmpty(req, "phone", data.Phone);
            AddIfNotEmpty(req, "certificateType", data.CertificateType);

            var resp = client.Execute(req);
            if (resp.StatusCode != HttpStatusCode.OK)
                return null;
            return JsonConvert.DeserializeObject<RestResponse>(resp.Content,
                new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore });
        }

        public Task<RestResponse> ExecuteAsync(ApiOperation operation, RequestData data, Method method = Method.GET)
        {
            // Exceptions of Execute surface when the task is awaited.
            return Task.Run(() => Execute(operation, data, method));
        }

        private static void AddIfNotEmpty(RestRequest req, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                req.AddOrUpdateParameter(name, value);
        }
    }
}

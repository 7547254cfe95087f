using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace App.Singletons
{
    /// <summary>
    /// Sends licence operations to the client's PostURL and reads the server's reply.
    /// </summary>
    internal sealed class ActivationWrapper : ILicenseGateway
    {
        public ActivationWrapper(ActivationClient client)
        {
            Client = client;
        }

        public ActivationClient Client { get; private set; }

        /// <summary>
        /// Sends the operation with the request. CreateNew authenticates with the secret key,
        /// every other operation with the activation key.
        /// </summary>
        /// <returns>The reply, or null when the server does not answer HTTP 200</returns>
        public LicenseResponse Send(LicenseOperation operation, LicenseRequest request, Method method = Method.GET)
        {
            if (request == null) throw new ArgumentNullException("request");
            if (operation == LicenseOperation.Undefined) throw new ArgumentNullException("operation");
            if (string.IsNullOrEmpty(Client.PostURL)) throw new Exception("PostURL is not set");
            if (operation == LicenseOperation.CreateNew && string.IsNullOrEmpty(Client.SecretKey))
                throw new Exception("Secret key is not provided");
            if (operation != LicenseOperation.CreateNew && string.IsNullOrEmpty(Client.ActivationKey))
                throw new Exception("Activation key is not provided");
            if ((operation == LicenseOperation.Activate || operation == LicenseOperation.Deactivate) && string.IsNullOrEmpty(request.LicenseKey))
                throw new ArgumentException("License key is not provided");
            if (operation == LicenseOperation.CreateNew && string.IsNullOrEmpty(request.Notes))
                throw new InvalidOperationException("Notes are required to create a new license");

            var client = new RestClient(Client.PostURL);
            var restRequest = new RestRequest(method);
            restRequest.AddHeader("Accept", "application/json");
            var description = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(LicenseOperation).GetField(operation.ToString()), typeof(DescriptionAttribute));
            restRequest.AddParameter("action", description.Description);
            restRequest.AddParameter("authKey", operation == LicenseOperation.CreateNew ? Client.SecretKey : Client.ActivationKey);
            if (operation != LicenseOperation.Check) AddIfNotEmpty(restRequest, "licenseKey", request.LicenseKey);
            AddIfNotEmpty(restRequest, "machineId", request.MachineId);
            AddIfNotEmpty(restRequest, "productCode", request.ProductCode);
            AddIfNotEmpty(restRequest, "email", request.Email);
            AddIfNotEmpty(restRequest, "customerName", request.CustomerName);
            AddIfNotEmpty(restRequest, "notes", request.Notes);

            IRestResponse response = client.Execute(restRequest);
            if (response.StatusCode != HttpStatusCode.OK) return null;
            return JsonConvert.DeserializeObject<LicenseResponse>(response.Content);
        }

        public Task<LicenseResponse> SendAsync(LicenseOperation operation, LicenseRequest request, Method method = Method.GET)
        {
            return Task.Run(() => Send(operation, request, method));
        }

        private static void AddIfNotEmpty(RestRequest request, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) request.AddParameter(name, value);
        }
    }
}

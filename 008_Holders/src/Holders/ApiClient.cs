/*
 * Sends licence requests to the server URL held in the configuration and turns a successful JSON
 * reply into a result object. Execute first checks the options, the action and the configuration.
 * It then builds a new RestSharp client and request, adds the action name and the fields that
 * action needs, and sends the request synchronously. Only an OK reply is deserialized.
 * ExecuteAsync runs the same path on a pool thread, and AddIfNotEmpty keeps blank optional fields
 * off the request.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;

namespace Holders
{
    /// <summary>
    /// Holds only the configuration between calls, because every Execute builds its own client and
    /// request.
    /// </summary>
    internal sealed class ApiClient : IApiClient
    {
        /// <summary>
        /// The configuration is stored without a check; a null one is only rejected when Execute is
        /// first called.
        /// </summary>
        public ApiClient(ActivationClient configuration)
        {
            Configuration = configuration;
        }

        public ActivationClient Configuration { get; private set; }

        /// <summary>
        /// Send a request to a web server.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="options"></param>
        /// <param name="requestMethod"></param>
        /// <returns>ApiResult</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="Exception"></exception>
        public ApiResult Execute(LicenseAction action, QueryOptions options, Method requestMethod = Method.GET)
        {
            // All validation runs before a client is built, so a failed check means nothing is
            // sent.
            if (options == null) throw new ArgumentNullException("Urls Resource cann not be null");

            if (action == LicenseAction.Undefined) throw new ArgumentNullException("Tyrer type request is not supported");
            if (Configuration == null) throw new Exception("Configuration is not set");
            if (string.IsNullOrEmpty(Configuration.PostURL)) throw new Exception("Server url is not set");
            // CreateNew authenticates with the secret key, and every other action authenticates
            // with the activation key. Each check therefore demands only the credential that the
            // chosen action sends as authKey.
            if (action == LicenseAction.CreateNew && string.IsNullOrEmpty(Configuration.SecretKey))
                throw new Exception("Username is not provided");
            if (action != LicenseAction.CreateNew && string.IsNullOrEmpty(Configuration.ActivationKey))
                throw new Exception("Api key is not provided");

            //-- Get Client
            var client = new RestClient(Configuration.PostURL);

            //-- Get Request
            var request = new RestRequest();
            // With RestSharp, AddParameter values go in the query string for GET and in the form
            // body for POST.
            request.Method = requestMethod;
            request.AddHeader("Accept", "application/json");
            // The enum name is sent as text, so LicenseAction.Check is sent as action=Check.
            request.AddParameter("action", action.ToString());

            // An action without a case below is sent with only the Accept header and the action
            // parameter, and without an authKey.
            switch (action)
            {
                case LicenseAction.Activate:
                    // The licence key is checked before any other Activate field is added.
                    if (string.IsNullOrEmpty(options.LicenseKey)) throw new ArgumentException("License key is not provided");
                    request.AddParameter("authKey", Configuration.ActivationKey);
                    AddIfNotEmpty(request, "machineId", options.MachineId);
                    request.AddParameter("licenseKey", options.LicenseKey);
                    AddIfNotEmpty(request, "productCode", options.ProductCode);
                    AddIfNotEmpty(request, "email", options.Email);
                    AddIfNotEmpty(request, "customerName", options.CustomerName);
                    AddIfNotEmpty(request, "notes", options.Notes);
                    break;
                case LicenseAction.Deactivate:
                    request.AddParameter("authKey", Configuration.ActivationKey);
                    // The authKey is added before this check, but a throw here drops the request
                    // unsent.
                    if (string.IsNullOrEmpty(options.LicenseKey)) throw new ArgumentException("License key is required for deactivation");
                    AddIfNotEmpty(request, "machineId", options.MachineId);
                    request.AddParameter("licenseKey", options.LicenseKey);
                    AddIfNotEmpty(request, "productCode", options.ProductCode);
                    AddIfNotEmpty(request, "email", options.Email);
                    AddIfNotEmpty(request, "customerName", options.CustomerName);
                    AddIfNotEmpty(request, "notes", options.Notes);
                    break;
                // Check never sends licenseKey, even when the options carry one.
                case LicenseAction.Check:
                    request.AddParameter("authKey", Configuration.ActivationKey);
                    AddIfNotEmpty(request, "machineId", options.MachineId);
                    AddIfNotEmpty(request, "productCode", options.ProductCode);
                    AddIfNotEmpty(request, "email", options.Email);
                    AddIfNotEmpty(request, "customerName", options.CustomerName);
                    AddIfNotEmpty(request, "notes", options.Notes);
                    break;
                case LicenseAction.CreateNew:
                    request.AddParameter("authKey", Configuration.SecretKey);
                    // All three dates are always sent in yyyy-MM-dd form, whether or not the
                    // caller set them.
                    request.AddParameter("startDate", options.StartDate.ToString("yyyy-MM-dd"));
                    request.AddParameter("endDate", options.EndDate.ToString("yyyy-MM-dd"));
                    request.AddParameter("expiryDate", options.ExpiryDate.ToString("yyyy-MM-dd"));
                    AddIfNotEmpty(request, "edition", options.Edition);
                    AddIfNotEmpty(request, "version", options.Version);
                    AddIfNotEmpty(request, "company", options.Company);
                    AddIfNotEmpty(request, "phone", options.Phone);
                    AddIfNotEmpty(request, "country", options.Country);
                    AddIfNotEmpty(request, "city", options.City);
                    AddIfNotEmpty(request, "licenseKey", options.LicenseKey);
                    AddIfNotEmpty(request, "machineId", options.MachineId);
                    AddIfNotEmpty(request, "productCode", options.ProductCode);
                    AddIfNotEmpty(request, "email", options.Email);
                    AddIfNotEmpty(request, "customerName", options.CustomerName);
                    // A MaxActivations of zero or less leaves the parameter off the request.
                    if (options.MaxActivations > 0) request.AddParameter("maxActivations", options.MaxActivations);
                    // Notes are checked last, so a CreateNew without notes throws after the
                    // request is built but before it is sent.
                    if (!string.IsNullOrEmpty(options.Notes))
                        request.AddParameter("notes", options.Notes);
                    else
                        throw new InvalidOperationException("Notes are required to create a new license");
                    break;
            }

            //-- Send Client and Get Response
            var response = client.Execute(request);

            //-- Request Content
            var jsonContent = response.Content;

            var result = new ApiResponseData();

            // Only 200 OK is parsed; every other status, including other 2xx codes, makes Execute
            // return null instead of throwing.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {

                // Unknown JSON members are ignored, and dates are read in the same yyyy-MM-dd form
                // in which they are sent.
                object obj = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonContent, typeof(ApiResult), new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore, Converters = new List<JsonConverter> { new ConcreteConverter<ApiResponseData, ApiResult>(), new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd" } } });
                // If the content is empty, Newtonsoft returns null, so a 200 reply can still give
                // a null result, and FillBaseProperties is then skipped.
                var o = obj as ApiResponseData;
                o?.FillBaseProperties();
                return o;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// The synchronous request takes a pool thread for its whole length, and validation
        /// exceptions appear when the task is awaited, not at the call.
        /// </summary>
        public Task<ApiResult> ExecuteAsync(LicenseAction action, QueryOptions options, Method requestMethod = Method.GET)
        {
            return Task.Run(() => Execute(action, options, requestMethod));
        }

        private static void AddIfNotEmpty(RestRequest request, string name, string value)
        {
            // Null and "" are skipped, but a string of only whitespace is still sent.
            if (!string.IsNullOrEmpty(value)) request.AddParameter(name, value);
        }

    }
}

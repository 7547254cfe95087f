/*
 * Builds and sends one HTTP request to the activation server per call, choosing its parameters by
 * the RequestModel value and reading the URL and keys from the ActivationClient held since
 * construction. Execute checks the configuration and inputs, adds a DataSource parameter and the
 * fields for that model, sends the request synchronously through RestSharp, and turns a 200
 * response into a ResourceResult returned as ApiResponse. ExecuteAsync runs that same synchronous
 * work on the thread pool. Configuration is the only shared state; its values are read on every
 * call, and a new client is built each time, so nothing is cached between requests.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Activation
{
    /// <summary>
    /// Json Http调用服务
    /// </summary>
    internal sealed class RestExecutor : IRequestSender
    {
        #region 字段属性
        /// <summary>
        /// 集中管理HTTP服务配置
        /// </summary>
        public ActivationClient Configuration { get; private set; }
        #endregion

        /// <summary>
        /// Json数据格式Http服务
        /// </summary>
        /// <param name="httpConfig">http服务配置信息</param>
        public RestExecutor(ActivationClient httpConfig)
        {
            // The reference is stored without a null check; a null configuration is only rejected
            // when Execute runs.
            this.Configuration = httpConfig;
        }

        /// <summary>
        /// 统一通用的应答 Json Http 服务
        /// </summary>
        /// <param name="method">Http调用方法</param>
        /// <param name="httpRequest">http服务请求对象：包含请求参数</param>
        /// <param name="httpMethod">指定的Http 方法类型（可选，默认：GET方法）</param>
        /// <returns>封装通用的2层结构 Http 应答（类API返回值），失败时为null</returns>
        public ApiResponse Execute(RequestModel method, RequestOptions httpRequest, Method httpMethod = Method.GET)
        {
            //检查参数合法性
            if (httpRequest == null)
                throw new ArgumentNullException("httpRequest");

            // Unknown is rejected before any configuration check, so a caller with bad settings
            // and an Unknown model sees this argument error first.
            if (method == RequestModel.Unknown)
                throw new ArgumentNullException("method");

            // Configuration is validated on each call rather than in the constructor; PostURL must
            // be non-empty because it becomes the base URL of the RestClient.
            if (this.Configuration == null)
                throw new InvalidOperationException("HttpConfig 是Null值，不能执行有效Http服务方法！");

            if (string.IsNullOrEmpty(this.Configuration.PostURL))
                throw new InvalidOperationException("HttpConfig.Web值不能是空Null值，无法执行有效Http服务方法！");

            // Register authenticates with SecretKey while every other request model uses ActivationKey, so
            // each check applies to just one side; a Register call never needs ActivationKey and vice
            // versa.
            if (method == RequestModel.Register && string.IsNullOrEmpty(this.Configuration.SecretKey))
                throw new InvalidOperationException("HttpConfig.Cookie值不能是空Null值，无法执行有效Http服务方法！");

            if (method != RequestModel.Register && string.IsNullOrEmpty(this.Configuration.ActivationKey))
                throw new InvalidOperationException("HttpConfig.SKey值不能是空Null值，无法执行有效Http服务方法！");

            //构建RestClient
            RestClient client = new RestClient(this.Configuration.PostURL);
            //构造RestRequest
            RestRequest req = new RestRequest();
            // The verb defaults to GET. RestSharp puts GetOrPost parameters in the query string
            // for GET and in the form body for POST, so the parameter list below works for either
            // verb.
            req.Method = httpMethod;

            req.AddHeader("x-authentication", "YOUR_AUTHENTICATION_VALUE");

            // Deactivate is refused here, after the client and header are prepared but before any
            // parameter is added or anything is sent.
            if (method == RequestModel.Deactivate)
                throw new OperationException("请求方法目前无法支持（目前只支持Post & GET协议）！");

            //发送请求
            IRestResponse resp;
            string value;
            ResourceResult responseResult;
            // The enum's description text is sent as DataSource on every request, not its numeric
            // value, so changing a description changes what the server receives.
            string dataSource = EnumHelper.EnumDescription<RequestModel>(method);
            req.AddOrUpdateParameter("DataSource", dataSource);

            switch (method)
            {
                // Activate requires MachineCode and always sends key and machineCode. The other
                // fields are added only when non-empty, so null and empty strings are treated the
                // same and never appear as blank parameters.
                case RequestModel.Activate:
                    if (string.IsNullOrEmpty(httpRequest.MachineCode))
                        throw new ArgumentException("MachineCode值不能为空！");
                    req.AddOrUpdateParameter("key", this.Configuration.ActivationKey);
                    if (!string.IsNullOrEmpty(httpRequest.ProductCode))
                        req.AddOrUpdateParameter("productCode", httpRequest.ProductCode);
                    req.AddOrUpdateParameter("machineCode", httpRequest.MachineCode);
                    if (!string.IsNullOrEmpty(httpRequest.UserName))
                        req.AddOrUpdateParameter("userName", httpRequest.UserName);
                    if (!string.IsNullOrEmpty(httpRequest.Version))
                        req.AddOrUpdateParameter("version", httpRequest.Version);
                    if (!string.IsNullOrEmpty(httpRequest.Remark))
                        req.AddOrUpdateParameter("remark", httpRequest.Remark);
                    if (!string.IsNullOrEmpty(httpRequest.SerialNumber))
                        req.AddOrUpdateParameter("serialNumber", httpRequest.SerialNumber);
                    break;
                // Verify sends the same parameters as Activate. The key is added before the
                // MachineCode check, but a missing MachineCode still throws before anything is
                // sent.
                case RequestModel.Verify:
                    req.AddOrUpdateParameter("key", this.Configuration.ActivationKey);
                    if (string.IsNullOrEmpty(httpRequest.MachineCode))
                        throw new ArgumentException("MachineCode值不能为空！");
                    if (!string.IsNullOrEmpty(httpRequest.ProductCode))
                        req.AddOrUpdateParameter("productCode", httpRequest.ProductCode);
                    req.AddOrUpdateParameter("machineCode", httpRequest.MachineCode);
                    if (!string.IsNullOrEmpty(httpRequest.UserName))
                        req.AddOrUpdateParameter("userName", httpRequest.UserName);
                    if (!string.IsNullOrEmpty(httpRequest.Version))
                        req.AddOrUpdateParameter("version", httpRequest.Version);
                    if (!string.IsNullOrEmpty(httpRequest.Remark))
                        req.AddOrUpdateParameter("remark", httpRequest.Remark);
                    if (!string.IsNullOrEmpty(httpRequest.SerialNumber))
                        req.AddOrUpdateParameter("serialNumber", httpRequest.SerialNumber);
                    break;
                // Query needs no machine code and never sends machineCode, even when the request
                // carries one.
                case RequestModel.Query:
                    req.AddOrUpdateParameter("key", this.Configuration.ActivationKey);
                    if (!string.IsNullOrEmpty(httpRequest.ProductCode))
                        req.AddOrUpdateParameter("productCode", httpRequest.ProductCode);
                    if (!string.IsNullOrEmpty(httpRequest.UserName))
                        req.AddOrUpdateParameter("userName", httpRequest.UserName);
                    if (!string.IsNullOrEmpty(httpRequest.Version))
                        req.AddOrUpdateParameter("version", httpRequest.Version);
                    if (!string.IsNullOrEmpty(httpRequest.Remark))
                        req.AddOrUpdateParameter("remark", httpRequest.Remark);
                    if (!string.IsNullOrEmpty(httpRequest.SerialNumber))
                        req.AddOrUpdateParameter("serialNumber", httpRequest.SerialNumber);
                    break;
                case RequestModel.Register:
                    // The "key" parameter carries SecretKey for Register instead of ActivationKey, matching
                    // the precondition checked above.
                    req.AddOrUpdateParameter("key", this.Configuration.SecretKey);
                    // The three dates are always sent in the yyyy-MM-dd pattern, so any time of
                    // day is dropped. Unlike the text fields, they are sent whether or not the
                    // caller set them.
                    req.AddOrUpdateParameter("startDate", httpRequest.StartDate.ToString("yyyy-MM-dd"));
                    req.AddOrUpdateParameter("endDate", httpRequest.EndDate.ToString("yyyy-MM-dd"));
                    req.AddOrUpdateParameter("issueDate", httpRequest.IssueDate.ToString("yyyy-MM-dd"));
                    if (!string.IsNullOrEmpty(httpRequest.Organization))
                        req.AddOrUpdateParameter("organization", httpRequest.Organization);
                    if (!string.IsNullOrEmpty(httpRequest.Contact))
                        req.AddOrUpdateParameter("contact", httpRequest.Contact);
                    if (!string.IsNullOrEmpty(httpRequest.Phone))
                        req.AddOrUpdateParameter("phone", httpRequest.Phone);
                    if (!string.IsNullOrEmpty(httpRequest.Email))
                        req.AddOrUpdateParameter("email", httpRequest.Email);
                    if (!string.IsNullOrEmpty(httpRequest.Address))
                        req.AddOrUpdateParameter("address", httpRequest.Address);
                    if (!string.IsNullOrEmpty(httpRequest.Region))
                        req.AddOrUpdateParameter("region", httpRequest.Region);
                    if (!string.IsNullOrEmpty(httpRequest.MachineCode))
                        req.AddOrUpdateParameter("machineCode", httpRequest.MachineCode);
                    if (!string.IsNullOrEmpty(httpRequest.ProductCode))
                        req.AddOrUpdateParameter("productCode", httpRequest.ProductCode);
                    if (!string.IsNullOrEmpty(httpRequest.UserName))
                        req.AddOrUpdateParameter("userName", httpRequest.UserName);
                    if (!string.IsNullOrEmpty(httpRequest.Version))
                        req.AddOrUpdateParameter("version", httpRequest.Version);
                    if (!string.IsNullOrEmpty(httpRequest.Remark))
                        req.AddOrUpdateParameter("remark", httpRequest.Remark);
                    // A MaxCount of zero is sent. Only negative values are left out, so a negative
                    // number acts as "not given".
                    if (httpRequest.MaxCount >= 0)
                        req.AddOrUpdateParameter("maxCount", httpRequest.MaxCount);
                    // SerialNumber is mandatory for Register but checked last, so every other
                    // parameter has already been added when this throws. Nothing is sent in that
                    // case.
                    if (!string.IsNullOrEmpty(httpRequest.SerialNumber))
                        req.AddOrUpdateParameter("serialNumber", httpRequest.SerialNumber);
                    else
                        throw new NotSupportedException("SerialNumber值不能为空！");
                    break;
            }

            // This call blocks until the response arrives. The raw body is kept in value for
            // deserialization below.
            resp = client.Execute(req);
            value = resp.Content;

            // Only 200 OK is parsed. Every other status returns null, so callers get neither the
            // body nor the status code to tell failures apart.
            if (resp.StatusCode == HttpStatusCode.OK)
            {
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
                // Ignoring missing members lets the body contain fields the model lacks without
                // the call throwing.
                jsonSetting.MissingMemberHandling = MissingMemberHandling.Ignore;
                string DateFormatString = "yyyy-MM-ddTHH:mm:ss";
                IsoDateTimeConverter idtConvert = new IsoDateTimeConverter();
                // The T in the pattern is a literal separator between the date and time parts.
                idtConvert.DateTimeFormat = DateFormatString;
                jsonSetting.Converters = new List<JsonConverter>();
                jsonSetting.Converters.Add(new ConcreteConverter<ResourceResult, ApiResponse>());
                jsonSetting.Converters.Add(idtConvert);

                // Deserializing against ApiResponse relies on the converters registered above. The
                // as cast yields null instead of throwing when the result is not a ResourceResult.
                responseResult = JsonConvert.DeserializeObject(value, typeof(ApiResponse), jsonSetting) as ResourceResult;
                // FillBaseProperties runs only on a non-null result, so an empty or
                // unparsable body returns null here without this call.
                responseResult?.FillBaseProperties();
                return responseResult;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 统一异步通用的应答 Json Http 服务
        /// </summary>
        /// <param name="method">Http调用方法</param>
        /// <param name="httpRequest">http服务请求对象：包含请求参数</param>
        /// <param name="httpMethod">指定的Http 方法类型（可选，默认：GET方法）</param>
        /// <returns>封装通用的2层结构 Http 应答（类API返回值）</returns>
        public Task<ApiResponse> ExecuteAsync(RequestModel method, RequestOptions httpRequest, Method httpMethod = Method.GET)
        {
            // Task.Run only moves the blocking Execute onto a thread-pool thread. Validation
            // exceptions are not thrown from this call but surface when the returned task is
            // awaited, and a null result still means a non-200 response.
            return Task.Run(() => this.Execute(method, httpRequest, httpMethod));
        }

    }
}

using Newtonsoft.Json;

namespace Activation
{
    /// <summary>
    /// The server's reply as it is read: its "result" text and its message.
    /// </summary>
    internal sealed class ResourceResult : ApiResponse
    {
        [JsonProperty("result")]
        public string ResultText { get; set; }

        /// <summary>
        /// Sets Result from the reply's result text; only "success" counts as success.
        /// </summary>
        public void FillBaseProperties()
        {
            Result = ResultText == "success";
        }
    }
}

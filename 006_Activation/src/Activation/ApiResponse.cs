using Newtonsoft.Json;

namespace Activation
{
    /// <summary>
    /// The outcome of a request: whether the server reported success, and its message.
    /// </summary>
    public class ApiResponse
    {
        [JsonIgnore]
        public bool Result { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}

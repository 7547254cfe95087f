namespace Activation
{
    /// <summary>
    /// The licence server's reply: {"result":"success"|"error","message":"..."}.
    /// </summary>
    public sealed class RestResponse
    {
        public string Result { get; set; }
        public string Message { get; set; }

        public bool Success => Result == "success";
    }
}

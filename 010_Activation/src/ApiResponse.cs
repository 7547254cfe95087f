namespace Activation
{
    /// <summary>
    /// The licence server's reply: its result ("success" or "error") and message.
    /// </summary>
    public sealed class ApiResponse
    {
        public string Result { get; set; }
        public string Message { get; set; }

        public bool Success
        {
            get { return Result == "success"; }
        }
    }
}

using System;

namespace Activation
{
    /// <summary>
    /// The values the activation window sends with Query and Activate.
    /// </summary>
    public sealed class RequestOptions
    {
        public string Email { get; set; }
        /// <summary>
        /// The machine code.
        /// </summary>
        public string Key { get; set; }
        public string SerialNumber { get; set; }
        public string FullName { get; set; }
        public int Type { get; set; }
        public DateTime Timestamp { get; set; }
        public DateTime ActivationDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string ProductType { get; set; }
        public string PostalCode { get; set; }
    }
}

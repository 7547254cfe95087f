using System;

namespace Activation
{
    /// <summary>
    /// The fields of one licence request; empty texts are left out of the request.
    /// </summary>
    public sealed class RequestOptions
    {
        public string ProductCode { get; set; }
        public string Email { get; set; }
        public string CustomerName { get; set; }
        public string Company { get; set; }
        public string Phone { get; set; }

        /// <summary>
        /// The registration code; required to create a new licence.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Sent with CreateNew only when above zero.
        /// </summary>
        public int MaxActivations { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}

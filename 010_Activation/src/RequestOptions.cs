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
        /// The registration code, made from the product format and the machine code.
        /// </summary>
        public string MachineId { get; set; }

        /// <summary>
        /// Set by the window; no licence action sends it.
        /// </summary>
        public int State { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// Set by the window; no licence action sends it.
        /// </summary>
        public DateTime UpdateTime { get; set; }

        public DateTime ExpiryDate { get; set; }
    }
}

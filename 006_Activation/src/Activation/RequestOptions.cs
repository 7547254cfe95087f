using System;

namespace Activation
{
    /// <summary>
    /// The request parameters, under the names RestExecutor reads.
    /// </summary>
    public sealed class RequestOptions
    {
        public string MachineCode { get; set; }
        public string ProductCode { get; set; }
        public string UserName { get; set; }
        public string Version { get; set; }
        public string Remark { get; set; }
        public string SerialNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime IssueDate { get; set; }
        public string Organization { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Region { get; set; }
        public int MaxCount { get; set; }
    }
}

using System;

namespace Activation
{
    /// <summary>
    /// The values the activation window sends with Query and Register.
    /// </summary>
    public sealed class RequestData
    {
        public string Phone { get; set; }
        public string MachineCode { get; set; }
        /// <summary>
        /// The certificate (ID) number.
        /// </summary>
        public string CardNum { get; set; }
        public string UserName { get; set; }
        public int Type { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime ExpireDate { get; set; }
        public string CertificateType { get; set; }
        public string Telephone { get; set; }
    }
}

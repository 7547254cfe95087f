namespace App.Singletons
{
    /// <summary>
    /// The fields of one licence request; empty texts are left out of the request.
    /// </summary>
    public sealed class LicenseRequest
    {
        /// <summary>
        /// Required to activate or deactivate; Check never sends it.
        /// </summary>
        public string LicenseKey { get; set; }
        public string MachineId { get; set; }
        public string ProductCode { get; set; }
        public string Email { get; set; }
        public string CustomerName { get; set; }

        /// <summary>
        /// Required to create a new licence.
        /// </summary>
        public string Notes { get; set; }
    }
}

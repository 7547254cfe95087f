using System.ComponentModel;

namespace Activation
{
    /// <summary>
    /// The request models RestExecutor handles; each Description is sent as DataSource.
    /// </summary>
    public enum RequestModel
    {
        [Description("Unknown")]
        Unknown,
        [Description("Activate")]
        Activate,
        [Description("Verify")]
        Verify,
        [Description("Query")]
        Query,
        [Description("Register")]
        Register,
        [Description("Deactivate")]
        Deactivate
    }
}

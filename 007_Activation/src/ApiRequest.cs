using System.ComponentModel;

namespace Activation
{
    /// <summary>
    /// The requests this part sends; each Description is the action name sent as DataSource.
    /// </summary>
    public enum ApiRequest
    {
        [Description("slm_undefined")]
        Unknown = 0,
        [Description("slm_activate")]
        Activate = 2,
        [Description("slm_check")]
        Query = 4,
    }
}

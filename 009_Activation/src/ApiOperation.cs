using System.ComponentModel;

namespace Activation
{
    /// <summary>
    /// The operations this part sends; each Description is the action name sent as DataSource.
    /// </summary>
    public enum ApiOperation
    {
        [Description("slm_undefined")]
        Unknown = 0,
        [Description("slm_create_new")]
        Register = 1,
        [Description("slm_check")]
        Query = 4,
    }
}

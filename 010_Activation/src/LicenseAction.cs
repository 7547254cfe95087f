/*
 * Names the license operations, attaching to each a Description string that code can read back
 * through reflection.
 */
using System.ComponentModel;

namespace Activation
{
    public enum LicenseAction
    {
        /// <summary>
        /// Undefined is zero, so an unassigned LicenseAction defaults to it.
        /// </summary>
        [Description("slm_undefined")]
        Undefined = 0,
        [Description("slm_create_new")]
        CreateNew = 1,
        [Description("slm_activate")]
        Activate = 2,
        [Description("slm_deactivate")]
        Deactivate = 3,
        [Description("slm_check")]
        Check = 4,
    }
}

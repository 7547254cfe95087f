/*
 * Defines license operations as enum values, each tagged with a Description string. Undefined is
 * value zero, so it is the default.
 */
using System.ComponentModel;

namespace Holders
{
	public enum LicenseAction
	{
		[Description("slm_undefined")]
        Undefined,
		[Description("slm_create_new")]
        CreateNew,
		[Description("slm_activate")]
        Activate,
		[Description("slm_deactivate")]
        Deactivate,
		[Description("slm_check")]
        Check

	}

}

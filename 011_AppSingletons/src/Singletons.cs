/*
 * Declares a gateway contract for sending license requests synchronously or asynchronously,
 * defaulting to RestSharp's GET, and the operations such requests name.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using RestSharp;
namespace App.Singletons
{
    public interface ILicenseGateway
    {
        LicenseResponse Send(LicenseOperation operation, LicenseRequest request, Method method = Method.GET);
        Task<LicenseResponse> SendAsync(LicenseOperation operation, LicenseRequest request, Method method = Method.GET);
    }
    /// <summary>
    /// Undefined is 0, so a default or uninitialized LicenseOperation is Undefined; each value's
    /// Description attribute holds a separate string code.
    /// </summary>
    public enum LicenseOperation
    {
        [Description("slm_undefined")]
        Undefined = 0,
        [Description("slm_create_new")]
        CreateNew = 1,
        [Description("slm_activate")]
        Activate = 2,
        [Description("slm_deactivate")]
        Deactivate = 3,
        [Description("slm_check")]
        Check = 4
    }
}

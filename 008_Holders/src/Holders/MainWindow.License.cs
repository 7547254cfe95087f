using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using CefSharp;
using Newtonsoft.Json;

namespace Holders
{
    public sealed partial class MainWindow
    {
        private sealed partial class HardwareIdentifier
        {
            /// <summary>
            /// Asks the licence server (an SLM check) about this machine's hardware id. Gives 1 when
            /// the server answers success and, with bBind, holds the licence for this machine; else 0.
            /// </summary>
            public async Task<int> CheckLicenseAsync(bool bBind)
            {
                string hardwareId;
                try
                {
                    hardwareId = GetHardwareId(string.Empty);
                }
                catch (Exception)
                {
                    // WMI does not answer everywhere (not under Mono): the check then asks without an id.
                    hardwareId = string.Empty;
                }
                var data = new Dictionary<string, string>
                {
                    { "slm_action", "slm_check" },
                    { "secret_key", MessageCatalog.GetString(3034) },
                    { "license_key", hardwareId }
                };
                string url = ConfigurationManager.AppSettings["licenseServerUrl"] ?? MessageCatalog.GetString(2991);
                using (HttpClient client = new HttpClient())
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(data))
                {
                    HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false);
                    LicenseInfo info = JsonConvert.DeserializeObject<LicenseInfo>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    if (info == null || info.result != "success" || (bBind && info.subscr_id != hardwareId))
                        return 0;
                    return 1;
                }
            }
        }

        private void OnWebBrowserConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            Trace.WriteLine(e.Message, BrowserMain.Name);
        }

        private void OnWebBrowser2ConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            Trace.WriteLine(e.Message, BrowserSecondary.Name);
        }
    }
}

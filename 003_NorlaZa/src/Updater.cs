/*
 * Checks for an application update by comparing two JSON version files of the same name.
 * CheckForUpdate reads the local file from the application's base directory, or assumes version
 * 1.0.0 if it is missing. It then downloads the server copy, compares the versions, and on any
 * difference asks the user whether to open the download link. GetCurrentLocalVersion reads only
 * the local file. Neither method takes part in the other's flow.
 */
using DevComponents.DotNetBar;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;


namespace NorlaZa
{

    public class Updater
    {
        /// <summary>
        /// Maps the JSON keys version, url, changelog and release_date to string properties.
        /// Version must be parseable by System.Version wherever it is compared.
        /// </summary>
        private class EVTAVIKUpdateModel
        {
            [JsonProperty("version")]
            public string Version { get; set; }

            [JsonProperty("url")]
            public string Url { get; set; }

            [JsonProperty("changelog")]
            public string Changelog { get; set; }

            [JsonProperty("release_date")]
            public string ReleaseDate { get; set; }
        }

        public static void CheckForUpdate(string sUrl, string sFileName, bool bShowMsg)
        {
            try
            {
                // These settings are process-wide, so they apply to every later
                // ServicePointManager-based request in the application, not just this download.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                System.Net.ServicePointManager.Expect100Continue = true;

                // 1. Khởi tạo đường dẫn tới file phiên bản ở máy khách
                string localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFileName);
                EVTAVIKUpdateModel localInfo = null;
                if (File.Exists(localPath))
                {
                    string localJson = File.ReadAllText(localPath);
                    localInfo = JsonConvert.DeserializeObject<EVTAVIKUpdateModel>(localJson);
                }
                else
                {
                    // A missing local file is treated as version 1.0.0.
                    localInfo = JsonConvert.DeserializeObject<EVTAVIKUpdateModel>("{\"version\":\"1.0.0\"}");
                }

                using (WebClient webClient = new WebClient())
                {
                    webClient.Encoding = System.Text.Encoding.UTF8;

                    // 2. Ghép URL và tải file JSON
                    string fullUrl = sUrl + sFileName;
                    string json = webClient.DownloadString(fullUrl);

                    // 3. Phân tích JSON bằng Newtonsoft.Json
                    EVTAVIKUpdateModel serverInfo = JsonConvert.DeserializeObject<EVTAVIKUpdateModel>(json);

                    // Deserialization yields null when the server body is empty or the literal
                    // null.
                    if (serverInfo == null) return;

                    // Version needs at least major.minor, so "1" throws here; the outer catch then
                    // reports it.
                    Version vLocal = new Version(localInfo.Version);

                    // 4. So sánh phiên bản
                    if (new Version(serverInfo.Version) != vLocal)
                    {
                        // Any inequality prompts, including an older server version, and "1.0"
                        // differs from "1.0.0" because their Build parts are -1 and 0.
                        if (MessageBoxEx.Show(string.Format("Có phiên bản cập nhật mới!\n\n• Phiên bản: {0}\n• Ngày phát hành: {1}\n• Nội dung:\n{2}\n\nBạn có muốn tải về phiên bản mới ngay không?",
                                                           serverInfo.Version, serverInfo.ReleaseDate, serverInfo.Changelog),
                                              "LanlaNex - Thông báo cập nhật", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // 5. Mở link download
                            Uri downloadUri;
                            // A URL that is not absolute http or https is silently ignored, even
                            // after the user answers Yes.
                            if (Uri.TryCreate(serverInfo.Url, UriKind.Absolute, out downloadUri)
                                && (downloadUri.Scheme == Uri.UriSchemeHttps || downloadUri.Scheme == Uri.UriSchemeHttp))
                            {
                                System.Diagnostics.Process.Start(downloadUri.AbsoluteUri);
                            }
                        }
                    }
                    else
                    {
                        // bShowMsg only suppresses the up-to-date notice; errors are still shown.
                        if (bShowMsg)
                            MessageBoxEx.Show("Bạn đang sử dụng LanlaNex phiên bản mới nhất.", "LanlaNex - Thông báo cập nhật", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches network, JSON and version-format failures alike.
                MessageBoxEx.Show("Lỗi cập nhật: " + ex.Message);
            }
        }
        public static string GetCurrentLocalVersion(string sFileName)
        {
            try
            {
                string localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFileName);
                if (File.Exists(localPath))
                {
                    string localJson = File.ReadAllText(localPath);
                    EVTAVIKUpdateModel localInfo = JsonConvert.DeserializeObject<EVTAVIKUpdateModel>(localJson);
                    if (localInfo != null && !string.IsNullOrEmpty(localInfo.Version))
                    {
                        return localInfo.Version;
                    }
                }
            }
            catch { }

            // This fallback is 0.0.0, whereas CheckForUpdate assumes 1.0.0 for a missing file.
            return "0.0.0";
        }
    }
}

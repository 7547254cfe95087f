/*
 * Talks to a license server over HTTP form posts and JSON replies, and ties each license to this
 * machine. Every request goes through one shared HttpClient and through PostDataAsync, which
 * builds form fields for either "slm_create_new" or "slm_check". The current date always comes
 * from the Date header of a HEAD request, never from the local clock. The verify methods run the
 * check and the time lookup together, then accept the reply only if the server returned "success",
 * a time was obtained, and the stored subscr_id equals the hash from HInfo.GetUltimateHWID.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

public class EVTAVIKManager
{
    /// <summary>
    /// Read once in the static initializer, so changing these app settings takes effect only after
    /// a restart; a missing key falls back to the built-in address.
    /// </summary>
    private static readonly string BaseUrl = ConfigurationManager.AppSettings["BaseUrl"] ?? "https://plugin-vendor.example/";
    private static readonly string TimeUrl = ConfigurationManager.AppSettings["TimeUrl"] ?? "https://www.google.com";
    /// <summary>
    /// Sent as secret_key only for "slm_check" requests; SecretKey below is sent only for
    /// "slm_create_new".
    /// </summary>
    private const string ActivationKey = "ACTIVATION_KEY_PLACEHOLDER";
    private const string SecretKey = "SECRET_KEY_PLACEHOLDER";
    private static readonly HttpClient _httpClient;

    static EVTAVIKManager()
    {
        // Process-wide setting that forces TLS 1.2; it is set before the client is built so every
        // request already uses it.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        // One client is shared by all instances and calls; none of the methods dispose it.
        _httpClient = new HttpClient();
        _httpClient.Timeout = TimeSpan.FromSeconds(15); // Hủy yêu cầu nếu server không phản hồi sau 15 giây
    }

    // Thời gian Server
    public async Task<DateTime> GetNetworkTimeAsync()
    {
        try
        {                       
            // HEAD fetches only the headers, and only the Date header is used.
            var request = new HttpRequestMessage(HttpMethod.Head, TimeUrl);
            var response = await _httpClient.SendAsync(request);

            if (response.Headers.Date.HasValue)
            {
                // The header is a UTC offset value, so its clock time is converted to this
                // machine's time zone before use.
                return response.Headers.Date.Value.DateTime.ToLocalTime();
            }
        }
        catch
        {
            // DateTime.MinValue means no time was obtained, and the verify methods test for
            // exactly this value.
            return DateTime.MinValue;
        }

        return DateTime.MinValue;
    }

    private async Task<EVTAVIKResult> PostDataAsync(string action, Customer customer)
    {
        // Also runs for checks, so a verify call sends two HEAD requests, this one plus its own
        // parallel one.
        DateTime now = await GetNetworkTimeAsync();

        var data = new Dictionary<string, string>
        {
            { "slm_action", action },
            { "license_key", customer.LicenseKey ?? string.Empty }
        };

        // Any other action string sends only slm_action and license_key, with no secret_key.
        if (action == "slm_check")
        {
            data.Add("secret_key", ActivationKey);
        }
        else if (action == "slm_create_new")
        {
            data.Add("secret_key", SecretKey);

            data.Add("email", customer.Email ?? string.Empty);
            data.Add("full_name", customer.FullName ?? string.Empty);
            data.Add("company_name", customer.CompanyName ?? string.Empty);
            data.Add("phone", customer.Phone ?? string.Empty);
            data.Add("subscr_id", customer.Subscr ?? HInfo.GetUltimateHWID());
            data.Add("date_created", now.ToString("yyyy-MM-dd") ?? string.Empty);
            data.Add("product_ref", customer.ProductRef ?? string.Empty);

            // Example: with the default TrialDays of 30, a network time of day N gives date_expiry
            // on day N+30, formatted yyyy-MM-dd like date_created.
            string dateExpiry = now.AddDays(customer.TrialDays).ToString("yyyy-MM-dd");
            data.Add("date_expiry", dateExpiry);
        }

        try
        {
            using (var content = new FormUrlEncodedContent(data))
            {
                var response = await _httpClient.PostAsync(BaseUrl, content);
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    // An empty body deserializes to null, and the verify methods replace null with
                    // a generic error.
                    return JsonConvert.DeserializeObject<EVTAVIKResult>(responseContent);
                }
                // Non-2xx replies and every caught exception below become an EVTAVIKResult with
                // result "error", so callers never see an exception from here.
                return new EVTAVIKResult { result = "error", message = $"Lỗi kết nối máy chủ (Mã lỗi: {(int)response.StatusCode})" };
            }
        }
        catch (HttpRequestException ex)
        {
            return new EVTAVIKResult { result = "error", message = $"Không thể kết nối Internet: {ex.Message}" };
        }
        catch (JsonException ex)
        {
            return new EVTAVIKResult { result = "error", message = $"Lỗi định dạng dữ liệu: {ex.Message}" };
        }
        catch (Exception ex)
        {
            return new EVTAVIKResult { result = "error", message = $"Lỗi hệ thống: {ex.Message}" };
        }
    }

    // Thêm mới khách hàng
    public async Task<EVTAVIKResult> AddCustomerAsync(Customer customer)
    {
        // Tạo mã quản lý thiết bị từ HInfo (Ví dụ: ID phần cứng)
        customer.Subscr = HInfo.GetUltimateHWID();

        // Subscr is always set just above, so the hardware-ID fallback inside PostDataAsync does
        // not run on this path.
        return await PostDataAsync("slm_create_new", customer);
    }

    public async Task<EVTAVIKResult> VerifyLicenseAsync(string licenseKey, bool bContent)
    {
        // Chạy song song: vừa lấy info từ server, vừa lấy giờ Server
        Task<EVTAVIKResult> infoTask = PostDataAsync("slm_check", new Customer { LicenseKey = licenseKey });
        // Started before either is awaited, so the form post and the HEAD request overlap.
        Task<DateTime> timeTask = GetNetworkTimeAsync();

        await Task.WhenAll(infoTask, timeTask);

        EVTAVIKResult info = await infoTask;
        DateTime serverNow = await timeTask;
        string timeNow = serverNow.ToString("yyyy-MM-dd");
        string hwid = HInfo.GetUltimateHWID();

        // Xử lý phản hồi
        if (info?.result != "success")
        {
            // A server failure is passed on unchanged, with its own message.
            return info ?? new EVTAVIKResult { result = "error", message = "Lỗi xác thực." };
        }
        else
        {
            // Tested only after a successful reply, so a missing time is reported as a connection
            // problem.
            if (serverNow == DateTime.MinValue)
            {
                return new EVTAVIKResult { result = "error", message = "Vui lòng kiểm tra kết nối Internet." };
            }

            // Xác thực subscr_id của máy chủ = subscr_id máy khách thông qua HInfo()
            if (info.subscr_id != hwid)
            {
                return new EVTAVIKResult { result = "error", message = "Máy tính không khớp với đăng ký." };
            }

            // When true, the raw reply is returned without the status and expiry checks.
            if(bContent == true)
            {
                return info;
            }
            else
            {
                // Kiểm tra phản hồi "Active" và "Inactive" từ phản hồi slm_check
                if (info.status.ToLower() != "active") 
                {            
                    // Inactive or expired licenses return an empty message, so the caller cannot
                    // tell these two cases apart from the text.
                    return new EVTAVIKResult { result = "error", message = "" };
                }

                // Kiểm tra hạn
                if (string.Compare(info.date_expiry, timeNow, StringComparison.Ordinal) < 0)
                {
                    // Ordinal order of zero-padded yyyy-MM-dd strings matches date order: with
                    // equal year and month, "09" sorts before "10". An expiry equal to today
                    // compares as 0, so the license stays valid through its expiry day.
                    return new EVTAVIKResult { result = "error", message = "" };
                }
            }           

            // On success the message carries the server's subscr_id rather than text for display.
            return new EVTAVIKResult { result = "success", message = info.subscr_id ?? string.Empty };
        }
    }

    /// <summary>
    /// Same checks as VerifyLicenseAsync up to the hardware match, but it never checks status or
    /// expiry and always returns the full reply.
    /// </summary>
    public async Task<EVTAVIKResult> VerifyLicenseAsync_(string licenseKey)
    {
        Task<EVTAVIKResult> infoTask = PostDataAsync("slm_check", new Customer { LicenseKey = licenseKey });
        Task<DateTime> timeTask = GetNetworkTimeAsync();

        await Task.WhenAll(infoTask, timeTask);

        EVTAVIKResult info = await infoTask;
        DateTime timeNow = await timeTask;

        string hwid = HInfo.GetUltimateHWID();

        // Xử lý phản hồi
        if (info?.result != "success")
        {
            return info ?? new EVTAVIKResult { result = "error", message = "Lỗi xác thực." };
        }
        else
        {
            if (timeNow == DateTime.MinValue)
            {
                return new EVTAVIKResult { result = "error", message = "Vui lòng kiểm tra kết nối Internet." };
            }
            if (info.subscr_id != hwid)
            {
                return new EVTAVIKResult { result = "error", message = "Máy tính không khớp với đăng ký." };
            }

            return info;
        }
    }
}

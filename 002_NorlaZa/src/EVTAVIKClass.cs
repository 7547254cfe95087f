// Định nghĩa dữ liệu gửi đi
public class Customer
{
    public string LicenseKey { get; set; }
    public string Email { get; set; }
    public string FullName { get; set; }
    public string CompanyName { get; set; }
    public string Phone { get; set; }
    /// <summary>
    /// Dates are kept as plain strings, so this class enforces no format and does no parsing.
    /// </summary>
    public string DateCreated { get; set; }
    public string DateRenewed { get; set; }
    public string DateExpiry { get; set; }
    /// <summary>
    /// Starts at 30 for every new Customer unless set, while each string property starts as null.
    /// </summary>
    public int TrialDays { get; set; } = 30; // Thời hạn
    public string ProductRef { get; set; }
    public string Subscr { get; set; }
}

// Định nghĩa dữ liệu nhận về từ Server
public class EVTAVIKResult
{
    /// <summary>
    /// Names are lower snake_case, unlike the matching Customer properties, so the two classes do
    /// not map onto each other by name.
    /// </summary>
    public string result { get; set; }
    public string message { get; set; }

    public string license_key { get; set; }
    /// <summary>
    /// Customer has no property that matches status.
    /// </summary>
    public string status { get; set; }
    public string date_expiry { get; set; }
    public string date_renewed { get; set; }
    public string date_created { get; set; }
    public string subscr_id { get; set; }
    public string full_name { get; set; }
    public string company_name { get; set; }
    public string phone { get; set; }
    public string email { get; set; }
    public string product_ref { get; set; }
}

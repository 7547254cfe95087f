/*
 * Collects a customer's name, company, email and phone in a WPF dialog, builds a hardware-derived
 * string from a drive's volume serial, a processor property and a baseboard property read through
 * WMI, and posts them with a product code to a server. The constructor loads the server URL and
 * keys from ResourceStrings and computes an initial expiry. btnOK_Click recomputes that expiry,
 * derives m_pwd from the selected product's template and GetMachineCode, validates the fields in a
 * fixed order, and asks for confirmation before sending. Up to two server calls share one session,
 * and the outcome decides the message and whether the window closes.
 */
using System;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;
using RestSharp;

namespace Activation
{
    /// <summary>
    /// RegistrationWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class RegistrationWindow : Window
    {
        /// <summary>
        /// Sent as MachineId. It is set at the start of btnOK_Click, before validation, so every
        /// click recomputes it, even when validation then rejects the input.
        /// </summary>
        string m_pwd;
        string m_serverUrl;
        string m_appId;
        string m_appKey;
        /// <summary>
        /// Sent as ExpiryDate. It is derived from the current time by DateConverter and then
        /// shifted by DateAdjuster using a configured number.
        /// </summary>
        DateTime m_onlineTime;

        public RegistrationWindow()
        {
            m_pwd = "";
            // The URL and the two keys are read once per window and later copied onto the
            // ActivationClient.
            m_serverUrl = ResourceStrings.Get(2979);
            m_appId = ResourceStrings.Get(3022);
            m_appKey = ResourceStrings.Get(3069);
            DateTime today = DateTime.Now;
            today = DateConverter.Convert(ref today);
            m_onlineTime = DateAdjuster.Adjust(ref today, FeatureFlags.GetNumber(448));
            InitializeComponent();
        }

        /// <summary>
        /// A null or empty address skips the regex and returns a configured flag. btnOK_Click
        /// rejects blank email text before calling this, so that branch is not reached from there.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return FeatureFlags.GetInt(180) != 0;
            return Regex.IsMatch(email, ResourceStrings.Get(702));
        }
        /// <summary>
        /// Removes every occurrence of a resource string from the input, then compares the
        /// remaining length against a configured minimum. Both return values come from flags, so
        /// the result depends entirely on configuration.
        /// </summary>
        private bool IsValidPhone(string phone)
        {
            string digits = phone.Replace(ResourceStrings.Get(904), "");
            // The length test is turned into 1 or 0 and compared with a flag, so GetInt(188)
            // decides which of the two branches a short number takes.
            if ((digits.Length < FeatureFlags.GetInt(184) ? 1 : 0) == FeatureFlags.GetInt(188))
                return FeatureFlags.GetInt(192) != 0;
            return FeatureFlags.GetInt(196) != 0;
        }
        /// <summary>
        /// When drive is empty, it scans the drives from a configured start index with a configured
        /// step and uses the root of the first ready one. If none is ready, drive stays empty.
        /// </summary>
        private string GetMachineCode(string drive)
        {
            if (drive == string.Empty)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                for (int i = FeatureFlags.GetInt(200); i < drives.Length; i += FeatureFlags.GetInt(204))
                {
                    DriveInfo driveInfo = drives[i];
                    if (driveInfo.IsReady)
                    {
                        drive = driveInfo.RootDirectory.ToString();
                        break;
                    }
                }
            }
            // Trims the drive string when it ends with a resource suffix. The start offset and the
            // removed length both come from flags.
            if (drive.EndsWith(ResourceStrings.Get(919)))
            {
                drive = drive.Substring(FeatureFlags.GetInt(208), drive.Length - FeatureFlags.GetInt(212));
            }
            // The three WMI reads happen on every call, so each click of OK queries the hardware
            // again.
            string volumeSN = GetVolumeSerial(drive);
            string cpuId = GetCpuId();
            string board = GetBaseboardInfo();
            string boardText = board.Replace(ResourceStrings.Get(924), "");

            // The array size and every slot index come from flags. A slot that is never assigned
            // stays null, which string.Concat treats as empty, and if two indices are equal the
            // later assignment wins.
            string[] parts = new string[FeatureFlags.GetInt(216)];
            // Each Substring throws ArgumentOutOfRangeException when boardText is shorter than the
            // requested start plus length, for example when GetBaseboardInfo found nothing and
            // returned an empty string.
            parts[FeatureFlags.GetInt(220)] = boardText.Substring(FeatureFlags.GetInt(224), FeatureFlags.GetInt(228));
            parts[FeatureFlags.GetInt(232)] = boardText.Substring(FeatureFlags.GetInt(236), FeatureFlags.GetInt(240));
            parts[FeatureFlags.GetInt(244)] = cpuId;
            parts[FeatureFlags.GetInt(248)] = boardText.Substring(FeatureFlags.GetInt(252), FeatureFlags.GetInt(256));
            parts[FeatureFlags.GetInt(260)] = boardText.Substring(FeatureFlags.GetInt(264), FeatureFlags.GetInt(268));
            parts[FeatureFlags.GetInt(272)] = volumeSN;
            parts[FeatureFlags.GetInt(276)] = boardText.Substring(FeatureFlags.GetInt(280), FeatureFlags.GetInt(284));
            parts[FeatureFlags.GetInt(288)] = StringPadder.Pad(boardText, FeatureFlags.GetInt(292));
            return string.Concat(parts);
        }
        private string GetVolumeSerial(string drive)
        {
            // The WMI object path is formatted from the drive and two resource strings. Get()
            // loads the properties and throws ManagementException if the path does not resolve.
            ManagementObject managementObject = new ManagementObject(StringFormatter.Format(ResourceStrings.Get(927), drive, ResourceStrings.Get(984)));
            managementObject.Get();
            string result = managementObject.GetPropertyValue(ResourceStrings.Get(989)).ToString();
            managementObject.Dispose();
            return result;
        }
        /// <summary>
        /// Returns a property of the first processor instance only, because the loop breaks after
        /// the first read. If there are no instances, it returns an empty string.
        /// </summary>
        private string GetCpuId()
        {
            string text = "";
            ManagementClass processors = new ManagementClass(ResourceStrings.Get(1026));
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = processors.GetInstances().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ManagementObject managementObject = (ManagementObject)enumerator.Current;
                    if (text == "")
                    {
                        text = managementObject.Properties[ResourceStrings.Get(1057)].Value.ToString();
                        break;
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Takes a property from the first baseboard instance whose filter property equals a
        /// resource value. A failed read is swallowed, so the loop moves on to the next instance.
        /// The result is empty if no instance qualifies.
        /// </summary>
        private string GetBaseboardInfo()
        {
            string text = "";
            ManagementClass baseboards = new ManagementClass(ResourceStrings.Get(1080));
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = baseboards.GetInstances().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ManagementObject managementObject = (ManagementObject)enumerator.Current;
                    if (managementObject.GetPropertyValue(ResourceStrings.Get(1147)).ToString() == ResourceStrings.Get(1166))
                    {
                        if (text == "")
                        {
                            try
                            {
                                text = managementObject.GetPropertyValue(ResourceStrings.Get(1175)).ToString();
                                break;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// All three arguments are keys, not values. The message text comes from ResourceStrings,
        /// and the button and icon come from FeatureFlags cast to the WPF enums. The caption is
        /// always ResourceStrings.Get(91), which also serves as the product name for index 0.
        /// </summary>
        private void ShowMessage(int messageId, int buttonId, int imageId)
        {
            MessageBox.Show(ResourceStrings.Get(messageId), ResourceStrings.Get(91), (MessageBoxButton)FeatureFlags.GetInt(buttonId), (MessageBoxImage)FeatureFlags.GetInt(imageId));
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            int num = this.ProductComboBox.SelectedIndex;
            string text = "";
            string productName = "";

            DateTime now = DateTime.Now;
            now = DateConverter.Convert(ref now);
            // m_onlineTime is recomputed on each click and overwrites the constructor's value, so
            // ExpiryDate follows the click time, not the dialog's open time.
            this.m_onlineTime = DateAdjuster.Adjust(ref now, FeatureFlags.GetNumber(296));
            switch (num)
            {
                case 0:
                    text = ResourceStrings.Get(1196);
                    productName = ResourceStrings.Get(91);
                    break;
                case 1:
                    text = ResourceStrings.Get(1221);
                    productName = ResourceStrings.Get(1244);
                    break;
                case 2:
                    text = ResourceStrings.Get(1323);
                    productName = ResourceStrings.Get(1354);
                    break;
                case 3:
                    text = ResourceStrings.Get(1435);
                    productName = ResourceStrings.Get(1462);
                    break;
                case 4:
                    text = ResourceStrings.Get(1545);
                    productName = ResourceStrings.Get(1570);
                    break;
                case 5:
                    text = ResourceStrings.Get(1651);
                    productName = ResourceStrings.Get(1676);
                    break;
            }
            // GetMachineCode receives ResourceStrings.Get(1760) as the drive. If that value is
            // empty, the first ready drive is used.
            this.m_pwd = StringFormatter.Format(text, ResourceStrings.Get(1757), this.GetMachineCode(ResourceStrings.Get(1760)));

            // The checks run in order and each failure shows a message and returns, leaving the
            // window open. Message 2162 is shared by the phone length check and the phone format
            // check.
            if (this.NameTextBox.Text.Trim() == "")
            {
                ShowMessage(1763, 304, 308);
                return;
            }
            if (this.CompanyTextBox.Text.Trim() == "")
            {
                ShowMessage(1842, 312, 316);
                return;
            }
            if (this.EmailTextBox.Text.Trim() == "")
            {
                ShowMessage(1933, 320, 324);
                return;
            }
            if ((this.IsValidEmail(this.EmailTextBox.Text.Trim()) ? 1 : 0) == FeatureFlags.GetInt(328))
            {
                ShowMessage(2004, 332, 336);
                return;
            }
            if (this.PhoneTextBox.Text.Trim() == "")
            {
                ShowMessage(2081, 340, 344);
                return;
            }
            if (this.PhoneTextBox.Text.Trim().Length < FeatureFlags.GetInt(348))
            {
                ShowMessage(2162, 352, 356);
                return;
            }
            if ((this.IsValidPhone(this.PhoneTextBox.Text.Trim()) ? 1 : 0) == FeatureFlags.GetInt(360))
            {
                ShowMessage(2162, 364, 368);
                return;
            }
            MessageBoxResult confirm = MessageBox.Show(ResourceStrings.Get(2249), ResourceStrings.Get(91), (MessageBoxButton)FeatureFlags.GetInt(372), (MessageBoxImage)FeatureFlags.GetInt(376));
            // The dialog result is compared as an int with a flag. When they differ, nothing is
            // sent and execution falls through to Close.
            if ((int)confirm == FeatureFlags.GetInt(380))
            {
                ActivationClient client = new ActivationClient();
                client.PostURL = this.m_serverUrl;
                client.ActivationKey = this.m_appId;
                client.SecretKey = this.m_appKey;
                // A single executor created from the client carries both server calls below.
                IRequestExecutor executor = ActivationExtensions.CreateSession(client);

                RequestOptions request = new RequestOptions();
                request.Email = this.EmailTextBox.Text.Trim();
                request.MachineId = this.m_pwd;
                request.CustomerName = this.NameTextBox.Text.Trim();
                request.Company = this.CompanyTextBox.Text.Trim();
                request.State = FeatureFlags.GetInt(384);
                // StartDate and UpdateTime each read the clock separately, so they can differ
                // slightly.
                now = DateTime.Now;
                request.StartDate = DateConverter.Convert(ref now);
                now = DateTime.Now;
                request.UpdateTime = DateConverter.Convert(ref now);
                request.ExpiryDate = this.m_onlineTime;
                request.ProductCode = productName;
                request.Phone = this.PhoneTextBox.Text.Trim();

                // The action and HTTP method are both casts of configured numbers. On success the
                // window shows a message and returns without closing.
                ApiResponse response = executor.Execute((LicenseAction)FeatureFlags.GetInt(388), request, (Method)FeatureFlags.GetInt(392));
                if (response.Success)
                {
                    ShowMessage(2441, 396, 400);
                    return;
                }
                // The second call reuses the same request object. Its Success value is compared
                // with a flag; on a match, the server's own Message is shown and the fields are
                // cleared.
                response = executor.Execute((LicenseAction)FeatureFlags.GetInt(404), request, (Method)FeatureFlags.GetInt(408));
                if ((response.Success ? 1 : 0) == FeatureFlags.GetInt(412))
                {
                    MessageBox.Show(response.Message, ResourceStrings.Get(91), (MessageBoxButton)FeatureFlags.GetInt(416), (MessageBoxImage)FeatureFlags.GetInt(420));
                    this.CompanyTextBox.Text = "";
                    this.EmailTextBox.Text = "";
                    this.PhoneTextBox.Text = "";
                    this.NameTextBox.Text = "";
                }
                else
                {
                    ShowMessage(2763, 424, 428);
                }
            }
            // Reached after the second call or when confirmation is declined, but not after
            // validation failures or a successful first call.
            base.Close();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

    }
}

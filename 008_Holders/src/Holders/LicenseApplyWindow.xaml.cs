/*
 * Collects a customer's company, contact, email and phone on a WPF form. It builds a request code
 * from the selected product's name and a machine code, then submits it to a license server through
 * ActivationClient and an IApiClient session. GetMachineCode picks a drive, then joins slices of
 * the GetMacAddress value with the whole GetCpuId and GetDiskSerial values, all read through
 * System.Management. btnOK_Click checks the fields in a fixed order, asks for confirmation, then
 * calls Execute once and, on failure, again with a second configured action. The constructor sets
 * baseUrl, appKey and appSecret once; each click rebuilds requestCode and expireDate.
 */
using System;
using System.Configuration;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;
using RestSharp;

namespace Holders
{
    public sealed partial class LicenseApplyWindow : Window
    {
        /// <summary>
        /// Built on each click as product name, a catalog separator and the machine code, then sent
        /// as QueryOptions.MachineId.
        /// </summary>
        private string requestCode;
        /// <summary>
        /// The licenseServerUrl appSetting when present; AppSettings returns null for a missing
        /// key, and only then is the catalog string used.
        /// </summary>
        private string baseUrl;
        /// <summary>
        /// Passed to ActivationClient.ActivationKey before the session is created.
        /// </summary>
        private string appKey;
        /// <summary>
        /// Passed to ActivationClient.SecretKey before the session is created.
        /// </summary>
        private string appSecret;
        /// <summary>
        /// btnOK_Click overwrites this with a different configured day count before any request, so
        /// only the click-time value reaches the server as ExpiryDate.
        /// </summary>
        private DateTime expireDate;

        public LicenseApplyWindow()
        {
            requestCode = "";
            baseUrl = ConfigurationManager.AppSettings["licenseServerUrl"] ?? MessageCatalog.GetString(2991);
            appKey = MessageCatalog.GetString(3034);
            appSecret = MessageCatalog.GetString(3081);
            expireDate = DateTime.Now.Date.AddDays(ConfigReader.GetDouble(448));
            InitializeComponent();
        }

        /// <summary>
        /// An empty or null address skips the regex and returns the configured flag. btnOK_Click
        /// rejects a blank email first, so from there only the pattern match decides.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return ConfigReader.GetInt32(180) != 0;
            else
                return Regex.IsMatch(email, MessageCatalog.GetString(710));
        }

        /// <summary>
        /// Strips every match of a catalog pattern, then tests the remaining length against a
        /// configured minimum. Regex.Replace throws on null input; btnOK_Click only passes trimmed,
        /// non-empty text.
        /// </summary>
        private bool IsValidPhone(string phone)
        {
            string digits = Regex.Replace(phone, MessageCatalog.GetString(912), "");
            // The bool becomes 1 when the stripped text is shorter than the minimum, otherwise 0,
            // and is compared with a configured integer to choose which of two configured flags is
            // returned.
            if ((digits.Length < ConfigReader.GetInt32(184) ? 1 : 0) == ConfigReader.GetInt32(188))
                return ConfigReader.GetInt32(192) != 0;
            else
                return ConfigReader.GetInt32(196) != 0;
        }

        /// <summary>
        /// An empty drive is replaced by the first ready drive; if none is ready it stays empty. A
        /// trailing catalog suffix is cut with a configured Substring. The result is the parts
        /// array concatenated in slot order, and string.Concat treats any slot left unassigned
        /// (null) as empty.
        /// </summary>
        private string GetMachineCode(string drive)
        {
            string diskSerial, cpuId, macAddress;
            if (drive == string.Empty)
            {
                foreach (DriveInfo info in DriveInfo.GetDrives())
                {
                    if (info.IsReady)
                    {
                        // RootDirectory gives a root path such as "C:\"; the break keeps only the
                        // first ready drive.
                        drive = info.RootDirectory.ToString();
                        break;
                    }
                }
            }
            if (drive.EndsWith(MessageCatalog.GetString(927)))
            {
                drive = drive.Substring(ConfigReader.GetInt32(208), drive.Length - ConfigReader.GetInt32(212));
            }
            diskSerial = GetDiskSerial(drive);
            cpuId = GetCpuId();
            macAddress = GetMacAddress();
            string[] parts = new string[ConfigReader.GetInt32(216)];
            // Each slice strips a catalog separator from the raw GetMacAddress value and takes a
            // configured Substring. If the stripped text is shorter than offset plus length, for
            // example when GetMacAddress returned "", Substring throws
            // ArgumentOutOfRangeException.
            parts[ConfigReader.GetInt32(220)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(224), ConfigReader.GetInt32(228));
            parts[ConfigReader.GetInt32(232)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(236), ConfigReader.GetInt32(240));
            // The GetCpuId value goes in whole, between two slices of the GetMacAddress value.
            parts[ConfigReader.GetInt32(244)] = cpuId;
            parts[ConfigReader.GetInt32(248)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(252), ConfigReader.GetInt32(256));
            parts[ConfigReader.GetInt32(260)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(264), ConfigReader.GetInt32(268));
            // The disk serial is likewise inserted whole, so the drive chosen above changes the
            // machine code.
            parts[ConfigReader.GetInt32(272)] = diskSerial;
            parts[ConfigReader.GetInt32(276)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(280), ConfigReader.GetInt32(284));
            // The one-argument Substring takes everything from the configured offset to the end.
            parts[ConfigReader.GetInt32(288)] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetInt32(292));
            return string.Concat(parts);
        }

        /// <summary>
        /// The object path is two catalog strings around the drive, and Get() loads the object's
        /// properties before the indexer reads the catalog-named property.
        /// </summary>
        private string GetDiskSerial(string drive)
        {
            ManagementObject disk = new ManagementObject(string.Concat(MessageCatalog.GetString(935), drive, MessageCatalog.GetString(992)));
            disk.Get();
            string serial = disk[MessageCatalog.GetString(997)].ToString();
            disk.Dispose();
            return serial;
        }

        /// <summary>
        /// Returns the named property of the first instance only: the empty check and the break
        /// stop the loop after one instance. With no instances it returns "".
        /// </summary>
        private string GetCpuId()
        {
            string cpuId = "";
            ManagementClass processorClass = new ManagementClass(MessageCatalog.GetString(1034));
            ManagementObjectCollection processors = processorClass.GetInstances();
            foreach (ManagementObject processor in processors)
            {
                if (cpuId == "")
                {
                    cpuId = processor.Properties[MessageCatalog.GetString(1065)].Value.ToString();
                    break;
                }
            }
            return cpuId;
        }

        /// <summary>
        /// Scans instances until one whose catalog-named property equals a catalog value yields a
        /// readable second property. The try/catch lets the scan go on when that read throws, so ""
        /// comes back if none succeeds.
        /// </summary>
        private string GetMacAddress()
        {
            string macAddress = "";
            ManagementClass adapterClass = new ManagementClass(MessageCatalog.GetString(1088));
            ManagementObjectCollection adapters = adapterClass.GetInstances();
            foreach (ManagementObject adapter in adapters)
            {
                if (adapter[MessageCatalog.GetString(1155)].ToString() == MessageCatalog.GetString(1174))
                {
                    if (macAddress == "")
                    {
                        try
                        {
                            macAddress = adapter[MessageCatalog.GetString(1183)].ToString();
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return macAddress;
        }

        /// <summary>
        /// Only the first failing check shows a message, and the method then ends with the window
        /// open. After all checks pass, Close runs whether the user confirmed or not. The one
        /// exception is a first Execute that succeeds, which returns before Close.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            int productIndex = cmbProduct.SelectedIndex;
            string productName = "";
            string productCode = "";
            ActivationClient client;
            IApiClient api;
            QueryOptions options;
            // For example, a configured count of 30 gives midnight of the date 30 days from today.
            expireDate = DateTime.Now.Date.AddDays(ConfigReader.GetDouble(296));
            // An index outside 0 to 5, including -1 when nothing is selected, leaves both name and
            // code empty, and the request still goes ahead with an empty product.
            switch (productIndex)
            {
                case 0:
                    productName = MessageCatalog.GetString(1204);
                    productCode = MessageCatalog.GetString(91);
                    break;
                case 1:
                    productName = MessageCatalog.GetString(1229);
                    productCode = MessageCatalog.GetString(1252);
                    break;
                case 2:
                    productName = MessageCatalog.GetString(1331);
                    productCode = MessageCatalog.GetString(1362);
                    break;
                case 3:
                    productName = MessageCatalog.GetString(1443);
                    productCode = MessageCatalog.GetString(1470);
                    break;
                case 4:
                    productName = MessageCatalog.GetString(1553);
                    productCode = MessageCatalog.GetString(1578);
                    break;
                case 5:
                    productName = MessageCatalog.GetString(1659);
                    productCode = MessageCatalog.GetString(1684);
                    break;
            }
            // The machine code is built before validation, so the management queries run even when
            // a field check then fails.
            requestCode = string.Concat(productName, MessageCatalog.GetString(1765), GetMachineCode(MessageCatalog.GetString(1768)));
            client = null;
            api = null;
            options = null;
            if (txtCompany.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1771), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(304), (MessageBoxImage)ConfigReader.GetInt32(308));
            }
            else if (txtContact.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1850), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(312), (MessageBoxImage)ConfigReader.GetInt32(316));
            }
            else if (txtEmail.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1941), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(320), (MessageBoxImage)ConfigReader.GetInt32(324));
            }
            else if ((IsValidEmail(txtEmail.Text.Trim()) ? 1 : 0) == ConfigReader.GetInt32(328))
            {
                MessageBox.Show(MessageCatalog.GetString(2012), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(332), (MessageBoxImage)ConfigReader.GetInt32(336));
            }
            else if (txtPhone.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(2089), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(340), (MessageBoxImage)ConfigReader.GetInt32(344));
            }
            else if (txtPhone.Text.Trim().Length < ConfigReader.GetInt32(348))
            {
                MessageBox.Show(MessageCatalog.GetString(2170), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(352), (MessageBoxImage)ConfigReader.GetInt32(356));
            }
            else if ((IsValidPhone(txtPhone.Text.Trim()) ? 1 : 0) == ConfigReader.GetInt32(360))
            {
                MessageBox.Show(MessageCatalog.GetString(2170), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(364), (MessageBoxImage)ConfigReader.GetInt32(368));
            }
            else
            {
                // The dialog result is cast to int and compared with a configured value; any other
                // answer skips the request.
                if ((int)MessageBox.Show(MessageCatalog.GetString(2257), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(372), (MessageBoxImage)ConfigReader.GetInt32(376)) == ConfigReader.GetInt32(380))
                {
                    client = new ActivationClient();
                    client.PostURL = baseUrl;
                    client.ActivationKey = appKey;
                    client.SecretKey = appSecret;
                    // CreateSession receives the client after its URL and keys are set.
                    api = ClientFactory.CreateSession(client);
                    options = new QueryOptions();
                    options.Email = txtEmail.Text.Trim();
                    options.MachineId = requestCode;
                    options.Company = txtCompany.Text.Trim();
                    options.CustomerName = txtContact.Text.Trim();
                    options.Status = ConfigReader.GetInt32(384);
                    options.StartDate = DateTime.Now.Date;
                    options.UpdateDate = DateTime.Now.Date;
                    options.ExpiryDate = expireDate;
                    options.ProductCode = productCode;
                    options.Phone = txtPhone.Text.Trim();
                    // The action and HTTP method come from ConfigReader; on success a message is
                    // shown and the method returns.
                    ApiResult result = api.Execute((LicenseAction)ConfigReader.GetInt32(388), options, (Method)ConfigReader.GetInt32(392));
                    if (result.IsSuccess)
                    {
                        MessageBox.Show(MessageCatalog.GetString(2449), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(396), (MessageBoxImage)ConfigReader.GetInt32(400));
                        return;
                    }
                    // Sends the same options with a different action. The matching branch shows
                    // the server's Message and clears the four fields; the other shows a catalog
                    // message.
                    result = api.Execute((LicenseAction)ConfigReader.GetInt32(404), options, (Method)ConfigReader.GetInt32(408));
                    if ((result.IsSuccess ? 1 : 0) == ConfigReader.GetInt32(412))
                    {
                        MessageBox.Show(result.Message, MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(416), (MessageBoxImage)ConfigReader.GetInt32(420));
                        txtContact.Text = "";
                        txtEmail.Text = "";
                        txtPhone.Text = "";
                        txtCompany.Text = "";
                    }
                    else
                    {
                        MessageBox.Show(MessageCatalog.GetString(2771), MessageCatalog.GetString(91), (MessageBoxButton)ConfigReader.GetInt32(424), (MessageBoxImage)ConfigReader.GetInt32(428));
                    }
                }
                Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without building options or contacting the server.
            Close();
        }
    }
}

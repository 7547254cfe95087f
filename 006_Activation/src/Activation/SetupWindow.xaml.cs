/*
 * Collects registration details in a WPF dialog, builds a machine code from WMI hardware
 * identifiers, and sends both to an activation service when OK is clicked. btnOK_Click drives the
 * flow. It recomputes the end date and picks a prefix and product code from the licence combo box.
 * It then calls GetHardwareKey, checks the text boxes in a fixed order, and sends the request only
 * after a confirmation dialog. GetHardwareKey calls the three WMI readers and interleaves slices
 * of the baseboard serial with the CPU and volume IDs. Nearly every literal and number comes from
 * a MessageCatalog or FeatureFlags lookup, so behaviour follows those tables.
 */
using System;
using System.IO;
using System.Management;
using System.Windows;
using RestSharp;

namespace Activation
{
    public sealed partial class SetupWindow : Window
    {
        /// <summary>
        /// Holds the key sent as MachineCode. It is rebuilt on every OK click, so this empty value is
        /// never submitted.
        /// </summary>
        private string strAuthKey;
        private string strServerName;
        private string strRegUserName;
        private string strRegUserDept;
        /// <summary>
        /// End date of the requested licence, sent as EndDate. The constructor sets it and
        /// btnOK_Click sets it again, each with its own FeatureFlags day count, so the constructor
        /// value is replaced before any request is built.
        /// </summary>
        private DateTime CustomOKTime;

        /// <summary>
        /// The address, activation key and secret key sent to the activation client come from the
        /// message catalog, not from the text boxes.
        /// </summary>
        public SetupWindow()
        {
            #region
            strAuthKey = "";
            strServerName = MessageCatalog.GetString(2973);
            strRegUserName = MessageCatalog.GetString(3016);
            strRegUserDept = MessageCatalog.GetString(3063);

            DateTime date;
            date = DateTime.Now;
            // Truncating to Date drops the time of day, so the end date lands on midnight; for
            // example, a run at 15:40 with a day count of 30 gives midnight thirty days later.
            date = date.Date;
            this.CustomOKTime = date.AddDays(FeatureFlags.GetDouble(448));
            #endregion
            InitializeComponent();
        }
        /// <summary>
        /// Returns true for null or empty input and for any text except the exact, case-sensitive
        /// string "Not Applicable"; btnOK_Click applies it to the department field and compares the
        /// result with a FeatureFlags value.
        /// </summary>
        private bool IsVolumeSerialNumber(string str)
        {
            if (string.IsNullOrEmpty(str))
                return true;
            return str != "Not Applicable";
        }

        private bool IsMacAddress(string str)
        {
            // Removes every occurrence of a catalog string, then the stripped length, compared
            // with a FeatureFlags threshold, decides which of two FeatureFlags values becomes the
            // result, so the outcome depends entirely on those table entries.
            string strStripped = str.Replace(MessageCatalog.GetString(900), "");
            if ((strStripped.Length < FeatureFlags.GetInt32(184) ? 1 : 0) == FeatureFlags.GetInt32(188))
                return FeatureFlags.GetInt32(192) != 0;
            return FeatureFlags.GetInt32(196) != 0;
        }

        private string GetHardwareKey(string strDrive)
        {
            string strHardDiskUID;
            string strCPUID;
            string strBaseUID;

            // An empty strDrive means the first ready drive is used; the loop start and step come
            // from FeatureFlags. If no drive is ready, strDrive stays empty and is passed on that
            // way.
            if (strDrive == string.Empty)
            {
                DriveInfo[] driveArr = DriveInfo.GetDrives();
                for (int i = FeatureFlags.GetInt32(200); i < driveArr.Length; i += FeatureFlags.GetInt32(204))
                {
                    DriveInfo drive = driveArr[i];
                    if (drive.IsReady)
                    {
                        strDrive = drive.RootDirectory.ToString();
                        break;
                    }
                }
            }
            // Drops a trailing catalog string before the name goes into the Win32_LogicalDisk
            // object path; the Substring bounds come from FeatureFlags.
            if (strDrive.EndsWith(MessageCatalog.GetString(915)))
            {
                strDrive = strDrive.Substring(FeatureFlags.GetInt32(208), strDrive.Length - FeatureFlags.GetInt32(212));
            }

            strHardDiskUID = GetHardDriveSerialNumberOfBoot(strDrive);
            strCPUID = GetCpuSerialNumber();
            strBaseUID = GetBaseSerialNumber();

            string strSeparator = MessageCatalog.GetString(920);
            // The key concatenates the array slots: six slices of the baseboard serial with
            // separators removed, plus the raw CPU and volume IDs, all at indexes and lengths from
            // FeatureFlags. Slots never assigned stay null, which string.Concat treats as empty.
            // The stripped baseboard serial must be long enough for every slice, or Substring
            // throws ArgumentOutOfRangeException.
            string[] keyParts = new string[FeatureFlags.GetInt32(216)];
            keyParts[FeatureFlags.GetInt32(220)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(224), FeatureFlags.GetInt32(228));
            keyParts[FeatureFlags.GetInt32(232)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(236), FeatureFlags.GetInt32(240));
            keyParts[FeatureFlags.GetInt32(244)] = strCPUID;
            keyParts[FeatureFlags.GetInt32(248)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(252), FeatureFlags.GetInt32(256));
            keyParts[FeatureFlags.GetInt32(260)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(264), FeatureFlags.GetInt32(268));
            keyParts[FeatureFlags.GetInt32(272)] = strHardDiskUID;
            keyParts[FeatureFlags.GetInt32(276)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(280), FeatureFlags.GetInt32(284));
            keyParts[FeatureFlags.GetInt32(288)] = strBaseUID.Replace(strSeparator, "").Substring(FeatureFlags.GetInt32(292));
            return string.Concat(keyParts);
        }

        private String GetHardDriveSerialNumberOfBoot(string strDrive)
        {
            String serialNumber = "";
            // Binds directly to the Win32_LogicalDisk instance keyed by strDrive, and Get fetches
            // it before VolumeSerialNumber is read.
            ManagementObject objRef = new ManagementObject(@"Win32_LogicalDisk=""" + strDrive + @"""");
            objRef.Get();
            serialNumber = objRef["VolumeSerialNumber"].ToString();
            objRef.Dispose();
            return serialNumber;
        }

        /// <summary>
        /// Takes ProcessorId from the first Win32_Processor instance only: the empty check is true
        /// on the first pass, so the break ends the loop at once. With no instances the result is
        /// an empty string.
        /// </summary>
        private String GetCpuSerialNumber()
        {
            String serialNumber = "";

            ManagementClass cpus = new ManagementClass("Win32_Processor");
            ManagementObjectCollection cpuCollection = cpus.GetInstances();
            foreach (ManagementObject cpu in cpuCollection)
            {
                if (serialNumber == "")
                {
                    serialNumber = cpu.Properties["ProcessorId"].Value.ToString();
                    break;
                }
            }
            return serialNumber;
        }

        /// <summary>
        /// Only boards whose Product is exactly "To be filled by O.E.M." are considered. The first
        /// of them whose SerialNumber reads without an exception supplies the value, and a failed
        /// read moves on to the next board. If none match, an empty string is returned.
        /// </summary>
        private String GetBaseSerialNumber()
        {
            String serialNumber = "";

            ManagementClass cpus = new ManagementClass("Win32_BaseBoard");
            ManagementObjectCollection cpuCollection = cpus.GetInstances();
            foreach (ManagementObject cpu in cpuCollection)
            {
                if (cpu["Product"].ToString() == "To be filled by O.E.M.")
                {
                    if (serialNumber == "")
                    {
                        try
                        {
                            serialNumber = cpu["SerialNumber"].ToString();
                            break;
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
            }
            return serialNumber;
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            #region
            // SelectedIndex is -1 when nothing is chosen; that and any index above 5 match no
            // case, leaving both prefix and product code empty.
            int nLicenseCombo = typeComboBox.SelectedIndex;
            string strServerPrefix = "";
            string strServerType = "";
            string strTitle = MessageCatalog.GetString(91);

            DateTime execTime;
            execTime = DateTime.Now;
            execTime = execTime.Date;
            // Recomputed here so EndDate counts from the day of the click, not the day the window
            // opened.
            this.CustomOKTime = execTime.AddDays(FeatureFlags.GetDouble(296));

            switch (nLicenseCombo)
            {
                case 0:
                    strServerPrefix = MessageCatalog.GetString(1192);
                    strServerType = MessageCatalog.GetString(91);
                    break;
                case 1:
                    strServerPrefix = MessageCatalog.GetString(1217);
                    strServerType = MessageCatalog.GetString(1240);
                    break;
                case 2:
                    strServerPrefix = MessageCatalog.GetString(1319);
                    strServerType = MessageCatalog.GetString(1350);
                    break;
                case 3:
                    strServerPrefix = MessageCatalog.GetString(1431);
                    strServerType = MessageCatalog.GetString(1458);
                    break;
                case 4:
                    strServerPrefix = MessageCatalog.GetString(1541);
                    strServerType = MessageCatalog.GetString(1566);
                    break;
                case 5:
                    strServerPrefix = MessageCatalog.GetString(1647);
                    strServerType = MessageCatalog.GetString(1672);
                    break;
            }

            // Built before any field is checked, so the WMI queries run, and can throw, even when
            // a field is still blank.
            strAuthKey = strServerPrefix + MessageCatalog.GetString(1753) + GetHardwareKey(MessageCatalog.GetString(1756));

            // Checks run in this order, and the first failure shows its message and leaves the
            // window open. The confirmation dialog appears only when all checks pass.
            if (userNameTextBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1759), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(304), (MessageBoxImage)FeatureFlags.GetInt32(308));
            }
            else if (passwordTextBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1838), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(312), (MessageBoxImage)FeatureFlags.GetInt32(316));
            }
            else if (departmentTextBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(1929), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(320), (MessageBoxImage)FeatureFlags.GetInt32(324));
            }
            else if ((IsVolumeSerialNumber(departmentTextBox.Text.Trim()) ? 1 : 0) == FeatureFlags.GetInt32(328))
            {
                MessageBox.Show(MessageCatalog.GetString(2000), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(332), (MessageBoxImage)FeatureFlags.GetInt32(336));
            }
            else if (installDateTextBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageCatalog.GetString(2077), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(340), (MessageBoxImage)FeatureFlags.GetInt32(344));
            }
            else if (installDateTextBox.Text.Trim().Length < FeatureFlags.GetInt32(348))
            {
                MessageBox.Show(MessageCatalog.GetString(2158), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(352), (MessageBoxImage)FeatureFlags.GetInt32(356));
            }
            else if ((IsMacAddress(installDateTextBox.Text.Trim()) ? 1 : 0) == FeatureFlags.GetInt32(360))
            {
                MessageBox.Show(MessageCatalog.GetString(2158), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(364), (MessageBoxImage)FeatureFlags.GetInt32(368));
            }
            else
            {
                // The dialog result is cast to int and compared with a FeatureFlags value; any
                // other answer skips the request but still reaches Close.
                if ((int)MessageBox.Show(MessageCatalog.GetString(2245), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(372), (MessageBoxImage)FeatureFlags.GetInt32(376)) == FeatureFlags.GetInt32(380))
                {
                    ActivationClient activationClient = new ActivationClient();
                    activationClient.PostURL = strServerName;
                    activationClient.ActivationKey = strRegUserName;
                    activationClient.SecretKey = strRegUserDept;
                    // The session is built from the catalog-sourced client settings, never from
                    // user input.
                    IRequestSender requestSender = ClientFactory.CreateSession(activationClient);

                    RequestOptions request = new RequestOptions();
                    // Text box names do not match their request fields: departmentTextBox feeds
                    // Organization, passwordTextBox feeds SerialNumber, and installDateTextBox
                    // feeds Remark.
                    request.Organization = departmentTextBox.Text.Trim();
                    request.MachineCode = strAuthKey;
                    request.UserName = userNameTextBox.Text.Trim();
                    request.SerialNumber = passwordTextBox.Text.Trim();
                    request.MaxCount = FeatureFlags.GetInt32(384);
                    request.IssueDate = DateTime.Now.Date;
                    request.StartDate = DateTime.Now.Date;
                    request.EndDate = this.CustomOKTime;
                    request.ProductCode = strServerType;
                    request.Remark = installDateTextBox.Text.Trim();

                    // The first call uses one request model. A true Result shows the success
                    // message and returns early, so on this path the window stays open.
                    ApiResponse response = requestSender.Execute((RequestModel)FeatureFlags.GetInt32(388), request, (Method)FeatureFlags.GetInt32(392));
                    if (response.Result)
                    {
                        MessageBox.Show(MessageCatalog.GetString(2437), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(396), (MessageBoxImage)FeatureFlags.GetInt32(400));
                        return;
                    }

                    // Reached only when the first call did not succeed. The second call's Result,
                    // compared with a FeatureFlags value, chooses between two outcomes: showing
                    // the server's own message and clearing all four fields, or showing a catalog
                    // message and keeping the fields.
                    response = requestSender.Execute((RequestModel)FeatureFlags.GetInt32(404), request, (Method)FeatureFlags.GetInt32(408));
                    if ((response.Result ? 1 : 0) == FeatureFlags.GetInt32(412))
                    {
                        MessageBox.Show(response.Message, strTitle, (MessageBoxButton)FeatureFlags.GetInt32(416), (MessageBoxImage)FeatureFlags.GetInt32(420));
                        passwordTextBox.Text = "";
                        departmentTextBox.Text = "";
                        installDateTextBox.Text = "";
                        userNameTextBox.Text = "";
                    }
                    else
                    {
                        MessageBox.Show(MessageCatalog.GetString(2759), strTitle, (MessageBoxButton)FeatureFlags.GetInt32(424), (MessageBoxImage)FeatureFlags.GetInt32(428));
                    }
                }
                // Runs in every case after the confirmation dialog, including when the user
                // declines, except for the early return on first-call success.
                this.Close();
            }
            #endregion
        }

        /// <summary>
        /// Closes without checking fields or sending any request.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

/*
 * Collects an ID card number, name, mobile and landline number, checks them, and posts them with a
 * machine code to an activation server. The constructor reads three app settings into fields and
 * sets an expiry of today at midnight plus Lesson2.Days. The OK handler recomputes that expiry,
 * picks an endpoint and certificate label from the combo-box index, builds modfiy from the
 * endpoint and the machine code, then runs the field checks in order. Only when all checks pass
 * and the user confirms does it open a session, try the Query operation and fall back to Register.
 * The machine code mixes a volume serial, the first processor ID and a network adapter's MAC
 * address, all read through WMI.
 */
using RestSharp;
using System;
using System.Configuration;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;

namespace Activation
{
    /// <summary>
    /// 激活窗口的交互逻辑
    /// </summary>

    public sealed partial class ActivationWindow : Window
    {
        /// <summary>
        /// Holds the endpoint, a resource string and the machine code joined together; it is set on
        /// every OK click before validation and sent as RequestData.MachineCode.
        /// </summary>
        string modfiy;
        string updateEID;
        string updateCompanyID;
        string updateCompanyName;
        /// <summary>
        /// Expiry date sent in the request; btnOK_Click recomputes it, so a window left open past
        /// midnight still counts from the day of the click.
        /// </summary>
        DateTime parts;

        public ActivationWindow()
        {
            modfiy = "";
            // These three settings are handed to the client later as PostURL, ActivationKey and
            // SecretKey; a missing key yields null.
            updateEID = ConfigurationManager.AppSettings["companyId"];
            updateCompanyID = ConfigurationManager.AppSettings["companyNum"];
            updateCompanyName = ConfigurationManager.AppSettings["companyName"];
            DateTime current = DateTime.Now;

            // Formatting and reparsing drops the time of day, e.g. 14:37 becomes 00:00 of the same
            // day, and with Lesson2.Days of 30 the expiry is midnight thirty days later.
            current = DateTime.Parse(current.ToString("yyyy-MM-dd 00:00:00.000"));
           

            parts = current.AddDays(Lesson2.Days);
            InitializeComponent();
        }

        /// <summary>
        /// 点击确定监听器(提交激活信息)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
          
            int index = certificateTypeComboBox.SelectedIndex;
            string subString = "";
            string certificate = "";
            ActivationWindow thisc = this;

            thisc.parts = DateTime.Now;
            thisc.parts = DateTime.Parse(thisc.parts.ToString("yyyy-MM-dd 00:00:00.000"));
            thisc.parts = thisc.parts.AddDays(Lesson2.Days);

            // Index -1 (nothing selected) or any index above 5 matches no case, so subString and
            // certificate stay empty and the request goes on without them.
            switch (index)
            {
                case 0:
                    // The serverUrl setting is wrapped in braces and followed by the path for this
                    // certificate type.
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addCertificate";
                    certificate = "有一宗";
                    break;
                case 1:
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addPassport";
                    certificate = "护照";
                    break;
                case 2:
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addCardCode";
                    certificate = "证件代码";
                    break;
                case 3:
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addOfficerport";
                    certificate = "军官证";
                    break;
                case 4:
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addSolderport";
                    certificate = "士兵证";
                    break;
                case 5:
                    subString = "{" + ConfigurationManager.AppSettings["serverUrl"] + "}/gateway/api/zenvotor/control/user/manager/addPolicePort";
                    certificate = "警官证";
                    break;
            }

            // The machine code is built here on every click, so the WMI queries run even when a
            // later field check fails.
            modfiy = string.Concat(subString, ResourceStrings.Get(1741), GetMachineCode(ResourceStrings.Get(1744)));
            ActivationClient client = null;
            IRequestExecutor executor = null;
            RequestData request = null;
            // Checks run in this order and only the first failure is shown; trimming makes
            // whitespace-only input count as empty.
            if (string.Equals("", cardNumBox.Text.Trim()))
            {
                MessageBox.Show("证件号码不能为空！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (string.Equals("", userNameBox.Text.Trim()))
            {
                MessageBox.Show("姓名不能为空！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (string.Equals("", phoneBox.Text.Trim()))
            {
                MessageBox.Show("联系电话不能为空！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (!CheckMobilePhone(phoneBox.Text.Trim()))
            {
                MessageBox.Show("手机号码格式有误！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (string.Equals("", telephoneBox.Text.Trim()))
            {
                MessageBox.Show("手机号码不能为空！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (telephoneBox.Text.Trim().Length < 7)
            {
                MessageBox.Show("固定电话格式有误！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (!CheckLine(telephoneBox.Text.Trim()))
            {
                MessageBox.Show("固定电话格式有误！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // Choosing Cancel skips the request, but the window still closes below.
                if (MessageBox.Show("确定要进行操作吗？", "有一宗", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    client = new ActivationClient();
                    client.PostURL = updateEID;
                    client.ActivationKey = updateCompanyID;
                    client.SecretKey = updateCompanyName;
                    executor = SessionFactory.CreateSession(client);

                    request = new RequestData();
                    request.Phone = phoneBox.Text.Trim();
                    request.MachineCode = modfiy;
                    request.CardNum = cardNumBox.Text.Trim();
                    request.UserName = userNameBox.Text.Trim();
                    // Type is fixed at 1; CreateDate and UpdateDate are today at midnight, the
                    // same base from which parts was computed.
                    request.Type = 1;
                    request.CreateDate = DateTime.Now.Date;
                    request.UpdateDate = DateTime.Now.Date;
                    request.ExpireDate = parts;
                    request.CertificateType = certificate;
                    request.Telephone = telephoneBox.Text.Trim();

                    // Query is tried first; on success a message is shown and the method returns,
                    // leaving the window open and the fields filled.
                    RestResponse response = executor.Execute(ApiOperation.Query, request, Method.POST);
                    if (response.Success)
                    {
                        MessageBox.Show("操作成功！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    // Register runs only after Query fails; on success the server's message is
                    // shown and the four boxes are cleared, and either way the window closes next.
                    response = executor.Execute(ApiOperation.Register, request, Method.POST);
                    if (response.Success)
                    {
                        MessageBox.Show(response.Message, "有一宗", MessageBoxButton.OK, MessageBoxImage.Information);

                        this.userNameBox.Text = "";
                        this.phoneBox.Text = "";
                        this.telephoneBox.Text = "";
                        this.cardNumBox.Text = "";
                    }
                    else
                    {
                        MessageBox.Show("操作失败！", "有一宗", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                // Reached after Register or after the user cancels the confirmation; not reached
                // on a failed field check or a successful Query.
                Close();
            }
        }

        /// <summary>
        /// 验证手机号码是否符合格式
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        private bool CheckMobilePhone(string mobile)
        {
            // Null or empty input is rejected before the regex runs.
            if (string.IsNullOrEmpty(mobile))
            {
                return false;
            }
            else
            {
                // Optional prefix 0, 86 or 17951, then a listed three-digit prefix and eight
                // digits: "13812345678" and "8613812345678" match, "12012345678" does not.
                return Regex.IsMatch(mobile, @"^(0|86|17951)?(13[0-9]|15[012356789]|17[013678]|18[0-9]|14[57])[0-9]{8}$");
            }
        }

        /// <summary>
        /// 验证座机号码是否符合格式
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        private bool CheckLine(string phone)
        {
            // Every occurrence of a resource string is removed, then only the length is tested;
            // any other characters count toward the 7.
            string digits = phone.Replace(ResourceStrings.Get(888), "");
            if (digits.Length < 7)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 根据磁盘序列号、CPU序列号和网卡地址生成机器码
        /// </summary>
        /// <param name="drive">盘符，为空时取第一个就绪的磁盘</param>
        /// <returns></returns>
        private string GetMachineCode(string drive)
        {
            string serial, cpu, mac;
            // An empty argument is replaced by the root of the first ready drive; if no drive is
            // ready, drive stays empty.
            if (drive == string.Empty)
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                for (int i = 0; i < drives.Length; i++)
                {
                    DriveInfo info = drives[i];
                    if (info.IsReady)
                    {
                        drive = Convert.ToString(info.RootDirectory);
                        break;
                    }
                }
            }
            // When drive ends with the resource string, exactly one trailing character is cut off.
            if (drive.EndsWith(ResourceStrings.Get(903)))
            {
                drive = drive.Substring(0, drive.Length - 1);
            }
            serial = GetVolumeSerial(drive);
            cpu = GetCpuID();
            mac = GetMacAddress();

            // Layout is MAC pairs 1 and 2, CPU ID, MAC pairs 3 and 4, volume serial, MAC pair 5;
            // e.g. stripped MAC "AABBCCDDEEFF", CPU "X" and serial "S" give "AABBXCCDDSEE".
            string[] pieces = new string[7];
            // Each slice needs the stripped MAC to have at least ten characters, otherwise
            // Substring throws ArgumentOutOfRangeException.
            pieces[0] = mac.Replace(ResourceStrings.Get(908), "").Substring(0, 2);
            pieces[1] = mac.Replace(ResourceStrings.Get(908), "").Substring(2, 2);
            pieces[2] = cpu;
            pieces[3] = mac.Replace(ResourceStrings.Get(908), "").Substring(4, 2);
            pieces[4] = mac.Replace(ResourceStrings.Get(908), "").Substring(6, 2);
            pieces[5] = serial;
            pieces[6] = mac.Replace(ResourceStrings.Get(908), "").Substring(8, 2);
            pieces[6] = mac.Replace(ResourceStrings.Get(908), "").Substring(8, 2);
            return string.Concat(pieces);
        }

        /// <summary>
        /// 获取磁盘卷序列号
        /// </summary>
        /// <param name="drive">盘符</param>
        /// <returns></returns>
        private string GetVolumeSerial(string drive)
        {
            // The WMI object path is built from resource strings around the drive; Get loads its
            // properties before the serial property is read by name, and Convert.ToString turns a
            // null value into an empty string.
            ManagementObject disk = new ManagementObject(string.Concat(ResourceStrings.Get(911), drive, ResourceStrings.Get(968)));
            disk.Get();
            string serial = Convert.ToString(disk[ResourceStrings.Get(973)]);
            disk.Dispose();
            return serial;
        }

        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        /// <returns></returns>
        private string GetCpuID()
        {
            string cpuInfo = "";
            // Reads ProcessorId from the first Win32_Processor instance; with no instances the
            // result stays empty.
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            {
                if (cpuInfo == "")
                {
                    //Get only the first CPU's ID

                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();

                    break;
                }
            }

            return cpuInfo;
        }

        /// <summary>
        /// 获取网卡MAC地址
        /// </summary>
        /// <returns></returns>
        private string GetMacAddress()
        {
            string BIOSMac = "";
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            {
                // Takes the first adapter whose named property, as a string, equals a resource
                // string; if none matches, an empty string is returned.
                if (Convert.ToString(mo[ResourceStrings.Get(1131)]) == ResourceStrings.Get(1150))
                {
                    if (BIOSMac == "")
                    {
                        try
                        {
                            BIOSMac = Convert.ToString(mo["MacAddress"]);
                            break;
                        }
                        catch { }
                    }
                }
            }

            return BIOSMac;
        }

        /// <summary>
        /// 点击取消按钮的监听器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window without sending anything.
            Close();
        }
    }
}

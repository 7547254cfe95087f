/*
 * A WPF dialog that collects a serial number, name, email and postal code, builds a hardware-bound
 * key from WMI disk and network adapter data, and submits it for activation. The OK handler
 * recomputes the expiry date, picks product strings from the selector index, and builds the key
 * through GetDrive, which combines GetDiskC, GetMthardDiskSN and GetMAC. It then checks each field
 * in turn and asks for confirmation. It sends a Query request first and only sends Activate when
 * that query does not succeed. Every literal string comes from MessageLookup by number.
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
    /// Interaction logic for ActivationWindow.xaml
    /// </summary>
    public sealed partial class ActivationWindow : Window
    {
        /// <summary>
        /// These three are read once in the constructor and sent as the session's address,
        /// activation key and secret key on every request.
        /// </summary>
        private readonly string l_SKey;
        private readonly string l_SQKey;
        private readonly string l_ZEQKey;
        /// <summary>
        /// Key sent as options.Key: the product prefix, a looked-up separator and the GetDrive
        /// fingerprint. It is rebuilt on each OK click.
        /// </summary>
        private string m_BH;

        /// <summary>
        /// Expiry date sent with the request: midnight today plus eleven days. A call at 15:30 on
        /// any day gives 00:00 eleven days later.
        /// </summary>
        private DateTime m_Date;

        /// <summary>
        /// Sets the three request fields once and gives m_Date a first value. btnOK_Click
        /// recomputes that date, so a window left open past midnight still sends a current one.
        /// </summary>
        public ActivationWindow()
        {
            m_BH = "";
            l_SKey = MessageLookup.GetString(2967);
            l_SQKey = MessageLookup.GetString(3010);
            l_ZEQKey = MessageLookup.GetString(3057);
            var d = DateTime.Now;
            d = d.Date;
            m_Date = d.AddDays(+11);

            InitializeComponent();
        }

        private bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;

            return Regex.IsMatch(email, MessageLookup.GetString(694));
        }

        private bool IsValidPostalCode(string postalCode)
        {
            // Strips everything the looked-up pattern matches and requires at least six characters
            // to remain. If the pattern removed four characters from a ten-character entry, six
            // remain and the check passes.
            var text = Regex.Replace(postalCode, MessageLookup.GetString(896), "");
            if (text.Length < 6)
                return false;

            return true;
        }

        private string GetDrive(string drive)
        {
            // An empty argument falls back to the root of the first drive whose IsReady is true.
            // If none is ready, drive stays empty.
            if (drive == string.Empty)
            {
                var drives = DriveInfo.GetDrives();
                foreach (var x in drives)
                    if (x.IsReady)
                    {
                        drive = x.RootDirectory.ToString();
                        break;
                    }
            }

            // Drops one trailing character when the path ends with the looked-up suffix, so a root
            // path is trimmed before it goes into the WMI object path.
            if (drive.EndsWith(MessageLookup.GetString(911)))
                drive = drive.Substring(0, drive.Length - 1);

            var diskC = GetDiskC(drive);
            var hardDiskSN = GetMthardDiskSN();
            var mac = GetMAC();
            var macDigits = mac.Replace(MessageLookup.GetString(916), "");
            // Interleaves MAC digit pairs with the two disk values. macDigits "AABBCCDDEEFF", disk
            // serial "H" and drive value "D" give "AABBHCCDDDEEFF". Substring(8, 2) throws unless
            // macDigits has at least ten characters, so an empty GetMAC result ends the OK handler
            // with an exception.
            var array = new string[8]
            {
                macDigits.Substring(0, 2), macDigits.Substring(2, 2), hardDiskSN, macDigits.Substring(4, 2),
                macDigits.Substring(6, 2), diskC, macDigits.Substring(8, 2), macDigits.Substring(10)
            };
            return string.Concat(array);
        }

        private string GetDiskC(string drive)
        {
            // The object path is the drive placed between two looked-up strings. Get() fetches its
            // properties before one of them is read, and the object is disposed afterwards.
            var managementObject =
                new ManagementObject(MessageLookup.GetString(919) + drive + MessageLookup.GetString(976));
            managementObject.Get();
            var result = Convert.ToString(managementObject[MessageLookup.GetString(981)]);
            managementObject.Dispose();
            return result;
        }

        /// <summary>
        /// Returns the looked-up property of the first instance of the looked-up WMI class, or an
        /// empty string when there are none. The finally block disposes the enumerator even if
        /// reading the property throws.
        /// </summary>
        private string GetMthardDiskSN()
        {
            var text = "";
            var managementClass = new ManagementClass(MessageLookup.GetString(1018));
            var instances = managementClass.GetInstances();
            var enumerator = instances.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var managementObject = (ManagementObject)enumerator.Current;
                    if (!(text == ""))
                        continue;
                    text = Convert.ToString(managementObject.Properties[MessageLookup.GetString(1049)].Value);
                    break;
                }
            }
            finally
            {
                if (enumerator != null)
                    enumerator.Dispose();
            }

            return text;
        }

        /// <summary>
        /// Walks instances of a looked-up WMI class and skips any whose filter property does not
        /// equal a looked-up value. It returns the address property of the first match. A read that
        /// throws is swallowed and the loop moves on to the next instance. It returns an empty
        /// string if nothing matches.
        /// </summary>
        private string GetMAC()
        {
            var text = "";
            var managementClass = new ManagementClass(MessageLookup.GetString(1072));
            var instances = managementClass.GetInstances();
            var enumerator = instances.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var managementObject = (ManagementObject)enumerator.Current;
                    if (Convert.ToString(managementObject[MessageLookup.GetString(1139)]) !=
                        MessageLookup.GetString(1158))
                        continue;
                    if (text == "")
                        try
                        {
                            text = Convert.ToString(managementObject[MessageLookup.GetString(1167)]);
                            break;
                        }
                        catch
                        {
                        }
                }
            }
            finally
            {
                if (enumerator != null)
                    enumerator.Dispose();
            }

            return text;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // An index outside 0 to 5, such as -1 with nothing selected, matches no case and
            // leaves prefix and productType empty.
            var index = ProductSelector.SelectedIndex;
            var prefix = "";
            var productType = "";
            var d = DateTime.Now;
            d = d.Date;
            m_Date = d.AddDays(+11);
            switch (index)
            {
                case 0:
                    prefix = MessageLookup.GetString(1188);
                    productType = MessageLookup.GetString(91);
                    break;
                case 1:
                    prefix = MessageLookup.GetString(1213);
                    productType = MessageLookup.GetString(1236);
                    break;
                case 2:
                    prefix = MessageLookup.GetString(1315);
                    productType = MessageLookup.GetString(1346);
                    break;
                case 3:
                    prefix = MessageLookup.GetString(1427);
                    productType = MessageLookup.GetString(1454);
                    break;
                case 4:
                    prefix = MessageLookup.GetString(1537);
                    productType = MessageLookup.GetString(1562);
                    break;
                case 5:
                    prefix = MessageLookup.GetString(1643);
                    productType = MessageLookup.GetString(1668);
                    break;
            }

            // Built before any field is checked, so the WMI queries run on every click, including
            // ones that fail validation.
            m_BH = prefix + MessageLookup.GetString(1749) + GetDrive(MessageLookup.GetString(1752));

            // Only the first failing check shows its warning, and the window stays open for
            // correction. Both postal-code length failures share the same message.
            if (SerialNumberBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageLookup.GetString(1755), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (FullNameBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageLookup.GetString(1834), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (EmailBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageLookup.GetString(1925), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (!IsValidEmail(EmailBox.Text.Trim()))
            {
                MessageBox.Show(MessageLookup.GetString(1996), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (PostalCodeBox.Text.Trim() == "")
            {
                MessageBox.Show(MessageLookup.GetString(2073), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (PostalCodeBox.Text.Trim().Length < 6)
            {
                MessageBox.Show(MessageLookup.GetString(2154), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else if (!IsValidPostalCode(PostalCodeBox.Text.Trim()))
            {
                MessageBox.Show(MessageLookup.GetString(2154), MessageLookup.GetString(91), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else
            {
                // Cancelling this confirmation skips the request but still reaches Close below.
                var dialogResult = MessageBox.Show(MessageLookup.GetString(2241), MessageLookup.GetString(91),
                    MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (dialogResult == MessageBoxResult.OK)
                {
                    // Session values come from the fields set in the constructor, and options
                    // carry the trimmed form entries plus the key, dates and product type.
                    var session = new ActivationSession();
                    session.PostURL = l_SKey;
                    session.ActivationKey = l_SQKey;
                    session.SecretKey = l_ZEQKey;
                    var executor = ActivationExtensions.CreateActivation(session);
                    var options = new RequestOptions();
                    options.Email = EmailBox.Text.Trim();
                    options.Key = m_BH;
                    options.SerialNumber = SerialNumberBox.Text.Trim();
                    options.FullName = FullNameBox.Text.Trim();
                    options.Type = 1;
                    options.Timestamp = DateTime.Now.Date;
                    options.ActivationDate = DateTime.Now.Date;
                    options.ExpirationDate = m_Date;
                    options.ProductType = productType;
                    options.PostalCode = PostalCodeBox.Text.Trim();

                    // A successful Query shows a warning and returns early, leaving the window
                    // open and nothing activated. Activate is attempted only when the query does
                    // not succeed.
                    var response = executor.Execute(ApiRequest.Query, options, Method.POST);
                    if (response.IsSuccessful)
                    {
                        MessageBox.Show(MessageLookup.GetString(2433), MessageLookup.GetString(91),
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    response = executor.Execute(ApiRequest.Activate, options, Method.POST);
                    if (response.IsSuccessful)
                    {
                        // On success the server's own message is shown and the form is cleared. On
                        // failure a fixed warning appears instead. In both cases the window then
                        // closes.
                        MessageBox.Show(response.Message, MessageLookup.GetString(91), MessageBoxButton.OK,
                            MessageBoxImage.Information);
                        FullNameBox.Text = "";
                        EmailBox.Text = "";
                        PostalCodeBox.Text = "";
                        SerialNumberBox.Text = "";
                    }
                    else
                    {
                        MessageBox.Show(MessageLookup.GetString(2755), MessageLookup.GetString(91),
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                Close();
            }
        }

        /// <summary>
        /// Closes without sending anything.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

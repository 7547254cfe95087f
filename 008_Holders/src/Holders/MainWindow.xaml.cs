/*
 * Builds the application's main window and its startup sequence. The constructor runs a fixed
 * order of steps: it registers values, compares a local version file with downloaded text, empties
 * the cache folder, initializes Chromium, creates the controls and a desktop shortcut, then sets
 * the three browser addresses and validates the license key. Only a licensed start loads the three
 * online map catalogs. Each catalog entry is appended to the shared custom map list, gets a
 * service, and gets a pair of config files written under the cache folder. A tray icon, its menu,
 * a close confirmation and a greyed system Close item complete the window. The nested types supply
 * Chromium handlers and a WMI-based hardware identifier.
 */
using CefSharp;
using CefSharp.Wpf;
using VELVATIX.DataSource;
using VELVATIX.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Xml.Linq;

namespace Holders
{
    public sealed partial class MainWindow : Window
    {

        #region Variables
        /// <summary>
        /// Native window handle, filled in by frmMain_SourceInitialized and read by
        /// DisableCloseButton, so it is only meaningful once SourceInitialized has fired.
        /// </summary>
        IntPtr hWnd;
        /// <summary>
        /// Set by the constructor from the license result. LoadCustomOnlineMapItems also checks it,
        /// so catalogs never load while it is false.
        /// </summary>
        bool _isLicensed = false;
        /// <summary>
        /// Handle of the window's system menu, kept from the last DisableCloseButton call.
        /// </summary>
        IntPtr hMenu;
        string _lastCstExcelFile = string.Empty, _layoutTemplateFolder = string.Empty;
        #endregion

        #region Windows API
        /// <summary>
        /// With MF_BYCOMMAND the second argument is read as a command id such as SC_CLOSE, not as a
        /// menu position.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        /// <summary>
        /// Passing bRevert false returns the window's own copy of the system menu, so changes to it
        /// stay with this window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        /// <summary>
        /// Frees the unmanaged icon handle that Bitmap.GetHicon creates; it is not released
        /// automatically.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Win32 flag values: command-id addressing, the greyed state, and the system Close
        /// command.
        /// </summary>
        const uint MF_BYCOMMAND = 0x00000000;
        const uint MF_GRAYED = 0x00000001;
        const uint SC_CLOSE = 0xF060;
        #endregion

        #region for WebBrowser Event
        /// <summary>
        /// Removes every context menu entry in the browsers it is attached to. RunContextMenu
        /// returns false, so the default menu runs, but with the empty model left by
        /// OnBeforeContextMenu.
        /// </summary>
        public sealed class ContextMenuHandler : CefSharp.IContextMenuHandler
        {
            public void OnBeforeContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser,
                                            CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model)
            {
                model.Clear();
            }

            public bool OnContextMenuCommand(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser,
                                             CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters,
                                             CefSharp.CefMenuCommand commandId, CefSharp.CefEventFlags eventFlags)
            {
                // False means the command was not handled here.
                return false;
            }

            public void OnContextMenuDismissed(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame)
            {
            }

            public bool RunContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame,
                                       CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model,
                                       CefSharp.IRunContextMenuCallback callback)
            {
                return false;
            }
        }

        /// <summary>
        /// Continues every download under the name the browser suggests and shows the Save As
        /// dialog, so the user chooses the location.
        /// </summary>
        public sealed class SaveAsDownloadHandler : CefSharp.Handler.DownloadHandler
        {
            public void OnBeforeDownload(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.DownloadItem downloadItem, CefSharp.IBeforeDownloadCallback callback)
            {
                callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
            }

            public void OnDownloadUpdated(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.DownloadItem downloadItem, CefSharp.IDownloadItemCallback callback)
            {
            }
        }

        /// <summary>
        /// Navigations whose URL starts with a catalog prefix are handed to the operating system's
        /// default handler and cancelled in the browser. Every other URL loads in place.
        /// </summary>
        public sealed class ExternalLinkRequestHandler : CefSharp.Handler.RequestHandler
        {
            protected override bool OnBeforeBrowse(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IRequest request, bool userGesture, bool isRedirect)
            {
                if (request.Url.StartsWith(MessageCatalog.GetString(13242)))
                {
                    System.Diagnostics.Process.Start(request.Url);
                    // The request is disposed before returning true, so it is not touched after
                    // cancellation.
                    request.Dispose();
                    return true;    // cancela navegacion
                }
                else
                    return false;   // permite navegacion
            }
        }

        /// <summary>
        /// Passes each outgoing resource request to TransformStack with an empty second argument,
        /// then disposes it and always lets the load continue.
        /// </summary>
        public sealed class ResourceRequestFilter : CefSharp.Handler.ResourceRequestHandler
        {
            protected override CefSharp.CefReturnValue OnBeforeResourceLoad(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IRequest request, CefSharp.IRequestCallback callback)
            {
                TransformStack.Invoke(request, "");
                request.Dispose();
                return CefSharp.CefReturnValue.Continue;
            }
        }

        /// <summary>
        /// Reports a popup's target URL to OnPopupCreate subscribers and returns true, the value
        /// that signals the browser not to open the popup itself.
        /// </summary>
        public sealed class PopupLifeSpanHandler : CefSharp.Handler.LifeSpanHandler
        {
            /// <summary>
            /// Null when no one subscribes; the null-conditional call then does nothing.
            /// </summary>
            public event Action<string> OnPopupCreate;

            public bool OnBeforePopup(IWebBrowser browserControl, string sourceUrl, string targetUrl, ref int x, ref int y, ref int width, ref int height)
            {
                OnPopupCreate?.Invoke(targetUrl);
                return true;
            }

            public void OnAfterCreated(IWebBrowser browserControl)
            {
            }
        }
        #endregion

        #region license data
        /// <summary>
        /// String-only holder with one property per license record field. The snake_case names are
        /// kept as they stand so they line up one to one with keys of the same spelling.
        /// </summary>
        private sealed class LicenseInfo
        {
            public string result { get; set; }
            public string message { get; set; }
            public string license_key { get; set; }
            public string status { get; set; }
            public string max_allowed_domains { get; set; }
            public string email { get; set; }
            public string[] registered_domains { get; set; }
            public string date_created { get; set; }
            public string date_renewed { get; set; }
            public string date_expiry { get; set; }
            public string product_ref { get; set; }
            public string full_name { get; set; }
            public string phone { get; set; }
            public string company_name { get; set; }
            public string txn_id { get; set; }
            public string subscr_id { get; set; }
        }

        private sealed partial class HardwareIdentifier
        {
            /// <summary>
            /// Builds a hardware id for a drive. An empty drive argument means the root of the
            /// first ready drive. A configured trailing portion is trimmed, then eight parts are
            /// joined: six slices of the MAC address with its separators removed, plus the CPU id
            /// at index 2 and the volume serial at index 5. Changing the order, the slice offsets
            /// or the sources changes every id produced.
            /// </summary>
            private string GetHardwareId(string drive)
            {
                string volumeSerial, cpuId, macAddress;
                // If no drive is ready, drive stays empty and the WMI path below is built with
                // nothing in the drive position.
                if (drive == string.Empty)
                {
                    foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                    {
                        if (driveInfo.IsReady)
                        {
                            drive = driveInfo.RootDirectory.ToString();
                            break;
                        }
                    }
                }
                // Trims the root path with configured offsets before it goes into the WMI object
                // path.
                if (drive.EndsWith(MessageCatalog.GetString(927)))
                {
                    drive = drive.Substring(ConfigReader.GetValue(2504), drive.Length - ConfigReader.GetValue(2508));
                }
                // Each of the three WMI reads can throw; nothing here catches, so failures go to
                // the caller.
                volumeSerial = GetVolumeSerialNumber(drive);
                cpuId = GetCpuId();
                macAddress = GetMacAddress();

                string[] parts = new string[8];
                // Each slice strips the separator again from the full MAC string. A string shorter
                // than the configured offsets, such as an empty one when no adapter matched, makes
                // Substring throw.
                parts[0] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2520), ConfigReader.GetValue(2524));
                parts[1] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2532), ConfigReader.GetValue(2536));
                parts[2] = cpuId;
                parts[3] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2548), ConfigReader.GetValue(2552));
                parts[4] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2560), ConfigReader.GetValue(2564));
                parts[5] = volumeSerial;
                parts[6] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2576), ConfigReader.GetValue(2580));
                // The last part takes everything from its configured offset to the end.
                parts[7] = macAddress.Replace(MessageCatalog.GetString(932), "").Substring(ConfigReader.GetValue(2588));
                return string.Concat(parts);
            }

            /// <summary>
            /// Builds a WMI object path from a catalog prefix, the drive and a catalog suffix,
            /// loads it with Get, and returns one property as text.
            /// </summary>
            private string GetVolumeSerialNumber(string drive)
            {
                ManagementObject disk = new ManagementObject(MessageCatalog.GetString(935) + drive + MessageCatalog.GetString(992));
                disk.Get();
                string serial = disk[MessageCatalog.GetString(997)].ToString();
                disk.Dispose();
                return serial;
            }

            /// <summary>
            /// Returns a property of the first instance of a WMI class. The break right after the
            /// first read means the empty-string check only matters on the first pass. With no
            /// instances the result is "".
            /// </summary>
            private string GetCpuId()
            {
                string cpuId = "";
                ManagementClass managementClass = new ManagementClass(MessageCatalog.GetString(1034));
                ManagementObjectCollection collection = managementClass.GetInstances();
                foreach (ManagementObject managementObject in collection)
                {
                    if (cpuId == "")
                    {
                        cpuId = managementObject.Properties[MessageCatalog.GetString(1065)].Value.ToString();
                        break;
                    }
                }
                return cpuId;
            }

            /// <summary>
            /// Returns the address property of the first adapter whose matching property equals a
            /// catalog value. An adapter whose address read throws is skipped and the scan moves
            /// on. The result is "" when none succeeds.
            /// </summary>
            private string GetMacAddress()
            {
                string macAddress = "";
                ManagementClass managementClass = new ManagementClass(MessageCatalog.GetString(1088));
                ManagementObjectCollection collection = managementClass.GetInstances();
                foreach (ManagementObject managementObject in collection)
                {
                    if (managementObject[MessageCatalog.GetString(1155)].ToString() == MessageCatalog.GetString(1174))
                    {
                        if (macAddress == "")
                        {
                            try
                            {
                                macAddress = managementObject[MessageCatalog.GetString(1183)].ToString();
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
        }
        #endregion

        /// <summary>
        /// Runs synchronously on the UI thread. The update dialog and the license check both block
        /// here before the window is shown.
        /// </summary>
        public MainWindow(MainViewModel viewModel)
        {
            string appPath, appFolder;
            string versionFile = "";
            string localVersion = "";
            string remoteVersion = "";
            // Three catalog URLs, later loaded in the order B, C, A, each with its own category.
            string catalogUrlA = MessageCatalog.GetString(7378);
            string catalogUrlB = MessageCatalog.GetString(7457);
            string catalogUrlC = MessageCatalog.GetString(7536);

            // These registrations run before any other startup step.
            SessionVault.Invoke(MessageCatalog.GetString(1331));
            IndexBuilder.Invoke(MessageCatalog.GetString(1362));
            InstanceHolder1092.Invoke(MessageCatalog.GetString(7615));
            RouteTable.Invoke(MessageCatalog.GetString(7652));
            PathRegistry.Invoke(MessageCatalog.GetString(7681));
            AssetRegistry.Invoke(MessageCatalog.GetString(7710));
            InstanceHolder0922.Invoke(MessageCatalog.GetString(7735));

            #region check version
            // The version file path is the catalog string appended directly to the executable's
            // folder, with no separator added here.
            appPath = Assembly.GetExecutingAssembly().Location;
            appFolder = Path.GetDirectoryName(appPath);
            versionFile = appFolder + MessageCatalog.GetString(7756);
            // ReadTextFile gives "" for a missing file. DownloadText gives "" after an error
            // message, and that skips the update check below.
            localVersion = ReadTextFile(versionFile);
            remoteVersion = DownloadText(MessageCatalog.GetString(7799));

            // The comparison is exact, so even a trailing newline difference counts. For example,
            // local "1.2" and remote "1.3" open the dialog; a failed download ("") never does.
            // ShowDialog blocks until the notice is closed.
            if (remoteVersion != "" && localVersion != remoteVersion)
            {
                UpdateNoticeWindow updateWindow = new UpdateNoticeWindow(localVersion, remoteVersion);
                updateWindow.ShowDialog();
            }
            #endregion

            #region reset cache folder
            // Every start empties the cache folder. After Delete the folder no longer exists, so
            // it is always recreated, and it is empty before the map configs are written later.
            string cacheFolder = appFolder + CacheFolderSource.Invoke();
            if (Directory.Exists(cacheFolder))
                Directory.Delete(cacheFolder, true);
            if (!Directory.Exists(cacheFolder))
                Directory.CreateDirectory(cacheFolder);
            #endregion

            // Cef.Initialize runs before InitializeComponent creates the browser controls, so
            // these settings, including verbose logging, apply to them.
            CefSharp.Wpf.CefSettings settings = new CefSharp.Wpf.CefSettings();
            settings.LogSeverity = LogSeverity.Verbose;
            Cef.Initialize(settings);

            // Subscribed before the window exists, so the handler sees the HWND as soon as it is
            // created.
            SourceInitialized += frmMain_SourceInitialized;
            InitializeComponent();
            // Runs on every start and replaces any existing shortcut.
            CreateDesktopShortcut();

            #region set app title
            // Appends a catalog separator and the local version; the version is blank when the
            // version file is missing.
            this.Title = this.Title + MessageCatalog.GetString(7896) + localVersion;
            #endregion

            #region WebBrowser initialize
            // Default addresses. An unlicensed start overrides the main and secondary ones, while
            // the tertiary browser keeps its address in both cases.
            BrowserMain.Address = MessageCatalog.GetString(7903);
            BrowserSecondary.Address = MessageCatalog.GetString(8028);
            BrowserTertiary.Address = MessageCatalog.GetString(8155);

            // The bind flag is a configured value tested against zero. Any non-zero result counts
            // as licensed, including the configured fallback that ValidateLicenseKey returns on an
            // exception.
            if (ValidateLicenseKey(ConfigReader.GetValue(1208) != 0) != 0)
            {
                this.Title = this.Title + MessageCatalog.GetString(8278);
                _isLicensed = true;
            }
            else
            {
                this.Title = this.Title + MessageCatalog.GetString(8337);
                _isLicensed = false;
                BrowserMain.Address = MessageCatalog.GetString(8392);
                BrowserSecondary.Address = MessageCatalog.GetString(8515);
            }

            // Only the main and secondary browsers get console handlers. The tertiary browser
            // instead gets the external link handler, so matching links open outside the app.
            BrowserMain.ConsoleMessage += OnWebBrowserConsoleMessage;
            BrowserMain.MenuHandler = new ContextMenuHandler();
            BrowserSecondary.ConsoleMessage += OnWebBrowser2ConsoleMessage;
            BrowserSecondary.MenuHandler = new ContextMenuHandler();
            BrowserTertiary.MenuHandler = new ContextMenuHandler();
            BrowserTertiary.RequestHandler = new ExternalLinkRequestHandler();
            #endregion

            this.DataContext = viewModel;

            #region load custom online map items
            // Each call appends to the shared map list and may write files, so the order decides
            // the list order.
            if (_isLicensed)
            {
                LoadCustomOnlineMapItems(catalogUrlB, MessageCatalog.GetString(5258));
                LoadCustomOnlineMapItems(catalogUrlC, MessageCatalog.GetString(5255));
                LoadCustomOnlineMapItems(catalogUrlA, MessageCatalog.GetString(5252));
            }
            #endregion

            #region set notify icon
            // The icon is a local captured by all the lambdas below, so they share one instance.
            // The Closing handler disposes it and sets it to null.
            System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon();
            using (Bitmap bitmap = new Bitmap(System.Windows.Application.GetResourceStream(new Uri(MessageCatalog.GetString(8640), UriKind.RelativeOrAbsolute)).Stream))
            {
                // Icon.FromHandle does not own the handle from GetHicon, so DestroyIcon is called
                // here once the sized Icon has been constructed.
                IntPtr hIcon = bitmap.GetHicon();
                notifyIcon.Icon = new Icon(System.Drawing.Icon.FromHandle(hIcon), ConfigReader.GetValue(1228), ConfigReader.GetValue(1232));
                DestroyIcon(hIcon);
            }

            // A tray click restores a minimized window, and minimizes it otherwise.
            notifyIcon.Click += (sender, e) =>
            {
                if (this.WindowState == WindowState.Minimized)
                {
                    this.Show();
                    this.WindowState = WindowState.Normal;
                }
                else
                {
                    this.WindowState = WindowState.Minimized;
                }
            };

            // With ShowInTray on, minimizing hides the window and shows the icon. With it off, any
            // state change hides the icon.
            this.StateChanged += (sender, e) =>
            {
                if (viewModel.ShowInTray)
                {
                    if (this.WindowState == WindowState.Minimized)
                    {
                        this.Hide();
                        notifyIcon.Visible = true;
                    }
                }
                else
                    notifyIcon.Visible = false;
            };

            // The menu item texts are set on every Opened event rather than once, so they are read
            // from the catalog each time the menu opens.
            System.Windows.Forms.ContextMenuStrip trayMenu = new System.Windows.Forms.ContextMenuStrip();
            System.Windows.Forms.ToolStripMenuItem showHideItem = new System.Windows.Forms.ToolStripMenuItem();
            showHideItem.Click += (sender, e) =>
            {
                if (System.Windows.Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
                    this.Show();
                }
                else
                {
                    System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
                }
            };
            trayMenu.Items.Add(showHideItem);
            trayMenu.Opened += (sender, e) => showHideItem.Text = MessageCatalog.GetString(13298);

            System.Windows.Forms.ToolStripMenuItem exitItem = new System.Windows.Forms.ToolStripMenuItem();
            // Close goes through the Closing handler below, so Exit still asks for confirmation.
            exitItem.Click += (sender, e) => System.Windows.Application.Current.MainWindow.Close();
            trayMenu.Items.Add(exitItem);
            trayMenu.Opened += (sender, e) => exitItem.Text = MessageCatalog.GetString(13395);

            notifyIcon.ContextMenuStrip = trayMenu;
            // Builds the port keys, each followed by a catalog separator, then drops the final
            // character. The tooltip shows a catalog prefix plus the number of PortEntities, for
            // example three entries give the prefix followed by "3".
            notifyIcon.MouseMove += (sender, e) =>
            {
                string ports = string.Empty;
                foreach (KeyValuePair<int, PortEntity> portEntity in ServiceManager.PortEntities)
                {
                    ports = ports + portEntity.Key.ToString() + MessageCatalog.GetString(13496);
                }
                if (!string.IsNullOrEmpty(ports))
                    ports = ports.Remove(ports.Length - 1, 1);
                notifyIcon.Text = MessageCatalog.GetString(13501) + ServiceManager.PortEntities.Count.ToString();
            };

            // Sets the initial visibility; later changes come through StatusChanged and
            // StateChanged.
            if (viewModel.ShowInTray)
                notifyIcon.Visible = true;

            // Keeps the icon in step with the view model's ShowInTray whenever its status changes.
            viewModel.StatusChanged += (sender, e) => notifyIcon.Visible = (sender as MainViewModel).ShowInTray;

            // Answering No sets Cancel and the window stays open. Yes stops the services and
            // disposes the icon, which removes it from the tray. Nulling it keeps a second pass
            // from disposing it again.
            System.Windows.Application.Current.MainWindow.Closing += (sender, e) =>
            {
                if (System.Windows.MessageBox.Show(MessageCatalog.GetString(13560), MessageCatalog.GetString(91), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    viewModel.StopServices();
                    if (notifyIcon != null)
                    {
                        notifyIcon.Dispose();
                        notifyIcon = null;
                    }
                }
            };
            #endregion

            // Shown only after all handlers are attached, so the first StateChanged already finds
            // them in place.
            this.Show();
        }

        #region methods
        /// <summary>
        /// SourceInitialized is the first point where WindowInteropHelper returns a real handle,
        /// and the system menu can only be changed after that.
        /// </summary>
        private void frmMain_SourceInitialized(object sender, EventArgs e)
        {
            hWnd = new WindowInteropHelper(this).Handle;
            DisableCloseButton();
        }

        /// <summary>
        /// Greys the Close command in the window's system menu, which also disables the title bar
        /// close button. Closing is then reached through the tray Exit item.
        /// </summary>
        private void DisableCloseButton()
        {
            if (hWnd == null)
                throw new InvalidOperationException("The window has not yet been completely initialized");
            hMenu = GetSystemMenu(hWnd, false);
            // The menu is only changed when a handle was obtained.
            if (hMenu != IntPtr.Zero)
            {
                EnableMenuItem(hMenu, SC_CLOSE, MF_BYCOMMAND | MF_GRAYED);
            }
        }

        /// <summary>
        /// Loads one XML catalog of online maps. For each entry it appends a CustomOnlineMap to the
        /// shared list, creates a service named after the map, and writes a service config and a
        /// data source config into a category folder. Existing files are kept. Calling it twice for
        /// the same URL appends duplicate list entries.
        /// </summary>
        private void LoadCustomOnlineMapItems(string url, string category)
        {
            string error = "";
            string configFile = "";
            string dataFile = "";
            string mapKey = "";

            // Probes the URL first, so an unreachable catalog is skipped without trying to load
            // it.
            if (_isLicensed && RemoteFileExists(url))
            {
                string appPath = Assembly.GetExecutingAssembly().Location;
                string folder;
                XDocument document = XDocument.Load(url);
                // Takes the children of a named root element. Each child needs all three
                // sub-elements; a missing one leaves null and its .Value below throws. The query
                // is lazy and is enumerated by both Count and foreach.
                var onlineMaps = document.Elements(MessageCatalog.GetString(5203)).Elements().Select(x => new
                {
                    Name = x.Element(MessageCatalog.GetString(13267)),
                    MainUrl = x.Element(MessageCatalog.GetString(13276)),
                    Subdomains = x.Element(MessageCatalog.GetString(13283))
                });

                if (onlineMaps.Count() > 0)
                {
                    foreach (var onlineMapNode in onlineMaps)
                    {
                        // A shared static list; entries are appended and never checked for
                        // duplicates.
                        List<CustomOnlineMap> customOnlineMapList = DataSourceCustomOnlineMaps.CustomOnlineMaps;
                        CustomOnlineMap customOnlineMap = new CustomOnlineMap();
                        customOnlineMap.Name = onlineMapNode.Name.Value;
                        // Subdomains is split on a single configured character, so a value with no
                        // separator gives a one-element array.
                        customOnlineMap.Subdomains = onlineMapNode.Subdomains.Value.Split(new char[] { (char)ConfigReader.GetValue(736) });
                        customOnlineMap.MainUrl = onlineMapNode.MainUrl.Value;
                        customOnlineMapList.Add(customOnlineMap);

                        folder = Path.GetDirectoryName(appPath);
                        folder = folder + CacheFolderSource.Invoke();
                        string mapName = onlineMapNode.Name.Value;
                        // The map name is passed as both the service name and a display argument.
                        // The other flags and the visual style come from configuration and the
                        // catalog.
                        error = ServiceManager.CreateService(mapName, ConfigReader.GetValue(740), mapName, MessageCatalog.GetString(5236),
                            ConfigReader.GetValue(744) != 0, ConfigReader.GetValue(748) != 0, ConfigReader.GetValue(752) != 0,
                            (VisualStyle)Enum.Parse(typeof(VisualStyle), MessageCatalog.GetString(5243), true), null);

                        // The category picks the subfolder and the key. The first two categories
                        // derive the key from the map name by removing and replacing substrings;
                        // the third uses a fixed key. An unknown category leaves folder at the
                        // cache root, and mapKey keeps its value from the previous entry.
                        if (category == MessageCatalog.GetString(5252))
                        {
                            folder = folder + CategoryFolderSource.Invoke();
                            mapKey = onlineMapNode.Name.Value.Replace(MessageCatalog.GetString(5261), "").Replace(MessageCatalog.GetString(5284), "").Replace(MessageCatalog.GetString(5307), "").Replace(MessageCatalog.GetString(5310), MessageCatalog.GetString(5313)).Replace(MessageCatalog.GetString(1765), MessageCatalog.GetString(5313));
                        }
                        else if (category == MessageCatalog.GetString(5255))
                        {
                            folder = folder + TokenBroker.Invoke();
                            mapKey = onlineMapNode.Name.Value.Replace(MessageCatalog.GetString(5261), "").Replace(MessageCatalog.GetString(5284), "").Replace(MessageCatalog.GetString(5307), "").Replace(MessageCatalog.GetString(5310), MessageCatalog.GetString(5313)).Replace(MessageCatalog.GetString(1765), MessageCatalog.GetString(5313));
                        }
                        else if (category == MessageCatalog.GetString(5258))
                        {
                            folder = folder + HeaderParser.Invoke();
                            mapKey = MessageCatalog.GetString(5316);
                        }

                        if (!Directory.Exists(folder))
                            Directory.CreateDirectory(folder);

                        // mapFolder is the boundary checked below. The file names come from a
                        // further suffix plus the map name, with the earlier substring replacement
                        // reversed.
                        string mapFolder = folder;
                        folder = folder + MessageCatalog.GetString(5337);
                        mapName = mapName.Replace(MessageCatalog.GetString(5313), MessageCatalog.GetString(5310));
                        configFile = folder + mapName + MessageCatalog.GetString(5340);
                        dataFile = folder + mapName + MessageCatalog.GetString(5349);

                        // A map name that resolves outside mapFolder, for example one containing
                        // "..", skips the whole entry and no files are written.
                        if (!IsPathInsideFolder(configFile, mapFolder) || !IsPathInsideFolder(dataFile, mapFolder))
                            continue;

                        // Files are written only when neither exists. If just one exists, both are
                        // left alone, so a partly present pair is never completed.
                        if (!File.Exists(configFile) && !File.Exists(dataFile))
                        {
                            // The source path wraps the map name between catalog strings and
                            // becomes the third line of the data source config.
                            string sourcePath = MessageCatalog.GetString(5358) + mapName + MessageCatalog.GetString(5461);
                            string content = BuildServiceConfig(mapName);
                            File.WriteAllText(configFile, content, Encoding.UTF8);
                            content = BuildDataSourceConfig(sourcePath, mapKey);
                            File.WriteAllText(dataFile, content, Encoding.UTF8);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves both paths and requires the folder to end with a separator, so "C:\maps" does
        /// not accept "C:\maps2\a.txt". The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(folder);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullFolder += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true only when a response arrives. Any exception, such as a timeout, an error
        /// status or a name lookup failure, yields false. The timeout is a configured value in
        /// milliseconds.
        /// </summary>
        private bool RemoteFileExists(string url)
        {
            bool result = true;

            WebRequest webRequest = WebRequest.Create(url);
            webRequest.Timeout = ConfigReader.GetValue(776);
            webRequest.Method = MessageCatalog.GetString(5544);

            try
            {
                // The empty using block disposes the response at once, because only the success of
                // the request matters.
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Uses the system default proxy. On any failure it shows an error box and returns "",
        /// which callers treat as no text.
        /// </summary>
        private string DownloadText(string url)
        {
            try
            {
                string result = "";
                using (WebClient client = new WebClient())
                {
                    client.Proxy = WebRequest.DefaultWebProxy;
                    result = client.DownloadString(url);
                }
                return result;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(MessageCatalog.GetString(5553), MessageCatalog.GetString(91), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// A missing file silently gives "". A read error shows the same error box as DownloadText
        /// and also gives "".
        /// </summary>
        private string ReadTextFile(string path)
        {
            try
            {
                string result = "";
                if (File.Exists(path))
                {
                    StreamReader reader = new StreamReader(path);
                    result = reader.ReadToEnd();
                    reader.Close();
                }
                return result;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(MessageCatalog.GetString(5553), MessageCatalog.GetString(91), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Deletes any existing desktop shortcut and creates a new one through the WSH COM object.
        /// It points at the current executable and startup folder, so it follows wherever the app
        /// was last started from.
        /// </summary>
        private void CreateDesktopShortcut()
        {
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell(); //Create a new WshShell Interface
            IWshRuntimeLibrary.IWshShortcut shortcut;

            string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string shortcutFilePath = desktopFolder + MessageCatalog.GetString(5774);

            if (File.Exists(shortcutFilePath))
            {
                File.Delete(shortcutFilePath);
            }

            // Always true after the delete above, so the shortcut is recreated on every call.
            if (!File.Exists(shortcutFilePath))
            {
                shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutFilePath);
                shortcut.TargetPath = System.Windows.Forms.Application.ExecutablePath;
                shortcut.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                shortcut.Description = MessageCatalog.GetString(5867);
                shortcut.Save();
            }
        }

        /// <summary>
        /// FormD decomposition splits accented letters into base letters and combining marks. The
        /// regex then removes its matches, and two configured characters are replaced, one with
        /// another each.
        /// </summary>
        private string NormalizeName(string text)
        {
            string result;
            Regex regex = new Regex(MessageCatalog.GetString(5950));
            string normalized = text.Normalize(NormalizationForm.FormD);
            result = regex.Replace(normalized, string.Empty).Replace((char)ConfigReader.GetValue(816), (char)ConfigReader.GetValue(820)).Replace((char)ConfigReader.GetValue(824), (char)ConfigReader.GetValue(828));
            return result;
        }

        /// <summary>
        /// Joins catalog lines with Environment.NewLine, so every line, including the last, ends
        /// with a newline. The map name is inserted on the sixth line and the SelfHolder19 value on
        /// the twelfth.
        /// </summary>
        private string BuildServiceConfig(string name)
        {
            string config = string.Empty;
            config = MessageCatalog.GetString(6219) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6232) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6259) + Environment.NewLine;
            config = config + Environment.NewLine;
            config = config + MessageCatalog.GetString(6304) + Environment.NewLine;
            config = string.Concat(config, MessageCatalog.GetString(6337), name, MessageCatalog.GetString(6350), Environment.NewLine);
            config = config + MessageCatalog.GetString(6361) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6396) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6606) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6635) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6682) + Environment.NewLine;
            config = string.Concat(config, MessageCatalog.GetString(6713), SelfHolder19.Invoke().ToString(), MessageCatalog.GetString(6758), Environment.NewLine);
            config = config + MessageCatalog.GetString(6761) + Environment.NewLine;
            return config;
        }

        /// <summary>
        /// Same line-joining scheme. The source path goes verbatim on the third line and the map
        /// key between catalog strings on the seventh.
        /// </summary>
        private string BuildDataSourceConfig(string sourcePath, string mapKey)
        {
            string config = string.Empty;
            config = MessageCatalog.GetString(6786) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6863) + Environment.NewLine;
            config = config + sourcePath + Environment.NewLine;
            config = config + MessageCatalog.GetString(6940) + Environment.NewLine;
            config = config + MessageCatalog.GetString(6987) + Environment.NewLine;
            config = config + MessageCatalog.GetString(7038) + Environment.NewLine;
            config = string.Concat(config, MessageCatalog.GetString(7083), mapKey, MessageCatalog.GetString(7219), Environment.NewLine);
            config = config + MessageCatalog.GetString(7258) + Environment.NewLine;
            return config;
        }

        /// <summary>
        /// The result of CheckLicenseAsync is read with .Result, which blocks the UI thread until
        /// the check finishes. Any exception, including one wrapped by the task, returns the
        /// configured fallback instead.
        /// </summary>
        private int ValidateLicenseKey(bool bBind)
        {
            int result = ConfigReader.GetValue(1144);
            try
            {
                HardwareIdentifier hardwareIdentifier = new HardwareIdentifier();
                result = hardwareIdentifier.CheckLicenseAsync(bBind).Result;
                return result;
            }
            catch
            {
                return ConfigReader.GetValue(1148);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Sorts ServicesListView by the clicked column's bound path. A MultiBinding column uses
        /// its first inner binding. The sort description is always replaced by a single one.
        /// </summary>
        private void lvServices_GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is GridViewColumnHeader)
            {
                GridViewColumn column = (e.OriginalSource as GridViewColumnHeader).Column;
                if (column != null)
                {
                    string sortBy;
                    SortDescriptionCollection sortDescriptions;
                    ListSortDirection direction;

                    if (column.DisplayMemberBinding is Binding)
                    {
                        sortBy = (column.DisplayMemberBinding as Binding).Path.Path;
                    }
                    else
                    {
                        Binding binding = (column.DisplayMemberBinding as MultiBinding).Bindings[0] as Binding;
                        sortBy = binding.Path.Path;
                    }

                    sortDescriptions = ServicesListView.Items.SortDescriptions;
                    direction = ListSortDirection.Ascending;
                    if (sortDescriptions.Count > 0)
                    {
                        SortDescription current = sortDescriptions[0];
                        // Toggles between the two enum values: Ascending (0) gives (0+1)%2 = 1,
                        // Descending; Descending (1) gives (1+1)%2 = 0, Ascending. The toggle is
                        // based on the previous sort even when a different column is clicked.
                        direction = (ListSortDirection)(((int)current.Direction + 1) % 2);
                        sortDescriptions.Clear();
                    }
                    // With no previous sort the first click is Ascending.
                    sortDescriptions.Add(new SortDescription(sortBy, direction));
                }
            }
        }
        #endregion
    }
}

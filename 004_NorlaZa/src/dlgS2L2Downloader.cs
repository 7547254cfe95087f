/*
 * Searches a STAC catalog for Sentinel-2 L2A scenes that cross one bounding box, previews them,
 * and downloads that box clipped out of each chosen scene as a GeoTIFF. A search posts a polygon,
 * a date range and a cloud limit, and stores the returned features in _foundFeatures in the same
 * order as the list box rows, so every handler can turn a row index into its feature. Selecting a
 * row fetches a cropped thumbnail, double-clicking opens the clipped TIFF in a zoomable viewer,
 * and Download writes each selected clip to disk with progress and can add it to a running MapInfo
 * session. UI changes from async code go through UpdateUI, and one CancellationTokenSource per
 * download run is shared by the download loop, the Cancel button and form closing. SetupDefaults
 * turns the relative endpoint fields into absolute URLs and must run exactly once, after
 * InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NorlaZa
{
    public class dlgS2L2Downloader : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Static, so every dialog instance reuses one client and its connections; gzip and deflate
        /// responses are decompressed before the code reads them.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient(new HttpClientHandler
        {
            AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
        });

        /// <summary>
        /// Null outside a download run; btnDownload_Click creates it, btnCancel_Click or
        /// FormClosing cancel it, and the download's finally block disposes it and sets it back to
        /// null.
        /// </summary>
        private CancellationTokenSource _cts = null;
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbDownload;
        private System.Windows.Forms.ListBox lbTiles;
        private System.Windows.Forms.PictureBox pbThumbnail;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtpFromDate;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtpToDate;
        private DevComponents.DotNetBar.ButtonX btnSearch;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx rtbLog;
        private DevComponents.Editors.IntegerInput numCloud;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.ButtonX btnSelectFolder;
        private DevComponents.DotNetBar.Controls.TextBoxX txtFolderPath;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.LabelX lblStatus;
        private DevComponents.DotNetBar.ButtonX btnDownload;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbAddToMapinfo;
        private DevComponents.DotNetBar.ButtonX btnAbout;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbCloseAfterDone;
        private DevComponents.DotNetBar.Controls.TextBoxX txtFilenamePrefix;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbNotAsk;

        /// <summary>
        /// Base API address read from the app setting "sUrl", falling back to the built-in default
        /// when the key is absent.
        /// </summary>
        private string sUrl = System.Configuration.ConfigurationManager.AppSettings["sUrl"] ?? "https://planetarycomputer.microsoft.com/api/";
        /// <summary>
        /// These three start as relative paths, and SetupDefaults makes them absolute: sUrlP is the
        /// item endpoint, sUrlC the clip endpoint built on top of sUrlP, and sUrlS the search
        /// endpoint.
        /// </summary>
        private string sUrlP = "/data/v1/item/";
        private string sUrlC = "/bbox/";
        private string sUrlS = "/stac/v1/search";

        /// <summary>
        /// Area of interest as minX, minY, maxX, maxY in longitude and latitude. The array
        /// reference is readonly but its elements are not, so the five-argument constructor
        /// overwrites them.
        /// </summary>
        private readonly double[] _bbox = new double[] { 108.2, 11.7, 108.7, 12.2 };
        /// <summary>
        /// Kept parallel to lbTiles.Items, so row i is feature i; btnSearch_Click clears and
        /// refills both together.
        /// </summary>
        private List<JToken> _foundFeatures = new List<JToken>();
        
        private string _saveFolderPath = "";

        public dlgS2L2Downloader()
        {
            InitializeComponent();
            SetupDefaults();
        }

        /// <summary>
        /// Copies the caller's box into _bbox and uses sBaseName as the default file-name prefix.
        /// InitializeComponent must come first because it creates the prefix textbox.
        /// </summary>
        public dlgS2L2Downloader(double minX, double minY, double maxX, double maxY, string sBaseName)
        {
            InitializeComponent();

            txtFilenamePrefix.Text = sBaseName;

            _bbox[0] = minX;
            _bbox[1] = minY;
            _bbox[2] = maxX;
            _bbox[3] = maxY;

            SetupDefaults();
        }

        private void SetupDefaults()
        {
            // Joins with exactly one slash: "api/" plus "/data/v1/item/" gives
            // "api/data/v1/item/", and sUrlC then becomes that plus "bbox/". A second call would
            // prefix the base again, so this runs once per instance.
            sUrlP = sUrl.TrimEnd('/') + "/" + sUrlP.TrimStart('/');
            sUrlC = sUrlP.TrimEnd('/') + "/" + sUrlC.TrimStart('/');
            sUrlS = sUrl.TrimEnd('/') + "/" + sUrlS.TrimStart('/');

            // Sets the protocol for the whole process, not just this dialog.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // Multi-select lets several rows be downloaded in one run. The thumbnail and preview
            // actions read only SelectedIndex.
            lbTiles.SelectionMode = SelectionMode.MultiExtended;

            // The default save folder is "S2L2Image" beside the executing assembly, and it is
            // created here if missing.
            string mPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _saveFolderPath = Path.Combine(mPath, "S2L2Image");

            if (!Directory.Exists(_saveFolderPath))
            {
                Directory.CreateDirectory(_saveFolderPath);
                Log("   => Đã tạo thư mục lưu ảnh: " + _saveFolderPath);
            }

            txtFolderPath.Text = _saveFolderPath;

            // The time of day is irrelevant, because the search formats only the date part of both
            // pickers.
            dtpFromDate.Value = DateTime.Now.AddDays(-15);
            dtpToDate.Value = DateTime.Now;
        }

        /// <summary>
        /// Returns the path unchanged if no file exists there. Otherwise it tries numbered suffixes
        /// before the extension until one is free: if "A.tif" and "A_1.tif" exist, it returns
        /// "A_2.tif".
        /// </summary>
        private string GetUniqueFilePath(string filePath)
        {
            if (!File.Exists(filePath))
                return filePath;

            string dir = Path.GetDirectoryName(filePath);
            string filenameWithoutExt = Path.GetFileNameWithoutExtension(filePath);
            string ext = Path.GetExtension(filePath);

            int count = 1;
            string newPath;
            do
            {
                newPath = Path.Combine(dir, string.Format("{0}_{1}{2}", filenameWithoutExt, count, ext));
                count++;
            } while (File.Exists(newPath));

            return newPath;
        }

        /// <summary>
        /// Fetches the server's preview of the whole scene, capped at 1024 px, maps the area of
        /// interest into its pixels linearly using the scene's bbox, crops it and shows it in
        /// pbThumbnail. It returns quietly on a missing bbox, a non-success status or an empty
        /// crop, and writes exceptions only to the console.
        /// </summary>
        private async Task UpdateThumbnail(JToken feature)
        {
            if (feature == null)
                return;

            string collName = feature["collection"]?.ToString();
            string featureId = feature["id"]?.ToString();
            // The feature bbox is read as west, south, east, north; with fewer than four values no
            // pixel mapping is possible.
            double[] imgBbox = feature["bbox"]?.Select(x => (double)x).ToArray();

            if (imgBbox == null || imgBbox.Length < 4)
                return;

            string thumbUrl = sUrlP.TrimEnd('/') + "/preview.png?collection=" + collName +
                              "&item=" + featureId + "&assets=visual&max_size=1024";
            try
            {
                HttpResponseMessage response = await _httpClient.GetAsync(thumbUrl);

                if (response.IsSuccessStatusCode)
                {
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (Image originalImg = Image.FromStream(stream))
                    {
                        // Pixels per degree on each axis. For a 1024 px wide scene spanning 1.0
                        // degree, scaleX is 1024, and a box starting 0.2 degrees east of the
                        // scene's west edge gives cropX 204. Y is measured down from the north
                        // edge, so cropY uses the difference between the two north edges.
                        double scaleX = originalImg.Width / (imgBbox[2] - imgBbox[0]);
                        double scaleY = originalImg.Height / (imgBbox[3] - imgBbox[1]);
                        int cropX = (int)((_bbox[0] - imgBbox[0]) * scaleX);
                        int cropY = (int)((imgBbox[3] - _bbox[3]) * scaleY);
                        int cropW = (int)((_bbox[2] - _bbox[0]) * scaleX);
                        int cropH = (int)((_bbox[3] - _bbox[1]) * scaleY);

                        Rectangle cropRect = new Rectangle(cropX, cropY, cropW, cropH);
                        Rectangle sourceRect = new Rectangle(0, 0, originalImg.Width, originalImg.Height);
                        // Clamps the crop to the image. A box partly outside the scene gives a
                        // partial crop, and one wholly outside gives an empty rectangle, which
                        // returns below.
                        cropRect.Intersect(sourceRect);

                        if (cropRect.Width <= 0 || cropRect.Height <= 0)
                            return;

                        // Ownership of croppedBmp passes to pbThumbnail or ends with Dispose
                        // inside the UI callback, because the callback takes one of those paths
                        // either way.
                        Bitmap croppedBmp = new Bitmap(cropRect.Width, cropRect.Height);
                        using (Graphics g = Graphics.FromImage(croppedBmp))
                        {
                            g.DrawImage(originalImg,
                                new Rectangle(0, 0, croppedBmp.Width, croppedBmp.Height),
                                cropRect, GraphicsUnit.Pixel);
                        }

                        UpdateUI(() =>
                        {
                            // A thumbnail that comes back after another item was selected is dropped.
                            if (lbTiles.SelectedIndex == -1 || _foundFeatures[lbTiles.SelectedIndex] != feature)
                            {
                                croppedBmp.Dispose();
                                return;
                            }
                            // The old thumbnail is disposed before being replaced so its GDI
                            // resources are released.
                            if (pbThumbnail.Image != null)
                                pbThumbnail.Image.Dispose();

                            pbThumbnail.Image = croppedBmp;
                            pbThumbnail.SizeMode = PictureBoxSizeMode.Zoom;
                            pbThumbnail.Refresh();
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures leave the current thumbnail unchanged and show nothing in the log.
                Console.WriteLine("Thumbnail Error: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Requests the clipped GeoTIFF for _bbox, streams it to savePath in 128 KB chunks with
        /// progress, and then may open it in MapInfo. A non-success status is logged and returns
        /// normally, so the caller moves on to the next feature. A cancellation deletes the partial
        /// file and rethrows, and any other exception is logged and rethrown, which ends the
        /// caller's batch.
        /// </summary>
        private async Task DownloadFile(JToken feature, string savePath, CancellationToken token)
        {
            try
            {
                // Invariant culture keeps '.' as the decimal mark in any locale, giving for the
                // default box "108.2,11.7,108.7,12.2".
                string boxStr = string.Join(",", _bbox.Select(b =>
                    b.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                // Forms {clip endpoint}/{minX,minY,maxX,maxY}.tif with the collection and item
                // ids, the visual asset and nodata 0 as query parameters.
                string dlUrl = sUrlC.TrimEnd('/') + string.Format("/{0}.tif?collection={1}&item={2}&assets=visual&nodata=0", boxStr, feature["collection"], feature["id"]);

                // Declared outside the using block so the size check can run after the streams are
                // closed; it becomes null when the server sends no Content-Length.
                long? fileLength = 0;
                // HttpCompletionOption.ResponseHeadersRead giúp tải file ổn định, ít bị ngắt quãng
                using (var res = await _httpClient.GetAsync(dlUrl, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    // Returning here creates no file, because the FileStream is opened only after
                    // this check.
                    if (!res.IsSuccessStatusCode)
                    {
                        Log(string.Format("   => [!] Lỗi: {0}", res.StatusCode));
                        return;
                    }

                    // Lấy dung lượng thực tế của file từ header phản hồi
                    long? totalBytes = res.Content.Headers.ContentLength;
                    fileLength = totalBytes;

                    using (Stream s = await res.Content.ReadAsStreamAsync())
                    using (FileStream fs = new FileStream(savePath, FileMode.Create))
                    {
                        byte[] buffer = new byte[128 * 1024];
                        int read;
                        long totalRead = 0;

                        while ((read = await s.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        {
                            await fs.WriteAsync(buffer, 0, read, token);
                            totalRead += read;

                            // Cập nhật tiến độ dựa trên tổng dung lượng (Bytes)
                            if (totalBytes.HasValue)
                            {
                                // Percent of bytes received: 50 MB read of 200 MB gives 25.
                                // Without a Content-Length the bar is not updated at all.
                                int prog = (int)((totalRead * 100) / totalBytes.Value);

                                // Vẫn dùng UpdateUI để Cancel hoạt động tốt
                                // Sử dụng biến cục bộ để bảo toàn trạng thái cho Lambda
                                UpdateUI(() =>
                                {
                                    // UpdateUI finishes the lambda before returning, either inline
                                    // or through a blocking Invoke, so it reads totalRead as it is
                                    // for this chunk.
                                    pbDownload.Value = prog;
                                    // Hiển thị cả số lên thanh Progress cho chuyên nghiệp
                                    pbDownload.Text = string.Format("{0:F2}/{1:F2} MB ({2}%)",
                                        totalRead / 1024.0 / 1024.0,
                                        totalBytes.Value / 1024.0 / 1024.0,
                                        prog);
                                });
                            }
                        }
                    }
                }

                Log("   => Đã tải xong.");
                 
                // Runs only after both streams are closed, so MapInfo sees the complete file.
                if (cbAddToMapinfo.Checked)
                {
                    bool canOpen = true;

                    // Kiểm tra dung lượng trước khi mở (Ví dụ: giới hạn trên 100MB là cảnh báo)
                    if (fileLength.HasValue && fileLength.Value > 100 * 1024 * 1024)
                    {
                        // Anything over 104,857,600 bytes asks before opening; for example a 150
                        // MB file shows "150.00 MB" in the prompt.
                        double mbSize = fileLength.Value / 1024.0 / 1024.0;
                        // Defaults to No. It is assigned inside UpdateUI and read after it, which
                        // works because UpdateUI has finished the dialog by the time it returns.
                        var  result = DialogResult.No;

                        // Vì hàm này chạy trong luồng tải xuống (Async), cần dùng Invoke để hiện MessageBox
                        UpdateUI(() => {
                            result = DevComponents.DotNetBar.MessageBoxEx.Show(
                                string.Format("Tập tin ảnh này có dung lượng khá lớn ({0:F2} MB). \nViệc mở trực tiếp trong MapInfo có thể gây treo máy hoặc chậm hệ thống. \n\nBạn có chắc chắn muốn mở không?", mbSize),
                                "Cảnh báo file lớn",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning);
                        });

                        if (result == DialogResult.No)
                        {
                            canOpen = false;
                            Log("   => [!] Đã từ chối mở file lớn.");
                        }
                    }

                    if (canOpen)
                    {
                        OpenRasterInMapInfo(savePath);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Reached both from the Cancel button and from closing the form, since both cancel
                // the same token.
                Log("   => [!] Đã hủy tải và xóa file tạm.");
                
                // Xóa file đang tải dở dang ngay lập tức
                if (File.Exists(savePath))
                {
                    try 
                    { 
                        File.Delete(savePath); 
                    } 
                    catch { /* Bỏ qua nếu file bị lỗi 'Access Denied' do chưa đóng kịp stream */ }
                }

                throw; // Ném lỗi ra ngoài để KÍCH HOẠT khối finally ở hàm cha
            }
            catch (Exception ex)
            {
                Log("   => [X] Lỗi: " + ex.Message);
                // Rethrown so btnDownload_Click shows the error box and skips the remaining
                // selected files.
                throw; 
            }
        }

        /// <summary>
        /// Attaches to a running MapInfo through its COM ProgID, logging and returning if none is
        /// found. It registers the TIFF as a raster table in a .tab file beside it and opens it,
        /// and if any window is open it adds the layer to the front window and sets its order,
        /// transparency and zoom range. Errors are logged and not rethrown, so the download still
        /// counts as done.
        /// </summary>
        private void OpenRasterInMapInfo(string tifPath)
        {
            try
            {
                object miApp = null;
                try
                {
                    // Kết nối tới MapInfo đang mở
                    miApp = Marshal.GetActiveObject("MapInfo.Application");
                }
                catch
                {
                    Log("   [!] Không tìm thấy MapInfo đang chạy.");
                    return;
                }

                if (miApp != null)
                {
                    // 1. Đăng ký và Mở TIF thành bảng .TAB (Dùng biến cục bộ ở đây)
                    string tabPath = Path.ChangeExtension(tifPath, ".tab");
                    dynamic app = miApp;
                    // The .tab path is the .tif path with its extension changed, so "C:\x\A.tif"
                    // registers as "C:\x\A.tab"; both paths are embedded in double quotes in the
                    // MapBasic command.
                    app.Do("Register Table \"" + tifPath + "\" Type \"RASTER\" Into \"" + tabPath + "\"");
                    app.Do("Open Table \"" + tabPath + "\" Interactive");

                    // 2. Lấy tên bảng gợi nhớ (Dùng biến cục bộ ở đây)
                    string alias = (string)app.Eval("PathToTableName$(\"" + tabPath + "\")");

                    // 3. Nếu đã có cửa sổ bản đồ thì thêm lớp vào cửa sổ trên cùng
                    if (app.Eval("NumWindows()") != "0")
                    {
                        // These commands act only on the front window. After the Order 2 line they
                        // refer to the raster as layer 2.
                        app.Do("Add Map Window FrontWindow() Layer " + alias);
                        app.Do("Set Map Window FrontWindow() Layer 1 Order 2");

                        // 4. Thiết lập vị trí và hiển thị
                        app.Do("Set Map Window FrontWindow() Layer 2 Display Global Transparency On");
                        app.Do("Set Map Layer 2 Zoom (0.15,62) Units \"mi\" Off");
                    }

                    Log("   => Đã mở lớp bản đồ: " + alias);
                }
            }
            catch (Exception ex)
            {
                Log("   [!] Lỗi xử lý MapInfo: " + ex.Message);
            }
        }

        /// <summary>
        /// Prefixes each line with the local time as HH:mm:ss and scrolls to the end. It can be
        /// called from any thread because it goes through UpdateUI.
        /// </summary>
        private void Log(string msg)
        {
            UpdateUI(() =>
            {
                rtbLog.AppendText(string.Format("[{0:HH:mm:ss}] {1}\n", DateTime.Now, msg));
                rtbLog.ScrollToCaret();
            });
        }

        /// <summary>
        /// Off the UI thread it uses Invoke, which blocks until the action has run; on it, the
        /// action runs inline. Either way the action has completed when this returns, which callers
        /// rely on when reading results set inside it.
        /// </summary>
        private void UpdateUI(Action a)
        {
            if (InvokeRequired)
            {
                Invoke(a);
            }
            else
            {
                a();
            }
        }

        /// <summary>
        /// Clears the previous rows, features and thumbnail, then posts one search and lists the
        /// results. The Search button is off during the request and is turned back on in finally,
        /// even after an error.
        /// </summary>
        private async void btnSearch_Click(object sender, EventArgs e)
        {
            btnSearch.Enabled = false;
            lbTiles.Items.Clear();
            _foundFeatures.Clear();
            pbThumbnail.Image?.Dispose();
            pbThumbnail.Image = null;

            string collection = "sentinel-2-l2a";

            Log(string.Format("Đang tìm ảnh (Từ {0:dd/MM/yyyy} đến {1:dd/MM/yyyy} - Mây <= {2}%)...",
                dtpFromDate.Value, dtpToDate.Value, numCloud.Value));

            try
            {
                // Whole-day interval: from 00:00:00Z on the From date to 23:59:59Z on the To date,
                // using the picker's calendar dates as UTC days.
                string datetime = string.Format("{0:yyyy-MM-dd}T00:00:00Z/{1:yyyy-MM-dd}T23:59:59Z",
                    dtpFromDate.Value, dtpToDate.Value);

                // A closed ring of five points, (minX,minY), (maxX,minY), (maxX,maxY), (minX,maxY)
                // and back to the start, as GeoJSON requires the first and last points to match.
                string coords = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "[[[{0},{1}],[{2},{3}],[{4},{5}],[{6},{7}],[{8},{9}]]]",
                    _bbox[0], _bbox[1], _bbox[2], _bbox[1],
                    _bbox[2], _bbox[3], _bbox[0], _bbox[3], _bbox[0], _bbox[1]);

                // JRaw puts the prebuilt polygon and cloud filter JSON into the body as is,
                // without quoting. The cloud filter keeps scenes with cover at or below numCloud
                // (0 to 100). The limit of 100 and the sort give at most 100 features, newest
                // first, and only this first response is read.
                var body = new
                {
                    collections = new[] { collection },
                    intersects = new JRaw("{ \"type\": \"Polygon\", \"coordinates\": " + coords + " }"),
                    query = new JRaw(string.Format("{{ \"eo:cloud_cover\": {{ \"lte\": {0} }} }}", numCloud.Value)),
                    limit = 100,
                    datetime = datetime,
                    sortby = new[] { new { field = "properties.datetime", direction = "desc" } }
                };

                var content = new StringContent(JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(sUrlS, content);
                string json = await response.Content.ReadAsStringAsync();
                // A missing "features" key yields null and goes to the "nothing found" branch; a
                // body that is not JSON throws into the catch below.
                var features = (JArray)JObject.Parse(json)["features"];

                if (features != null && features.Count > 0)
                {
                    foreach (var f in features)
                    {
                        _foundFeatures.Add(f);
                        string id = f["id"]?.ToString();
                        // A missing cloud value is listed as 0.00%.
                        double cloud = f["properties"]?["eo:cloud_cover"]?.ToObject<double>() ?? 0;
                        string tile = f["properties"]?["s2:mgrs_tile"]?.ToString();
                        // The UTC acquisition time is shown in local time, in the same format the
                        // preview title uses.
                        DateTime dt = DateTime.Parse(f["properties"]?["datetime"]?.ToString()).ToLocalTime();
                        string dStr = dt.ToString("dd/MM/yyyy HH:mm:ss");
                        lbTiles.Items.Add(string.Format("{0} - {1} - Mây: {2:F2}%", dStr, tile, cloud));
                    }
                    Log(string.Format("Tìm thấy tổng cộng {0} ảnh.", features.Count));
                }
                else
                {
                    Log("Không tìm thấy ảnh nào trong khoảng thời gian này.");
                }
            }
            catch (Exception ex)
            {
                Log("Lỗi khi tìm kiếm: " + ex.Message);
            }
            finally
            {
                btnSearch.Enabled = true;
            }
        }

        /// <summary>
        /// Downloads the clipped TIFF for the feature at SelectedIndex into memory and shows it in
        /// a modal viewer with wheel zoom and drag panning. A 404 and other non-success statuses
        /// are logged, the latter with the server's response body, and nothing is shown.
        /// </summary>
        private async Task ShowImagePreview()
        {
            if (lbTiles.SelectedIndex == -1) return;
            var feature = _foundFeatures[lbTiles.SelectedIndex];
            
            string tileName = feature["properties"]?["s2:mgrs_tile"]?.ToString();
            // Falls back to placeholder text when the date or cloud value is missing, so the
            // window title can still be built.
            string dateInfo = feature["properties"]?["datetime"] != null ? DateTime.Parse(feature["properties"]["datetime"].ToString()).ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss") : "Không rõ ngày giờ";
            string cloudInfo = feature["properties"]?["eo:cloud_cover"] != null ? string.Format("{0:F2}%", double.Parse(feature["properties"]["eo:cloud_cover"].ToString())) : "0%";
            string boxStr = string.Join(",", _bbox.Select(b => b.ToString(System.Globalization.CultureInfo.InvariantCulture)));

            string dlUrl = sUrlC.TrimEnd('/') + string.Format("/{0}.tif?collection={1}&item={2}&assets=visual&nodata=0", boxStr, feature["collection"], feature["id"]);

            try
            {
                Log("Đang trích xuất vùng ảnh từ máy chủ: " + tileName + "...");
                var res = await _httpClient.GetAsync(dlUrl);
                
                if (res.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    Log("Lỗi 404: Không tìm thấy vùng dữ liệu. Có thể do 'assets=visual' không tồn tại cho ảnh này hoặc BBox sai ranh giới.");
                    return;
                }

                if (!res.IsSuccessStatusCode)
                {
                    string err = await res.Content.ReadAsStringAsync();
                    Log(string.Format("Lỗi Server ({0}): {1}", res.StatusCode, err));
                    return;
                }

                // A Bitmap built from a stream needs that stream open while it is used; ShowDialog
                // blocks inside this using block, so the stream stays open for as long as the
                // viewer is shown.
                using (Stream s = await res.Content.ReadAsStreamAsync())
                {
                    Bitmap bmp = new Bitmap(s);
                    // TẠO FORM XEM CHI TIẾT
                    using Form f = new Office2007Form
                    {
                        Text = "Ảnh: " + dateInfo + " - "+ tileName + " - Mây: "+ cloudInfo + " - (Cuộn chuột để Zoom - Chuột trái để kéo)",
                        Size = new Size(800, 600),
                        Icon = this.Icon,
                        StartPosition = FormStartPosition.CenterScreen,
                        BackColor = Color.White,
                        MinimizeBox = false,
                        ShowInTaskbar = false
                    };

                    // Khung cuộn để chứa ảnh Zoom
                    Panel container = new Panel
                    {
                        Dock = DockStyle.Fill,
                        AutoScroll = true
                    };

                    // Starts at the image's full pixel size; StretchImage makes the picture follow
                    // the box when zooming resizes it.
                    PictureBox pb = new PictureBox
                    {
                        Image = bmp,
                        Location = new Point(0, 0), // Tọa độ nằm trong vùng cuộn
                        SizeMode = PictureBoxSizeMode.StretchImage, // Cho phép bóp méo tự do khi zoom
                        Size = bmp.Size,
                        TabStop = true
                    };

                    SetupZoomAndDrag(pb, container);

                    container.Controls.Add(pb);
                    f.Controls.Add(container);
                    // The bitmap is disposed when the viewer closes, and the using declaration
                    // disposes the form when the block exits.
                    f.FormClosed += (sender, ev) => bmp.Dispose();
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Log("Lỗi: " + ex.Message);
            }
        }

        // Hàm thiết lập chức năng Zoom và Drag giống phần mềm Viewer chuyên nghiệp
        private void SetupZoomAndDrag(PictureBox pb, Panel container)
        {
            // The drag state lives in locals captured by the handlers below, so each viewer has
            // its own copy.
            Point startPoint = new Point();
            bool isDragging = false;

            // Kích hoạt focus để nhận được sự kiện lăn chuột khi dùng trên Remote Desktop
            pb.MouseEnter += (s, ev) => pb.Focus();

            pb.MouseWheel += (s, ev) =>
            {
                // Chặn lỗi cuộn quá nhanh trên Remote Desktop
                if (ev is System.Windows.Forms.HandledMouseEventArgs handledArgs)
                {
                    handledArgs.Handled = true;
                }

                // Each wheel notch scales by 15 percent in or out. The cursor's position is kept
                // as a fraction of the picture size so the same image point can be put back under
                // it.
                float zoomStep = ev.Delta > 0 ? 1.15f : 0.85f;
                // Tính tỷ lệ vị trí chuột trên ảnh (0.0 đến 1.0)
                float ratioX = (float)ev.X / pb.Width;
                float ratioY = (float)ev.Y / pb.Height;

                int newWidth = (int)(pb.Width * zoomStep);
                int newHeight = (int)(pb.Height * zoomStep);

                // Zoom steps that would make the width 400 px or less, or 15000 px or more, are
                // ignored. A 1000 px wide picture zooms in to 1150 and out to 850.
                if (newWidth > 400 && newWidth < 15000)
                {
                    pb.Width = newWidth;
                    pb.Height = newHeight;

                    // Tính toán vị trí cuộn mới để giữ vị trí chuột
                    int newX = (int)(ratioX * pb.Width - ev.X);
                    int newY = (int)(ratioY * pb.Height - ev.Y);

                    container.AutoScrollPosition = new Point(newX + container.HorizontalScroll.Value,
                                                           newY + container.VerticalScroll.Value);
                }
            };

            pb.MouseDown += (s, ev) =>
            {
                if (ev.Button == MouseButtons.Left)
                {
                    isDragging = true;
                    startPoint = ev.Location;
                    pb.Cursor = Cursors.NoMove2D;
                }
            };

            pb.MouseMove += (s, ev) =>
            {
                if (isDragging)
                {
                    // The AutoScrollPosition getter returns negative offsets, so it is negated
                    // before subtracting the drag distance, and the result goes to the setter as
                    // positive values.
                    int deltaX = ev.X - startPoint.X;
                    int deltaY = ev.Y - startPoint.Y;

                    // Logic Drag yêu cầu trừ đi vị trí cuộn hiện tại
                    container.AutoScrollPosition = new Point(
                        -container.AutoScrollPosition.X - deltaX,
                        -container.AutoScrollPosition.Y - deltaY);
                }
            };

            // Any button release ends a drag, even if the drag started with the left button.
            pb.MouseUp += (s, ev) =>
            {
                isDragging = false;
                pb.Cursor = Cursors.Default;
            };
        }
        #region Event Handlers

        /// <summary>
        /// Opens the same modal viewer as double-clicking the thumbnail.
        /// </summary>
        private async void lbTiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            await ShowImagePreview();
        }

        /// <summary>
        /// Starts the picker in the current folder when it exists, and changes the save folder only
        /// on OK. Later downloads write to the new folder.
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(_saveFolderPath) && Directory.Exists(_saveFolderPath))
                {
                    folderDlg.SelectedPath = _saveFolderPath;
                }

                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    _saveFolderPath = folderDlg.SelectedPath;
                    txtFolderPath.Text = _saveFolderPath;
                    Log("Thư mục lưu ảnh tải về: " + _saveFolderPath);
                }
            }
        }

        /// <summary>
        /// Checks that something is selected and, unless cbNotAsk is ticked, asks for confirmation.
        /// It then downloads the selected features one after another under a new token. finally
        /// restores the buttons, disposes the token source and may close the form, whether the run
        /// finished, failed or was cancelled.
        /// </summary>
        private async void btnDownload_Click(object sender, EventArgs e)
        {
            if (lbTiles.SelectedIndices.Count == 0)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(
                    "Vui lòng chọn ít nhất một ảnh từ danh sách để tải về!",
                    "Thông báo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Hiển thị hộp thoại xác nhận tải ảnh
            if (!cbNotAsk.Checked)
            {
                int count = lbTiles.SelectedIndices.Count;
                string confirmMsg = (count == 1) ?
                    "Bạn có chắc chắn muốn tải ảnh này về máy không?" :
                    string.Format("Bạn có chắc chắn muốn tải {0} ảnh đã chọn về máy không?", count);
                var result = DevComponents.DotNetBar.MessageBoxEx.Show(
                    confirmMsg,
                    "LanlaNex - Xác nhận tải xuống",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    // Người dùng chọn không tải, hủy quá trình tải
                    return;
                }
            }
            // Chuẩn bị trạng thái giao diện tải ảnh
            btnDownload.Enabled = false;
            // Mở nút Cancel để người dùng có thể bấm dừng tải bất cứ lúc nào
            btnCancel.Enabled = true;
            _cts = new CancellationTokenSource();
            
            // Takes the selected features before the first await, so changing the list selection
            // during the run does not change what is downloaded.
            var selectedIndices = lbTiles.SelectedIndices.Cast<int>().ToList();
            var selectedFeatures = selectedIndices.Select(i => _foundFeatures[i]).ToList();
            
            bool isCancelled = false;
            try
            {
                foreach (var feature in selectedFeatures)
                {
                    // Checked between files; within a file the token is honoured by the read and
                    // write calls in DownloadFile.
                    _cts.Token.ThrowIfCancellationRequested();

                    // Lấy tên tiền tố từ txtFilenamePrefix
                    string customPrefix = txtFilenamePrefix.Text.Trim();
                    string fileName = "";
                    // Tạo tên file dựa trên MGRS tile (hoặc tiền tố) và thời gian ảnh
                    // Định dạng: [prefix]_YYYYMMDDHHMMSS.tif            
                    string tileName = feature["properties"]?["s2:mgrs_tile"]?.ToString();
                    // The name is the prefix, or the MGRS tile when no prefix is set, then "_", a
                    // 14-digit local timestamp (yyyyMMddHHmmss) and ".tif".
                    DateTime dt = DateTime.Parse(feature["properties"]?["datetime"]?.ToString()).ToLocalTime();
                    string dStr = dt.ToString("yyyyMMddHHmmss");            
                    if (customPrefix == "")
                    {
                        fileName = tileName + "_" + dStr + ".tif";
                    }
                    else
                    {
                        fileName = customPrefix + "_" + dStr + ".tif";
                    }

                    // Làm sạch tên file khỏi các ký tự cấm của Windows
                    string cleanFileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));

                    // Ghép đường dẫn và kiểm tra trùng lặp ngay lập tức
                    string finalSavePath = GetUniqueFilePath(Path.Combine(_saveFolderPath, cleanFileName));
                    // Lấy lại tên file thực tế sau khi đã đổi tên (nếu có)
                    string actualFileName = Path.GetFileName(finalSavePath);
                    // Cập nhật log để người dùng biết chính xác tên file đang tải
                    Log("Đang tải ảnh: " + actualFileName);
                    lblStatus.Text = "Đang tải ảnh: " + actualFileName;

                    await DownloadFile(feature, finalSavePath, _cts.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // Set so finally skips the "completed" message; after any other exception that
                // message is still logged.
                isCancelled = true;
                Log("=> Đã hủy tải xuống theo yêu cầu của bạn.");
                lblStatus.Text = "Đã hủy tải xuống.";
            }
            catch (Exception ex)
            {
                Log("Lỗi khi tải: " + ex.Message);
                DevComponents.DotNetBar.MessageBoxEx.Show(
                    "Có lỗi xảy ra: " + ex.Message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (!isCancelled)
                {
                    Log(">>> Hoàn tất quá trình tải xuống.");
                    lblStatus.Text = "Tải xuống hoàn tất.";
                }
                
                btnDownload.Enabled = true;
                // Khóa nút Hủy bỏ trở lại để giao diện tương ứng với lúc đang chờ
                btnCancel.Enabled = false;
                // Setting the field to null tells btnCancel_Click and FormClosing that no run is
                // active.
                _cts.Dispose();
                _cts = null;

                // Đóng cửa sổ nếu cần thiết 
                if (cbCloseAfterDone.Checked)
                {
                    // Runs from finally, so the form closes after an error or a cancel as well as
                    // after success.
                    this.Close();
                }
            }
        }

        private async void pbThumbnail_DoubleClick(object sender, EventArgs e)
        {
            await ShowImagePreview();
        }

        /// <summary>
        /// A disabled Download button is the sign that a run is in progress. Answering No keeps the
        /// form open; answering Yes cancels the token, and the running DownloadFile then deletes
        /// its partial file.
        /// </summary>
        private void dlgS2L2Downloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Nếu nút Download bị khóa (tức là đang tải file)
            if (!btnDownload.Enabled)
            {
                DialogResult result = DevComponents.DotNetBar.MessageBoxEx.Show(
                    "Ảnh vệ tinh đang được tải xuống. Nếu thoát bây giờ, quá trình tải sẽ bị hủy bỏ.\n\nBạn có chắc chắn muốn thoát không?",
                    "LanlaNex - Cảnh báo đang tải ảnh",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);

                if (result == DialogResult.No)
                {
                    // Chặn đóng Form
                    e.Cancel = true;
                }
                else
                {
                    // Đồng ý thoát -> Phát tín hiệu hủy tải ngầm
                    if (_cts != null)
                    {
                        _cts.Cancel();
                    }
                }
            }

            // Nếu đã chấp nhận đóng Form (không bị Cancel ở trên)
            if (!e.Cancel)
            {
                // TIÊU HỦY CTS ĐỂ GIẢI PHÓNG HOÀN TOÀN TÀI NGUYÊN RAM/UNMANAGED
                if (_cts != null)
                {
                    // Disposed here when the form is allowed to close, whether or not a run is in
                    // progress.
                    _cts.Dispose();
                }
                
                Log("Đang đóng ứng dụng...");
            }
        }

        /// <summary>
        /// Acts only while a run is active and not yet cancelled. The confirmation defaults to No,
        /// and the button stays disabled after a cancel until the next run.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                var result = DevComponents.DotNetBar.MessageBoxEx.Show(
                    "Bạn có chắc chắn muốn hủy quá trình tải xuống không?\nCác ảnh đang tải dở dang sẽ bị xóa.",
                    "LanlaNex - Xác nhận hủy",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Yes)
                {
                    Log("Đang thực hiện hủy bỏ tải ảnh về theo yêu cầu...");
                    _cts.Cancel();
                    btnCancel.Enabled = false;
                }
            }
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            new dlgAbout().ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each selection change starts a new thumbnail fetch. A result that arrives after the
        /// selection has moved on is discarded in UpdateThumbnail.
        /// </summary>
        private async void lbTiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbTiles.SelectedIndex != -1)
            {
                JToken feature = _foundFeatures[lbTiles.SelectedIndex];
                await UpdateThumbnail(feature);
            }
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and connects the event handlers. SetupDefaults later replaces the
        /// date values set here and sets the selection mode again.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgS2L2Downloader));
            this.pbDownload = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lbTiles = new System.Windows.Forms.ListBox();
            this.dtpFromDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.dtpToDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.rtbLog = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.numCloud = new DevComponents.Editors.IntegerInput();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.txtFolderPath = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.lblStatus = new DevComponents.DotNetBar.LabelX();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.pbThumbnail = new System.Windows.Forms.PictureBox();
            this.groupPanel3 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cbAddToMapinfo = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnAbout = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnDownload = new DevComponents.DotNetBar.ButtonX();
            this.btnSelectFolder = new DevComponents.DotNetBar.ButtonX();
            this.btnSearch = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.cbCloseAfterDone = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.txtFilenamePrefix = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.cbNotAsk = new DevComponents.DotNetBar.Controls.CheckBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCloud)).BeginInit();
            this.groupPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbThumbnail)).BeginInit();
            this.groupPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbDownload
            // 
            this.pbDownload.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbDownload.Location = new System.Drawing.Point(5, 104);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(408, 23);
            this.pbDownload.TabIndex = 6;
            this.pbDownload.TextVisible = true;
            // 
            // lbTiles
            // 
            this.lbTiles.FormattingEnabled = true;
            this.lbTiles.Location = new System.Drawing.Point(8, 5);
            this.lbTiles.Name = "lbTiles";
            this.lbTiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTiles.Size = new System.Drawing.Size(291, 108);
            this.lbTiles.TabIndex = 5;
            this.lbTiles.SelectedIndexChanged += new System.EventHandler(this.lbTiles_SelectedIndexChanged);
            this.lbTiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbTiles_MouseDoubleClick);
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtpFromDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpFromDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dtpFromDate.ButtonDropDown.Visible = true;
            this.dtpFromDate.CustomFormat = "dd/MM/yyyy";
            this.dtpFromDate.DateTimeSelectorVisibility = DevComponents.Editors.DateTimeAdv.eDateTimeSelectorVisibility.DateVisible;
            this.dtpFromDate.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.dtpFromDate.IsPopupCalendarOpen = false;
            this.dtpFromDate.Location = new System.Drawing.Point(39, 10);
            this.dtpFromDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpFromDate.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtpFromDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpFromDate.MonthCalendar.DisplayMonth = new System.DateTime(2026, 4, 1, 0, 0, 0, 0);
            this.dtpFromDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtpFromDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpFromDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtpFromDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpFromDate.MonthCalendar.TodayButtonVisible = true;
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(90, 20);
            this.dtpFromDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dtpFromDate.TabIndex = 1;
            this.dtpFromDate.Value = new System.DateTime(2026, 4, 19, 16, 46, 44, 0);
            // 
            // dtpToDate
            // 
            this.dtpToDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtpToDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpToDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dtpToDate.ButtonDropDown.Visible = true;
            this.dtpToDate.CustomFormat = "dd/MM/yyyy";
            this.dtpToDate.DateTimeSelectorVisibility = DevComponents.Editors.DateTimeAdv.eDateTimeSelectorVisibility.DateVisible;
            this.dtpToDate.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.dtpToDate.IsPopupCalendarOpen = false;
            this.dtpToDate.Location = new System.Drawing.Point(170, 10);
            this.dtpToDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpToDate.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtpToDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpToDate.MonthCalendar.DisplayMonth = new System.DateTime(2026, 4, 1, 0, 0, 0, 0);
            this.dtpToDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtpToDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtpToDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtpToDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtpToDate.MonthCalendar.TodayButtonVisible = true;
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(90, 20);
            this.dtpToDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dtpToDate.TabIndex = 2;
            this.dtpToDate.Value = new System.DateTime(2026, 4, 19, 16, 46, 44, 0);
            // 
            // rtbLog
            // 
            this.rtbLog.BackgroundStyle.Class = "RichTextBoxBorder";
            this.rtbLog.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rtbLog.Location = new System.Drawing.Point(5, 7);
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            this.rtbLog.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\nouicompat\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n{\\*\\generator Riched20 10.0.26100}\\viewkind4\\uc1 \r\n\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.rtbLog.Size = new System.Drawing.Size(408, 68);
            this.rtbLog.TabIndex = 9;
            // 
            // numCloud
            // 
            this.numCloud.BackgroundStyle.Class = "DateTimeInputBackground";
            this.numCloud.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.numCloud.DisplayFormat = "n0";
            this.numCloud.FocusHighlightEnabled = true;
            this.numCloud.Location = new System.Drawing.Point(325, 10);
            this.numCloud.MaxValue = 100;
            this.numCloud.MinValue = 0;
            this.numCloud.Name = "numCloud";
            this.numCloud.ShowUpDown = true;
            this.numCloud.Size = new System.Drawing.Size(49, 20);
            this.numCloud.TabIndex = 3;
            this.numCloud.Value = 100;
            this.numCloud.WatermarkText = "Max value 255";
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(8, 7);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(20, 23);
            this.labelX1.TabIndex = 22;
            this.labelX1.Text = "Từ:";
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(136, 7);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(27, 23);
            this.labelX2.TabIndex = 23;
            this.labelX2.Text = "đến:";
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(267, 7);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(51, 23);
            this.labelX3.TabIndex = 24;
            this.labelX3.Text = "% mây <=";
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Border.Class = "TextBoxBorder";
            this.txtFolderPath.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFolderPath.Location = new System.Drawing.Point(62, 212);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.PreventEnterBeep = true;
            this.txtFolderPath.ReadOnly = true;
            this.txtFolderPath.Size = new System.Drawing.Size(344, 20);
            this.txtFolderPath.TabIndex = 26;
            // 
            // labelX4
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(8, 215);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(48, 15);
            this.labelX4.TabIndex = 27;
            this.labelX4.Text = "Thư mục:";
            // 
            // lblStatus
            // 
            this.lblStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblStatus.Location = new System.Drawing.Point(5, 78);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(408, 23);
            this.lblStatus.TabIndex = 28;
            this.lblStatus.Text = "Thông tin tải ảnh vệ tinh";
            // 
            // groupPanel2
            // 
            this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel2.Controls.Add(this.lbTiles);
            this.groupPanel2.Controls.Add(this.pbThumbnail);
            this.groupPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel2.Location = new System.Drawing.Point(8, 38);
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Size = new System.Drawing.Size(427, 143);
            this.groupPanel2.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel2.Style.BackColorGradientAngle = 90;
            this.groupPanel2.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderBottomWidth = 1;
            this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderLeftWidth = 1;
            this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderRightWidth = 1;
            this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderTopWidth = 1;
            this.groupPanel2.Style.CornerDiameter = 4;
            this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel2.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel2.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel2.TabIndex = 30;
            this.groupPanel2.Text = "Danh sách ảnh vệ tinh (Click đúp chuột vào tên/ảnh để xem ảnh lớn)";
            // 
            // pbThumbnail
            // 
            this.pbThumbnail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbThumbnail.Location = new System.Drawing.Point(305, 5);
            this.pbThumbnail.Name = "pbThumbnail";
            this.pbThumbnail.Size = new System.Drawing.Size(108, 108);
            this.pbThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbThumbnail.TabIndex = 12;
            this.pbThumbnail.TabStop = false;
            this.pbThumbnail.DoubleClick += new System.EventHandler(this.pbThumbnail_DoubleClick);
            // 
            // groupPanel3
            // 
            this.groupPanel3.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel3.Controls.Add(this.rtbLog);
            this.groupPanel3.Controls.Add(this.pbDownload);
            this.groupPanel3.Controls.Add(this.lblStatus);
            this.groupPanel3.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel3.Location = new System.Drawing.Point(8, 307);
            this.groupPanel3.Name = "groupPanel3";
            this.groupPanel3.Size = new System.Drawing.Size(427, 156);
            this.groupPanel3.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel3.Style.BackColorGradientAngle = 90;
            this.groupPanel3.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel3.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderBottomWidth = 1;
            this.groupPanel3.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel3.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderLeftWidth = 1;
            this.groupPanel3.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderRightWidth = 1;
            this.groupPanel3.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderTopWidth = 1;
            this.groupPanel3.Style.CornerDiameter = 4;
            this.groupPanel3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel3.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel3.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel3.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel3.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel3.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel3.TabIndex = 31;
            this.groupPanel3.Text = "Thông báo";
            // 
            // cbAddToMapinfo
            // 
            this.cbAddToMapinfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbAddToMapinfo.Checked = true;
            this.cbAddToMapinfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAddToMapinfo.CheckValue = "Y";
            this.cbAddToMapinfo.Location = new System.Drawing.Point(8, 256);
            this.cbAddToMapinfo.Name = "cbAddToMapinfo";
            this.cbAddToMapinfo.Size = new System.Drawing.Size(188, 15);
            this.cbAddToMapinfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbAddToMapinfo.TabIndex = 33;
            this.cbAddToMapinfo.Text = "Mở ảnh trong Mapinfo khi tải xong";
            // 
            // btnAbout
            // 
            this.btnAbout.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAbout.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnAbout.Image = global::RentaRex.Properties.Resources.Info_16x16;
            this.btnAbout.Location = new System.Drawing.Point(8, 279);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(82, 23);
            this.btnAbout.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAbout.TabIndex = 34;
            this.btnAbout.Text = "Giới thiệu";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnCancel.Enabled = false;
            this.btnCancel.Image = global::RentaRex.Properties.Resources.Cancel_16x16;
            this.btnCancel.Location = new System.Drawing.Point(180, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Hủy bỏ tải ảnh";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDownload.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnDownload.Image = global::RentaRex.Properties.Resources.Down_16x16;
            this.btnDownload.Location = new System.Drawing.Point(291, 278);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(87, 23);
            this.btnDownload.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDownload.TabIndex = 29;
            this.btnDownload.Text = "Tải ảnh về";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSelectFolder.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnSelectFolder.Image = global::RentaRex.Properties.Resources.BO_Folder;
            this.btnSelectFolder.Location = new System.Drawing.Point(412, 209);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(23, 23);
            this.btnSelectFolder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSelectFolder.TabIndex = 25;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSearch.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnSearch.Image = global::RentaRex.Properties.Resources.Find_16x16;
            this.btnSearch.Location = new System.Drawing.Point(381, 7);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(54, 23);
            this.btnSearch.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "Tìm";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.MagentaWithBackground;
            this.btnClose.Image = global::RentaRex.Properties.Resources.Close_16x16;
            this.btnClose.Location = new System.Drawing.Point(384, 278);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(56, 23);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 35;
            this.btnClose.Text = "Đóng";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cbCloseAfterDone
            // 
            this.cbCloseAfterDone.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbCloseAfterDone.Checked = true;
            this.cbCloseAfterDone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseAfterDone.CheckValue = "Y";
            this.cbCloseAfterDone.Location = new System.Drawing.Point(224, 256);
            this.cbCloseAfterDone.Name = "cbCloseAfterDone";
            this.cbCloseAfterDone.Size = new System.Drawing.Size(211, 15);
            this.cbCloseAfterDone.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbCloseAfterDone.TabIndex = 36;
            this.cbCloseAfterDone.Text = "Đóng cửa sổ này ngay sau khi tải xong";
            // 
            // txtFilenamePrefix
            // 
            this.txtFilenamePrefix.Border.Class = "TextBoxBorder";
            this.txtFilenamePrefix.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFilenamePrefix.Location = new System.Drawing.Point(188, 188);
            this.txtFilenamePrefix.Name = "txtFilenamePrefix";
            this.txtFilenamePrefix.PreventEnterBeep = true;
            this.txtFilenamePrefix.Size = new System.Drawing.Size(247, 20);
            this.txtFilenamePrefix.TabIndex = 37;
            // 
            // labelX5
            // 
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.Location = new System.Drawing.Point(8, 189);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(175, 15);
            this.labelX5.TabIndex = 38;
            this.labelX5.Text = "Phần đầu của tên tập tin ảnh tải về:";
            // 
            // cbNotAsk
            // 
            this.cbNotAsk.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbNotAsk.Checked = true;
            this.cbNotAsk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNotAsk.CheckValue = "Y";
            this.cbNotAsk.Location = new System.Drawing.Point(8, 235);
            this.cbNotAsk.Name = "cbNotAsk";
            this.cbNotAsk.Size = new System.Drawing.Size(229, 15);
            this.cbNotAsk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbNotAsk.TabIndex = 39;
            this.cbNotAsk.Text = "Tải ảnh ngay, không cần hỏi xác nhận";
            // 
            // dlgS2L2Downloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.ClientSize = new System.Drawing.Size(442, 473);
            this.Controls.Add(this.cbNotAsk);
            this.Controls.Add(this.labelX5);
            this.Controls.Add(this.txtFilenamePrefix);
            this.Controls.Add(this.cbCloseAfterDone);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.cbAddToMapinfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupPanel3);
            this.Controls.Add(this.groupPanel2);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.txtFolderPath);
            this.Controls.Add(this.btnSelectFolder);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.numCloud);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.dtpToDate);
            this.Controls.Add(this.dtpFromDate);
            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgS2L2Downloader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LanlaNex - Tải ảnh vệ tinh Server 1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgS2L2Downloader_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCloud)).EndInit();
            this.groupPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbThumbnail)).EndInit();
            this.groupPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using System.IO;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;

using System.Threading.Tasks;

namespace NorlaZa
{
	/// <summary>
	/// Selections and search results are held in static fields. Each dialog or search call replaces
	/// them, and they are shared by all callers.
	/// </summary>
	public class Files
	{
		private static string[] mselectedFiles;
		private static List<string> _mfoundFiles = new List<string>();
		private static List<string> _mfoundFolders = new List<string>();

		/// <summary>
		/// Reads the file named sPrefix plus ".dat" and blocks the caller until the licence check
		/// completes. The check runs off the caller's synchronization context, so a caller that has
		/// shown a window does not wait on itself.
		/// </summary>
		public static string C(string sPrefix, bool bContent)
		{
			LManager evtavik = new LManager();

			string sLicense = evtavik.ReadLicense(sPrefix + ".dat");
			return Task.Run(() => CheckInfo(sLicense, bContent)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Returns an empty string for an empty uID or on any exception. With bContent, the result
		/// is also shown in a message box.
		/// </summary>
		private static async Task<string> CheckInfo(string uID, bool bContent)
		{
			try
			{
				string strInfo = "";

				if (!string.IsNullOrEmpty(uID))
				{
					string status = "";
					EVTAVIKManager evtavik = new EVTAVIKManager();
					EVTAVIKResult customer = await evtavik.VerifyLicenseAsync(uID, bContent);
					if (customer.result == "success")
					{
						if (bContent)
						{
							// A null status throws and the method returns "". An unknown status
							// leaves the status line blank. Each known text ends in a line break,
							// so a blank line follows it.
							switch (customer.status.ToLower())
							{
								case "pending":
									status = "Chờ kích hoạt\r\n";
									break;
								case "active":
									status = "Đang hoạt động\r\n";
									break;
								case "blocked":
									status = "Đang bị khóa\r\n";
									break;
								case "expired":
									status = "Đã hết hạn\r\n";
									break;
							}

							// A renewal date of "0000-00-00" is shown as blank.
							strInfo = "GÓI: " + customer.product_ref
								+ "\nHọ và tên: " + customer.full_name
								+ "\nĐơn vị công tác: " + customer.company_name
								+ "\nEmail: " + customer.email
								+ "\nTrạng thái: " + status
								+ "\nNgày đăng ký: " + customer.date_created
								+ "\nNgày gia hạn: " + (customer.date_renewed == "0000-00-00" ? "" : customer.date_renewed)
								+ "\nNgày hết hạn: " + customer.date_expiry + "\n";
						}
						else
						{
							strInfo = customer.message ?? string.Empty;
						}
					}
					else
					{
						// On a failed check the service message is returned in both modes.
						strInfo = customer.message ?? "";
					}


				}

				if (bContent)
				{
					if (strInfo != "")
					{
						MessageBoxEx.Show(strInfo, "Thông tin đăng ký sử dụng LanlaNex", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						// This appears both when no licence is read and when the service returns
						// no text.
						DevComponents.DotNetBar.MessageBoxEx.Show("Máy tính này chưa đăng ký sử dụng LanlaNex.", "Thông tin đăng ký sử dụng LanlaNex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				return strInfo;
			}
			catch
			{
				return "";
			}
		}

		public static string H()
		{
			return HInfo.GetUltimateHWID();
		}

		public static void NorlaZaAbout()
		{
			dlgAbout about = new dlgAbout();
			about.ShowDialog();
		}

		/// <summary>
		/// Returns only the first line. An empty file gives null, and a missing file gives "".
		/// </summary>
		public static string TxtReadLine(string sFile)
		{
			try
			{
				string strLine = "";
				if (File.Exists(sFile))
				{
					StreamReader sr = new StreamReader(sFile);
					strLine = sr.ReadLine();
					sr.Close();
				}
				return strLine;
			}
			catch
			{
				MessageBoxEx.Show("Có lỗi.\r\nVui lòng liên hệ đội ngũ LanlaNex để được hổ trợ!", "LanlaNex", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return string.Empty;
			}
		}

		public static void CopyDir(string sSourceDirectory, string sTargetDirectory)
		{
			DirectoryInfo diSource = new DirectoryInfo(sSourceDirectory);
			DirectoryInfo diTarget = new DirectoryInfo(sTargetDirectory);

			CopyAll(diSource, diTarget);
		}

		/// <summary>
		/// Existing target files are overwritten. Subfolders are copied depth-first, and
		/// CreateSubdirectory succeeds when the folder already exists.
		/// </summary>
		public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
		{
			if (Directory.Exists(target.FullName) == false)
			{
				Directory.CreateDirectory(target.FullName);
			}

			foreach (FileInfo fi in source.GetFiles())
			{
				Console.WriteLine(@"Copying {0}\{1}", target.FullName, fi.Name);
				fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
			}

			foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
			{
				DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
				CopyAll(diSourceSubDir, nextTargetSubDir);
			}
		}

		public static string SaveFile(string sTitle, string sFolder, string sDisplayName, string sExtensionList)
		{
			try
			{
				using (var dialog = new CommonSaveFileDialog())
				{
					dialog.Title = sTitle;
					// Choosing an existing file gives no warning, so the caller must handle
					// overwriting.
					dialog.OverwritePrompt = false;
					dialog.EnsureFileExists = false;
					dialog.EnsurePathExists = true;
					dialog.EnsureReadOnly = false;
					dialog.EnsureValidNames = true;
					dialog.ShowPlacesList = true;
					dialog.RestoreDirectory = true;
					dialog.DefaultDirectory = sFolder;
					dialog.InitialDirectory = sFolder;


					if ((sExtensionList != null) && (sExtensionList.Length > 0))
					{
						dialog.Filters.Add(new CommonFileDialogFilter(sDisplayName, sExtensionList));
						dialog.AlwaysAppendDefaultExtension = true;
						// Strips the asterisks from the filter, for example "*.txt" becomes
						// ".txt".
						dialog.DefaultExtension = sExtensionList.Replace(@"*", string.Empty);
					}

					// Cancel and exceptions both return an empty string, so callers cannot tell
					// them apart.
					if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
						return string.Empty;

					return dialog.FileName;
				}

			}
			catch
			{
				return string.Empty;
			}
		}
		public static string OpenFile(string sTitle, string sFolder, string sDisplayName, string sExtensionList)
		{
			try
			{
				using (var dialog = new CommonOpenFileDialog())
				{
					dialog.Title = sTitle;
					dialog.EnsureFileExists = true;
					dialog.EnsurePathExists = true;
					dialog.EnsureReadOnly = false;
					dialog.EnsureValidNames = true;
					dialog.ShowPlacesList = true;
					dialog.RestoreDirectory = true;
					dialog.DefaultDirectory = sFolder;
					dialog.InitialDirectory = sFolder;

					if ((sExtensionList != null) && (sExtensionList.Length > 0))
					{
						dialog.Filters.Add(new CommonFileDialogFilter(sDisplayName, sExtensionList));
						dialog.DefaultExtension = sExtensionList.Replace(@"*", string.Empty);
					}

					if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
						return string.Empty;

					return dialog.FileName;
				}
			}
			catch
			{
				return string.Empty;
			}
		}
		public static string BrowseForFolder(string sDescription, string sFolder)
		{
			using CommonOpenFileDialog dialog = new CommonOpenFileDialog
			{
				Title = sDescription,
				IsFolderPicker = true,
				DefaultDirectory = sFolder,
				InitialDirectory = sFolder,
				AllowNonFileSystemItems = false,
				EnsurePathExists = true,
				EnsureReadOnly = false,
				EnsureValidNames = true,
				Multiselect = false,
				RestoreDirectory = true,
				ShowPlacesList = true
			};

			if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
				return dialog.FileName;
			else
				return string.Empty;
		}

		/// <summary>
		/// Cancel returns 0 and keeps the previous selection, which can still be read afterwards.
		/// Any other result replaces it.
		/// </summary>
		public static int OpenFilesDlg(string sTitle, string sStartFolder, string sDisplayName, string sExtensionList)
		{
			using CommonOpenFileDialog dialog = new CommonOpenFileDialog
			{
				IsFolderPicker = false,
				Multiselect = true,
				Title = sTitle,
				AllowNonFileSystemItems = false,
				EnsurePathExists = true,
				EnsureFileExists = true,
				EnsureReadOnly = false,
				EnsureValidNames = true,
				RestoreDirectory = true,
				ShowPlacesList = true
			};

			// Thiết lập thư mục đầu tiên để đọc tệp
			if ((sStartFolder != null) && (sStartFolder.Length > 0))
				dialog.InitialDirectory = sStartFolder;

			// Đặt phần mở rộng và tên hiển thị mô tả phần mở rộng
			if ((sExtensionList != null) && (sExtensionList.Length > 0))
				dialog.Filters.Add(new CommonFileDialogFilter(sDisplayName, sExtensionList));

			// Kiểm tra kết quả OK = 1, Cancel = 2
			if (dialog.ShowDialog() == CommonFileDialogResult.Cancel)
				return 0;

			// Khởi tạo lại số tệp được chọn bằng hộp thoại trước đó (nếu có)
			mselectedFiles = new List<string>(dialog.FileNames).ToArray();

			// Không có tệp nào thì trở về (thất bại)
			if ((mselectedFiles == null) || (mselectedFiles.Length == 0))
				return 0;

			// Trả về số tệp đã chọn
			return mselectedFiles.Length;
		}
		/// <summary>
		/// The index is 1-based. Values of 0 or less, or beyond the selection, return an empty
		/// string.
		/// </summary>
		public static string GetOpenFilesDlgFileName(int file)
		{
			// Nếu không có tệp nào được chọn trước đó thì thông báo rỗng
			if ((mselectedFiles == null) || (mselectedFiles.Length == 0))
				return string.Empty;

			// Tệp thoát trở về nếu giá trị của biến là 0 hoặc vượt số lượng tệp đã chọn hiện tại
			if (file < 1 || mselectedFiles.Length < file)
				return string.Empty;

			return mselectedFiles[file - 1];
		}
		/// <summary>
		/// The array must be at least as long as the selection or an index exception is thrown. The
		/// return value is the array length, which equals the selection count only for an exact
		/// size.
		/// </summary>
		public static int GetOpenFilesDlgFileNames(string[] files)
		{
			// Nếu không có tệp nào được chọn trước đó thì thông báo rỗng
			if ((mselectedFiles == null) || (mselectedFiles.Length == 0))
				return 0;

			// Xây lại mảng
			int i = 0;
			foreach (var fn in mselectedFiles)
			{
				files[i] = fn;
				i++;
			}

			// Trả về số File đã chọn trước đó (từ hộp thoại OpenDialog khác)
			return files.Length;
		}
		public static void CopyFile(string srcFilePath, string dstFilePath)
		{
			// Sao chép (nếu chưa tồn tại thì tạo) và ghi đè tệp
			File.Copy(srcFilePath, dstFilePath, true);
		}
		public static void DeleteFile(string filePath)
		{
			File.Delete(filePath);
		}
		public static void CreateFolder(string folderPath)
		{
			Directory.CreateDirectory(folderPath);
		}
		public static void DeleteFolder(string folderPath)
		{
			// Xóa toàn bộ thư mục và thư mục con (bắt buộc)
			Directory.Delete(folderPath, true);
		}
		/// <summary>
		/// The list is cleared first and filled while enumerating. An inaccessible subfolder throws
		/// partway and leaves partial results behind.
		/// </summary>
		public static int FindFilesInFolders(string folderPath, string mask)
		{
			// Buộc phải làm sạch trước
			_mfoundFiles.Clear();

			//  Thay thế nếu mặt nạ là lệnh thủ công ""
			if (string.IsNullOrWhiteSpace(mask))
				mask = "*.*";

			// Tìm tất cả các loại tệp trong thư mục và các thư mục con
			foreach (string file in Directory.EnumerateFiles(folderPath, mask, SearchOption.AllDirectories))
				_mfoundFiles.Add(file);

			// Trả về số tệp đã tìm được
			return _mfoundFiles.Count;
		}
		public static string GetFindFilesFileName(int file)
		{
			// Nếu không có tệp nào được tìm thấy trước đó thì thông báo rỗng
			if ((_mfoundFiles == null) || (_mfoundFiles.Count == 0))
				return string.Empty;

			// Biến trả về nếu file == 0 hoặc vượt số file đã tìm
			if (file < 1 || _mfoundFiles.Count < file)
				return string.Empty;

			return _mfoundFiles[file - 1];
		}
		/// <summary>
		/// Same sizing rule as GetOpenFilesDlgFileNames: a shorter array throws, and a longer one
		/// inflates the returned count.
		/// </summary>
		public static int GetFindFilesFileNames(string[] files)
		{
			// Nếu không có tệp nào được tìm thấy trước đó thì thông báo rỗng
			if ((_mfoundFiles == null) || (_mfoundFiles.Count == 0))
				return 0;

			// Xây lại mảng
			int i = 0;
			foreach (var fn in _mfoundFiles)
			{
				files[i] = fn;
				i++;
			}

			// Trả về số tệp đã tìm được trước đó
			return files.Length;
		}
		/// <summary>
		/// Only direct children are searched. An empty mask becomes "*".
		/// </summary>
		public static int FindFoldersInFolder(string folderPath, string mask)
		{
			_mfoundFolders.Clear();
			if (string.IsNullOrWhiteSpace(mask)) mask = "*";

			foreach (string folder in Directory.EnumerateDirectories(folderPath, mask, SearchOption.TopDirectoryOnly))
				_mfoundFolders.Add(folder);

			return _mfoundFolders.Count;
		}
		public static string GetFindFoldersFolderName(int folder)
		{
			// Nếu không có thư mục nào được tìm thấy trước đó thì thông báo rỗng
			if ((_mfoundFolders == null) || (_mfoundFolders.Count == 0))
				return string.Empty;

			// Biến trả về nếu folder == 0 hoặc vượt số thư mục đã tìm
			if (folder < 1 || _mfoundFolders.Count < folder)
				return string.Empty;

			return _mfoundFolders[folder - 1];
		}
		/// <summary>
		/// Same sizing rule: the array must hold every found folder, and the count returned is the
		/// array length.
		/// </summary>
		public static int GetFindFoldersFolderNames(string[] folders)
		{
			// Nếu không có thư mục nào được tìm thấy trước đó thì thông báo rỗng
			if ((_mfoundFolders == null) || (_mfoundFolders.Count == 0))
				return 0;

			// Xây lại mảng
			int i = 0;
			foreach (var fn in _mfoundFolders)
			{
				folders[i] = fn;
				i++;
			}

			// Trả về số thư mục đã tìm được trước đó
			return folders.Length;
		}
		/// <summary>
		/// A missing file gives an empty string, not an exception.
		/// </summary>
		public static string ReadAllTextFromFile(string file)
		{
			var content = "";
			if (File.Exists(file))
				content = File.ReadAllText(file);

			return content;
		}
		public static void WriteAllTextToFile(string file, string content)
		{
			// Writes in the system ANSI code page, while AppendAllTextToFile writes UTF-8. Mixing
			// the two on one file mixes encodings.
			File.WriteAllText(file, content, System.Text.Encoding.Default);
		}
		public static void AppendAllTextToFile(string file, string content)
		{
			File.AppendAllText(file, content);
		}
		/// <summary>
		/// Returns 1 or 0 rather than a bool.
		/// </summary>
		public static int FolderExists(string path)
		{
			return Directory.Exists(path) == true ? 1 : 0;
		}
		public static string GetDirectoryName(string sPath)
		{
			return System.IO.Path.GetDirectoryName(sPath);
		}
		public static string GetFileName(string sPath)
		{
			return System.IO.Path.GetFileName(sPath);
		}
		public static string GetFullPathWithoutExtension(string sPath)
		{
			// For example "C:\a\b.txt" gives "C:\a\b", and a bare "b.txt" gives "b". A root path
			// makes GetDirectoryName return null, and Path.Combine then throws.
			return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sPath), System.IO.Path.GetFileNameWithoutExtension(sPath));
		}
		public static string GetFileNameWithoutExtension(string sPath)
		{
			return System.IO.Path.GetFileNameWithoutExtension(sPath);
		}
		public static string GetExtension(string sPath)
		{
			return System.IO.Path.GetExtension(sPath);
		}
		public static void DeleteAllFiles(string sPath)
		{
			// Only top-level files are deleted and subfolders stay. The first file that cannot be
			// deleted throws and stops the rest.
			Array.ForEach(Directory.GetFiles(sPath), path => File.Delete(path));
		}
	}
}

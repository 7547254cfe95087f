// Stand-in for the file and folder dialogs of Microsoft.WindowsAPICodePack (Windows shell dialogs,
// not served for this machine). It is not that library: it holds only the members that NorlaZa.Files
// calls and does the work with WinForms' own OpenFileDialog, SaveFileDialog and FolderBrowserDialog.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult
	{
		Ok = 1,
		Cancel = 2
	}

	public class CommonFileDialogFilter
	{
		/// <summary>extensionList holds extensions such as "*.txt;*.csv" or "txt,csv".</summary>
		public CommonFileDialogFilter(string displayName, string extensionList)
		{
			string patterns = string.Join(";", extensionList.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(e => "*." + e.Trim().TrimStart('*', '.')));
			WinFormsFilter = displayName + " (" + patterns + ")|" + patterns;
		}

		/// <summary>The filter in WinForms' form, "Name (*.a;*.b)|*.a;*.b".</summary>
		internal string WinFormsFilter { get; }
	}

	public abstract class CommonFileDialog : IDisposable
	{
		public string Title { get; set; }
		public string DefaultDirectory { get; set; }
		public string InitialDirectory { get; set; }
		public string DefaultExtension { get; set; }
		public bool EnsureFileExists { get; set; }
		public bool EnsurePathExists { get; set; }
		public bool EnsureReadOnly { get; set; }
		public bool EnsureValidNames { get; set; }
		public bool ShowPlacesList { get; set; }
		public bool RestoreDirectory { get; set; }
		public bool AllowNonFileSystemItems { get; set; }
		public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();

		/// <summary>The chosen file or folder; the first one when several are chosen.</summary>
		public string FileName { get; protected set; }

		protected string StartDirectory => string.IsNullOrEmpty(InitialDirectory) ? DefaultDirectory : InitialDirectory;

		public abstract CommonFileDialogResult ShowDialog();

		/// <summary>Sets the options that WinForms' file dialogs share, shows the dialog and answers Ok or Cancel.</summary>
		protected CommonFileDialogResult Show(FileDialog dialog)
		{
			dialog.Title = Title;
			dialog.InitialDirectory = StartDirectory;
			dialog.CheckFileExists = EnsureFileExists;
			dialog.CheckPathExists = EnsurePathExists;
			dialog.RestoreDirectory = RestoreDirectory;
			dialog.DefaultExt = (DefaultExtension ?? string.Empty).TrimStart('.');
			dialog.Filter = string.Join("|", Filters.Select(f => f.WinFormsFilter));
			if (dialog.ShowDialog() != DialogResult.OK)
				return CommonFileDialogResult.Cancel;
			FileName = dialog.FileName;
			return CommonFileDialogResult.Ok;
		}

		public void Dispose()
		{
		}
	}

	public class CommonOpenFileDialog : CommonFileDialog
	{
		public bool IsFolderPicker { get; set; }
		public bool Multiselect { get; set; }

		public IEnumerable<string> FileNames { get; private set; }

		public override CommonFileDialogResult ShowDialog()
		{
			if (IsFolderPicker)
			{
				using (var dialog = new FolderBrowserDialog { Description = Title, SelectedPath = StartDirectory ?? string.Empty })
				{
					if (dialog.ShowDialog() != DialogResult.OK)
						return CommonFileDialogResult.Cancel;
					FileName = dialog.SelectedPath;
					return CommonFileDialogResult.Ok;
				}
			}
			using (var dialog = new OpenFileDialog { Multiselect = Multiselect })
			{
				CommonFileDialogResult result = Show(dialog);
				if (result == CommonFileDialogResult.Ok)
					FileNames = dialog.FileNames;
				return result;
			}
		}
	}

	public class CommonSaveFileDialog : CommonFileDialog
	{
		public bool OverwritePrompt { get; set; }
		public bool AlwaysAppendDefaultExtension { get; set; }

		public override CommonFileDialogResult ShowDialog()
		{
			using (var dialog = new SaveFileDialog { OverwritePrompt = OverwritePrompt, AddExtension = AlwaysAppendDefaultExtension })
				return Show(dialog);
		}
	}
}

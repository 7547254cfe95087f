/*
 * Shows the commune export dialog seeded with fileName, then replaces fileName with the dialog's
 * CSV path.
 */
using ZenvoTor;

namespace AssemblyAttributes
{
	internal class CsvFilePicker
	{
		public static void PickCsvFile(ref string fileName)
		{
			using CommuneExportDialog dialog = new CommuneExportDialog(fileName);
			dialog.ShowDialog();
			if (dialog.FileCSV != "")
				fileName = dialog.FileCSV;
			else
				fileName = "";
		}
	}
}

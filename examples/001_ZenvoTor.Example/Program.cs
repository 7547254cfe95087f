// Example host for the ZenvoTor plug-in (part 001): it does MapInfo's part, starting the hotspot
// service stand-in on hotspots.json and calling PickCsvFile with its address, then printing the
// CSV path that comes back (empty when nothing was exported).
using System;
using System.IO;
using AssemblyAttributes;

namespace ZenvoTor.Example
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hotspots.json");
			using (var server = new Stubs.FileServer(8101, data))
			{
				string fileName = server.Url;
				CsvFilePicker.PickCsvFile(ref fileName);
				Console.WriteLine("PickCsvFile gave: " + fileName);
			}
		}
	}
}

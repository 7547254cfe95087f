// Stand-in for the Windows Script Host shell object (IWshRuntimeLibrary.WshShell, a COM class),
// which is absent here. It is compiled into part 008 beside that part's IWshShortcut. CreateShortcut
// returns a shortcut whose Save writes the shortcut file as a plain desktop entry (target, working
// folder, description), not as a Windows .lnk.
using System.IO;

namespace IWshRuntimeLibrary
{
	public class WshShell
	{
		public object CreateShortcut(string pathLink)
		{
			return new Shortcut(pathLink);
		}

		private sealed class Shortcut : IWshShortcut
		{
			public Shortcut(string fullName)
			{
				FullName = fullName;
			}

			public string FullName { get; }

			public string Description { get; set; }

			public string TargetPath { get; set; }

			public string WorkingDirectory { get; set; }

			public void Save()
			{
				File.WriteAllText(FullName, "[Desktop Entry]\nType=Application\nExec=" + TargetPath + "\nPath=" + WorkingDirectory + "\nComment=" + Description + "\n");
			}
		}
	}
}

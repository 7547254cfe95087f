using System;
using VELVATIX.Service;

namespace Holders
{
	/// <summary>
	/// The main window's state: whether the program keeps its icon in the tray, and the stop of the
	/// tile services it runs.
	/// </summary>
	public sealed class MainViewModel
	{
		private bool showInTray = true;

		public event EventHandler StatusChanged;

		public bool ShowInTray
		{
			get { return showInTray; }
			set
			{
				showInTray = value;
				StatusChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Closes every open port of the tile services.
		/// </summary>
		public void StopServices()
		{
			lock (ServiceManager.PortEntities)
			{
				foreach (PortEntity portEntity in ServiceManager.PortEntities.Values)
					portEntity.ServiceHost.Close();
				ServiceManager.PortEntities.Clear();
			}
		}
	}
}

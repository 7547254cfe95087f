using System;
using System.Configuration;
using VELVATIX.DataSource;
using VELVATIX.Service;

namespace Holders
{
	/// <summary>
	/// Runs the tile services without the window: on creation it creates a service for each custom
	/// online map, as the main window does, and Stop closes them. A service that cannot be created
	/// closes those already made and fails the creation with its error text.
	/// </summary>
	internal sealed class JobRunner
	{
		public JobRunner()
		{
			string setting = ConfigurationManager.AppSettings["servicePort"];
			int port = setting != null ? int.Parse(setting) : ConfigReader.GetValue(740);
			foreach (CustomOnlineMap customOnlineMap in DataSourceCustomOnlineMaps.CustomOnlineMaps)
			{
				string error = ServiceManager.CreateService(customOnlineMap.Name, port, customOnlineMap.Name, MessageCatalog.GetString(5236),
					ConfigReader.GetValue(744) != 0, ConfigReader.GetValue(748) != 0, ConfigReader.GetValue(752) != 0,
					(VisualStyle)Enum.Parse(typeof(VisualStyle), MessageCatalog.GetString(5243), true), null);
				if (!string.IsNullOrEmpty(error))
				{
					Stop();
					throw new InvalidOperationException(error);
				}
			}
		}

		public void Stop()
		{
			new MainViewModel().StopServices();
		}
	}
}

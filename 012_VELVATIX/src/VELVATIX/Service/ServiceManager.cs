namespace VELVATIX.Service
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel.Web;
    using VELVATIX.Biz;
    using VELVATIX.DataSource;

    /// <summary>
    /// Creates the tile services and keeps one host per open port; several services share a port.
    /// </summary>
    public static class ServiceManager
    {
        public static Dictionary<int, PortEntity> PortEntities { get; } = new Dictionary<int, PortEntity>();

        /// <summary>
        /// Serves the custom online map named dataSourcePath as service name on port. Returns an
        /// empty text, or the error text. The data source type, the three cache flags, the style and
        /// the tiling scheme are not used: this build serves custom online maps straight from their
        /// origin.
        /// </summary>
        public static string CreateService(string name, int port, string dataSourcePath, string dataSourceType,
            bool allowMemCache, bool allowFileCache, bool disableClientCache, VisualStyle style, string tilingSchemePath)
        {
            lock (PortEntities)
            {
                foreach (PortEntity entity in PortEntities.Values)
                    if (entity.ServiceProvider.Services.ContainsKey(name))
                        return "A service named " + name + " already exists.";
                CustomOnlineMap map = DataSourceCustomOnlineMaps.CustomOnlineMaps.Find(m => m.Name == dataSourcePath);
                PortEntity portEntity;
                if (!PortEntities.TryGetValue(port, out portEntity))
                {
                    VELVATIXServiceProvider provider = new VELVATIXServiceProvider();
                    WebServiceHost host = new WebServiceHost(provider, new Uri("http://localhost:" + port + "/"));
                    try
                    {
                        host.Open();
                    }
                    catch (Exception ex)
                    {
                        host.Abort();
                        return ex.Message;
                    }
                    portEntity = new PortEntity(host, provider);
                    PortEntities.Add(port, portEntity);
                }
                portEntity.ServiceProvider.Services[name] = new DataSourceCustomOnlineMaps(map);
                return string.Empty;
            }
        }
    }
}

/*
 * Pairs a WCF WebServiceHost with a VELVATIXServiceProvider so the two travel together as one
 * object, with no logic beyond storing them.
 */
using System.ServiceModel.Web;
using VELVATIX.Biz;

namespace VELVATIX.Service
{
   public class PortEntity
   {
      private WebServiceHost _ServiceHost;
      private VELVATIXServiceProvider _ServiceProvider;

      /// <summary>
      /// Stores both arguments through the public setters, so either can still be replaced
      /// afterwards.
      /// </summary>
      public PortEntity(WebServiceHost host, VELVATIXServiceProvider provider)
      {
         this.ServiceHost = host;
         this.ServiceProvider = provider;
      }

      #region properties
      
      public WebServiceHost ServiceHost
      {
         get { return _ServiceHost; }
         set { _ServiceHost = value; }
      }

      public VELVATIXServiceProvider ServiceProvider
      {
         get { return _ServiceProvider; }
         set { _ServiceProvider = value; }
      }
      #endregion
   }
}

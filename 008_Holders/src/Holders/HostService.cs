using System;
using System.ServiceProcess;
using VELVATIX.Util;
namespace Holders {
internal sealed class HostService : ServiceBase {
   
   public JobRunner Runner;
   private System.ComponentModel.IContainer components;

   
   public HostService() {

       Runner = null;
       components = null;
       InitializeComponent();
       HttpRelay.Invoke(this, MessageCatalog.Get(5087));
       FirstOptionFlag.Invoke(this, ConfigReader.GetInt(692) != 0);
       SecondOptionFlag.Invoke(this, ConfigReader.GetInt(696) != 0);
       InstanceHolder066.Invoke(this, ConfigReader.GetInt(700) != 0);
   }

   
   protected override void OnStart(string[] args) {
       try {
           // A failure here is logged and rethrown, so the service fails to start with
           // Runner left null.
           Runner = new JobRunner();
       }
       catch (Exception ex) {
           InstanceHolder074.Invoke((LogLevel)ConfigReader.GetInt(676), ex, MessageCatalog.Get(276));
           throw;
       } 
   }

   
   protected override void OnStop() {
       try {

           if (Runner != null) {
            Runner.Stop();
           }

           // Cleared after stopping so a repeated OnStop does not stop the same runner again.
           Runner = null;

           InstanceHolder071.Call(InstanceHolder130.Invoke(), ConfigReader.GetInt(680));
       }
       catch (Exception ex) {
           InstanceHolder074.Invoke((LogLevel)ConfigReader.GetInt(684), ex, MessageCatalog.Get(276));
       }
   }

   
   protected override void Dispose(bool disposing) {

       if (disposing ? components != null : ConfigReader.GetInt(688) != 0) {
           InstanceHolder1002.Call(components);
       }

       BaseDisposer.Invoke(this, disposing);
   }

   private void InitializeComponent() {

       components = InstanceHolder035.Invoke();
       HttpRelay.Invoke(this, MessageCatalog.Get(5052));
   }
}
}

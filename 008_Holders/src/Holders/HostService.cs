/*
 * Hosts a JobRunner as a Windows service: the constructor sets the service name and three option
 * flags from configuration, OnStart creates the runner, and OnStop stops and clears it before a
 * final cleanup call. Start failures are logged and rethrown, while stop failures are only logged.
 */
using System;
using System.Diagnostics;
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
       // This overwrites the name assigned in InitializeComponent, so this catalog entry is the
       // one that takes effect.
       ServiceName = MessageCatalog.GetString(5087);
       // Each flag is true when its configured integer is nonzero, so 0 gives false and 1 or -3
       // give true.
       FirstOptionFlag.Invoke(this, ConfigReader.GetInt32(692) != 0);
       SecondOptionFlag.Invoke(this, ConfigReader.GetInt32(696) != 0);
       ThirdOptionFlag.Invoke(this, ConfigReader.GetInt32(700) != 0);
   }

   
   protected override void OnStart(string[] args) {
       try {
           // A failure here is logged and rethrown, so the service fails to start with
           // Runner left null.
           Runner = new JobRunner();
       }
       catch (Exception ex) {
           Trace.WriteLine(MessageCatalog.GetString(276) + ": " + ex, ((LogLevel)ConfigReader.GetInt32(676)).ToString());
           throw;
       } 
   }

   
   protected override void OnStop() {
       try {

           // Runner is null when OnStart threw or never ran, so Stop is skipped then.
           if (Runner != null) {
            Runner.Stop();
           }

           Runner = null;

           InstanceHolder071.Call(InstanceHolder130.Invoke(), ConfigReader.GetInt32(680));
       }
       catch (Exception ex) {
           // Unlike OnStart, the exception is not rethrown, so stop failures are only traced.
           Trace.WriteLine(MessageCatalog.GetString(276) + ": " + ex, ((LogLevel)ConfigReader.GetInt32(684)).ToString());
       }
   }

   
   protected override void Dispose(bool disposing) {

       if (disposing ? components != null : ConfigReader.GetInt32(688) != 0) {
           components.Dispose();
       }

       base.Dispose(disposing);
   }

   private void InitializeComponent() {

       components = new System.ComponentModel.Container();
       ServiceName = MessageCatalog.GetString(5052);
   }
}
}

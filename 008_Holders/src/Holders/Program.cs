using System;
using System.ServiceProcess;
using System.Windows;

namespace Holders
{
    /// <summary>
    /// The program's start: run as a Windows service (or under mono-service), it hosts HostService;
    /// run from a desktop, it opens the main window. The window's start stays in its own method, so
    /// a service host without WPF never loads it.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            if (Environment.UserInteractive)
                RunWindow();
            else
                ServiceBase.Run(new HostService());
        }

        private static void RunWindow()
        {
            new Application().Run(new MainWindow(new MainViewModel()));
        }
    }
}

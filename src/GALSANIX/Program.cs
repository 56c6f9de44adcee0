using System;
using System.Windows;

namespace GALSANIX
{
    /// <summary>
    /// Entry point: runs the main window in a WPF application and disposes Main's static port
    /// observer when the application exits.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application application = new Application();
            application.Exit += (sender, e) => GALSANIX.Main.Dispose();
            application.Run(new GALSANIX.Main(args));
        }
    }
}

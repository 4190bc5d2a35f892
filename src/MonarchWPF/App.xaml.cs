/*
 * When the startup handler runs, it creates the main window with the title "Monarch" and shows it.
 */
using System.Windows;
using Serilog.Sinks.File;
using Serilog;
using Monarch.Enums;

namespace MonarchWPF
{
    public partial class App : Application
    {
        public void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow w = new MainWindow() { Title = "Monarch" };
            w.Show();
        }
    }
}

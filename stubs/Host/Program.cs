// Stand-in for the client program that loads UnitChecker: it finds the plug-in through MEF, hands
// it the data service, starts it and shows it in a window.
using Alredor.Ssm.Sdk.Extension;
using Alredor.Ssm.Sdk.Extension.Services;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Windows.Forms;

namespace Alredor.Ssm.Sdk.Samples.UnitChecker.Host
{
    public static class Program
    {
        /// <summary>
        /// Takes the path of a units file; without one, the units.csv beside the exe.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var unitsFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "units.csv");
            Application.Run(Program.Open(unitsFile));
        }

        /// <summary>
        /// Composes the plug-in from the UnitChecker.dll beside the exe over a data service on the
        /// units file, starts it, and returns the window that holds it.
        /// </summary>
        public static Form Open(string unitsFile)
        {
            var catalog = new AssemblyCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnitChecker.dll"));
            var container = new CompositionContainer(catalog);
            container.ComposeExportedValue(new ExtensionDataService(unitsFile));
            var plugin = container.GetExportedValue<Plugin>();

            var descriptor = plugin.Descriptor;
            var window = new Form();
            window.Size = new System.Drawing.Size(840, 580);
            window.Text = string.Format("{0} {1} - {2}", descriptor.Name, descriptor.Version, descriptor.Description);
            plugin.Dock = DockStyle.Fill;
            window.Controls.Add(plugin);
            plugin.Start();
            return window;
        }
    }
}

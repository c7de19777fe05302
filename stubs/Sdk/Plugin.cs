// Stand-in for the client's plug-in SDK: the base class of a plug-in and its descriptor.
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Common.Types.Media;
using Alredor.Ssm.Common.Types.Units;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Alredor.Ssm.Sdk.Extension
{
    public class PluginCancelEventArgs : CancelEventArgs
    {
    }

    public class PluginVendor
    {
        public string Name { get; set; }

        public string Company { get; set; }

        public string Email { get; set; }

        public string Contact { get; set; }

        public string Url { get; set; }
    }

    public class PluginDescriptor
    {
        public PluginDescriptor(string name, Version version, PluginVendor vendor, string description)
        {
            this.Name = name;
            this.Version = version;
            this.Vendor = vendor;
            this.Description = description;
        }

        public string Name { get; private set; }

        public Version Version { get; private set; }

        public PluginVendor Vendor { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>
    /// The client finds every subclass through MEF by this export and shows it in its window.
    /// </summary>
    [InheritedExport(typeof(Plugin))]
    public abstract class Plugin : UserControl
    {
        public event EventHandler<PluginCancelEventArgs> BeforePluginStart;

        public abstract PluginDescriptor Descriptor { get; }

        /// <summary>
        /// Called by the client: raises BeforePluginStart, then starts the plug-in unless a
        /// handler cancelled it.
        /// </summary>
        public void Start()
        {
            var args = new PluginCancelEventArgs();
            if (this.BeforePluginStart != null) this.BeforePluginStart(this, args);
            if (!args.Cancel) this.StartPlugin();
        }

        protected abstract void StartPlugin();

        protected abstract void StopPlugin();

        protected abstract void OnEventReceived(SsmEvent ssmEvent);

        public abstract void SetData(string id, string password, string ip, string port, string customizingText);

        protected abstract void OnMediaReceived(SsmMedia ssmMedia);

        protected abstract void OnSsmUnitSelected(SsmUnit ssmUnit);
    }
}

/*
 * A plugin panel that lists units fetched through an imported data service: each button clears one
 * shared list box, asks the service for one kind of unit and adds one "Unit ID, Name" line per
 * result. The constructor places and wires every control at fixed pixel positions and hooks the
 * pre-start event, which only shows a message box. The two filtered camera queries read a GUID
 * from a text box that starts out holding placeholder text, wipe that text whenever the box gains
 * focus, and turn any parse or lookup failure into a message. The lifecycle, event, media,
 * selection and data overrides have empty bodies, so apart from the start message the click
 * handlers do all the work.
 */
using Alredor.Ssm.Common.Types.Events;
using Alredor.Ssm.Common.Types.Media;
using Alredor.Ssm.Common.Types.Units;
using Alredor.Ssm.Sdk.Extension;
using Alredor.Ssm.Sdk.Extension.Services;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Alredor.Ssm.Sdk.Samples.UnitChecker
{
    public class UnitChecker : Plugin
    {
        #region Import Services
        /// <summary>
        /// MEF composition fills this field; no handler checks it for null, so every click relies
        /// on composition having run before the panel is used.
        /// </summary>
        [Import]
        private ExtensionDataService DataService;
        #endregion

        #region UI Controls
        /// <summary>
        /// The buttons form a column at x = 10, each 200 by 30 pixels and 40 pixels below the last,
        /// from y = 30 down to y = 310.
        /// </summary>
        private Button BtnShowSites = new Button();
        private Button BtnShowDevices = new Button();
        private Button BtnShowCameras = new Button();
        private Button BtnShowCamerasBySite = new Button();
        private Button BtnShowCamerasByDevice = new Button();
        private Button BtnShowAlarmIns = new Button();
        private Button BtnShowAlarmOuts = new Button();
        private Button BtnShowTransactionServers = new Button();
        /// <summary>
        /// Shared output for every query; each handler empties it first, so results from two
        /// buttons never mix.
        /// </summary>
        private ListBox ListUnits = new ListBox();
        /// <summary>
        /// Both ID boxes start out holding a label instead of a GUID, and the filtered handlers
        /// treat that label the same as empty input.
        /// </summary>
        private TextBox TextSiteIdToShowCamera = new TextBox();
        private TextBox TextDeviceIdToShowCamera = new TextBox();
        #endregion

        #region Constructors - Methods
        public UnitChecker()
        {
            this.BtnShowSites.Location = new System.Drawing.Point(10, 30);
            this.BtnShowSites.Size = new System.Drawing.Size(200, 30);
            this.BtnShowSites.Text = "Show Sites";
            this.BtnShowSites.Click += BtnShowSites_Click;

            this.BtnShowDevices.Location = new System.Drawing.Point(10, 70);
            this.BtnShowDevices.Size = new System.Drawing.Size(200, 30);
            this.BtnShowDevices.Text = "Show Devices";
            this.BtnShowDevices.Click += BtnShowDevices_Click;

            this.BtnShowCameras.Location = new System.Drawing.Point(10, 110);
            this.BtnShowCameras.Size = new System.Drawing.Size(200, 30);
            this.BtnShowCameras.Text = "Show Cameras";
            this.BtnShowCameras.Click += BtnShowCameras_Click;

            this.BtnShowCamerasByDevice.Location = new System.Drawing.Point(10, 150);
            this.BtnShowCamerasByDevice.Size = new System.Drawing.Size(200, 30);
            this.BtnShowCamerasByDevice.Text = "Show Cameras By Device";
            this.BtnShowCamerasByDevice.Click += BtnShowCamerasByDevice_Click;

            // Placed 4 pixels lower than its button (154 against 150) so that the box and the
            // button line up visually; the site box does the same at 194 against 190.
            this.TextDeviceIdToShowCamera.Location = new System.Drawing.Point(220, 154);
            this.TextDeviceIdToShowCamera.Size = new System.Drawing.Size(50, 30);
            this.TextDeviceIdToShowCamera.Text = "Device ID";
            this.TextDeviceIdToShowCamera.GotFocus += TextBox_GotFocus;

            this.BtnShowCamerasBySite.Location = new System.Drawing.Point(10, 190);
            this.BtnShowCamerasBySite.Size = new System.Drawing.Size(200, 30);
            this.BtnShowCamerasBySite.Text = "Show Cameras By Site";
            this.BtnShowCamerasBySite.Click += BtnShowCamerasBySite_Click;

            this.TextSiteIdToShowCamera.Location = new System.Drawing.Point(220, 194);
            this.TextSiteIdToShowCamera.Size = new System.Drawing.Size(50, 30);
            this.TextSiteIdToShowCamera.Text = "Site ID";
            this.TextSiteIdToShowCamera.GotFocus += TextBox_GotFocus;

            this.BtnShowAlarmIns.Location = new System.Drawing.Point(10, 230);
            this.BtnShowAlarmIns.Size = new System.Drawing.Size(200, 30);
            this.BtnShowAlarmIns.Text = "Show AlarmIns";
            this.BtnShowAlarmIns.Click += BtnShowAlarmIns_Click;

            this.BtnShowAlarmOuts.Location = new System.Drawing.Point(10, 270);
            this.BtnShowAlarmOuts.Size = new System.Drawing.Size(200, 30);
            this.BtnShowAlarmOuts.Text = "Show AlarmOuts";
            this.BtnShowAlarmOuts.Click += BtnShowAlarmOuts_Click;

            this.BtnShowTransactionServers.Location = new System.Drawing.Point(10, 310);
            this.BtnShowTransactionServers.Size = new System.Drawing.Size(200, 30);
            this.BtnShowTransactionServers.Text = "Show TransactionServers";
            this.BtnShowTransactionServers.Click += BtnShowTransactionServers_Click;

            // Sits to the right of the 270-pixel-wide column of buttons and boxes, starting at the
            // same top edge of y = 30.
            this.ListUnits.Location = new System.Drawing.Point(300, 30);
            this.ListUnits.Size = new System.Drawing.Size(500, 500);

            this.Controls.Add(this.BtnShowSites);
            this.Controls.Add(this.BtnShowDevices);
            this.Controls.Add(this.BtnShowCameras);
            this.Controls.Add(this.BtnShowCamerasByDevice);
            this.Controls.Add(this.TextDeviceIdToShowCamera);
            this.Controls.Add(this.BtnShowCamerasBySite);
            this.Controls.Add(this.TextSiteIdToShowCamera);
            this.Controls.Add(this.BtnShowAlarmIns);
            this.Controls.Add(this.BtnShowAlarmOuts);
            this.Controls.Add(this.BtnShowTransactionServers);
            this.Controls.Add(this.ListUnits);

            // Hooked once here; the handler leaves the cancel arguments untouched, so it only
            // informs and never stops the start.
            this.BeforePluginStart += UnitChecker_BeforePluginStart;
        }

        private void UnitChecker_BeforePluginStart(object sender, PluginCancelEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("This plugin is a sample for PlugIn SDK.");
        }

        private void BtnShowTransactionServers_Click(object sender, EventArgs e)
        {
            // Clearing before the fetch means that an empty result leaves an empty list rather
            // than the previous query's lines.
            this.ListUnits.Items.Clear();
            var servers = DataService.GetTransactionServers();
            foreach (var server in servers)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", server.UnitId, server.Name));
            }
            // Forces an immediate repaint after the batch of additions.
            this.ListUnits.Refresh();
        }

        private void BtnShowAlarmOuts_Click(object sender, EventArgs e)
        {
            this.ListUnits.Items.Clear();
            var alarmOuts = DataService.GetAlarmOuts();
            foreach (var alarmOut in alarmOuts)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", alarmOut.UnitId, alarmOut.Name));
            }
            this.ListUnits.Refresh();
        }

        private void BtnShowAlarmIns_Click(object sender, EventArgs e)
        {
            this.ListUnits.Items.Clear();
            var alarmIns = DataService.GetAlarmIns();
            foreach (var alarmIn in alarmIns)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", alarmIn.UnitId, alarmIn.Name));
            }
            this.ListUnits.Refresh();
        }

        /// <summary>
        /// Shared by both ID boxes; the cast guards against a sender that is not a TextBox.
        /// </summary>
        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            var textbox = sender as TextBox;
            // Runs on every focus gain, not only the first, so an ID typed earlier is also erased
            // when the user returns to the box.
            if (textbox != null) textbox.Text = string.Empty;
        }

        private void BtnShowCamerasBySite_Click(object sender, EventArgs e)
        {
            // Catches the two inputs that cannot be an ID without attempting a parse: the cleared
            // box and the untouched placeholder "Site ID".
            if (this.TextSiteIdToShowCamera.Text == string.Empty || this.TextSiteIdToShowCamera.Text == "Site ID")
            {
                MessageBox.Show("Input Site ID!!");
                return;
            }

            // Cleared before the try, so a failed parse or lookup still leaves the list empty.
            this.ListUnits.Items.Clear();
            try
            {
                // new Guid throws FormatException for text that is not in a GUID layout; for
                // example, "abc" lands in the catch below.
                var cameras = DataService.GetCamerasBySite(new Guid(this.TextSiteIdToShowCamera.Text));
                foreach (var camera in cameras)
                {
                    this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", camera.UnitId, camera.Name));
                }
            }
            catch
            {
                // Shown for both a malformed ID and a failing service call, since the bare catch
                // does not tell them apart; lines added before the failure stay in the list.
                MessageBox.Show("No Camera In The Site");
            }

            this.ListUnits.Refresh();
        }

        private void BtnShowCamerasByDevice_Click(object sender, EventArgs e)
        {
            // Same gate as the site handler, with "Device ID" as the placeholder being rejected.
            if (this.TextDeviceIdToShowCamera.Text == string.Empty || this.TextDeviceIdToShowCamera.Text == "Device ID")
            {
                MessageBox.Show("Input Device ID!!");
                return;
            }

            this.ListUnits.Items.Clear();
            try
            {
                // Follows the same parse-then-query path as the site handler; a bad GUID string
                // ends in the catch, not in an unhandled exception.
                var cameras = DataService.GetCamerasByDevice(new Guid(this.TextDeviceIdToShowCamera.Text));
                foreach (var camera in cameras)
                {
                    this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", camera.UnitId, camera.Name));
                }
            }
            catch
            {
                MessageBox.Show("No Camera In The Device");
            }
            
            this.ListUnits.Refresh();
        }

        /// <summary>
        /// Unfiltered list of all cameras, with no input check and no try block, so a service
        /// failure propagates out of the click handler.
        /// </summary>
        private void BtnShowCameras_Click(object sender, EventArgs e)
        {
            this.ListUnits.Items.Clear();
            var cameras = DataService.GetCameras();
            foreach (var camera in cameras)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", camera.UnitId, camera.Name));
            }
            this.ListUnits.Refresh();
        }

        private void BtnShowDevices_Click(object sender, EventArgs e)
        {
            this.ListUnits.Items.Clear();
            var devices = DataService.GetDevices();
            foreach (var device in devices)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", device.UnitId, device.Name));
            }
            this.ListUnits.Refresh();
        }

        private void BtnShowSites_Click(object sender, EventArgs e)
        {
            this.ListUnits.Items.Clear();
            var sites = DataService.GetSites();
            foreach (var site in sites)
            {
                this.ListUnits.Items.Add(string.Format("Unit ID: {0}, Name: {1}", site.UnitId, site.Name));
            }
            this.ListUnits.Refresh();
        }
        #endregion

        #region Plugin sample

        /// <summary>
        /// Built fresh on every read: a new vendor object and descriptor are created each time the
        /// property is accessed.
        /// </summary>
        public override PluginDescriptor Descriptor
        {
            get
            {
                var vendor = new PluginVendor();
                vendor.Name = "Example Vendor CO. LTD";
                vendor.Company = "Example Vendor CO. LTD";
                vendor.Email = string.Empty;
                vendor.Contact = "00)0-000-0000";
                vendor.Url = "http://www.vendor.example/";

                // new Version("1.0") parses to major 1, minor 0, with the build and revision left
                // undefined.
                return new PluginDescriptor("UnitChecker", new Version("1.0"), vendor,
                    "Unit Checking Sample Plugin For SSM Plugin SDK");
            }
        }

        /// <summary>
        /// Starting and stopping do no work; the controls and handlers are all set up in the
        /// constructor instead.
        /// </summary>
        protected override void StartPlugin()
        {
        }

        protected override void StopPlugin()
        {
        }

        protected override void OnEventReceived(SsmEvent ssmEvent)
        {
        }

        /// <summary>
        /// The connection values passed in are ignored; every query goes through DataService rather
        /// than through a connection of the plugin's own.
        /// </summary>
        public override void SetData(string id, string password, string ip, string port, string customizingText)
        {
        }

        protected override void OnMediaReceived(SsmMedia ssmMedia)
        {
        }

        /// <summary>
        /// Unit selections coming from the host do not change the list, which is filled only by the
        /// button handlers.
        /// </summary>
        protected override void OnSsmUnitSelected(SsmUnit ssmUnit)
        {
        }
        #endregion
    }
}

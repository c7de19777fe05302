/*
 * Tests the UnitChecker plug-in through its window, the way a user would. The constructor opens a
 * fresh window for each test, and Dispose closes it. CountDialogs wraps every action that may
 * raise dialogs, so each test can assert how many appeared. Helpers find the plug-in's buttons, ID
 * boxes and list, and build the expected list lines from compact "NN Name" strings.
 */
using Alredor.Ssm.Sdk.Extension;
using Alredor.Ssm.Sdk.Samples.UnitChecker.Host;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alredor.Ssm.Sdk.Samples.UnitChecker.Tests
{
    /// <summary>
    /// Opens the plug-in as the stand-in client does, over stubs/Host/units.csv, and clicks its
    /// buttons. Unit IDs there are 00000000-0000-0000-0000-0000000000NN; the tests name them by NN.
    /// </summary>
    public class UnitCheckerTests : IDisposable
    {
        #region Fields
        private Form Window;
        private Plugin Plugin;
        private int GreetingCount;
        #endregion

        #region Constructors - Methods
        public UnitCheckerTests()
        {
            var unitsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "units.csv");
            // Open calls plugin.Start, so the greeting shown at start-up is counted here rather
            // than in a test.
            this.GreetingCount = UnitCheckerTests.CountDialogs(() => this.Window = Program.Open(unitsFile));
            // The window is shown so that its controls can take focus in FocusingAnIdBoxClearsIt.
            this.Window.Show();
            // Open adds the plug-in as the window's only control.
            this.Plugin = (Plugin)this.Window.Controls[0];
        }

        public void Dispose()
        {
            this.Window.Dispose();
        }

        /// <summary>
        /// Runs the action and closes each message box that it opens; returns how many there were.
        /// </summary>
        private static int CountDialogs(Action action)
        {
            var count = 0;
            // This is a Windows Forms timer, so its ticks run on the UI thread. A dialog opened by
            // the action runs its own modal message loop, and the ticks are processed inside that
            // loop. Each tick then closes the dialog, letting the action return.
            var timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                {
                    count++;
                    dialog.Close();
                }
            };
            timer.Start();
            action();
            // Disposing the timer stops it, so it cannot close dialogs raised by later actions.
            timer.Dispose();
            return count;
        }

        private int Click(string buttonText)
        {
            var button = this.Plugin.Controls.OfType<Button>().Single(control => control.Text == buttonText);
            return UnitCheckerTests.CountDialogs(button.PerformClick);
        }

        private TextBox Box(int index)
        {
            // The index is the box's position among the plug-in's text boxes: 0 holds the device
            // ID and 1 the site ID in the test data.
            return this.Plugin.Controls.OfType<TextBox>().ElementAt(index);
        }

        private string[] Lines()
        {
            return this.Plugin.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
        }

        /// <summary>
        /// The list lines for "NN Name|NN Name".
        /// </summary>
        private static string[] Expected(string units)
        {
            // For example, "11 Head Office" becomes "Unit ID:
            // 00000000-0000-0000-0000-000000000011, Name: Head Office".
            return units.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(unit => string.Format("Unit ID: {0}, Name: {1}", UnitCheckerTests.Id(unit.Substring(0, 2)), unit.Substring(3)))
                .ToArray();
        }

        private static string Id(string number)
        {
            // The number must have two digits to fill the twelve-digit last group.
            return string.Format("00000000-0000-0000-0000-0000000000{0}", number);
        }
        #endregion

        #region Tests
        [Fact]
        public void StartShowsTheGreetingAndDescribesThePlugin()
        {
            Assert.Equal(1, this.GreetingCount);
            Assert.Equal("UnitChecker", this.Plugin.Descriptor.Name);
            Assert.Equal(new Version("1.0"), this.Plugin.Descriptor.Version);
        }

        [Theory]
        [InlineData("Show Sites", "11 Head Office|12 Warehouse")]
        [InlineData("Show Devices", "21 Lobby Recorder|22 Office Recorder|23 Dock Recorder")]
        [InlineData("Show Cameras", "31 Entrance|32 Office Door|33 Reception")]
        [InlineData("Show AlarmIns", "41 Door Contact")]
        [InlineData("Show AlarmOuts", "51 Siren")]
        [InlineData("Show TransactionServers", "61 POS Server")]
        public void ListButtonShowsEveryUnitOfItsKind(string buttonText, string units)
        {
            Assert.Equal(0, this.Click(buttonText));
            Assert.Equal(UnitCheckerTests.Expected(units), this.Lines());
        }

        /// <summary>
        /// A unit with cameras, one without, a unit of the other kind, and text that is no ID.
        /// </summary>
        [Theory]
        [InlineData("Show Cameras By Device", 0, "Device ID", "21", "31 Entrance|33 Reception", "23", "11")]
        [InlineData("Show Cameras By Site", 1, "Site ID", "11", "31 Entrance|33 Reception|32 Office Door", "12", "21")]
        public void CamerasByIdListTheUnitsCameras(string buttonText, int box, string placeholder, string id, string cameras, string idWithoutCameras, string idOfOtherKind)
        {
            // The list is filled first, so that a rejected click can be seen leaving it unchanged.
            this.Click("Show Sites");
            var sites = this.Lines();
            Assert.Equal(placeholder, this.Box(box).Text);
            Assert.Equal(1, this.Click(buttonText));
            Assert.Equal(sites, this.Lines());
            this.Box(box).Text = string.Empty;
            Assert.Equal(1, this.Click(buttonText));
            Assert.Equal(sites, this.Lines());

            this.Box(box).Text = UnitCheckerTests.Id(id);
            Assert.Equal(0, this.Click(buttonText));
            // The site's cameras come grouped by device in file order, as GetCamerasBySite
            // collects them. That is why 32 follows 33.
            Assert.Equal(UnitCheckerTests.Expected(cameras), this.Lines());

            this.Box(box).Text = UnitCheckerTests.Id(idWithoutCameras);
            Assert.Equal(0, this.Click(buttonText));
            Assert.Empty(this.Lines());

            foreach (var wrongId in new[] { UnitCheckerTests.Id(idOfOtherKind), "not an id" })
            {
                // The list is refilled for each wrong ID, so the empty list that is expected shows
                // that the click cleared it.
                this.Click("Show Sites");
                this.Box(box).Text = wrongId;
                Assert.Equal(1, this.Click(buttonText));
                Assert.Empty(this.Lines());
            }
        }

        [Fact]
        public void FocusingAnIdBoxClearsIt()
        {
            foreach (var box in this.Plugin.Controls.OfType<TextBox>())
            {
                box.Text = UnitCheckerTests.Id("21");
                box.Focus();
                Assert.Equal(string.Empty, box.Text);
            }
        }
        #endregion
    }
}

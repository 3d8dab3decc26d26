/*
 * Drives two toolbar paths of the main window. The language button toggles every visible text and
 * message lookup between English and Chinese and back again. The Socket Manager button opens one
 * settings window and, after a close, shows that same window again. Each test gets a fresh Form1
 * from MainWindowTests.Start and closes it in Dispose.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using ControlManager.ChangeLanguage;
using Xunit;

namespace EraseManager.Tests
{
    public class LanguageAndSocketManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes one instance per test, so each test starts with a newly shown window whose
        /// Load has run.
        /// </summary>
        Form1 form = MainWindowTests.Start();

        public void Dispose()
        {
            MainWindowTests.Close(form);
        }

        [Fact]
        public void LanguageButtonFlipsTextsAndMessagesBothWays()
        {
            ToolStripItem languageButton = MainWindowTests.Field<ToolStripButton>(form, "toolStripButton1");
            ToolStripItem socketManager = MainWindowTests.Field<ToolStripButton>(form, "toolStripBtnSocketManager");
            Assert.Equal("Socket Manager", socketManager.Text);

            // The first click switches to Chinese. The toolbar text, the static
            // Language.ApplyLanguage lookup and the nested log view's summary grid headers all
            // change.
            languageButton.PerformClick();
            Assert.Equal("連線管理", socketManager.Text);
            Assert.Equal("機台未連線", Language.ApplyLanguage("MsgboxCap1"));
            Assert.Equal("項次", MainWindowTests.Field<DataGridView>(MainWindowTests.Field<LogInfoFormControls.LogInfoForm>(form, "logInfoForm1"), "dgSummary").Columns[0].HeaderText);

            // The second click must bring English back. Language.ApplyLanguage is a static lookup,
            // so leaving it in Chinese would carry into later tests.
            languageButton.PerformClick();
            Assert.Equal("Socket Manager", socketManager.Text);
            Assert.Equal("Machine Not Connected", Language.ApplyLanguage("MsgboxCap1"));
        }

        [Fact]
        public void SocketManagerOpensWithPortListAndBaudRates()
        {
            // The host needs at least one serial port, otherwise the port-list check below would
            // only compare two empty lists.
            Assert.NotEmpty(SerialPort.GetPortNames());   // the host's /dev/ttyS*
            MainWindowTests.Field<ToolStripButton>(form, "toolStripBtnSocketManager").PerformClick();
            // Lets the click show the window and run its load handlers before its fields are read.
            Application.DoEvents();
            SocketManager.SocketManagerForm manager = MainWindowTests.Field<SocketManager.SocketManagerForm>(form, "pSocketManagerForm");
            Assert.True(manager.Visible);
            // Both sides are sorted, so only the set of names is compared and not the order the
            // combo box lists them in.
            Assert.Equal(SerialPort.GetPortNames().OrderBy(p => p), MainWindowTests.Field<ComboBox>(manager, "cmbPortName").Items.Cast<string>().OrderBy(p => p));
            ComboBox baud = MainWindowTests.Field<ComboBox>(manager, "cmbBaudRate");
            Assert.Equal(8, baud.Items.Count);
            // int.Parse throws on any entry that is not a plain number, which fails the test.
            Assert.All(baud.Items.Cast<string>(), b => int.Parse(b));
            Assert.Contains("115200", baud.Items.Cast<string>());

            manager.Close();   // hides: the toolbar brings the same window back
            Assert.False(manager.Visible);
            MainWindowTests.Field<ToolStripButton>(form, "toolStripBtnSocketManager").PerformClick();
            // Assert.Same shows the field still holds the very same instance, so closing did not
            // dispose it and the button did not build a new one.
            Assert.Same(manager, MainWindowTests.Field<SocketManager.SocketManagerForm>(form, "pSocketManagerForm"));
            Assert.True(manager.Visible);
        }
    }
}

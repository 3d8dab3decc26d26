/*
 * Plays the serial-attached machine against the log view inside Form1, using a pseudo-terminal.
 * openpty gives a master and slave pair. The log view opens the slave's device name as its COM
 * port, and the test reads what the PC sends and writes the machine's replies on the master. Each
 * test gets a fresh window, its own temporary folder for log output and its own pty. Dispose
 * disconnects the port with an empty setting, then closes both descriptors, deletes the folder and
 * closes the window. Until pumps window messages between reads of the master, so the window keeps
 * working while the test waits.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using LogInfoFormControls;
using Milatix.CommandServer;
using Xunit;

namespace EraseManager.Tests
{
    /// <summary>
    /// The machine on the serial line, played by a pseudo-terminal the test opens itself: the log
    /// view of Form1 opens its slave side as the COM port (Mono needs libttyioctl.so preloaded, see
    /// README), the test reads and writes the master side.
    /// </summary>
    public class SerialMachineTests : IDisposable
    {
        /// <summary>
        /// Mirrors the C struct pollfd: an int descriptor followed by two shorts, in that order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int Fd; public short Events, REvents; }

        [DllImport("libutil.so.1")]
        static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termp, IntPtr winp);
        [DllImport("libc")]
        static extern IntPtr ttyname(int fd);
        [DllImport("libc")]
        static extern int poll(ref PollFd fd, uint count, int timeout);
        [DllImport("libc")]
        static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")]
        static extern int close(int fd);

        readonly Form1 form = MainWindowTests.Start();
        readonly LogInfoForm log;
        /// <summary>
        /// Each test gets a fresh folder, so checks for a single CSV or a single detail log are not
        /// confused by earlier runs.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"));
        readonly StringBuilder received = new StringBuilder();
        int master, slave;

        public SerialMachineTests()
        {
            log = MainWindowTests.Field<LogInfoForm>(form, "logInfoForm1");
            Directory.CreateDirectory(dir);
            Assert.Equal(0, openpty(out master, out slave, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero));
        }

        public void Dispose()
        {
            // An empty setting disconnects the port: it returns 0 and leaves ComportIsReady false,
            // so the slave is released before its descriptor is closed.
            log.PortSetting(new ComportSetting());
            close(master);
            close(slave);
            Directory.Delete(dir, true);
            MainWindowTests.Close(form);
        }

        /// <summary>A connect as the Socket Manager sends it, the path ending in a backslash as Form1 makes it.</summary>
        ComportSetting Setting(string prefix, string path, string port = null)
        {
            // sPortName defaults to the slave's device path from ttyname. A port argument lets a
            // test point at a path with no device.
            return new ComportSetting { ClickConnect = true, sPrefix = prefix, sPath = path, sBaudRate = "115200",
                sPortName = port ?? Marshal.PtrToStringAnsi(ttyname(slave)), bUseDate = true, bUseTime = true };
        }

        /// <summary>Pumps the window and collects what the PC sent until the condition holds.</summary>
        void Until(Func<bool> done)
        {
            byte[] buffer = new byte[4096];
            // One 15-second deadline covers the whole wait, and the failure message includes
            // everything collected so far.
            for (DateTime end = DateTime.Now.AddSeconds(15); !done(); )
            {
                Assert.True(DateTime.Now < end, "timed out; PC sent: " + received);
                Application.DoEvents();
                // Events = 1 is POLLIN: waits up to 20 ms for data on the master.
                PollFd fd = new PollFd { Fd = master, Events = 1 };
                if (poll(ref fd, 1, 20) > 0)
                {
                    int n = (int)read(master, buffer, (IntPtr)buffer.Length);
                    // A failed read returns -1, which is clamped to zero so nothing is appended.
                    received.Append(Encoding.ASCII.GetString(buffer, 0, Math.Max(n, 0)));
                }
            }
        }

        /// <summary>What the PC sent since the last call, once it holds the given text and ends a line.</summary>
        string Sent(string text)
        {
            // Waiting for a trailing newline avoids returning half a line when the text arrives in
            // pieces.
            Until(() => received.ToString().Contains(text) && received.ToString().EndsWith("\n"));
            string s = received.ToString();
            // Clearing makes each call see only the output that came after the previous one.
            received.Clear();
            return s;
        }

        void Machine(params string[] lines)
        {
            // Lines are joined with CRLF, and the last one also ends in CRLF.
            byte[] bytes = Encoding.ASCII.GetBytes(string.Join("\r\n", lines) + "\r\n");
            write(master, bytes, (IntPtr)bytes.Length);
        }

        [Fact]
        public void ConnectAsksForSystemInfoAndExecuteSendsTimeAndFunction()
        {
            // 0 means connected. Right after connecting, the PC sends a date-time line and a
            // SYSTEM INF command and nothing else.
            Assert.Equal(0, log.PortSetting(Setting("T", dir + "\\")));
            Assert.Matches("^@@SDT@@=\"\\d{8}-\\d{6}\"\r?\n@@CMD@@=\"SYSTEM INF\"\r?\n$", Sent("SYSTEM INF"));

            // 100 ports need four 5x5 pages.
            MainWindowTests.Field<ToolStripButton>(form, "toolStripBtnSocketManager").PerformClick();
            // The boot line's 100 is the port count that sets the layout list to four entries and
            // selects the four-page layout.
            Machine("##BOOTSTART::(SIM-100)::(BOOT)::(100)::(HW1.0)::(FW2.3)::(ENGLISH)");
            ToolStripComboBox layout = MainWindowTests.Field<ToolStripComboBox>(form, "toolStripComboBox2");
            Until(() => layout.Items.Count == 4);
            Assert.Equal("  5x5 4 Pages", layout.SelectedItem);
            // Going back to one page sends a fresh date-time line. Sent consumes it so the execute
            // check sees only its own output.
            layout.SelectedItem = "  5x5 1 Page";
            Sent("@@SDT@@");

            // Picking the function first makes Execute send DISK COPY, with a trailing space
            // inside the quotes.
            MainWindowTests.Field<ToolStripMenuItem>(form, "diskcopyToolStripMenuItem").PerformClick();
            MainWindowTests.Field<ToolStripButton>(form, "toolStripBtnExecute").PerformClick();
            Assert.Matches("^@@SDT@@=\"\\d{8}-\\d{6}\"\r?\n@@CMD@@=\"DISK COPY \"\r?\n$", Sent("@@CMD@@"));
        }

        [Fact]
        public void MachineReportFillsSummaryPanelsAndDeviceListAndWritesCsvAndDetailLog()
        {
            string events = "";
            // Events are recorded as text in firing order, so the whole sequence is checked with
            // one comparison.
            log.OnDeviceEvent += (slot, state) => events += "port" + slot + "=" + state + " ";
            log.OnDeviceInfoBegin += row => events += "begin ";
            log.OnDeviceInfoUpdate += row => events += "update ";
            log.OnDeviceInfoEnd += row => events += "end ";
            Assert.Equal(0, log.PortSetting(Setting("T", dir + "\\")));
            // Consumes the connect output so the final check sees only what followed.
            Sent("SYSTEM INF");

            Machine("###STARTTASK", "Select Function : DISK COPY", "BI:00,  2)SATA CH Active", "SLOG_S::",
                "SRC(A1)(ST1000DM003-1CH162)(W1DEGVKB)(CC43)(1953525168)(512)",
                "TRG(A3)(WDC WD5000AAKX-00ERMA0)(WD-WCAYU1234567)(15.01H15)(976773168)(512)", "SLOG_E::",
                "@@TS@@01ACOPY01 100%120MBs", "#A3 Target CheckSum :1B2C3D4E", "#A3 Target CheckCRC32 :89ABCDEF",
                "SOURCE A1=>(DISK COPY)::(PASS)::S/N:(W1DEGVKB)", "TARGET A3=>(DISK COPY)::(FAIL)::S/N:(WD-WCAYU1234567)",
                "##TASK END", "###ENDTASK");
            string detail = Path.Combine(dir, "T", "Detail");
            // Waits until the detail log holds the report's last line, which shows the whole
            // report was processed.
            Until(() => Directory.GetFiles(detail).Any(f => File.ReadAllText(f).Contains("###ENDTASK")));

            DataGridViewRow[] rows = MainWindowTests.Field<DataGridView>(log, "dgSummary").Rows.Cast<DataGridViewRow>().ToArray();
            // The source is listed as port S and the target tagged A3 as port 2. Both take Disk
            // Copy as their mode from the function line.
            Assert.Equal(new[] { "S|PASS|Disk Copy", "2|FAIL|Disk Copy" }, rows.Select(r => r.Cells["Port"].Value + "|" + r.Cells["Result"].Value + "|" + r.Cells["EraseMode"].Value));
            Assert.Equal("1B2C3D4E", rows[1].Cells["CheckSum"].Value);
            // One device event for port 2 with state 4 comes first, then begin, update and end,
            // each fired once for each of the two rows.
            Assert.Equal("port2=4 begin begin update update end end ", events);
            EraseUnitForm.EraseUnit target = MainWindowTests.Field<EraseUnitForm.EraseUnit[]>(form, "pEraseUnits")[2];
            Assert.Equal("WD-WCAYU1234567", MainWindowTests.Field<RichTextBox>(target, "textBoxSerial").Text);
            Assert.Equal("FAIL", MainWindowTests.Field<DeviceListForm.DeviceListForm>(form, "deviceListForm").Row(2).Cells["Result"].Value);

            // The summary file name is built from the prefix, a date and a four-digit counter.
            // This first file is numbered 0001.
            string[] csv = File.ReadAllLines(Directory.GetFiles(Path.Combine(dir, "T", "Summary"), "T_*_Summary(0001).csv").Single());
            // Three lines, with the two devices' lines second and third.
            Assert.Equal(3, csv.Length);
            Assert.Contains(",W1DEGVKB,", csv[1]);
            Assert.Contains(",FAIL,1B2C3D4E,89ABCDEF,", csv[2]);
            Assert.Contains("Select Function : DISK COPY", File.ReadAllText(Directory.GetFiles(detail).Single()));
            // After the report the PC sent only one more date-time line.
            Assert.Matches("^@@SDT@@=\"\\d{8}-\\d{6}\"\r?\n$", received.ToString());
        }

        [Fact]
        public void PortSettingReturnsTheCodeOfEachConnectError()
        {
            // Each bad input has its own code: 1 for an empty prefix, 2 for an empty path, 3 for a
            // missing folder, 5 for a file already using the prefix's name and 7 for a port path
            // with no device.
            Assert.Equal(1, log.PortSetting(Setting("", dir + "\\")));
            Assert.Equal(2, log.PortSetting(Setting("T", "")));
            Assert.Equal(3, log.PortSetting(Setting("T", dir + "/missing\\")));
            File.WriteAllText(Path.Combine(dir, "F"), "");
            Assert.Equal(5, log.PortSetting(Setting("F", dir + "\\")));
            Assert.Equal(7, log.PortSetting(Setting("T", dir + "\\", dir + "/no-such-tty")));
            Assert.Equal(0, log.PortSetting(Setting("T", dir + "\\")));
            Assert.True(log.ComportIsReady());
            // Connecting while already connected returns 4.
            Assert.Equal(4, log.PortSetting(Setting("T", dir + "\\")));
            Assert.Equal(0, log.PortSetting(new ComportSetting()));
            Assert.False(log.ComportIsReady());
            // A summary file already numbered 9999 for today puts the four-digit counter at its
            // top, and the connect returns 6.
            File.WriteAllText(Path.Combine(dir, "T", "Summary", "T_" + DateTime.Now.ToString("yyyyMMdd") + "_Summary(9999).csv"), "");
            Assert.Equal(6, log.PortSetting(Setting("T", dir + "\\")));
        }
    }
}

/*
 * Drives Form1 end to end. Each test opens the Socket Manager through Form1's own toolbar handler,
 * starts its server on a free loopback port, connects as a board and sends BoardFrames. It then
 * checks the erase panels, the device-list rows and the log. Private members are reached by
 * reflection through MainWindowTests.Field, so renaming one of those fields fails these tests at
 * run time, not at compile time. The test thread is the UI thread, so every wait pumps
 * Application.DoEvents to let the form handle reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EraseManager.Tests
{
    /// <summary>
    /// A board's reports through the Socket Manager that Form1's toolbar opens, its server
    /// started on 127.0.0.1 at a free port.
    /// </summary>
    public class BoardReportTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own Form1. Dispose
        /// closes that form and the board connection.
        /// </summary>
        Form1 form = MainWindowTests.Start();
        TcpClient board;

        public void Dispose()
        {
            MainWindowTests.Close(form);
            if (board != null) board.Close();
        }

        void StartBoard()
        {
            // The private click handler is invoked by reflection so that the Socket Manager form
            // is created the way the toolbar creates it. pSocketManagerForm is read only after
            // this call.
            typeof(Form1).GetMethod("toolStripBtnSocketManager_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, EventArgs.Empty });
            int port = BoardFrames.FreePort();
            // Start must return true. The port from FreePort is free only until this bind.
            Assert.True(MainWindowTests.Field<SocketManager.SocketManagerForm>(form, "pSocketManagerForm").pServer.Start("127.0.0.1", "", port));
            board = BoardFrames.Connect(port);
        }

        void WaitForResult(DataGridViewRow row)
        {
            // Runs up to 200 rounds of 50 ms, about ten seconds. It returns quietly if the Result
            // cell stays empty and leaves the failure to the assertions that follow.
            for (int i = 0; i < 200 && string.IsNullOrEmpty(row.Cells["Result"].Value as string); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void BoardJobEndsWithPassAndFailOnPanelsAndDeviceList()
        {
            StartBoard();
            // What the Socket Manager hands on, and the threads that the reports and the panel
            // countdown's device-list writes come on.
            int ui = Thread.CurrentThread.ManagedThreadId;
            // Gets one tag for each report or cell write that ran off the UI thread, so it stays
            // empty when all of them ran on the UI thread.
            string offUiThread = "";
            Dictionary<byte, ShareMemLib.ResultType> results = new Dictionary<byte, ShareMemLib.ResultType>();
            MainWindowTests.Field<SocketManager.SocketManagerForm>(form, "pSocketManagerForm").OnReceivedMediaStatus += (s, e) =>
            {
                // The dictionary is keyed by slot, so a later report overwrites an earlier one and
                // only each slot's final status is checked.
                results[((ShareMemLib.MediaInfo)s).slotID] = ((ShareMemLib.MediaInfo)s).result;
                if (Thread.CurrentThread.ManagedThreadId != ui) offUiThread += "report ";
            };
            MainWindowTests.Field<DataGridView>(MainWindowTests.Field<DeviceListForm.DeviceListForm>(form, "deviceListForm"), "dataGridViewDevice").CellValueChanged += (s, e) =>
            {
                if (Thread.CurrentThread.ManagedThreadId != ui) offUiThread += "cell ";
            };
            foreach (byte slot in new byte[] { 1, 2 })
            {
                // Status type 1 starts the slot's job. Every status for a slot here carries the
                // same erase type, 2.
                Send(BoardFrames.Status(slot, 1, 2, 0, 0));   // start
                Send(BoardFrames.Summary(slot, "SIM-DISK", "SN" + slot, "FW1", 1000000));
                if (slot == 1) Send(BoardFrames.Frame(0x1095, new byte[] { 1, 0, 0, 0, 60, 0, 0, 0 }));   // 60 s left: the countdown runs
                Send(BoardFrames.Status(slot, 2, 2, 1000000, 500000));
            }
            EraseUnitForm.EraseUnit[] units = MainWindowTests.Field<EraseUnitForm.EraseUnit[]>(form, "pEraseUnits");
            // Only slot 1 has the countdown, so only its progress climbs past the 500000 last
            // reported. The upper bound allows one to ten ticks during the wait.
            Pump(() => units[1].ProgressedNumber > 500000);
            Assert.InRange(units[1].ProgressedNumber, 500001UL, 500010UL);   // a tick counts one second
            Send(BoardFrames.Status(1, 6, 2, 1000000, 1000000));   // 6 is shown as Pass, 5 as Fail
            // Slot 2 ends at 600000 of 1000000 transferred.
            Send(BoardFrames.Status(2, 5, 2, 1000000, 600000));

            // Waits on slot 2 because its end status was sent last.
            WaitForResult(units[2].Row);
            Assert.Equal(new[] { ShareMemLib.ResultType.Pass, ShareMemLib.ResultType.Fail }, new[] { results[1], results[2] });
            // The report handler and the device-list cell writes must all have run on the UI
            // thread.
            Assert.Equal("", offUiThread);
            Assert.Equal("SN1", units[1].Serial);
            Assert.Equal(new object[] { "Pass", "Fail" }, new[] { units[1].Row.Cells["Result"].Value, units[2].Row.Cells["Result"].Value });
            Label pass = MainWindowTests.Field<Label>(units[1], "m_LabelMessage");
            Assert.Equal("Pass", pass.Text);
            Assert.InRange(pass.Bottom, 1, units[1].Height);   // inside the panel's fixed cell
            Assert.Equal("Fail", MainWindowTests.Field<Label>(units[2], "m_LabelMessage").Text);
        }

        [Fact]
        public void BoardReportsOnASlotThatASerialJobBeganEndInItsDeviceListRow()
        {
            // The serial-line message is logged before the socket server exists. The socket
            // reports for slot 2 must then end up in the same device-list row that this job set
            // up.
            MainWindowTests.Field<LogInfoFormControls.LogInfoForm>(form, "logInfoForm1")
                .SetMesage("TRG(A3)(WDC WD5000AAKX-00ERMA0)(WD-WCAYU1234567)(15.01H15)(976773168)(512)\r\n");   // slot 2
            StartBoard();
            Send(BoardFrames.Status(2, 1, 2, 0, 0));
            Send(BoardFrames.Summary(2, "SIM-DISK", "SN2", "FW1", 1000000));
            Send(BoardFrames.Status(2, 6, 2, 1000000, 1000000));

            // The row must show the socket Summary's serial SN2, not the serial carried by the TRG
            // line.
            DataGridViewRow row = MainWindowTests.Field<DeviceListForm.DeviceListForm>(form, "deviceListForm").Row(2);
            WaitForResult(row);
            Assert.Equal(new object[] { "SN2", "Pass" }, new[] { row.Cells["SerialNumber"].Value, row.Cells["Result"].Value });
            Assert.Equal("Pass", MainWindowTests.Field<Label>(MainWindowTests.Field<EraseUnitForm.EraseUnit[]>(form, "pEraseUnits")[2], "m_LabelMessage").Text);
        }

        [Fact]
        public void ChannelLogThatCannotBeWrittenIsReportedAndTheProgramGoesOn()
        {
            // A unique temporary folder is used so that runs do not share log files.
            string dir = Path.Combine(Path.GetTempPath(), "board-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            LogInfoFormControls.LogInfoForm log = MainWindowTests.Field<LogInfoFormControls.LogInfoForm>(form, "logInfoForm1");
            // LogSetting must accept the folder before the server starts.
            Assert.True(log.LogSetting(new Milatix.CommandServer.ComportSetting { sPrefix = "B", sPath = dir + "\\", bUseDate = true, bUseTime = true }));
            StartBoard();
            Send(BoardFrames.Text("AM(0)(1)STARTTASK\r\n"));
            // Waits until channel 1's STARTTASK line has created m_ChannelLog[1], so the channel
            // log exists before its folder is deleted.
            Pump(() => MainWindowTests.Field<LogInfoFormControls.ChannelLog[]>(log, "m_ChannelLog")[1] != null);
            Directory.Delete(dir, true);   // the log folder is gone before the job ends
            Send(BoardFrames.Text("AM(0)(1)ENDTASK\r\n"));
            // The failed write must show up as a [PARSER ERROR] line in the log terminal. Reaching
            // the next line shows that no exception escaped.
            Pump(() => log.rtfTerminal.Text.Contains("[PARSER ERROR]"));
            // The Socket Manager's text pane is off, so its queue stays empty.
            Assert.Empty(MainWindowTests.Field<List<string[]>>(MainWindowTests.Field<SocketManager.SocketManagerForm>(form, "pSocketManagerForm"), "m_MessageArrayList"));
        }

        void Pump(Func<bool> done)
        {
            // Uses the same ten-second pumping loop as WaitForResult, but asserts at the end, so a
            // condition that never holds fails the test.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        void Send(byte[] frame)
        {
            // StartBoard must run first, because board is null until then.
            board.GetStream().Write(frame, 0, frame.Length);
            Thread.Sleep(50);   // one frame per read, as a board sends them
        }
    }
}

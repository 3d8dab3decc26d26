/*
 * Bridges a socket server to shared memory and a Windows Forms window. Server events arrive on
 * worker threads and are marshaled to the UI thread with Invoke. Binary payloads are decoded with
 * Marshal.PtrToStructure and merged into a per-client machine record, which is read from shared
 * memory, changed as a managed copy, written back, and shown in property grids. Text messages are
 * written to a second shared-memory area and queued in a list that a timer drains into a log box.
 * Serial-port and logging choices are not acted on here: they are raised as events to an owner,
 * which reports back through the public UI_, EnableControls and SetSysInfo methods, while
 * m_bCloseForm and m_bWatting coordinate shutdown.
 */
using Milatix.CommandServer;
using ShareMemLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SocketManager
{
    /// <summary>
    /// Holds all state for the socket bridge and the port settings panel. Outward events carry
    /// either a ComportSetting, the server object, a Command, or a single media slot entry as
    /// sender, so subscribers must cast sender to match the event they handle. Closing the window
    /// only hides it; CloseForm is the teardown path.
    /// </summary>
    public class SocketManagerForm : System.Windows.Forms.Form
    {
        #region==== Delegate 委派事件 ========
        /// <summary>
        /// Each delegate has the EventHandler signature, so a server handler can wrap itself and
        /// pass itself through Control.Invoke with sender and e packed into an object array. Invoke
        /// needs a concrete delegate type, and a method group alone cannot be passed.
        /// </summary>
        private delegate void OnServerCreateClientCallback(object sender, EventArgs e);
        private delegate void OnServerRemoveClientCallback(object sender, EventArgs e);
        private delegate void OnServerTimeoutClientCallback(object sender, EventArgs e);
        private delegate void OnServer_OnSendCommandFaildCallback(object sender, EventArgs e);
        private delegate void OnServerReceivedMessageClientCallback(object sender, EventArgs e);
        private delegate void OnServerReceivedIntPtrClientCallback(object sender, EventArgs e);
        private delegate void OnReceivedUnknowClientCallback(object sender, EventArgs e);

        #endregion
        #region event event
        /// <summary>
        /// The form raises these events to its owner. OnLogSetting fires from the socket start
        /// button, OnComportSetting from the open-port button, OnStartSocket after the server
        /// starts, OnGetSysInfo once per try in the sys-info wait, OnDisconnectComport when the
        /// user gives up waiting, and OnFormClose from the tray menu and CloseForm.
        /// </summary>
        public event EventHandler OnStartSocket;
        public event EventHandler OnFormClose;
        public event EventHandler OnComportSetting;
        public event EventHandler OnLogSetting;
        public event EventHandler OnGetSysInfo;
        public event EventHandler OnDisconnectComport;
        public event EventHandler OnCreateClient;
        public event EventHandler OnRemoveClient;
        public event EventHandler OnTimeoutClient;
        public event EventHandler OnSendCommandFaild;
        public event EventHandler OnReceivedMessageClient;
        public event EventHandler OnReceivedIntPtrClient;
        public event EventHandler OnReceivedUnknowClient;
        /// <summary>
        /// The four media events carry one entry of the machine record's mediaInfo array as sender,
        /// taken after the handler has updated it. They are raised on the UI thread, from inside
        /// Server_OnReceivedIntPtrClient.
        /// </summary>
        public event EventHandler OnReceivedMediaInfo;
        public event EventHandler OnReceivedMediaStatus;
        public event EventHandler OnReceivedMediaInit;
        public event EventHandler OnReceivedMediaWait;

        #endregion
        #region=====Event Invoke======
        /// <summary>
        /// Resets the shared-memory record for a newly connected client. It clears it, reads it
        /// back, stamps the connection's IP, MAC and the current time, marks it Free, sets the
        /// state of slots 0 to 127 to Null, then writes it back and refreshes the grid. If the
        /// clear or read fails, the error is logged and nothing is written.
        /// </summary>
        protected void Server_OnCreateClient(object sender, EventArgs e)
        {
            // Server events are raised off the UI thread. Invoke re-enters this same method on the
            // UI thread and blocks the caller until it finishes. The form itself is asked: the log
            // boxes sit on a tab page that Load detaches, and a control without a window handle
            // never reports InvokeRequired.
            if (this.InvokeRequired)
            {
                OnServerCreateClientCallback d = new OnServerCreateClientCallback(Server_OnCreateClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                // A sender of any other type is ignored without a log entry, so the server must
                // pass its ClientManager as sender for the reset to happen.
                if (sender is Milatix.CommandServer.ClientManager)
                {
                    Milatix.CommandServer.ClientManager pClientManager = (Milatix.CommandServer.ClientManager)sender;
                    // The IP text is turned into an index that selects this client's entry in
                    // smTool.MachineInfo. The same lookup is repeated in every handler, so all of
                    // them work on the same record for one sender IP.
                    int nMachineInfo = smTool.GetMachineInfoIndex(pClientManager.IP.ToString());
                    // The clear comes before the read, so the record that is read back starts from
                    // the cleared state rather than from data left by an earlier connection at the
                    // same IP. A nonzero result means failure.
                    int nResult = smTool.MachineInfo[nMachineInfo].ClearMachine(ShareMemType.dbNull_2);
                    if (nResult != 0)
                    {
                        string sClearFail = "Share Memory Fail! MachineInfo Clear Fail!" + System.Environment.NewLine;
                        rtErrorMessage.AppendText(sClearFail);
                        rtErrorMessage.ScrollToCaret();
                        return;
                    }
                    UsedType pMachineInfoType = UsedType.Null;
                    IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                    // ReadMachine fills pMachineInfoIntPtr with a pointer to an unmanaged buffer
                    // that holds the record, and reports the buffer's UsedType through the second
                    // ref argument.
                    nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                    if (nResult != 0)
                    {
                        string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                        rtErrorMessage.AppendText(sReadFail);
                        rtErrorMessage.ScrollToCaret();
                        return;
                    }
                    // PtrToStructure builds a managed copy of the record. Changes to
                    // recMachineInfo do not reach shared memory until StructureToPtr copies the
                    // struct back into the buffer and WriteMachine is called. Every handler below
                    // follows this read–edit–write pattern.
                    ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                    recMachineInfo.clientIP = pClientManager.IP.ToString();
                    recMachineInfo.macAddress = pClientManager.MacAddress;
                    recMachineInfo.eventDateTime = System.DateTime.Now.ToString();
                    // Free matters later: when a busy LED is seen, the LED branch sets a slot to
                    // Ready if usedFlag is Free or Testing, and to Busy only if it is
                    // ReadyForProcess.
                    recMachineInfo.usedFlag = UsedType.Free;
                    UInt32 nSlotID = 0;
                    // The loop indexes mediaInfo from 0 to 127, so the marshaled array must have
                    // at least 128 entries or the indexer throws.
                    for (nSlotID = 0; nSlotID < 128; nSlotID++)
                    {
                        recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Null;
                    }
                    // StructureToPtr is called with fDeleteOld set to true, so marshaled
                    // sub-objects already in the buffer, such as strings or arrays, are freed
                    // before the new values are written. WriteMachine then publishes the buffer to
                    // shared memory.
                    Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                    nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                    // SetMachineData and SetMediaData copy the new record into the pMachineMedia
                    // wrapper. Refresh makes propertyGrid1 repaint whatever object it is showing.
                    pMachineMedia.SetMachineData(recMachineInfo);
                    pMachineMedia.SetMediaData(recMachineInfo);
                    this.propertyGrid1.Refresh();
                }
            }
        }
        /// <summary>
        /// Logs a disconnect line with the time and the client's IP to the error box. The
        /// shared-memory record is left unchanged, so the last known slot states stay visible to
        /// other readers.
        /// </summary>
        protected void Server_OnRemoveClient(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnServerRemoveClientCallback d = new OnServerRemoveClientCallback(Server_OnRemoveClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.ClientManager)
                {
                    Milatix.CommandServer.ClientManager pClientManager = (Milatix.CommandServer.ClientManager)sender;
                    int nMachineInfo = smTool.GetMachineInfoIndex(pClientManager.IP.ToString());
                    // The format "hh-mm-ss" uses a 12-hour clock without AM/PM. For example,
                    // 14:05:09 is logged as "02-05-09", the same text as 02:05:09 in the morning.
                    rtErrorMessage.AppendText(System.DateTime.Now.ToString("hh-mm-ss") + " " + pClientManager.IP.ToString() + " => ClientDisconnect" + System.Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Logs a timeout line in the same format as a disconnect. The machine record is not
        /// changed.
        /// </summary>
        protected void Server_OnTimeoutClient(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnServerTimeoutClientCallback d = new OnServerTimeoutClientCallback(Server_OnTimeoutClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.ClientManager)
                {
                    Milatix.CommandServer.ClientManager pClientManager = (Milatix.CommandServer.ClientManager)sender;
                    int nMachineInfo = smTool.GetMachineInfoIndex(pClientManager.IP.ToString());
                    rtErrorMessage.AppendText(System.DateTime.Now.ToString("hh-mm-ss") + " " + pClientManager.IP.ToString() + " => ClientTimeout" + System.Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Logs a failed command send for the client that raised it. Like the other log-only
        /// handlers, it touches the UI only after Invoke has moved it to the UI thread.
        /// </summary>
        protected void Server_OnSendCommandFaild(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnServer_OnSendCommandFaildCallback d = new OnServer_OnSendCommandFaildCallback(Server_OnSendCommandFaild);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.ClientManager)
                {
                    Milatix.CommandServer.ClientManager pClientManager = (Milatix.CommandServer.ClientManager)sender;
                    int nMachineInfo = smTool.GetMachineInfoIndex(pClientManager.IP.ToString());
                    rtErrorMessage.AppendText(System.DateTime.Now.ToString("hh-mm-ss") + " " + pClientManager.IP.ToString() + " => SendCommandFaild" + System.Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// Handles a text message. The owner is notified first, then the raw MetaData is written to
        /// this client's NormalMsg shared-memory area, split into lines, and queued for the display
        /// timer. If the write fails, the message is neither split nor queued.
        /// </summary>
        protected void Server_OnReceivedMessageClient(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnServerReceivedMessageClientCallback d = new OnServerReceivedMessageClientCallback(Server_OnReceivedMessageClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.Command)
                {
                    // The owner is notified before the shared-memory write, so it still sees the
                    // message when the write then fails and the handler returns.
                    if (this.OnReceivedMessageClient != null)
                    {
                        this.OnReceivedMessageClient(sender, e);
                    }

                    Milatix.CommandServer.Command pCommand = (Milatix.CommandServer.Command)sender;
                    int nMachineInfo = smTool.GetMachineInfoIndex(pCommand.SenderIP.ToString());
                    //write shared memory
                    int nResult = smTool.NormalMsg[nMachineInfo].WriteNormalMsg(ShareMemType.dbNull_1, pCommand.MetaData);
                    if (nResult != 0)
                    {
                        string sWriteFail = "Share Memory Fail! NormalMsg Write Fail!" + System.Environment.NewLine;
                        rtErrorMessage.AppendText(sWriteFail);
                        rtErrorMessage.ScrollToCaret();
                        return;
                    }
                    //分隔unicode碼 00 0d 00 0a
                    string[] sTempStr = pCommand.MetaData.Split(sSeparator, StringSplitOptions.RemoveEmptyEntries);
                    // sTempStr holds the message split on "\r" and "\n" with empty pieces removed,
                    // so "A\r\nB\r\n" becomes ["A", "B"] and blank lines disappear. Before
                    // queueing, the loop waits in 20 ms steps, pumping window messages, while the
                    // display timer has the list flagged for removal.
                    while (m_MessageArrayDelete)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // Only the display timer empties the queue, so nothing is queued while Load
                    // keeps it off.
                    if (this.timerDisplayMessage.Enabled)
                    {
                        // Each queued entry is one message's array of lines. The timer tick adds a
                        // newline after each line and appends each message to the log box as one
                        // block.
                        m_MessageArrayList.Add(sTempStr);
                    }
                }
            }
        }
        /// <summary>
        /// Handles binary commands. CommandType picks a branch; each branch turns IntPtrData into
        /// the matching payload struct, usually loads the client's machine record, updates it,
        /// writes it back and refreshes the grids. The first group of branches runs only while
        /// m_Flag is true, and the second group runs on every call. Several branches can be tested
        /// in one call, but CommandType matches at most one.
        /// </summary>
        protected void Server_OnReceivedIntPtrClient(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnServerReceivedIntPtrClientCallback d = new OnServerReceivedIntPtrClientCallback(Server_OnReceivedIntPtrClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.Command)
                {
                    // Media status request => update to MEDIA_CONTROL_SHARE_MEM
                    //         TargetCommandID = CMD_SEND_CHANNEL_LED_INF; TargetCommandID = 12;
                    //         TargetCommandID = CMD_SEND_DEVICE_CAPACITY_INF; TargetCommandID = 16;
                    //         TargetCommandID = CMD_SEND_PROCESS_MODE_INF; TargetCommandID = 14;
                    //         TargetCommandID = CMD_SEND_PROCESS_INF; TargetCommandID = 20;
                    //         TargetCommandID = CMD_SEND_BOARD_INF; TargetCommandID = 15;
                    //         TargetCommandID = CMD_SEND_DEVICE_STATUS_INF; TargetCommandID = 13;
                    //         TargetCommandID = CMD_SEND_APP_PARA_INF; TargetCommandID = 17;
                    //         TargetCommandID = CMD_SEND_UHAAPP_PARA_INF; TargetCommandID = 18;
                    //         TargetCommandID = CMD_SEND_HANDSHAKEINFO; TargetCommandID = 21;
                    if (this.m_Flag)
                    {
                        #region State = CMD_SEND_CHANNEL_LED_INF
                        // Turns an LED snapshot into slot states. Slot 0 takes its value from
                        // SourceLed. Slots from 1 upward take MaxPortCount consecutive numbers per
                        // slave board, in board order, so slot = 1 + board × MaxPortCount + port
                        // while there is room in mediaInfo.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_CHANNEL_LED_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            Milatix.CommandServer.TSOCKET_MESSAGE_CHANNEL_LED_INF recLedInfo = (Milatix.CommandServer.TSOCKET_MESSAGE_CHANNEL_LED_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(Milatix.CommandServer.TSOCKET_MESSAGE_CHANNEL_LED_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                            // nSlotID is a byte and keeps counting across every board. After the
                            // source slot it is 1, and each port handled adds one, so the
                            // numbering stays the same even when a board is invalid.
                            byte nSlotID = 0;
                            // SourceLed values map to slot 0 as follows: IDLE gives Ready when the
                            // machine is ReadyForProcess and Null otherwise, PASS gives
                            // Completed/AllPass, FAIL gives Completed/AllFailed, and BUSY gives
                            // Ready. Any other value leaves the state and result as read from
                            // shared memory.
                            if (recLedInfo.SourceLed == LedState.LED_STATE_IDLE)
                            {
                                if (recMachineInfo.usedFlag == UsedType.ReadyForProcess)
                                {
                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Ready;
                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                }
                                else
                                {
                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Null;
                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                }
                            }
                            else if (recLedInfo.SourceLed == LedState.LED_STATE_PASS)
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllPass;
                            }
                            else if (recLedInfo.SourceLed == LedState.LED_STATE_FAIL)
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllFailed;
                            }
                            else if (recLedInfo.SourceLed == LedState.LED_STATE_BUSY)
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Ready;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                            }
                            recMachineInfo.mediaInfo[nSlotID].slotID = nSlotID;
                            nSlotID++;

                            int nBoard;
                            // Two bounds stop the board loop: the count the device reports and the
                            // length of the SlaveLed array. Stopping at the shorter one keeps
                            // SlaveLed[nBoard] in range when the device reports more boards than
                            // the array holds.
                            for (nBoard = 0; nBoard < recLedInfo.MaxBoardCount && nBoard < recLedInfo.SlaveLed.Length; nBoard++)
                            {
                                // Bit nBoard of ValidBoard marks whether that board is present.
                                // For example, with ValidBoard = 5 (binary 101), board 0 gives 1,
                                // board 1 gives (5 >> 1) & 1 = 0 and is treated as invalid, and
                                // board 2 gives 1.
                                UInt32 nBoardValid = (uint)(recLedInfo.ValidBoard >> nBoard) & 1;
                                if (nBoardValid == 0)
                                {
                                    int nPort;
                                    // Ports on an invalid board are still given slot numbers,
                                    // marked Invalid with result AllFailed. With MaxPortCount 4
                                    // and board 1 invalid, slots 5–8 become Invalid and board 2
                                    // still starts at slot 9. The second condition stops writes
                                    // past the end of mediaInfo.
                                    for (nPort = 0; nPort < recLedInfo.MaxPortCount && nSlotID < recMachineInfo.mediaInfo.Length; nPort++)
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Invalid;
                                        recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllFailed;
                                        recMachineInfo.mediaInfo[nSlotID].slotID = nSlotID;
                                        nSlotID++;
                                    }
                                }
                                else
                                {
                                    int nPort;
                                    for (nPort = 0; nPort < recLedInfo.MaxPortCount && nSlotID < recMachineInfo.mediaInfo.Length; nPort++)
                                    {
                                        // Each SlaveLed word packs four groups of MaxPortCount
                                        // bits: ready in the lowest group, then fail, then pass,
                                        // then busy. With MaxPortCount 8 and port 2, ready is bit
                                        // 2, fail is bit 10, pass is bit 18 and busy is bit 26.
                                        UInt64 nReadyLED = (uint)(recLedInfo.SlaveLed[nBoard] >> (nPort)) & 1;
                                        UInt64 nPassLED = (uint)(recLedInfo.SlaveLed[nBoard] >> (recLedInfo.MaxPortCount * 2 + nPort)) & 1;
                                        UInt64 nFailLED = (uint)(recLedInfo.SlaveLed[nBoard] >> (recLedInfo.MaxPortCount + nPort)) & 1;
                                        UInt64 nBusyLED = (uint)(recLedInfo.SlaveLed[nBoard] >> (recLedInfo.MaxPortCount * 3 + nPort)) & 1;
                                        // The LEDs are checked in a fixed order: busy first, then
                                        // pass, then fail, then ready. A port with several LEDs
                                        // lit takes the first one in that order, so busy together
                                        // with pass counts as busy.
                                        if (nBusyLED == 1)
                                        {
                                            if (recMachineInfo.usedFlag == UsedType.ReadyForProcess)
                                            {
                                                // startTime is set only while it is still 0, so it
                                                // keeps the first time a busy LED was seen during a
                                                // run. ProcessType 1 in the process-info branch sets
                                                // it to the current time or back to 0 at the start
                                                // of a run.
                                                if (recMachineInfo.mediaInfo[nSlotID].startTime == 0)
                                                {
                                                     recMachineInfo.mediaInfo[nSlotID].startTime = System.DateTime.Now.Ticks;
                                                }
                                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Busy;
                                            }
                                            else if (recMachineInfo.usedFlag == UsedType.Testing || recMachineInfo.usedFlag == UsedType.Free)
                                            {
                                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Ready;
                                            }
                                            recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                        }
                                        else
                                        {
                                            // Any passing port sets the whole machine's progess to
                                            // 100. The port's own state changes only when both
                                            // tests below hold, so a slot whose state is already
                                            // Completed keeps its result, even if that result is
                                            // AllFailed.
                                            if (nPassLED == 1)
                                            {
                                                recMachineInfo.progess = 100;
                                                if (recMachineInfo.mediaInfo[nSlotID].state != ShareMemLib.StateType.Completed && recMachineInfo.mediaInfo[nSlotID].result != ShareMemLib.ResultType.AllPass)
                                                {
                                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllPass;
                                                }
                                                
                                            }
                                            else if (nFailLED == 1)
                                            {
                                                // A failed port is final only while the machine is
                                                // StoppingProcess. There it becomes
                                                // Completed/AllFailed, unless its state is already
                                                // Completed or its result is already AllFailed. In
                                                // any other machine state it becomes WaitTakeout
                                                // with no result yet.
                                                if (recMachineInfo.usedFlag == UsedType.StoppingProcess)
                                                {
                                                    if (recMachineInfo.mediaInfo[nSlotID].state != ShareMemLib.StateType.Completed && recMachineInfo.mediaInfo[nSlotID].result != ShareMemLib.ResultType.AllFailed)
                                                    {
                                                        recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                                        recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllFailed;

                                                    }
                                                }
                                                else
                                                {
                                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.WaitTakeout;
                                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                                }
                                            }
                                            else if (nReadyLED == 1)
                                            {
                                                // A port with only the ready LED lit is marked
                                                // NoProcess with result AllFailed, the same result
                                                // that invalid-board ports get.
                                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.NoProcess;
                                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllFailed;
                                            }
                                            else
                                            {
                                                // With no LED lit, the state and result stay as read
                                                // from shared memory. The only change is that
                                                // startTime is set, when still 0, while the machine
                                                // is ReadyForProcess.
                                                if (nReadyLED == 0 && nPassLED == 0 && nFailLED == 0 && nBusyLED == 0)
                                                {
                                                    if (recMachineInfo.usedFlag == UsedType.ReadyForProcess)
                                                    {
                                                        if (recMachineInfo.mediaInfo[nSlotID].startTime == 0)
                                                        {
                                                            recMachineInfo.mediaInfo[nSlotID].startTime = System.DateTime.Now.Ticks;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (recMachineInfo.usedFlag == UsedType.ReadyForProcess)
                                                    {
                                                        if (recMachineInfo.mediaInfo[nSlotID].startTime == 0)
                                                        {
                                                            recMachineInfo.mediaInfo[nSlotID].startTime = System.DateTime.Now.Ticks;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // slotID is written on every pass, so each entry records
                                        // its own index, which matches the numbering described at
                                        // the top of this branch.
                                        recMachineInfo.mediaInfo[nSlotID].slotID = nSlotID;
                                        nSlotID++;
                                    }
                                }
                            }

                            // The updated copy goes back into the buffer and to shared memory
                            // before the grids are refreshed, so the grid shows exactly what was
                            // published.
                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();

                            // The raw LED struct is kept for propertyGrid2. That grid sits on the
                            // LED tab page, which Load detaches from the tab control.
                            pMachineLed.ChannelLed = recLedInfo;
                            this.propertyGrid2.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_DEVICE_CAPACITY_INF
                        // Stores a slot's capacity and device identity strings. The slot is found
                        // from ChannelIndex, and how it is mapped depends on the modelName that
                        // the device-status branch stored earlier. If that branch has not run,
                        // modelName matches none of the names and the ChannelIndex + 1 fallback is
                        // used.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_DEVICE_CAPACITY_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            Milatix.CommandServer.TSOCKET_MESSAGE_DEVICE_CAPACITY_INF recCapacityInfo = (Milatix.CommandServer.TSOCKET_MESSAGE_DEVICE_CAPACITY_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(Milatix.CommandServer.TSOCKET_MESSAGE_DEVICE_CAPACITY_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                            // Channel Number
                            // 0 = B0 = Reserve
                            // 1 = B1 = Slot 0 on BoardIndex 0
                            // 2 = B2 = Slot 0 on BoardIndex 1
                            // 3 = B3 = Slot 0 on BoardIndex 2
                            // 4 = B4 = Slot 0 on BoardIndex 3
                            // 5 = B5 = Reserve
                            // 6 = B6 = Reserve
                            // 7 = B7 = Reserve
                            // 8 = B8 = Slot 1 on BoardIndex 0
                            // 9 = B9 = Slot 1 on BoardIndex 1
                            // 10 = B10 = Slot 1 on BoardIndex 2
                            // 11 = B11 = Slot 1 on BoardIndex 3
                            // 12 = B12 = Reserve
                            // 13 = B13 = Reserve
                            // 14 = B14 = Reserve
                            //     :
                            //     :
                            // 111 = B111 = Slot 30 on BoardIndex 2
                            // 112 = B112 = Slot 30 on BoardIndex 3
                            // 113 = B113 = Reserve
                            // 114 = B114 = Reserve
                            // 115 = B115 = Reserve
                            // 116 = B116 = Slot 31 on BoardIndex 0
                            // 117 = B117 = Slot 31 on BoardIndex 1
                            // 118 = B118 = Slot 31 on BoardIndex 2
                            // 119 = B119 = Slot 31 on BoardIndex 3
                            // 120 m_bAverageTimeUpdate = 1
                            // 121 m_AverageTimeMember=0
                            // 122 m_isSSDUpdate = 1
                            int nSlotID = -1;
                            // For the first two model names, only the three highest channel
                            // indices listed for each model are sent to slot 0. Every other
                            // channel index of those models drops to the ChannelIndex + 1
                            // fallback. The five names in the third test map ChannelIndex straight
                            // to the slot, with no offset.
                            if(recMachineInfo.modelName == "USB120M")
                            {
                                if(recCapacityInfo.ChannelIndex == 120 || recCapacityInfo.ChannelIndex == 121 || recCapacityInfo.ChannelIndex == 122)
                                {
                                    nSlotID = 0;
                                }
                            }
                            else if(recMachineInfo.modelName == "USB40M")
                            {
                                if (recCapacityInfo.ChannelIndex == 40 || recCapacityInfo.ChannelIndex == 41 || recCapacityInfo.ChannelIndex == 42)
                                {
                                    nSlotID = 0;
                                }
                            }
                            else if (recMachineInfo.modelName == "UHA15" || recMachineInfo.modelName == "UHA15F" || recMachineInfo.modelName == "UHA9" || recMachineInfo.modelName == "UHA9F" || recMachineInfo.modelName == "UHA4")
                            {
                                nSlotID = recCapacityInfo.ChannelIndex;
                            }
                            // Example of the fallback: ChannelIndex 5 becomes slot 6. Because of
                            // the +1 shift, slot 0 is reached only through the model-specific
                            // cases above.
                            if (nSlotID == -1)
                            {
                                //not 120,121,122 => old protocol (period 1~64)
                                nSlotID = recCapacityInfo.ChannelIndex + 1;
                            }
                            // An index outside mediaInfo ends the handler before anything is
                            // written, so the report is dropped and the shared record stays as it
                            // was.
                            if (nSlotID < 0 || nSlotID >= recMachineInfo.mediaInfo.Length)
                            {
                                return;
                            }

                            //add 0 ending Lenght
                            if(recCapacityInfo.VendorName[recCapacityInfo.VendorName.Length - 1] !=0)
                            {
                                // The last byte of each fixed-size field is forced to zero, so
                                // each buffer ends with a terminator whatever the device sent.
                                recCapacityInfo.VendorName[recCapacityInfo.VendorName.Length - 1] = 0;
                            }
                            if (recCapacityInfo.ModelName[recCapacityInfo.ModelName.Length - 1] != 0)
                            {
                                recCapacityInfo.ModelName[recCapacityInfo.ModelName.Length - 1] = 0;
                            }
                            if (recCapacityInfo.SerialNumber[recCapacityInfo.SerialNumber.Length - 1] != 0)
                            {
                                recCapacityInfo.SerialNumber[recCapacityInfo.SerialNumber.Length - 1] = 0;
                            }
                            if (recCapacityInfo.FirmwareVersion[recCapacityInfo.FirmwareVersion.Length - 1] != 0)
                            {
                                recCapacityInfo.FirmwareVersion[recCapacityInfo.FirmwareVersion.Length - 1] = 0;
                            }

                            // Encoding.Default.GetString decodes the whole fixed-length array, so
                            // any zero padding stays in the strings as '\0' characters. The
                            // summary branch further down removes them with Replace and Trim.
                            recMachineInfo.mediaInfo[nSlotID].capacity = recCapacityInfo.TotalCapacity;
                            recMachineInfo.mediaInfo[nSlotID].Vender = Encoding.Default.GetString(recCapacityInfo.VendorName);
                            recMachineInfo.mediaInfo[nSlotID].Model = Encoding.Default.GetString(recCapacityInfo.ModelName);
                            recMachineInfo.mediaInfo[nSlotID].Serial = Encoding.Default.GetString(recCapacityInfo.SerialNumber);
                            recMachineInfo.mediaInfo[nSlotID].Firmware = Encoding.Default.GetString(recCapacityInfo.FirmwareVersion);

                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_PROCESS_MODE_INF
                        // Takes the machine's progress from the process-mode payload. For example,
                        // nCurLba 500 with nTotalCapacity 2000 gives 500 / 2000 × 100 = 25. A
                        // total of 0 sets progress to 0, so no division is done.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_PROCESS_MODE_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_PROCESS_MODE_INF recModeInfo = (TSOCKET_MESSAGE_PROCESS_MODE_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_PROCESS_MODE_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                            recMachineInfo.dataCapacity = recModeInfo.nTotalCapacity;
                            if (recMachineInfo.dataCapacity == 0)
                            {
                                recMachineInfo.progess = 0;
                            }
                            else
                            {
                                recMachineInfo.progess = ((float)recModeInfo.nCurLba / (float)recModeInfo.nTotalCapacity) * 100;
                                // A value above 100, meaning the current LBA is past the total, is
                                // clamped to 100, and the machine is switched to StoppingProcess
                                // at the same time. A value of exactly 100 is stored as it is and
                                // does not change usedFlag.
                                if (recMachineInfo.progess > 100)
                                {
                                    recMachineInfo.progess = 100;
                                    recMachineInfo.usedFlag = UsedType.StoppingProcess;
                                }
                            }

                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_PROCESS_INF
                        // Changes machine and slot timing according to ProcessType. excuteFunction
                        // is copied for every ProcessType, including values that match no case
                        // below; for those values nothing else changes before the write-back.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_PROCESS_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_PROCESS_INF recProcessInfo = (TSOCKET_MESSAGE_PROCESS_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_PROCESS_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                            Int32 nSlotID = 0;
                            recMachineInfo.excuteFunction = recProcessInfo.ProcessMode;
                            // ProcessType 1 sets ReadyForProcess and progress 0. Slots whose state
                            // is Ready get startTime set to now, all other slots get startTime 0,
                            // and every stopTime is cleared, so the LED branch can later stamp
                            // slots that turn busy.
                            if (recProcessInfo.ProcessType == 1)
                            {
                                recMachineInfo.usedFlag = UsedType.ReadyForProcess;
                                recMachineInfo.progess = 0;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    if (recMachineInfo.mediaInfo[nSlotID].state == ShareMemLib.StateType.Ready)
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].startTime = System.DateTime.Now.Ticks;
                                    }
                                    else
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].startTime = 0;
                                    }
                                    recMachineInfo.mediaInfo[nSlotID].stopTime = 0;
                                }
                            }
                            else if (recProcessInfo.ProcessType == 2)
                            {
                                recMachineInfo.usedFlag = UsedType.Testing;
                                recMachineInfo.progess = 0;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    recMachineInfo.mediaInfo[nSlotID].startTime = 0;
                                    recMachineInfo.mediaInfo[nSlotID].stopTime = 0;
                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;// Result Not Test.
                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Null;
                                }
                            }
                            else if (recProcessInfo.ProcessType == 3)
                            {
                                recMachineInfo.usedFlag = UsedType.StoppingProcess;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    if (recMachineInfo.mediaInfo[nSlotID].startTime != 0 && recMachineInfo.mediaInfo[nSlotID].stopTime == 0)
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].stopTime = System.DateTime.Now.Ticks;
                                    }
                                }
                            }
                            else if (recProcessInfo.ProcessType == 4)
                            {
                                recMachineInfo.usedFlag = UsedType.StoppingProcess;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    if (recMachineInfo.mediaInfo[nSlotID].startTime != 0 && recMachineInfo.mediaInfo[nSlotID].stopTime == 0)
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].stopTime = System.DateTime.Now.Ticks;
                                    }
                                }
                            }
                            else if (recProcessInfo.ProcessType == 0x83)
                            {
                                recMachineInfo.usedFlag = UsedType.StoppingProcess;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    if (recMachineInfo.mediaInfo[nSlotID].startTime != 0)
                                    {
                                        recMachineInfo.mediaInfo[nSlotID].stopTime = System.DateTime.Now.Ticks;
                                    }
                                }
                            }
                            else if(recProcessInfo.ProcessType == 0x84)
                            {
                                recMachineInfo.usedFlag = UsedType.Testing;
                                nSlotID = 0;
                                for (nSlotID = 0; nSlotID < 128; nSlotID++)
                                {
                                    recMachineInfo.mediaInfo[nSlotID].startTime = 0;
                                    recMachineInfo.mediaInfo[nSlotID].stopTime = 0;
                                    recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;// Result Not Test.
                                    recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Null;
                                }
                            }

                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_BOARD_INF
                        // Copies the board's identity and version fields into the machine record.
                        // The device's alias name is stored in machineName; the client-info branch
                        // stores its own descriptor in aliasName.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_BOARD_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_BOARD_INF recBoardInfo = (TSOCKET_MESSAGE_BOARD_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_BOARD_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                            recMachineInfo.boardType = recBoardInfo.BoardType;
                            recMachineInfo.machineName = Encoding.Default.GetString(recBoardInfo.AliasName);
                            recMachineInfo.appVersion = Encoding.Default.GetString(recBoardInfo.AppVersion);
                            recMachineInfo.appVersionBuild = Encoding.Default.GetString(recBoardInfo.AppVersionBuild);
                            recMachineInfo.appVersionAdd = recBoardInfo.AppVersionAdd;
                            recMachineInfo.maxChannelCount = recBoardInfo.MaxChannelCount;
                            recMachineInfo.maxSlaveBoardCount = recBoardInfo.MaxSlaveBoardCount;
                            recMachineInfo.maxSlaveBoardChannelCount = recBoardInfo.MaxSlaveBoardChannelCount;
                            recMachineInfo.slaveBoardValid = recBoardInfo.SlaveBoardValid;
                            recMachineInfo.masterBoardVersion = recBoardInfo.MasterBoardVersion;
                            int i;
                            // Exactly 12 slave-board versions are copied, so both
                            // SlaveBoardVersion in the payload and slaveBoardVersion in the record
                            // must hold at least 12 entries, or the loop throws.
                            for (i = 0; i < 12; i++)
                            {
                                recMachineInfo.slaveBoardVersion[i] = recBoardInfo.SlaveBoardVersion[i];
                            }

                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_DEVICE_STATUS_INF
                        // Stores the model name derived from MasterType. The capacity branch above
                        // reads this name to map channels to slots, so a device-status report
                        // should arrive before capacity reports. A MasterType not listed leaves
                        // modelName as "" and overwrites any name stored before.
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_DEVICE_STATUS_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_DEVICE_STATUS_INF recStatusInfo = (TSOCKET_MESSAGE_DEVICE_STATUS_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_DEVICE_STATUS_INF));

                            string modelName = "";
                            #region === MasterBoard Type ===
                            if (recStatusInfo.MasterType == 0x01) // => USB120M
                            {
                                modelName = "USB120M";
                            }
                            else if (recStatusInfo.MasterType == 0x02) // => USB40M
                            {
                                modelName = "USB40M";
                            }
                            else if (recStatusInfo.MasterType == 0x10) // => UHA15
                            {
                                modelName = "UHA15";
                            }
                            else if (recStatusInfo.MasterType == 0x11) // => UHA15F
                            {
                                modelName = "UHA15F";
                            }
                            else if (recStatusInfo.MasterType == 0x12) // => UHA9
                            {
                                modelName = "UHA9";
                            }
                            else if (recStatusInfo.MasterType == 0x13) // => UHA9F
                            {
                                modelName = "UHA9F";
                            }
                            else if (recStatusInfo.MasterType == 0x14) // => UHA4
                            {
                                modelName = "UHA4";
                            }
                            #endregion
                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                            recMachineInfo.modelName = modelName;
                            
                            
                            #region === Slot:0 ~ 31 ===
                            // These six strings start with fixed labels. For the first master
                            // type, one character is added per channel, giving 60 characters each.
                            string sProcessStart = "DEV_START  =";
                            string sProcessRetry = "DEV_READY  =";
                            string sProcessSuccess = "DEV_SUCCESS=";
                            string sProcessFailed = "DEV_FAILED =";
                            string sProcessRepetition = "DEV_START_T=";
                            string sProcessInterval = "DEV_STOP_T =";
                            if (recStatusInfo.MasterType == 0x01) // => USB120M
                            {
                                int i = 0;
                                // Bit i of each Lo word belongs to slot i + 1, so bit 0 describes
                                // slot 1. The start and stop strings get '1' where that slot's
                                // startTime or stopTime is still 0 and '0' where it is set.
                                for (i = 0; i < 60; i++)
                                {
                                    int j = i + 1;
                                    UInt64 nProcessStart = (uint)(recStatusInfo.ProcessStartLo >> (i)) & 1;
                                    UInt64 nProcessRetry = (uint)(recStatusInfo.ProcessRetryLo >> (i)) & 1;
                                    UInt64 nProcessSuccess = (uint)(recStatusInfo.ProcessSuccessLo >> (i)) & 1;
                                    UInt64 nProcessFailed = (uint)(recStatusInfo.ProcessFailedLo >> (i)) & 1;
                                    if (nProcessStart == 1)
                                    {
                                        sProcessStart += "1";
                                    }
                                    else
                                    {
                                        sProcessStart += "0";
                                    }
                                    if (nProcessRetry == 1)
                                    {
                                        sProcessRetry += "1";
                                    }
                                    else
                                    {
                                        sProcessRetry += "0";
                                    }
                                    if (nProcessSuccess == 1)
                                    {
                                        sProcessSuccess += "1";
                                    }
                                    else
                                    {
                                        sProcessSuccess += "0";
                                    }
                                    if (nProcessFailed == 1)
                                    {
                                        sProcessFailed += "1";
                                    }
                                    else
                                    {
                                        sProcessFailed += "0";
                                    }
                                    if (recMachineInfo.mediaInfo[j].startTime == 0)
                                    {
                                        sProcessRepetition += "1";
                                    }
                                    else
                                    {
                                        sProcessRepetition += "0";
                                    }
                                    if (recMachineInfo.mediaInfo[j].stopTime == 0)
                                    {
                                        sProcessInterval += "1";
                                    }
                                    else
                                    {
                                        sProcessInterval += "0";
                                    }
                                }
                                sProcessStart += System.Environment.NewLine;
                                sProcessRetry += System.Environment.NewLine;
                                sProcessSuccess += System.Environment.NewLine;
                                sProcessFailed += System.Environment.NewLine;
                                // The Hi words cover positions 0 to 60, and position i maps to
                                // slot i + 61. So i = 0 is slot 61, i = 59 is slot 120, and i = 60
                                // would be 121, which is wrapped to slot 0.
                                for (i = 0; i < 61; i++)
                                {
                                    int j = i + 61;
                                    if(j == 121)
                                    {
                                        j = 0;
                                    }
                                    UInt64 nProcessStart = (uint)(recStatusInfo.ProcessStartHi >> (i)) & 1;
                                    UInt64 nProcessRetry = (uint)(recStatusInfo.ProcessRetryHi >> (i)) & 1;
                                    UInt64 nProcessSuccess = (uint)(recStatusInfo.ProcessSuccessHi >> (i)) & 1;
                                    UInt64 nProcessFailed = (uint)(recStatusInfo.ProcessFailedHi >> (i)) & 1;
                                }
                            }
                            else if (recStatusInfo.MasterType == 0x02) // => USB40M
                            {
                                // For the second master type, 41 positions of the Lo words are
                                // read. Position i maps to slot i + 1, except position 40, where
                                // 41 wraps to slot 0.
                                int i = 0;
                                for (i = 0; i < 41; i++)
                                {
                                    UInt64 nProcessStart = (uint)(recStatusInfo.ProcessStartLo >> (i)) & 1;
                                    UInt64 nProcessRetry = (uint)(recStatusInfo.ProcessRetryLo >> (i)) & 1;
                                    UInt64 nProcessSuccess = (uint)(recStatusInfo.ProcessSuccessLo >> (i)) & 1;
                                    UInt64 nProcessFailed = (uint)(recStatusInfo.ProcessFailedLo >> (i)) & 1;
                                    int j = i + 1;
                                    if(j==41)
                                    {
                                        j = 0;
                                    }
                                }
                            }
                            #endregion
                            
                            // The only field this branch changes in the record is modelName, so
                            // the write-back publishes the new model name and leaves slot data as
                            // read.
                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            pMachineMedia.SetMachineData(recMachineInfo);
                            pMachineMedia.SetMediaData(recMachineInfo);
                            this.propertyGrid1.Refresh();
                        }
                        #endregion
                        #region State = CMD_SEND_APP_PARA_INF
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_APP_PARA_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_APP_PARA_INF recModeInfo = (TSOCKET_MESSAGE_APP_PARA_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_APP_PARA_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        }
                        #endregion
                        #region State = CMD_SEND_UHAAPP_PARA_INF
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_UHAAPP_PARA_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TSOCKET_MESSAGE_UHAAPP_PARA_INF recModeInfo = (TSOCKET_MESSAGE_UHAAPP_PARA_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_UHAAPP_PARA_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        }
                        #endregion
                        #region State = CMD_SEND_HANDSHAKEINFO
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_HANDSHAKEINFO)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        }
                        #endregion
                    }
                    // Media status report => update to MEDIA_CONTROL_SHARE_MEM
                    //         TargetCommandID = CMD_SEND_CLIENT_INF; TargetCommandID = 19;
                    //         TargetCommandID = CMD_SEND_ECB_DC_APP_PARA_INF; TargetCommandID = 23;
                    //         TargetCommandID = CMD_SEND_ECB_DC_APP_PARA_PART_INF; TargetCommandID = 24;
                    //         TargetCommandID = CMD_SEND_ECB_BOARD_INF; TargetCommandID = 25;
                    //         TargetCommandID = CMD_SEND_ECB_DC_DEVICE_SUMMARY_INF; TargetCommandID = 29;
                    //         TargetCommandID = CMD_SEND_ECB_DC_DEVICE_STATUS_INF; TargetCommandID = 30;
                    //         TargetCommandID = CMD_SEND_ECB_DC_DEVICE_ESTIMATED_INF; TargetCommandID = 31;
                    #region State = CMD_SEND_CLIENT_INF
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_CLIENT_INF ||
                        ((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_CLIENT_INF)
                    {
                        // Client-info messages are handled whether m_Flag is set or not. Both
                        // command types share the client-info payload layout, and the record is
                        // filled with the IP and MAC the device reports about itself.
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TSOCKET_MESSAGE_CLIENT_INF recClientInfo = (TSOCKET_MESSAGE_CLIENT_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TSOCKET_MESSAGE_CLIENT_INF));

                        //read shared memory
                        int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        UsedType pMachineInfoType = UsedType.Null;
                        IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                        int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                        if (nResult != 0)
                        {
                            string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                            rtErrorMessage.AppendText(sReadFail);
                            rtErrorMessage.ScrollToCaret();
                            return;
                        }
                        ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                        // "{0:0}" prints each byte in decimal with no padding, and "{0:X2}" prints
                        // two uppercase hex digits. So a byte of 10 becomes "10" in the IP string
                        // and "0A" in the MAC string.
                        string sClientIP = string.Format("{0:0}", recClientInfo.ClientIpAddress[0]) + "." + string.Format("{0:0}", recClientInfo.ClientIpAddress[1]) + "." + string.Format("{0:0}", recClientInfo.ClientIpAddress[2]) + "." + string.Format("{0:0}", recClientInfo.ClientIpAddress[3]);
                        string sClientMac = string.Format("{0:X2}", recClientInfo.MacAddress[0]) + ":" + string.Format("{0:X2}", recClientInfo.MacAddress[1]) + ":" + string.Format("{0:X2}", recClientInfo.MacAddress[2]) + ":" + string.Format("{0:X2}", recClientInfo.MacAddress[3]) + ":" + string.Format("{0:X2}", recClientInfo.MacAddress[4]) + ":" + string.Format("{0:X2}", recClientInfo.MacAddress[5]);
                        recMachineInfo.clientIP = sClientIP;
                        recMachineInfo.macAddress = sClientMac;
                        recMachineInfo.aliasName = Encoding.Default.GetString(recClientInfo.Descriptor);

                        // The server's entry is looked up by the connection's SenderIP, not by the
                        // IP in the payload. The MAC is stored against the address the socket
                        // actually uses, even when the device reports a different one.
                        this.pServer.SetMacAddress(((Milatix.CommandServer.Command)sender).SenderIP.ToString(), sClientMac);

                        Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                        nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);
                        pMachineMedia.SetMachineData(recMachineInfo);
                        pMachineMedia.SetMediaData(recMachineInfo);
                        this.propertyGrid1.Refresh();
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_DC_APP_PARA_INF
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_DC_APP_PARA_INF)
                    {
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TECB_MESSAGE_DC_APP_PARA_INF recModeInfo = (TECB_MESSAGE_DC_APP_PARA_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_DC_APP_PARA_INF));

                        string s1 = recModeInfo.ToString();
                        int n1 = s1.Length;
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_DC_APP_PARA_PART_INF
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_DC_APP_PARA_PART_INF)
                    {
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TECB_MESSAGE_DC_APP_PARA_PART_INF recModeInfo = (TECB_MESSAGE_DC_APP_PARA_PART_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_DC_APP_PARA_PART_INF));

                        string s1 = recModeInfo.ToString();
                        int n1 = s1.Length;
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_BOARD_INF
                    // Handles the board report for this message family. It copies the same
                    // identity and version fields as the board-info branch, but no channel counts
                    // or slave versions, and it also stores boardIndex.
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_BOARD_INF)
                    {
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TECB_MESSAGE_BOARD_INF recBoardInfo = (TECB_MESSAGE_BOARD_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_BOARD_INF));

                        //read shared memory
                        int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        UsedType pMachineInfoType = UsedType.Null;
                        IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                        int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                        if (nResult != 0)
                        {
                            string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                            rtErrorMessage.AppendText(sReadFail);
                            rtErrorMessage.ScrollToCaret();
                            return;
                        }
                        ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));
                        recMachineInfo.boardType = recBoardInfo.BoardType;

                        recMachineInfo.boardIndex = recBoardInfo.BoardIndex;

                        recMachineInfo.machineName = Encoding.Default.GetString(recBoardInfo.AliasName);
                        recMachineInfo.appVersion = Encoding.Default.GetString(recBoardInfo.AppVersion);
                        recMachineInfo.appVersionBuild = Encoding.Default.GetString(recBoardInfo.AppVersionBuild);
                        recMachineInfo.appVersionAdd = recBoardInfo.AppVersionAdd;

                        Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                        nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                        pMachineMedia.SetMachineData(recMachineInfo);
                        pMachineMedia.SetMediaData(recMachineInfo);
                        this.propertyGrid1.Refresh();
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_DC_DEVICE_SUMMARY_INF
                    // Fills one slot's capacity and identity strings from a device summary.
                    // DcDeviceID is used directly as the slot index, with no +1 shift, unlike the
                    // capacity fallback. An index out of range drops the report. After the write,
                    // OnReceivedMediaInfo hands the updated slot to the owner.
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_DC_DEVICE_SUMMARY_INF)
                    {
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TECB_MESSAGE_DC_DEVICE_SUMMARY_INF recStatusInfo = (TECB_MESSAGE_DC_DEVICE_SUMMARY_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_DC_DEVICE_SUMMARY_INF));

                        //read shared memory
                        int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        UsedType pMachineInfoType = UsedType.Null;
                        IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                        int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                        if (nResult != 0)
                        {
                            string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                            rtErrorMessage.AppendText(sReadFail);
                            rtErrorMessage.ScrollToCaret();
                            return;
                        }
                        ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                        // Channel Number
                        // Slot 0 = DcDeviceID = 0 => ChannelNumber = 1
                        int nSlotID = recStatusInfo.DcDeviceID;
                        if (nSlotID < 0 || nSlotID >= recMachineInfo.mediaInfo.Length)
                        {
                            return;
                        }
                        recMachineInfo.mediaInfo[nSlotID].slotID = ((byte)nSlotID);
                        recMachineInfo.mediaInfo[nSlotID].capacity = recStatusInfo.PhyCapacity;
                        // The four strings are cleared first, so an empty array in the payload
                        // leaves an empty string instead of the previous device's text.
                        recMachineInfo.mediaInfo[nSlotID].Vender = "";
                        recMachineInfo.mediaInfo[nSlotID].Model = "";
                        recMachineInfo.mediaInfo[nSlotID].Serial = "";
                        recMachineInfo.mediaInfo[nSlotID].Firmware = "";

                        if (recStatusInfo.VendorName.Length > 0)
                        {
                            // Decoding, then removing every '\0', then trimming turns zero padding
                            // into nothing. For example, the bytes "AB\0\0 " become "AB". Because
                            // Replace removes all '\0', a zero between words would join them.
                            recMachineInfo.mediaInfo[nSlotID].Vender = Encoding.Default.GetString(recStatusInfo.VendorName, 0, recStatusInfo.VendorName.Length);
                            recMachineInfo.mediaInfo[nSlotID].Vender = recMachineInfo.mediaInfo[nSlotID].Vender.Replace("\0", string.Empty);
                            recMachineInfo.mediaInfo[nSlotID].Vender = recMachineInfo.mediaInfo[nSlotID].Vender.Trim();
                       }
                        if (recStatusInfo.ModelName.Length > 0)
                        {
                            recMachineInfo.mediaInfo[nSlotID].Model = Encoding.Default.GetString(recStatusInfo.ModelName, 0, recStatusInfo.ModelName.Length);
                            recMachineInfo.mediaInfo[nSlotID].Model = recMachineInfo.mediaInfo[nSlotID].Model.Replace("\0", string.Empty);
                            recMachineInfo.mediaInfo[nSlotID].Model = recMachineInfo.mediaInfo[nSlotID].Model.Trim();
                       }
                        if (recStatusInfo.SerialNumber.Length > 0)
                        {
                            recMachineInfo.mediaInfo[nSlotID].Serial = Encoding.Default.GetString(recStatusInfo.SerialNumber, 0, recStatusInfo.SerialNumber.Length);
                            recMachineInfo.mediaInfo[nSlotID].Serial = recMachineInfo.mediaInfo[nSlotID].Serial.Replace("\0", string.Empty);
                            recMachineInfo.mediaInfo[nSlotID].Serial = recMachineInfo.mediaInfo[nSlotID].Serial.Trim();
                       }
                        if (recStatusInfo.FirmwareVersion.Length > 0)
                        {
                            recMachineInfo.mediaInfo[nSlotID].Firmware = Encoding.Default.GetString(recStatusInfo.FirmwareVersion, 0, recStatusInfo.FirmwareVersion.Length);
                            recMachineInfo.mediaInfo[nSlotID].Firmware = recMachineInfo.mediaInfo[nSlotID].Firmware.Replace("\0", string.Empty);
                            recMachineInfo.mediaInfo[nSlotID].Firmware = recMachineInfo.mediaInfo[nSlotID].Firmware.Trim();
                       }

                        Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                        nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);


                        pMachineMedia.SetMachineData(recMachineInfo);
                        pMachineMedia.SetMediaData(recMachineInfo);
                        this.propertyGrid1.Refresh();
                        this.OnReceivedMediaInfo(recMachineInfo.mediaInfo[nSlotID], EventArgs.Empty);
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_DC_DEVICE_STATUS_INF
                    // If anything in the status branch throws, such as marshaling or an owner's
                    // event handler, the exception is caught and shown in a message box. The
                    // record may then have been left unwritten, and the estimated-time branch
                    // below is still tested.
                    try
                    {
                        if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_DC_DEVICE_STATUS_INF)
                        {
                            IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                            TECB_MESSAGE_DC_DEVICE_STATUS_INF recStatusInfo = (TECB_MESSAGE_DC_DEVICE_STATUS_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_DC_DEVICE_STATUS_INF));

                            //read shared memory
                            int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                            UsedType pMachineInfoType = UsedType.Null;
                            IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                            int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                            if (nResult != 0)
                            {
                                string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                                rtErrorMessage.AppendText(sReadFail);
                                rtErrorMessage.ScrollToCaret();
                                return;
                            }
                            ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                            // Channel Number
                            // Slot 0 = DcDeviceID = 0 => ChannelNumber = 1
                            // DcDeviceID is a byte, so only the upper bound needs checking.
                            byte nSlotID = recStatusInfo.DcDeviceID;
                            if (nSlotID >= recMachineInfo.mediaInfo.Length)
                            {
                                return;
                            }
                            recMachineInfo.mediaInfo[nSlotID].slotID = nSlotID;
                            recMachineInfo.mediaInfo[nSlotID].capacity = recStatusInfo.TotalCapacity;
                            recMachineInfo.mediaInfo[nSlotID].copyedSector = recStatusInfo.TotalXferLba;
                            // errorCode is EraseType plus a bus flag: 0x10 for IDE, or 0x20 for
                            // SATA when the device is not IDE. IDE wins if both are set. For
                            // example, EraseType 3 on SATA gives 0x23. The byte addition wraps
                            // past 255 without an error.
                            byte nErrorCode = recStatusInfo.EraseType;
                            if (recStatusInfo.IsIdeDevice > 0)
                            {
                                nErrorCode += 0x10;
                            }
                            else if (recStatusInfo.IsSataDevice > 0)
                            {
                                nErrorCode += 0x20;
                            }

                            recMachineInfo.mediaInfo[nSlotID].errorCode = nErrorCode;
                            // StatusType 0 fully resets the slot, including its identity strings,
                            // and raises OnReceivedMediaWait. It is a separate if, not part of the
                            // chain below, so the chain is still tested, but none of its cases
                            // match 0.
                            if (recStatusInfo.StatusType == 0) //StatusType(uint8) => InvalidDevice
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.NoProcess;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                recMachineInfo.mediaInfo[nSlotID].capacity = 0;
                                recMachineInfo.mediaInfo[nSlotID].copyedSector = 0;
                                recMachineInfo.mediaInfo[nSlotID].errorCode = 0;
                                recMachineInfo.mediaInfo[nSlotID].process = 0;
                                recMachineInfo.mediaInfo[nSlotID].Vender = "";
                                recMachineInfo.mediaInfo[nSlotID].Model = "";
                                recMachineInfo.mediaInfo[nSlotID].Serial = "";
                                recMachineInfo.mediaInfo[nSlotID].Firmware = "";
                                recMachineInfo.mediaInfo[nSlotID].startTime = 0;
                                recMachineInfo.mediaInfo[nSlotID].stopTime = 0;
                                recMachineInfo.mediaInfo[nSlotID].averageSpeed = 0;
                                recMachineInfo.mediaInfo[nSlotID].realSpeed = recMachineInfo.mediaInfo[nSlotID].averageSpeed;
                                this.OnReceivedMediaWait(recMachineInfo.mediaInfo[nSlotID], EventArgs.Empty);
                            }
                            // StatusType values map as follows: 1 resets counters and times but
                            // keeps the identity strings, then raises OnReceivedMediaInit; 2, 3
                            // and 8 mean Busy; 4 means Completed/PassExceptional; 5 means
                            // Completed/AllFailed; 6 means Completed/AllPass. Other values, such
                            // as 7, leave state and result unchanged, while capacity and counters
                            // are still updated.
                            if (recStatusInfo.StatusType == 1) //StatusType(uint8) => PredictiveFailAnalysisDeviceNotReady
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Ready;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                                recMachineInfo.mediaInfo[nSlotID].capacity = 0;
                                recMachineInfo.mediaInfo[nSlotID].copyedSector = 0;
                                recMachineInfo.mediaInfo[nSlotID].errorCode = 0;
                                recMachineInfo.mediaInfo[nSlotID].process = 0;
                                recMachineInfo.mediaInfo[nSlotID].startTime = 0;
                                recMachineInfo.mediaInfo[nSlotID].stopTime = 0;
                                recMachineInfo.mediaInfo[nSlotID].averageSpeed = 0;
                                recMachineInfo.mediaInfo[nSlotID].realSpeed = recMachineInfo.mediaInfo[nSlotID].averageSpeed;
                                this.OnReceivedMediaInit(recMachineInfo.mediaInfo[nSlotID], EventArgs.Empty);
                            }
                            else if (recStatusInfo.StatusType == 2) //StatusType(uint8) => PredictiveFailAnalysisInProgress
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Busy;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                            }
                            else if (recStatusInfo.StatusType == 3) // StatusType(uint8) => PredictiveFailAnalysisInProgress_R
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Busy;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                            }
                            else if (recStatusInfo.StatusType == 4) //StatusType(uint8) => PredictiveFailAnalysisSuccess
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.PassExceptional;
                            }
                            else if (recStatusInfo.StatusType == 5) //StatusType(uint8) => PredictiveFailAnalysisFailed
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllFailed;
                            }
                            else if (recStatusInfo.StatusType == 6) //StatusType(uint8) => PredictiveFailAnalysisPass_E
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Completed;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.AllPass;
                            }
                            else if (recStatusInfo.StatusType == 8) //StatusType(uint8) => PredictiveFailAnalysisInProgress_B
                            {
                                recMachineInfo.mediaInfo[nSlotID].state = ShareMemLib.StateType.Busy;
                                recMachineInfo.mediaInfo[nSlotID].result = ShareMemLib.ResultType.NotExecuted;
                            }
                            // Progress for the slot is recomputed from the payload after the
                            // status cases. For example, TotalXferLba 250 of TotalCapacity 1000
                            // gives 25. This step overrides the zero set by the reset branches
                            // whenever the payload reports a capacity.
                            if (recStatusInfo.TotalCapacity == 0)
                            {
                                recMachineInfo.mediaInfo[nSlotID].process = 0;
                            }
                            else if (recStatusInfo.TotalCapacity != 0)
                            {
                                recMachineInfo.mediaInfo[nSlotID].process = ((float)recStatusInfo.TotalXferLba / (float)recStatusInfo.TotalCapacity) * 100;
                            }
                            // Unlike the other branches, this one does not call SetMachineData or
                            // Refresh, so the grid keeps showing older data until another branch
                            // refreshes it. The owner gets the slot through OnReceivedMediaStatus.
                            Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                            nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                            this.OnReceivedMediaStatus(recMachineInfo.mediaInfo[nSlotID], EventArgs.Empty);
                        }
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(error.Message);
                    }
                    #endregion
                    #region State = CMD_SEND_ECB_DC_DEVICE_ESTIMATED_INF
                    // Stores the remaining-time estimate for one slot. startTime is set from the
                    // first estimate, when it is still 0, and stopTime from every report. Here
                    // both fields hold EstRemTimeSec values in seconds, not the DateTime ticks
                    // that other branches store.
                    if (((Milatix.CommandServer.Command)sender).CommandType == CommandType.CMD_SEND_ECB_DC_DEVICE_ESTIMATED_INF)
                    {
                        IntPtr recIPCommandIntPtr = ((Milatix.CommandServer.Command)sender).IntPtrData;
                        TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF recEstimatedInfo = (TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF)Marshal.PtrToStructure(recIPCommandIntPtr, typeof(TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF));

                        //read shared memory
                        int nMachineInfo = smTool.GetMachineInfoIndex(((Milatix.CommandServer.Command)sender).SenderIP.ToString());
                        UsedType pMachineInfoType = UsedType.Null;
                        IntPtr pMachineInfoIntPtr = IntPtr.Zero;
                        int nResult = smTool.MachineInfo[nMachineInfo].ReadMachine(ShareMemType.dbNull_2, ref pMachineInfoIntPtr, ref pMachineInfoType);
                        if (nResult != 0)
                        {
                            string sReadFail = "Share Memory Fail! MachineInfo Read Fail!" + System.Environment.NewLine;
                            rtErrorMessage.AppendText(sReadFail);
                            rtErrorMessage.ScrollToCaret();
                            return;
                        }
                        ShareMemLib.MachineInfo recMachineInfo = (ShareMemLib.MachineInfo)Marshal.PtrToStructure(pMachineInfoIntPtr, typeof(ShareMemLib.MachineInfo));

                        byte deviceId = recEstimatedInfo.DcDeviceID;
                        // DcDeviceID is compared with the array length before indexing. An
                        // out-of-range device drops the report before anything is written.
                        if (deviceId >= recMachineInfo.mediaInfo.Length)
                        {
                            return;
                        }
                        if (recMachineInfo.mediaInfo[deviceId].startTime == 0)
                        {
                            recMachineInfo.mediaInfo[deviceId].startTime = recEstimatedInfo.EstRemTimeSec;
                        }
                        recMachineInfo.mediaInfo[deviceId].stopTime = recEstimatedInfo.EstRemTimeSec;

                        Marshal.StructureToPtr(recMachineInfo, pMachineInfoIntPtr, true);
                        nResult = smTool.MachineInfo[nMachineInfo].WriteMachine(ShareMemType.dbNull_2, pMachineInfoIntPtr);

                        pMachineMedia.SetMachineData(recMachineInfo);
                        pMachineMedia.SetMediaData(recMachineInfo);
                        this.propertyGrid1.Refresh();
                        this.OnReceivedMediaStatus(recMachineInfo.mediaInfo[deviceId], EventArgs.Empty);
                    }
                    #endregion

                }
            }
        }
        /// <summary>
        /// Logs the raw MetaData of a message that the server could not classify, using the same
        /// 12-hour timestamp as the other log handlers.
        /// </summary>
        protected void Server_OnReceivedUnknowClient(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                OnReceivedUnknowClientCallback d = new OnReceivedUnknowClientCallback(Server_OnReceivedUnknowClient);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (sender is Milatix.CommandServer.Command)
                {
                    this.rtErrorMessage.AppendText(System.DateTime.Now.ToString("hh-mm-ss") + " Received unknow data from client : " + ((Milatix.CommandServer.Command)sender).MetaData + System.Environment.NewLine);
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the application's shared settings instance. The constructor calls Reload on it
        /// before InitializeControlValues reads from it, and SaveSettings writes the control values
        /// back to it and saves.
        /// </summary>
        private ControlManager.Properties.Settings settings = ControlManager.Properties.Settings.Default;
        /// <summary>
        /// Splitting on "\r" and "\n" as separate separators, with RemoveEmptyEntries, handles
        /// CRLF, LF and CR line endings alike, since the empty piece between \r and \n is dropped.
        /// </summary>
        private string[] sSeparator = new string[] { "\r", "\n" };
        /// <summary>
        /// When false, Server_OnReceivedIntPtrClient skips the whole first group of command
        /// branches: LED, capacity, process, board and status. The client-info and summary-family
        /// branches are still handled. The field starts as false.
        /// </summary>
        private bool m_Flag = false;
        /// <summary>
        /// Set by CreateServer during Load. Public, so the owner can reach the same server it
        /// receives as sender in OnStartSocket and OnFormClose.
        /// </summary>
        public LanbeTra.MyServer pServer;
        /// <summary>
        /// Gives access to the per-client MachineInfo and NormalMsg shared-memory areas. Entries
        /// are selected with the index that GetMachineInfoIndex returns for a client IP.
        /// </summary>
        private ShareMemLib.ShareMemTool smTool = new ShareMemLib.ShareMemTool();
        private bool bInitShareMem = false;
        /// <summary>
        /// These wrappers hold the latest LED struct and machine record. The handlers update them
        /// and then refresh the two property grids.
        /// </summary>
        private Socket_Server.MachineLed pMachineLed = new Socket_Server.MachineLed(new TSOCKET_MESSAGE_CHANNEL_LED_INF());
        private Socket_Server.MachineMedia pMachineMedia = new Socket_Server.MachineMedia(new MachineInfo());
        // control the procedure of submitting messages to avoid a crash with the .NET version
        private List<string[]> m_MessageArrayList = new List<string[]>();
        /// <summary>
        /// Set by the timer tick while it removes the entries it has copied. The receive handler
        /// waits while it is set, so nothing is added in the middle of the removal.
        /// </summary>
        private bool m_MessageArrayDelete = false;
        /// <summary>
        /// True when a serial port was available at startup. InitializeControlValues sets it to
        /// true before refreshing the port list and back to false when no port exists.
        /// </summary>
        public bool ExistComPort = false;
        /// <summary>
        /// This SerialPort is not opened in the form. Its IsOpen value decides which selection
        /// RefreshComPortList prefers when the port list changes.
        /// </summary>
        private SerialPort comport = new SerialPort();
        /// <summary>
        /// These five strings are filled by SetSysInfo. WaitComportSysInfo treats the device as
        /// identified once all of them are non-empty.
        /// </summary>
        private string m_sProduct;
        private string m_sHardware;
        private string m_sFirmware;
        private string m_sLanguage;
        private string m_sTotalPorts;
        /// <summary>
        /// True while WaitComportSysInfo is running. FormClosing checks it and, while it is set,
        /// cancels the close without saving or hiding.
        /// </summary>
        private bool m_bWatting;

        #region Socket Setting
        /// <summary>
        /// The order matters here. Settings are reloaded before InitializeControlValues reads them,
        /// and InitializeComponent must create the controls first. btnOpenPort.Tag is set to the
        /// int 0 because later code casts Tag to int, and 0 marks the port as not open.
        /// </summary>
        public SocketManagerForm()
        {
            this.settings.Reload();
            InitializeComponent();
            InitializeControlValues();
            m_sProduct = "";
            m_sHardware = "";
            m_sFirmware = "";
            m_sLanguage = "";
            m_sTotalPorts = "";
            m_bWatting = false;
            m_bCloseForm = false;
            OnStartSocket = null;
            OnFormClose = null;
            btnOpenPort.Tag = 0;
        }
        /// <summary>
        /// Moves the saved settings into the controls. BaudRate is stored as a list index, not a
        /// rate. The saved port is selected if it still exists; otherwise the last port in the list
        /// is chosen. When no port exists, ExistComPort is cleared and an error box is shown.
        /// </summary>
        private void InitializeControlValues()
        {
            // 2022/08/02 - Application setting save/load.
            this.textBoxPrefix.Text = settings.Prefix.ToString();
            this.checkBoxDate.Checked = settings.WithDate;
            this.checkBoxTime.Checked = settings.WithTime;
            this.textBoxPath.Text = settings.LogPath.ToString();
            this.cmbBaudRate.SelectedIndex = settings.BaudRate;

            this.ExistComPort = true;
            // The combo box is still empty at this point. Any port that exists now counts as a
            // change, so the list is filled before the saved port name is checked against it.
            this.RefreshComPortList();

            if (this.cmbPortName.Items.Contains(settings.ComPort))
            {
                this.cmbPortName.Text = settings.ComPort;
            }
            else if (this.cmbPortName.Items.Count > 0)
            {
                this.cmbPortName.SelectedIndex = this.cmbPortName.Items.Count - 1;
            }
            else
            {
                string sMsgCap1 = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap3");
                string sMsgMsg1 = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg3");
                this.ExistComPort = false;
                MessageBox.Show(this, sMsgMsg1, sMsgCap1, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Copies the current control values back into the settings and saves them. It is called
        /// from the start button, from FormClosing and from CloseForm, so edits are kept even when
        /// the form is only hidden.
        /// </summary>
        private void SaveSettings()
        {
            settings.Prefix = this.textBoxPrefix.Text;
            settings.WithDate = this.checkBoxDate.Checked;
            settings.WithTime = this.checkBoxTime.Checked;
            settings.LogPath = this.textBoxPath.Text;
            settings.ComPort = this.cmbPortName.Text;
            settings.BaudRate = this.cmbBaudRate.SelectedIndex;

            settings.Save();
        }

        /// <summary>
        /// A left double-click on the tray icon restores the window and hides the icon. Every other
        /// button is ignored.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    this.Visible = true;
                    this.WindowState = FormWindowState.Normal;
                    this.notifyIcon1.Visible = false;
                    break;
                case System.Windows.Forms.MouseButtons.None:
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    break;
                case System.Windows.Forms.MouseButtons.Middle:
                    break;
                case System.Windows.Forms.MouseButtons.XButton1:
                    break;
                case System.Windows.Forms.MouseButtons.XButton2:
                    break;
            }
        }
        /// <summary>
        /// Minimizing hides the window and shows the tray icon, so a minimized form can be brought
        /// back only from the tray or through PopupShow.
        /// </summary>
        private void SocketManagerForm_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                this.Hide();
                this.notifyIcon1.Visible = true;
            }
        }
        /// <summary>
        /// Brings the window back and sets TopMost. TopMost is not cleared afterwards, so the
        /// window stays above other windows after it has been shown this way.
        /// </summary>
        public void PopupShow()
        {
            this.TopMost = true;
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
        }
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
        }

        /// <summary>
        /// The tray's Hide item acts only when the window is minimized. Clicked while the window is
        /// showing normally, it does nothing.
        /// </summary>
        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                this.Hide();
                this.notifyIcon1.Visible = true;
            }
        }

        /// <summary>
        /// Raises OnFormClose with the server before calling Close. FormClosing cancels every close
        /// and hides the form, so this item hides the window, and the owner decides whether to tear
        /// it down through CloseForm.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.OnFormClose != null)
            {
                this.OnFormClose(pServer, e);
            }
            this.Close();
        }
        /// <summary>
        /// A Tag of 1 on the start buttons marks the stopped state that the click handlers check.
        /// The server object is created before the IP list is filled, and selecting index 0 fires
        /// SelectedIndexChanged, which shows that interface's MAC. The display timer is turned off
        /// here.
        /// </summary>
        private void SocketManagerForm_Load(object sender, EventArgs e)
        {
            btConnectSQL.Tag = 1;
            lbMySqlState.Text = "Disconnect";
            lbMySqlState.ForeColor = Color.Red;

            btStartSocket.Tag = 1;
            lbSocketState.Text = "Stop";
            lbSocketState.ForeColor = Color.Red;
            CreateServer();
            // Server IPs are added in the server's own order, so the combo box index can be passed
            // back as the server's interface index in GetServerMAC.
            for (int i = 0; i < pServer.IP4_Count; i++)
            {
                this.comboBoxSocketIP.Items.Add(pServer.GetServerIP(i));
            }
            if (this.comboBoxSocketIP.Items.Count > 0)
            {
                this.comboBoxSocketIP.SelectedIndex = 0;
            }

            btConnectAccess.Tag = 1;
            lbAccessState.Text = "DisConnect";
            lbAccessState.ForeColor = Color.Red;

            this.tabControl1.TabPages["tabChannelLed"].Parent = null; //  TAB -> (ChannelLed)
            this.timerDisplayMessage.Enabled = false;
            this.tabControl1.TabPages["tabPage2"].Parent = null; //  TAB -> (Full Message)
            this.tabControl1.TabPages["tabPage5"].Parent = null; //  TAB -> (Remote Command)
            this.tabControl1.TabPages["tabPage6"].Parent = null; //  TAB -> (USB120M Setting)

            this.RefreshComPortList();
        }
        /// <summary>
        /// Every close request is cancelled. While the sys-info wait is running the request is
        /// simply refused; otherwise the settings are saved and the window is hidden, so the user
        /// can never end the form from its close box.
        /// </summary>
        private void SocketManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bWatting == true)
            {
                e.Cancel = true;
            }
            else
            {
                SaveSettings();
                e.Cancel = true;
                this.Hide();
            }
        }
        /// <summary>
        /// Shuts everything down in order. m_bCloseForm is set first, so the UI_ methods and the
        /// wait loop stop touching controls. Then the server handlers are detached, the display
        /// timer is stopped and the server is disconnected, with 2-second pauses in between. The
        /// caller's thread is blocked for about six seconds.
        /// </summary>
        public void CloseForm()
        {
            m_bCloseForm = true;
            Thread.Sleep(2000);
            SaveSettings();
            if (pServer != null)
            {
                #region Server event ==============
                {
                    // Removing a handler with a new delegate works because delegates are equal
                    // when they have the same target and method. The handlers come off before
                    // DisconnectServer, so no disconnect events reach the form while it is
                    // closing.
                    pServer.OnCreateClient -= new EventHandler(Server_OnCreateClient);
                    pServer.OnRemoveClient -= new EventHandler(Server_OnRemoveClient);
                    pServer.OnTimeoutClient -= new EventHandler(Server_OnTimeoutClient);
                    pServer.OnSendCommandFaild -= new EventHandler(Server_OnSendCommandFaild);
                    pServer.OnReceivedMessageClient -= new EventHandler(Server_OnReceivedMessageClient);
                    pServer.OnReceivedIntPtrClient -= new EventHandler(Server_OnReceivedIntPtrClient);
                    pServer.OnReceivedUnknowClient -= new EventHandler(Server_OnReceivedUnknowClient);
                }
                #endregion
                Thread.Sleep(2000);
                this.timerDisplayMessage.Stop();
                Thread.Sleep(2000);
                pServer.DisconnectServer();
            }
            this.tmrCheckComPorts.Stop();
            this.tmrCheckComPorts.Enabled = false;
            if (this.OnFormClose != null)
            {
                this.OnFormClose(pServer, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Creates a new server object and attaches every server handler to it. The method returns
        /// true in all cases.
        /// </summary>
        public bool CreateServer()
        {
            this.pServer = new LanbeTra.MyServer();
            #region Server event ==============
            this.pServer.OnCreateClient += new EventHandler(this.Server_OnCreateClient);
            this.pServer.OnRemoveClient += new EventHandler(this.Server_OnRemoveClient);
            this.pServer.OnTimeoutClient += new EventHandler(this.Server_OnTimeoutClient);
            this.pServer.OnSendCommandFaild += new EventHandler(this.Server_OnSendCommandFaild);
            this.pServer.OnReceivedMessageClient += new EventHandler(this.Server_OnReceivedMessageClient);
            this.pServer.OnReceivedIntPtrClient += new EventHandler(this.Server_OnReceivedIntPtrClient);
            this.pServer.OnReceivedUnknowClient += new EventHandler(this.Server_OnReceivedUnknowClient);
            #endregion
            return true;
        }
        /// <summary>
        /// The selected index is used directly as the server's interface index. This works because
        /// Load added the IPs in server order.
        /// </summary>
        private void comboBoxSocketIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lbSocketMAC.Text = pServer.GetServerMAC(this.comboBoxSocketIP.SelectedIndex);
        }
        /// <summary>
        /// A Tag of 1 means stopped. In that case the click only packs the log options into a
        /// ComportSetting and raises OnLogSetting; the actual start happens in IsLogSetting, which
        /// this click does not call. Otherwise the click stops the server and unlocks the settings.
        /// Both paths save the settings.
        /// </summary>
        private void btStartSocket_Click(object sender, EventArgs e)
        {
            if ((int)this.btStartSocket.Tag == 1)
            {
                ComportSetting setting = new ComportSetting();
                if (this.checkBoxDate.CheckState == CheckState.Checked)
                {
                    setting.bUseDate = true;
                }
                else
                {
                    setting.bUseDate = false;
                }
                if (this.checkBoxTime.CheckState == CheckState.Checked)
                {
                    setting.bUseTime = true;
                }
                else
                {
                    setting.bUseTime = false;
                }
                setting.sPrefix = this.textBoxPrefix.Text;
                setting.sPath = this.textBoxPath.Text;
                setting.sPortName = this.cmbPortName.Text;
                if (this.OnLogSetting != null)
                {
                    this.OnLogSetting(setting, EventArgs.Empty);
                }
            }
            else
            {
                this.textBoxPrefix.Enabled = true;
                this.checkBoxDate.Enabled = true;
                this.checkBoxTime.Enabled = true;
                this.textBoxPath.Enabled = true;
                this.btnBrower.Enabled = true;
                this.cmbPortName.Enabled = true;

                this.btStartSocket.Tag = 1;
                this.btStartSocket.Text = "Socket Start";
                this.lbSocketState.Text = "Stop";
                this.lbSocketState.ForeColor = Color.Red;

                if (this.pServer != null)
                {
                    this.pServer.DisconnectServer();
                }
            }
            SaveSettings();
        }
        /// <summary>
        /// IsLogSetting(true) locks the settings and starts the server on the selected IP and the
        /// shown MAC. If no IP exists or Start fails, it shows an error and unlocks the controls.
        /// On success it raises OnStartSocket and sets Tag to 0. IsLogSetting(false) stops the
        /// server.
        /// </summary>
        public void IsLogSetting(bool bResult)
        {
            this.textBoxPrefix.Enabled = !bResult;
            this.checkBoxDate.Enabled = !bResult;
            this.checkBoxTime.Enabled = !bResult;
            this.textBoxPath.Enabled = !bResult;
            this.btnBrower.Enabled = !bResult;
            this.cmbPortName.Enabled = !bResult;
            if (bResult)
            {
                // SelectedIndex is -1 when no interface was found during Load. The check runs
                // before Start so that an empty IP text is never passed to the server.
                if (this.pServer.IP4_Count == 0 || this.comboBoxSocketIP.SelectedIndex == -1)
                {
                    MessageBox.Show("IP4 Address Not Found!!", "Detect IP4 Address", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign, true);
                    this.textBoxPrefix.Enabled = true;
                    this.checkBoxDate.Enabled = true;
                    this.checkBoxTime.Enabled = true;
                    this.textBoxPath.Enabled = true;
                    this.btnBrower.Enabled = true;
                    this.cmbPortName.Enabled = true;
                    return;
                }
                bResult = pServer.Start(this.comboBoxSocketIP.Text, this.lbSocketMAC.Text, 30);
                if (!bResult)
                {
                    MessageBox.Show("Create Socket Object Failed!!", "Start Socket", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign, true);
                    this.textBoxPrefix.Enabled = true;
                    this.checkBoxDate.Enabled = true;
                    this.checkBoxTime.Enabled = true;
                    this.textBoxPath.Enabled = true;
                    this.btnBrower.Enabled = true;
                    this.cmbPortName.Enabled = true;
                    return;
                }
                if (this.OnStartSocket != null)
                {
                    this.OnStartSocket(pServer, EventArgs.Empty);
                }
                
                this.btStartSocket.Tag = 0;
                this.btStartSocket.Text = "Socket Stop";
                this.lbSocketState.Text = "Start";
                this.lbSocketState.ForeColor = Color.Black;
            }
            else
            {
                this.btStartSocket.Tag = 1;
                this.btStartSocket.Text = "Socket Start";
                this.lbSocketState.Text = "Stop";
                this.lbSocketState.ForeColor = Color.Red;
                if (this.pServer != null)
                {
                    this.pServer.DisconnectServer();
                }
            }
        }
        
        /// <summary>
        /// Appends to the remote-command log with no Invoke, so callers must already be on the UI
        /// thread. That log sits on a tab page that Load detaches from the tab control.
        /// </summary>
        public void Log_RemoteControl(string sMessage)
        {
            this.rtRemoteCommand.AppendText(sMessage);
        }
        private void btnClearFullMsg_Click(object sender, EventArgs e)
        {
            this.rtClientMessage.Clear();
        }
        private void btnClearAdvenceMsg_Click(object sender, EventArgs e)
        {
            this.rtErrorMessage.Clear();
        }
        /// <summary>
        /// An OpenFileDialog with CheckFileExists and CheckPathExists turned off lets the user type
        /// a new file name. SaveFile then writes the log as Unicode plain text, replacing any
        /// existing file.
        /// </summary>
        private void btnSaveFullMsg_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select a file";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog.CheckFileExists = false;
            openFileDialog.CheckPathExists = false;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.rtClientMessage.SaveFile(openFileDialog.FileName, RichTextBoxStreamType.UnicodePlainText);
            }
        }
        /// <summary>
        /// Saves the error log the same way as the message log: plain Unicode text, replacing the
        /// chosen file.
        /// </summary>
        private void btnSaveAdvenceMsg_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select a file";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog.CheckFileExists = false;
            openFileDialog.CheckPathExists = false;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.rtErrorMessage.SaveFile(openFileDialog.FileName, RichTextBoxStreamType.UnicodePlainText);
            }
        }
        

        #endregion

        #region 及時更新 Log
        /// <summary>
        /// 及時更新 Log
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerDisplayMessage_Tick(object sender, EventArgs e)
        {
            // The timer stops itself because the DoEvents calls below could otherwise start
            // another tick in the middle of this one. The list is copied first, and then exactly
            // that many entries are removed, so messages added during DoEvents stay queued for the
            // next tick.
            this.timerDisplayMessage.Stop();
            string[][] sTempStr = m_MessageArrayList.ToArray();
            m_MessageArrayDelete = true;
            m_MessageArrayList.RemoveRange(0, sTempStr.Length);
            m_MessageArrayDelete = false;

            int i = 0;
            string sMessage = "";
            foreach (string[] item in sTempStr)
            {
                // Each line adds a 10 ms pause and each message another 10 ms. For example, three
                // two-line messages block for about 90 ms while DoEvents keeps the window
                // responsive.
                for (i = 0; i < item.Length; i++)
                {
                    sMessage += item[i] + System.Environment.NewLine;
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
                this.rtClientMessage.AppendText(sMessage);
                this.rtClientMessage.ScrollToCaret();
                sMessage = "";
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }

            // Restarting the timer here keeps ticks from overlapping. Load disables this timer, so
            // the queue is drained only if something enables it again.
            this.timerDisplayMessage.Start();
        }


        #endregion
        #region Comport Setting

        /// <summary>
        /// This timer is enabled in InitializeComponent and ticks every 1000 ms, rechecking the
        /// serial ports so plugged and unplugged adapters show up in the list.
        /// </summary>
        private void tmrCheckComPorts_Tick(object sender, System.EventArgs e)
        {
            this.RefreshComPortList();
        }

        /// <summary>
        /// Returns the ordered and filtered list of available com port names.
        /// </summary>
        private string[] OrderedPortNames()
        {
            // The names are ordered by the number after their first three characters. "COM3" sorts
            // as 3, so it comes before "COM10" at 10, where a plain string sort would put COM10
            // first. Names without a number sort as 0 at the front.
            int num;

            var portNames = SerialPort.GetPortNames();

            // sort the output so it reads easier
            return portNames.OrderBy(a => (a.Length > 3 && int.TryParse(a.Substring(3), out num)) ? num : 0).ToArray();
        }

        /// <summary>
        /// Checks to see if the currently avaliable ports have changed, and if so, refreshes the combo box content
        /// </summary>
        /// <returns>returns a new selection for the comboPort selected value, or null if it hasn't changed</returns>
        private string RefreshComPortList(IEnumerable<string> PreviousPortNames, string CurrentSelection, bool PortOpen)
        {
            // 2022/08/02 - Refresh ComPort UI.
            string item = null;

            // for checking if the ports have changed
            var availableComPorts = SerialPort.GetPortNames();


            // The port set counts as changed if any name was added or removed. For example, a
            // previous {COM1, COM3} and a current {COM1, COM4} differ in both directions. A change
            // in order alone does not count.
            bool updated = PreviousPortNames.Except(availableComPorts).Count() > 0 || availableComPorts.Except(PreviousPortNames).Count() > 0;

            // update the control if the ports have changed
            if (updated)
            {
                availableComPorts = OrderedPortNames();

                // try to maintain the currently selected port
                string newMarker = SerialPort.GetPortNames().Except(PreviousPortNames).OrderBy(a => a).LastOrDefault();
                // newMarker is the last of the newly added names in ordinal order. With the port
                // open, the current selection is kept if it still exists, then the new port is
                // tried, then the last port. With the port closed, a newly plugged port is chosen
                // first.
                if (PortOpen)
                {
                    if (availableComPorts.Contains(CurrentSelection))
                    {
                        item = CurrentSelection;
                    }
                    else if (!string.IsNullOrEmpty(newMarker))
                    {
                        item = newMarker;
                    }
                    else
                    {
                        item = availableComPorts.LastOrDefault(); // fallback
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(newMarker))
                    {
                        item = newMarker;
                    }
                    else if (availableComPorts.Contains(CurrentSelection))
                    {
                        item = CurrentSelection;
                    }
                    else
                    {
                        item = availableComPorts.LastOrDefault(); // fallback
                    }
                }
            }
            // Returns null when nothing changed or when no ports remain; the caller empties the
            // combo box in the second case.
            return item;
        }
        /// <summary>
        /// The combo box is rebuilt when a new selection came back, or when no port exists at all,
        /// so that an unplugged last port disappears. In the second case the selection is set to
        /// null and the box is left empty.
        /// </summary>
        private void RefreshComPortList()
        {
            // Record which port was selected (if any)
            string selected = RefreshComPortList(cmbPortName.Items.Cast<string>(), cmbPortName.SelectedItem as string, comport.IsOpen);

            // if there was an update, or the last port is gone, then update the control showing the
            // user the list of port names
            if (!string.IsNullOrEmpty(selected) || SerialPort.GetPortNames().Length == 0)
            {
                cmbPortName.Items.Clear();
                cmbPortName.Items.AddRange(OrderedPortNames());
                cmbPortName.SelectedItem = selected;
            }
        }
        /// <summary>
        /// Lets the user pick an existing log folder under My Computer. The folder is only stored
        /// in the text box, and SaveSettings saves it later.
        /// </summary>
        private void btnBrower_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Open a folder";
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxPath.Text = folderBrowserDialog.SelectedPath;
            }
        }
        /// <summary>
        /// Packs the log and port options, including the baud text, into a ComportSetting for the
        /// owner. ClickConnect is true when Tag is 0, meaning the port is not open yet, so the
        /// owner can tell a connect request from a disconnect.
        /// </summary>
        private void btnOpenPort_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Button btnOpenPort = (System.Windows.Forms.Button)sender;
            ComportSetting setting = new ComportSetting();
            if (this.checkBoxDate.CheckState == CheckState.Checked)
            {
                setting.bUseDate = true;
            }
            else
            {
                setting.bUseDate = false;
            }
            if (this.checkBoxTime.CheckState == CheckState.Checked)
            {
                setting.bUseTime = true;
            }
            else
            {
                setting.bUseTime = false;
            }
            setting.sPrefix = this.textBoxPrefix.Text;
            setting.sPath = this.textBoxPath.Text;
            setting.sPortName = this.cmbPortName.Text;
            setting.sBaudRate = this.cmbBaudRate.Text;

            if ((int)(btnOpenPort.Tag) == 0)
            {
                setting.ClickConnect = true;

            }
            else
            {
                setting.ClickConnect = false;
            }
            if (this.OnComportSetting != null)
            {
                this.OnComportSetting(setting, EventArgs.Empty);
            }
        }
        private delegate void timerDisplayMessage_Tick_Callback(object sender, EventArgs e);
        /// <summary>
        /// Does nothing once closing has begun. The body runs through btnOpenPort.Invoke, so it can
        /// be called from any thread. Tag is set before Text because changing Text fires
        /// btnOpenPort_TextChanged, which picks the caption from Tag. An open port also hides the
        /// form, and a closed port clears the status label.
        /// </summary>
        public void EnableControls(bool ComportIsOpen)
        {
            if (m_bCloseForm == true) return;
            btnOpenPort.Invoke((EventHandler)delegate
            {
                // 2022/08/02 - Set button text and UI status.
                if (ComportIsOpen)
                {
                    btnOpenPort.Tag = 1;
                    btnOpenPort.Text = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText1");
                    this.Hide();
                }
                else
                {
                    btnOpenPort.Tag = 0;
                    btnOpenPort.Text = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText2");
                    this.UI_MachineInfo(null);
                }
                this.textBoxPrefix.Enabled = !ComportIsOpen;
                this.checkBoxDate.Enabled = !ComportIsOpen;
                this.checkBoxTime.Enabled = !ComportIsOpen;
                this.textBoxPath.Enabled = !ComportIsOpen;
                this.btnBrower.Enabled = !ComportIsOpen;
                this.cmbPortName.Enabled = !ComportIsOpen;
                this.cmbBaudRate.Enabled = !ComportIsOpen;
            });
        }

        /// <summary>
        /// Exists so the owner can report the port's connection state with one call. It passes the
        /// value straight to EnableControls.
        /// </summary>
        public void ComportConnect(bool bIsConnect)
        {
            this.EnableControls(bIsConnect);
        }
        /// <summary>
        /// Does nothing once closing has begun. A null or empty string hides the status label; any
        /// other text is shown in it.
        /// </summary>
        public void UI_MachineInfo(string sMachineInfo)
        {
            if (m_bCloseForm == true) return;
            lbConnectStatus.Invoke((EventHandler)delegate
            {
                if (string.IsNullOrEmpty(sMachineInfo))
                {
                    this.lbConnectStatus.Text = "";
                    this.lbConnectStatus.Visible = false;
                }
                else
                {
                    this.lbConnectStatus.Text = sMachineInfo;
                    this.lbConnectStatus.Visible = true;
                }
            });
        }
        /// <summary>
        /// Turns the attempt index into a countdown from ten. For example, nSec 3 shows "07". The
        /// language text must contain a {0} placeholder for the two-digit number.
        /// </summary>
        public void UI_WaitComport(int nSec)
        {
            if (m_bCloseForm == true) return;
            lbConnectStatus.Invoke((EventHandler)delegate
            {
                string sCtrlText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText3");
                sCtrlText = string.Format(sCtrlText, string.Format("{0:00}", (10 - nSec)));
                this.lbConnectStatus.Text = sCtrlText;
                this.lbConnectStatus.Visible = true;
            });

        }

        /// <summary>
        /// Unlike the other UI_ methods, this one does not check m_bCloseForm, and it calls Invoke
        /// on the form itself.
        /// </summary>
        public void UI_ShowHide(bool bShow)
        {
            this.Invoke((EventHandler)delegate
            {
                if (bShow)
                {
                    this.PopupShow();
                }
                else
                {
                    this.Hide();
                }
            });
        }

        /// <summary>
        /// Turns the port and log controls on or off together. WaitComportSysInfo uses it to lock
        /// them while it waits.
        /// </summary>
        public void UI_Enabled(bool bEnabled)
        {
            this.Invoke((EventHandler)delegate
            {
                this.btnOpenPort.Enabled = bEnabled;
                this.textBoxPrefix.Enabled = bEnabled;
                this.checkBoxDate.Enabled = bEnabled;
                this.checkBoxTime.Enabled = bEnabled;
                this.textBoxPath.Enabled = bEnabled;
                this.btnBrower.Enabled = bEnabled;
                this.cmbPortName.Enabled = bEnabled;
                this.cmbBaudRate.Enabled = bEnabled;
            });
        }
        /// <summary>
        /// The owner fills these fields, for example while handling OnGetSysInfo. The wait loop
        /// needs all five to be non-empty, so even one empty value makes the device count as
        /// unidentified.
        /// </summary>
        public void SetSysInfo(string sProduct, string sHardware, string sFirmware, string sTotalPorts, string sLanguage)
        {
            m_sProduct = sProduct;
            m_sHardware = sHardware;
            m_sFirmware = sFirmware;
            m_sTotalPorts = sTotalPorts;
            m_sLanguage = sLanguage;
        }
        /// <summary>
        /// Tries to identify the device up to 10 times, one second apart, blocking the calling
        /// thread the whole time. Run on the UI thread, it freezes the window for about ten
        /// seconds. The fields are not cleared first, so values left from an earlier call count as
        /// success at once.
        /// </summary>
        public void WaitComportSysInfo()
        {
            bool bGetSysInfo = false;
            m_bWatting = true;
            UI_Enabled(false);
            for (int i = 0; m_bCloseForm == false && i < 10 && bGetSysInfo == false; i++)
            {
                if (this.OnGetSysInfo != null)
                {
                    this.OnGetSysInfo(this, EventArgs.Empty);
                }

                if (!string.IsNullOrEmpty(m_sProduct) && !string.IsNullOrEmpty(m_sHardware) && !string.IsNullOrEmpty(m_sFirmware) && !string.IsNullOrEmpty(m_sLanguage) && !string.IsNullOrEmpty(m_sTotalPorts))
                {
                    bGetSysInfo = true;
                }
                else
                {
                    // This check sits between the owner event and the countdown update, so a
                    // CloseForm during the wait ends the loop without calling Invoke on controls
                    // that are being torn down.
                    if (m_bCloseForm == true) return;
                    UI_WaitComport(i);
                }
                Thread.Sleep(1000);
            }
            if (m_bCloseForm == true) return;
            UI_Enabled(true);
            // If identification failed, the form is hidden and the user is asked whether to
            // disconnect. Yes raises OnDisconnectComport, unlocks the controls and shows the form
            // again. No keeps the connected state. If identification succeeded, the product name
            // is shown and the port is marked connected.
            if (!bGetSysInfo)
            {
                UI_ShowHide(false);
                UI_MachineInfo(null);
                string sMsgCap1 = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap4");
                string sMsgMsg1 = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg4");
                if (MessageBox.Show(sMsgMsg1 + this.cmbPortName.SelectedItem, sMsgCap1, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (this.OnDisconnectComport != null)
                    {
                        this.OnDisconnectComport(this, EventArgs.Empty);
                    }
                    this.ComportConnect(false);
                    UI_ShowHide(true);
                    m_bWatting = false;
                }
                else
                {
                    this.ComportConnect(true);
                }
            }
            else
            {
                UI_MachineInfo(m_sProduct);
                this.ComportConnect(true);
            }
            m_bWatting = false;
        }

        private void SocketManagerForm_Deactivate(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Replaces any text set on the button with the language string for its Tag: 1 means open
        /// and 0 means closed. InitializeComponent attaches this handler after ApplyResources, so
        /// the resource text does not reach it before the constructor has set Tag.
        /// </summary>
        private void btnOpenPort_TextChanged(object sender, EventArgs e)
        {
            if ((int)(this.btnOpenPort.Tag) == 1)
            {
                this.btnOpenPort.Text = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText1");
            }
            else
            {
                this.btnOpenPort.Text = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText2");
            }
        }
        #endregion
        #region Form 設計元件
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox textBoxDatabasePassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxDatabaseUserId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxDatabaseName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDatabaseHostIp;
        private System.Windows.Forms.Button btConnectSQL;
        private System.Windows.Forms.Label lbMySqlState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btStartSocket;
        private System.Windows.Forms.Label lbSocketState;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btConnectAccess;
        private System.Windows.Forms.Label lbAccessState;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btSelectAccess;
        private System.Windows.Forms.TextBox textBoxAccessFile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RichTextBox rtClientMessage;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.RichTextBox rtErrorMessage;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBoxSocket;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.RichTextBox rtRemoteCommand;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTrayIcon;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

        /// <summary>
        /// Disposes the component container, which holds the timers and menu, and then the tray
        /// icon, so the icon leaves the notification area when the form is destroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                notifyIcon1.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from resources. timerDisplayMessage ticks every 500 ms but is not
        /// enabled here, while tmrCheckComPorts starts enabled at 1000 ms. Close, Load and Resize
        /// are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocketManagerForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btnSaveGeneralMsg = new System.Windows.Forms.Button();
            this.btnClearGeneralMsg = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.rtClientMessage = new System.Windows.Forms.RichTextBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.btnSaveAdvenceMsg = new System.Windows.Forms.Button();
            this.btnClearAdvenceMsg = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.rtErrorMessage = new System.Windows.Forms.RichTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btConnectAccess = new System.Windows.Forms.Button();
            this.btSelectAccess = new System.Windows.Forms.Button();
            this.lbAccessState = new System.Windows.Forms.Label();
            this.textBoxAccessFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.checkBoxRemamberPassword = new System.Windows.Forms.CheckBox();
            this.textBoxDatabaseHostIp = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbMySqlState = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxDatabaseName = new System.Windows.Forms.TextBox();
            this.btConnectSQL = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDatabasePassword = new System.Windows.Forms.TextBox();
            this.textBoxDatabaseUserId = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbConnectStatus = new System.Windows.Forms.Label();
            this.labelNote = new System.Windows.Forms.Label();
            this.btnBrower = new System.Windows.Forms.Button();
            this.textBoxPrefix = new System.Windows.Forms.TextBox();
            this.btnOpenPort = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.checkBoxTime = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbPortName = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.groupBoxSocket = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbSocketState = new System.Windows.Forms.Label();
            this.lbSocketMAC = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxSocketIP = new System.Windows.Forms.ComboBox();
            this.btStartSocket = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.rtRemoteCommand = new System.Windows.Forms.RichTextBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.btClearMediaInfo = new System.Windows.Forms.Button();
            this.btWriteMachineInfo = new System.Windows.Forms.Button();
            this.btReadMachineInfo = new System.Windows.Forms.Button();
            this.btChangeProperty = new System.Windows.Forms.Button();
            this.textBoxMachineIP = new System.Windows.Forms.TextBox();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.tabChannelLed = new System.Windows.Forms.TabPage();
            this.lbChannelSql = new System.Windows.Forms.Label();
            this.lbChannelLed = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.propertyGrid2 = new System.Windows.Forms.PropertyGrid();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerDisplayMessage = new System.Windows.Forms.Timer(this.components);
            this.tmrCheckComPorts = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxSocket.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabChannelLed.SuspendLayout();
            this.contextMenuStripTrayIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.splitContainer2.Panel1.Controls.Add(this.btnSaveGeneralMsg);
            this.splitContainer2.Panel1.Controls.Add(this.btnClearGeneralMsg);
            this.splitContainer2.Panel1.Controls.Add(this.label10);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.rtClientMessage);
            // 
            // btnSaveGeneralMsg
            // 
            resources.ApplyResources(this.btnSaveGeneralMsg, "btnSaveGeneralMsg");
            this.btnSaveGeneralMsg.Name = "btnSaveGeneralMsg";
            this.btnSaveGeneralMsg.UseVisualStyleBackColor = true;
            this.btnSaveGeneralMsg.Click += new System.EventHandler(this.btnSaveFullMsg_Click);
            // 
            // btnClearGeneralMsg
            // 
            resources.ApplyResources(this.btnClearGeneralMsg, "btnClearGeneralMsg");
            this.btnClearGeneralMsg.Name = "btnClearGeneralMsg";
            this.btnClearGeneralMsg.UseVisualStyleBackColor = true;
            this.btnClearGeneralMsg.Click += new System.EventHandler(this.btnClearFullMsg_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // rtClientMessage
            // 
            resources.ApplyResources(this.rtClientMessage, "rtClientMessage");
            this.rtClientMessage.Name = "rtClientMessage";
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer3.Panel1.Controls.Add(this.btnSaveAdvenceMsg);
            this.splitContainer3.Panel1.Controls.Add(this.btnClearAdvenceMsg);
            this.splitContainer3.Panel1.Controls.Add(this.label12);
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            this.splitContainer3.Panel2.Controls.Add(this.rtErrorMessage);
            // 
            // btnSaveAdvenceMsg
            // 
            resources.ApplyResources(this.btnSaveAdvenceMsg, "btnSaveAdvenceMsg");
            this.btnSaveAdvenceMsg.Name = "btnSaveAdvenceMsg";
            this.btnSaveAdvenceMsg.UseVisualStyleBackColor = true;
            this.btnSaveAdvenceMsg.Click += new System.EventHandler(this.btnSaveAdvenceMsg_Click);
            // 
            // btnClearAdvenceMsg
            // 
            resources.ApplyResources(this.btnClearAdvenceMsg, "btnClearAdvenceMsg");
            this.btnClearAdvenceMsg.Name = "btnClearAdvenceMsg";
            this.btnClearAdvenceMsg.UseVisualStyleBackColor = true;
            this.btnClearAdvenceMsg.Click += new System.EventHandler(this.btnClearAdvenceMsg_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // rtErrorMessage
            // 
            resources.ApplyResources(this.rtErrorMessage, "rtErrorMessage");
            this.rtErrorMessage.Name = "rtErrorMessage";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabChannelLed);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.tabControl2);
            this.panel1.Controls.Add(this.cmbBaudRate);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBoxSocket);
            this.panel1.Name = "panel1";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // tabControl2
            // 
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.maskedTextBox1);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.btConnectAccess);
            this.tabPage3.Controls.Add(this.btSelectAccess);
            this.tabPage3.Controls.Add(this.lbAccessState);
            this.tabPage3.Controls.Add(this.textBoxAccessFile);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // maskedTextBox1
            // 
            resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");
            this.maskedTextBox1.Name = "maskedTextBox1";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // btConnectAccess
            // 
            resources.ApplyResources(this.btConnectAccess, "btConnectAccess");
            this.btConnectAccess.Name = "btConnectAccess";
            this.btConnectAccess.UseVisualStyleBackColor = true;
            // 
            // btSelectAccess
            // 
            resources.ApplyResources(this.btSelectAccess, "btSelectAccess");
            this.btSelectAccess.Name = "btSelectAccess";
            this.btSelectAccess.UseVisualStyleBackColor = true;
            // 
            // lbAccessState
            // 
            resources.ApplyResources(this.lbAccessState, "lbAccessState");
            this.lbAccessState.Name = "lbAccessState";
            // 
            // textBoxAccessFile
            // 
            resources.ApplyResources(this.textBoxAccessFile, "textBoxAccessFile");
            this.textBoxAccessFile.Name = "textBoxAccessFile";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.checkBoxRemamberPassword);
            this.tabPage4.Controls.Add(this.textBoxDatabaseHostIp);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.lbMySqlState);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label6);
            this.tabPage4.Controls.Add(this.textBoxDatabaseName);
            this.tabPage4.Controls.Add(this.btConnectSQL);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Controls.Add(this.textBoxDatabasePassword);
            this.tabPage4.Controls.Add(this.textBoxDatabaseUserId);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemamberPassword
            // 
            resources.ApplyResources(this.checkBoxRemamberPassword, "checkBoxRemamberPassword");
            this.checkBoxRemamberPassword.Name = "checkBoxRemamberPassword";
            this.checkBoxRemamberPassword.UseVisualStyleBackColor = true;
            // 
            // textBoxDatabaseHostIp
            // 
            resources.ApplyResources(this.textBoxDatabaseHostIp, "textBoxDatabaseHostIp");
            this.textBoxDatabaseHostIp.Name = "textBoxDatabaseHostIp";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbMySqlState
            // 
            resources.ApplyResources(this.lbMySqlState, "lbMySqlState");
            this.lbMySqlState.Name = "lbMySqlState";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxDatabaseName
            // 
            resources.ApplyResources(this.textBoxDatabaseName, "textBoxDatabaseName");
            this.textBoxDatabaseName.Name = "textBoxDatabaseName";
            // 
            // btConnectSQL
            // 
            resources.ApplyResources(this.btConnectSQL, "btConnectSQL");
            this.btConnectSQL.Name = "btConnectSQL";
            this.btConnectSQL.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxDatabasePassword
            // 
            resources.ApplyResources(this.textBoxDatabasePassword, "textBoxDatabasePassword");
            this.textBoxDatabasePassword.Name = "textBoxDatabasePassword";
            // 
            // textBoxDatabaseUserId
            // 
            resources.ApplyResources(this.textBoxDatabaseUserId, "textBoxDatabaseUserId");
            this.textBoxDatabaseUserId.Name = "textBoxDatabaseUserId";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbBaudRate
            // 
            resources.ApplyResources(this.cmbBaudRate, "cmbBaudRate");
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Items.AddRange(new object[] {
            resources.GetString("cmbBaudRate.Items"),
            resources.GetString("cmbBaudRate.Items1"),
            resources.GetString("cmbBaudRate.Items2"),
            resources.GetString("cmbBaudRate.Items3"),
            resources.GetString("cmbBaudRate.Items4"),
            resources.GetString("cmbBaudRate.Items5"),
            resources.GetString("cmbBaudRate.Items6"),
            resources.GetString("cmbBaudRate.Items7")});
            this.cmbBaudRate.Name = "cmbBaudRate";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lbConnectStatus);
            this.groupBox1.Controls.Add(this.labelNote);
            this.groupBox1.Controls.Add(this.btnBrower);
            this.groupBox1.Controls.Add(this.textBoxPrefix);
            this.groupBox1.Controls.Add(this.btnOpenPort);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.checkBoxTime);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.cmbPortName);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.checkBoxDate);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.textBoxPath);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lbConnectStatus
            // 
            resources.ApplyResources(this.lbConnectStatus, "lbConnectStatus");
            this.lbConnectStatus.ForeColor = System.Drawing.Color.Blue;
            this.lbConnectStatus.Name = "lbConnectStatus";
            // 
            // labelNote
            // 
            resources.ApplyResources(this.labelNote, "labelNote");
            this.labelNote.ForeColor = System.Drawing.Color.Red;
            this.labelNote.Name = "labelNote";
            // 
            // btnBrower
            // 
            resources.ApplyResources(this.btnBrower, "btnBrower");
            this.btnBrower.Name = "btnBrower";
            this.btnBrower.UseVisualStyleBackColor = true;
            this.btnBrower.Click += new System.EventHandler(this.btnBrower_Click);
            // 
            // textBoxPrefix
            // 
            resources.ApplyResources(this.textBoxPrefix, "textBoxPrefix");
            this.textBoxPrefix.Name = "textBoxPrefix";
            // 
            // btnOpenPort
            // 
            resources.ApplyResources(this.btnOpenPort, "btnOpenPort");
            this.btnOpenPort.Name = "btnOpenPort";
            this.btnOpenPort.TextChanged += new System.EventHandler(this.btnOpenPort_TextChanged);
            this.btnOpenPort.Click += new System.EventHandler(this.btnOpenPort_Click);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // checkBoxTime
            // 
            resources.ApplyResources(this.checkBoxTime, "checkBoxTime");
            this.checkBoxTime.Name = "checkBoxTime";
            this.checkBoxTime.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // cmbPortName
            // 
            resources.ApplyResources(this.cmbPortName, "cmbPortName");
            this.cmbPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPortName.FormattingEnabled = true;
            this.cmbPortName.Name = "cmbPortName";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // checkBoxDate
            // 
            resources.ApplyResources(this.checkBoxDate, "checkBoxDate");
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // textBoxPath
            // 
            resources.ApplyResources(this.textBoxPath, "textBoxPath");
            this.textBoxPath.Name = "textBoxPath";
            // 
            // groupBoxSocket
            // 
            resources.ApplyResources(this.groupBoxSocket, "groupBoxSocket");
            this.groupBoxSocket.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxSocket.Controls.Add(this.btStartSocket);
            this.groupBoxSocket.Name = "groupBoxSocket";
            this.groupBoxSocket.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbSocketState, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbSocketMAC, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSocketIP, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbSocketState
            // 
            resources.ApplyResources(this.lbSocketState, "lbSocketState");
            this.lbSocketState.Name = "lbSocketState";
            // 
            // lbSocketMAC
            // 
            resources.ApplyResources(this.lbSocketMAC, "lbSocketMAC");
            this.lbSocketMAC.Name = "lbSocketMAC";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBoxSocketIP
            // 
            resources.ApplyResources(this.comboBoxSocketIP, "comboBoxSocketIP");
            this.comboBoxSocketIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSocketIP.FormattingEnabled = true;
            this.comboBoxSocketIP.Name = "comboBoxSocketIP";
            this.comboBoxSocketIP.SelectedIndexChanged += new System.EventHandler(this.comboBoxSocketIP_SelectedIndexChanged);
            // 
            // btStartSocket
            // 
            resources.ApplyResources(this.btStartSocket, "btStartSocket");
            this.btStartSocket.Name = "btStartSocket";
            this.btStartSocket.UseVisualStyleBackColor = true;
            this.btStartSocket.Click += new System.EventHandler(this.btStartSocket_Click);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Controls.Add(this.rtRemoteCommand);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // rtRemoteCommand
            // 
            resources.ApplyResources(this.rtRemoteCommand, "rtRemoteCommand");
            this.rtRemoteCommand.Name = "rtRemoteCommand";
            // 
            // tabPage6
            // 
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Controls.Add(this.btClearMediaInfo);
            this.tabPage6.Controls.Add(this.btWriteMachineInfo);
            this.tabPage6.Controls.Add(this.btReadMachineInfo);
            this.tabPage6.Controls.Add(this.btChangeProperty);
            this.tabPage6.Controls.Add(this.textBoxMachineIP);
            this.tabPage6.Controls.Add(this.propertyGrid1);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // btClearMediaInfo
            // 
            resources.ApplyResources(this.btClearMediaInfo, "btClearMediaInfo");
            this.btClearMediaInfo.Name = "btClearMediaInfo";
            this.btClearMediaInfo.UseVisualStyleBackColor = true;
            // 
            // btWriteMachineInfo
            // 
            resources.ApplyResources(this.btWriteMachineInfo, "btWriteMachineInfo");
            this.btWriteMachineInfo.Name = "btWriteMachineInfo";
            this.btWriteMachineInfo.UseVisualStyleBackColor = true;
            // 
            // btReadMachineInfo
            // 
            resources.ApplyResources(this.btReadMachineInfo, "btReadMachineInfo");
            this.btReadMachineInfo.Name = "btReadMachineInfo";
            this.btReadMachineInfo.UseVisualStyleBackColor = true;
            // 
            // btChangeProperty
            // 
            resources.ApplyResources(this.btChangeProperty, "btChangeProperty");
            this.btChangeProperty.Name = "btChangeProperty";
            this.btChangeProperty.UseVisualStyleBackColor = true;
            // 
            // textBoxMachineIP
            // 
            resources.ApplyResources(this.textBoxMachineIP, "textBoxMachineIP");
            this.textBoxMachineIP.Name = "textBoxMachineIP";
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            // 
            // tabChannelLed
            // 
            resources.ApplyResources(this.tabChannelLed, "tabChannelLed");
            this.tabChannelLed.Controls.Add(this.lbChannelSql);
            this.tabChannelLed.Controls.Add(this.lbChannelLed);
            this.tabChannelLed.Controls.Add(this.label13);
            this.tabChannelLed.Controls.Add(this.propertyGrid2);
            this.tabChannelLed.Name = "tabChannelLed";
            this.tabChannelLed.UseVisualStyleBackColor = true;
            // 
            // lbChannelSql
            // 
            resources.ApplyResources(this.lbChannelSql, "lbChannelSql");
            this.lbChannelSql.Name = "lbChannelSql";
            // 
            // lbChannelLed
            // 
            resources.ApplyResources(this.lbChannelLed, "lbChannelLed");
            this.lbChannelLed.Name = "lbChannelLed";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // propertyGrid2
            // 
            resources.ApplyResources(this.propertyGrid2, "propertyGrid2");
            this.propertyGrid2.Name = "propertyGrid2";
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStripTrayIcon;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStripTrayIcon
            // 
            resources.ApplyResources(this.contextMenuStripTrayIcon, "contextMenuStripTrayIcon");
            this.contextMenuStripTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.hideToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.contextMenuStripTrayIcon.Name = "contextMenuStripTrayIcon";
            // 
            // showToolStripMenuItem
            // 
            resources.ApplyResources(this.showToolStripMenuItem, "showToolStripMenuItem");
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // hideToolStripMenuItem
            // 
            resources.ApplyResources(this.hideToolStripMenuItem, "hideToolStripMenuItem");
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // timerDisplayMessage
            // 
            this.timerDisplayMessage.Interval = 500;
            this.timerDisplayMessage.Tick += new System.EventHandler(this.timerDisplayMessage_Tick);
            // 
            // tmrCheckComPorts
            // 
            this.tmrCheckComPorts.Enabled = true;
            this.tmrCheckComPorts.Interval = 1000;
            this.tmrCheckComPorts.Tick += new System.EventHandler(this.tmrCheckComPorts_Tick);
            // 
            // SocketManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "SocketManagerForm";
            this.Deactivate += new System.EventHandler(this.SocketManagerForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SocketManagerForm_FormClosing);
            this.Load += new System.EventHandler(this.SocketManagerForm_Load);
            this.Resize += new System.EventHandler(this.SocketManagerForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxSocket.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabChannelLed.ResumeLayout(false);
            this.tabChannelLed.PerformLayout();
            this.contextMenuStripTrayIcon.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Button btReadMachineInfo;
        private Button btWriteMachineInfo;
        private TextBox textBoxMachineIP;
        private PropertyGrid propertyGrid1;
        private TabPage tabPage6;
        private Button btChangeProperty;
        private Button btClearMediaInfo;
        private CheckBox checkBoxRemamberPassword;
        #endregion
        #region CloseForm
        /// <summary>
        /// Public and set only by CloseForm. EnableControls, UI_MachineInfo, UI_WaitComport and the
        /// wait loop check it so they stop calling Invoke on the form during shutdown.
        /// </summary>
        public bool m_bCloseForm = false;
        #endregion
        private TabPage tabChannelLed;
        private PropertyGrid propertyGrid2;

        private TableLayoutPanel tableLayoutPanel1;
        private MaskedTextBox maskedTextBox1;
        private Label lbSocketMAC;
        private ComboBox comboBoxSocketIP;
        /// <summary>
        /// The timer that drains m_MessageArrayList into the message log. It is disabled in Load
        /// and stopped in CloseForm.
        /// </summary>
        private System.Windows.Forms.Timer timerDisplayMessage;

        private Button btnClearAdvenceMsg;
        private Button btnSaveAdvenceMsg;
        private Label label14;
        private ComboBox cmbPortName;
        private Label label16;
        private TextBox textBoxPrefix;
        private Label label15;
        private Label label17;
        private System.Windows.Forms.CheckBox checkBoxTime;
        private CheckBox checkBoxDate;
        private TextBox textBoxPath;
        private System.Windows.Forms.Button btnBrower;
        private System.Windows.Forms.Button btnOpenPort;
        private System.Windows.Forms.Timer tmrCheckComPorts;
        private GroupBox groupBox1;
        private Label labelNote;
        private Label label18;
        private ComboBox cmbBaudRate;
        private System.Windows.Forms.Label lbConnectStatus;
        private System.Windows.Forms.Button btnClearGeneralMsg;
        private System.Windows.Forms.Button btnSaveGeneralMsg;
        private System.Windows.Forms.Label lbChannelSql;
        private System.Windows.Forms.Label lbChannelLed;
        private System.Windows.Forms.Label label13;
    }
}

/*
 * Runs the main window of a multi-slot erase and copy station. It builds 120 EraseUnit panels
 * once, lays them out on one to five grid tab pages on demand, and keeps them in step with the
 * device list and the log summary controls. Commands go out by two routes: toolbar menu choices
 * become text lines written through logInfoForm1, and a panel's execute or stop request becomes a
 * binary remote-control structure sent through the socket manager's server. Results come back as
 * socket manager media events and logInfoForm1 device and system events, and each handler finds
 * its panel in the shared pEraseUnits array by slot index. The socket manager window is created on
 * demand; the remote-command paths check for it, and the system info handlers call into it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;

using ShareMemLib;
using Milatix.CommandServer;
using ControlManager.ChangeLanguage;

namespace EraseManager
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Number of slot panels created. pEraseUnits, the device list and every per-panel loop
        /// take their size from it through m_EraseUnitMax and m_PortsMax.
        /// </summary>
        private static int m_TotalDeviceMax = 120;
        /// <summary>
        /// Number of machines sharing the slots. The constructor's first grid has m_MachineMax rows
        /// of m_PortsMax columns, and the logInfoForm1 handlers turn a machine number into an
        /// offset of m_PortsMax slots.
        /// </summary>
        private static int m_MachineMax = 1;
        /// <summary>
        /// Slots per machine, 120 / 1 = 120. Static fields are initialized in text order, so this
        /// line must stay below the two fields it reads. Placed above them, it would read zeros and
        /// divide by zero while the type is initialized.
        /// </summary>
        private static int m_PortsMax = m_TotalDeviceMax / m_MachineMax;
        /// <summary>
        /// Length of pEraseUnits and the bound of every loop over it. The multi-page layouts stop
        /// placing panels when their counter reaches this value.
        /// </summary>
        private static int m_EraseUnitMax = m_TotalDeviceMax;

        public const int WM_CLOSE = 0x0010;

        /// <summary>
        /// All command-line arguments joined with no separator, or null when none were given. For
        /// example, the arguments "a" and "b" give "ab".
        /// </summary>
        string _args;

        //NET
        private uint m_Version = 1;      //  0: 10x6; 1: 5x5 很早以前的 NET 程式沒有處理好 10x6 many pages 排列問題，所以用 sVersion = 0 
        /// <summary>
        /// Counts language toggles, and Form1_Load raises it to 1 at start. An odd count means
        /// English and an even count means Chinese. The menu handlers use the same parity to decide
        /// whether to put a space between the parent text and the item text.
        /// </summary>
        private int nChangeLangeCount = 0;
        /// <summary>
        /// Total ports in the machine's last report. 0 means no report yet, so the first parsable
        /// report always rebuilds the display-mode list in logInfoForm1_OnSystemInfo; later reports
        /// rebuild it only when the count changes.
        /// </summary>
        private uint m_CurrentTotalPorts = 0;
        /// <summary>
        /// One panel per slot, at index UnitNumber - 1. The layout methods move these same
        /// instances between tab pages instead of creating new ones, so whatever a panel shows
        /// survives a change of layout.
        /// </summary>
        private EraseUnitForm.EraseUnit[] pEraseUnits;
        /// <summary>
        /// Machine information window. It is null or disposed when not shown, and the closing,
        /// language and system info paths check both before they touch it.
        /// </summary>
        private MachineAboutBox pMachineAboutBox = null;

        private SerialPort comport = new SerialPort();
        /// <summary>
        /// Socket manager window, created on the first click of its toolbar button and set back to
        /// null by SocketManager_OnFormClose. The panel execute and stop paths return false while
        /// it is null.
        /// </summary>
        private SocketManager.SocketManagerForm pSocketManagerForm = null;
        /// <summary>
        /// Property that SearchControl sets to true on every descendant control it visits.
        /// </summary>
        private System.Reflection.PropertyInfo _PropertyInfo;

        //設定
        ControlManager.Properties.Settings settings = ControlManager.Properties.Settings.Default;

        /// <summary>
        /// Caption from the designer, kept so the system info handlers can append " - product name"
        /// and restore the plain caption when the machine information is incomplete.
        /// </summary>
        string m_OrgFormCaptionText;
        /// <summary>
        /// Thread that runs pSocketManagerForm.WaitComportSysInfo after a successful port connect.
        /// A later connect aborts this thread if it is still alive before it starts a new one.
        /// </summary>
        Thread m_tWaitConnectMachine = null;

		#region Win32
		/// <summary>
		/// Used by WaitMessageBox.EndWork to find the open warning box by its window title. The
		/// class name is passed as null, so only the title has to match.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]  
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);  

        /// <summary>
        /// Queues a message to a window without waiting for it to be handled, so EndWork returns at
        /// once even while the box is open.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);  
		#endregion
		
		#region WaitMessageBox

        /// <summary>
        /// Shows a warning box again and again on a worker thread until the image number becomes
        /// available or EndWork is called. DoWork blocks for the whole wait, so Form1 runs it
        /// inside m_BgWorker. EndWork is the only way out of the type 99 and type 88 loops.
        /// </summary>
        public class WaitMessageBox
        {
            public delegate int GetImageNumber();
            /// <summary>
            /// Queried once before the wait starts and again after each box is closed in the type 1
            /// wait. A nonzero result ends that wait.
            /// </summary>
            public event GetImageNumber OnGetImageNumber;

            /// <summary>
            /// Set by EndWork and read by DoWork between boxes. DoWork clears it on entry, so an
            /// EndWork that happens before DoWork starts does not stop the next wait.
            /// </summary>
            private bool m_IsEnd;
            
            /// <summary>
            /// Only stored here; Form1 passes null.
            /// </summary>
            readonly System.Threading.SynchronizationContext _synchronizationContext;
            
            public WaitMessageBox(System.Threading.SynchronizationContext synchronizationContext)
            {
                _synchronizationContext = synchronizationContext;
            }

            /// <summary>
            /// nType selects the wait. 1 waits for a nonzero image number, and 99 and 88 repeat
            /// their box until EndWork is called; any other value returns at once. Each
            /// MessageBox.Show blocks until its box closes, so the loop conditions are checked only
            /// between boxes.
            /// </summary>
            public void DoWork(int nType)
            {
                m_IsEnd = false;

                String sCaption = "";
                String sText = "";

                int nImageNumber=0;

                //檢查是否已經取得
                if (OnGetImageNumber != null)
                {
                    // If an image number is already available, the type 1 loop is skipped
                    // entirely.
                    nImageNumber = this.OnGetImageNumber();
                }

                // Invisible TopMost owner, so each warning box opens in front of other windows.
                Form fS = new Form { TopMost = true };

                if (nType == 1)
                {
                    sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap16");
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg16");

                    // Example: OnGetImageNumber returns 0, so the box is shown. The user presses
                    // OK and the number is read again. Once it returns, for instance, 3, the loop
                    // ends.
                    while (nImageNumber == 0)
                    {
                        if (m_IsEnd)
                            return;

                        // The title must stay "MessageBox", because EndWork finds the open box
                        // through FindWindow by this title.
                        MessageBox.Show(fS, sText, "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (OnGetImageNumber != null)
                        {
                            nImageNumber = this.OnGetImageNumber();
                        }
                    }
                }

                else if (nType == 99)
                {
                    sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap17");
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg17");

                    // Repeats until EndWork is called; closing the box by hand only shows it
                    // again.
                    while (!m_IsEnd)
                    {
                        MessageBox.Show(fS, sText, "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                else if (nType == 88)
                {
                    sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap18");
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg18");

                    // Same loop as type 99, with the MsgboxMsg18 text.
                    while (!m_IsEnd)
                    {
                        MessageBox.Show(fS, sText, "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            /// <summary>
            /// Stops DoWork from another caller. The flag ends the loop, and the posted message
            /// goes to the box that is currently blocking DoWork, so its Show call can return and
            /// the loop condition is read again.
            /// </summary>
            public void EndWork()
            {
                m_IsEnd = true;

                // Looks for a top-level window titled "MessageBox". If none is open, only the flag
                // is set, and DoWork ends at its next check.
                IntPtr maxWindow = FindWindow(null, "MessageBox");  
                if (maxWindow != IntPtr.Zero)
                {  
                    PostMessage(maxWindow, 0x0111, new IntPtr(2), new IntPtr(0)); 
                }
            }
        }

        /// <summary>
        /// The current waiter. A new one is made on every wait request, and
        /// logInfoForm1_OnRestoreImageNumberStatus ends it.
        /// </summary>
        WaitMessageBox m_WaitImageNumberMessageBox = null;
        /// <summary>
        /// Runs WaitMessageBox.DoWork off the UI thread. It is rebuilt on each wait request, so its
        /// DoWork handler captures that request's nType.
        /// </summary>
        BackgroundWorker m_BgWorker;
        /// <summary>
        /// The thread running the current DoWork. The worker records it so that a later wait
        /// request can abort it.
        /// </summary>
        Thread m_tWaitRestoreImageNumber = null;
        #endregion
		
        /// <summary>
        /// Builds all panels once and wires their events before any layout exists. The order
        /// matters: panels are created, placed in the first grid, and then paired with device list
        /// rows, which exist only after deviceListForm.Init has run.
        /// </summary>
        public Form1(string[] value)
        {
            InitializeComponent();
            Language.CurrentLanguage = "en-US";
            _args = null;  
            
            // A null argument array leaves _args null. Otherwise each argument's text is appended
            // with no separator.
            if (value != null)
            {
                int i;
                for (i = 0; i < value.Length; i++)
                {
                    _args += value[i].ToString(); 
                }
            }

            //通訊
            m_OrgFormCaptionText = this.Text;

            // The array holds m_EraseUnitMax panels. The loops below fill m_MachineMax *
            // m_PortsMax = 120 of them, which matches the array's length.
            pEraseUnits = new EraseUnitForm.EraseUnit[m_EraseUnitMax];
            pMachineAboutBox = null;
            pSocketManagerForm = null;
            m_tWaitConnectMachine = null;

            //第二頁以下不需要出現，待所有東西初始排版好後再做入
            tabPageControlCenter2.Parent = null;
            // Pages 2 to 5 are detached here, together with page 2 on the line above, and only the
            // Display methods put them back. At start the tab control therefore shows page 1,
            // quick view and summary.
            tabPageControlCenter3.Parent = null;
            tabPageControlCenter4.Parent = null;
            tabPageControlCenter5.Parent = null;

            // uiCount runs through all slots across machines and becomes each panel's array index.
            int uiCount = 0;
            for (int i = 0; i < m_MachineMax; i++)
            {
                for (int j = 0; j < m_PortsMax; j++)
                {
                    // Each panel raises events for device info, execute, stop and clear. Form1
                    // handles all four, and execute and stop go on to ExcuteRemoteCommand.
                    EraseUnitForm.EraseUnit pEraseUnit = new EraseUnitForm.EraseUnit();
                    pEraseUnit.OnGetDeviceInfoBegin += new EraseUnitForm.EraseUnit.GetDeviceInfoBegin(EraseUnit_OnGetDeviceInfoBegin);
                    
                    pEraseUnit.OnExcuteBegin += new EraseUnitForm.EraseUnit.ExcuteBegin(EraseUnit_OnExcuteBegin);
                    pEraseUnit.OnStopBegin += new EraseUnitForm.EraseUnit.StopBegin(EraseUnit_OnStopBegin);

                    pEraseUnit.OnClearBegin += new EraseUnitForm.EraseUnit.ClearBegin(EraseUnit_OnClearBegin);

                    // Names run from EraseUnit0 to EraseUnit119, while UnitNumber runs from 1 to
                    // 120. UnitNumber - 1 is the target slot sent with remote commands.
                    pEraseUnit.Name = "EraseUnit" + uiCount;
                    pEraseUnit.Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
                    pEraseUnit.Margin = new System.Windows.Forms.Padding(0);
                    pEraseUnit.Size = new System.Drawing.Size(177, 158);
                    pEraseUnit.TabIndex = uiCount + 1;
                    pEraseUnit.UnitNumber = uiCount + 1;

                    pEraseUnits[uiCount] = pEraseUnit;
                    
                    uiCount++;
                }
            }

            // First grid: row i is the machine and column j the port, so with one machine all 120
            // panels sit in a single row, and the AddColumns grow style supplies the columns. The
            // display mode chosen in Form1_Load rebuilds this grid.
            uiCount = 0;
            for (int i = 0; i < m_MachineMax; i++)
            {
                for (int j = 0; j < m_PortsMax; j++)
                {
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiCount], j, i);
                    uiCount++;
                }
            }

            // Device list rows must exist before the loop below pairs the panels with them.
            deviceListForm.Init(m_MachineMax, m_TotalDeviceMax);
            for (int i = 0; i < m_EraseUnitMax; i++)
            {
                // Panel i and device list row i describe the same slot. Several media handlers
                // restore this pairing later.
                pEraseUnits[i].Row = deviceListForm.Row(i);
            }

            if (logInfoForm1 != null)
            {
                // Gives the same rows to the log control so that its summary updates can refer to
                // them. The form's right-click menu is the log control's menu.
                logInfoForm1.InitDeviceListRow(deviceListForm.Rows(), m_MachineMax);

                //右鍵選單設定
                this.ContextMenuStrip = logInfoForm1.LogContextMenuStrip();
            }
        }

        /// <summary>
        /// SearchControl . 設定控制項不會產生閃爍
        /// </summary>
        /// <param name="Ctrl"></param>
        private void SearchControl(Control Ctrl)
        {
            // Depth-first walk over all descendants of Ctrl. Each child gets _PropertyInfo set to
            // true, and any child that has children of its own is walked in turn.
            foreach (Control temp in Ctrl.Controls)
            {
                _PropertyInfo.SetValue(temp, true, null);
                if (temp.HasChildren == true)
                {
                    SearchControl(temp);
                }
                else
                {
                    continue;
                }
            }
            return;
        }

        #region Improve Rendering Speed (DoubleBuffered)
        public static void SetDoubleBuffered(System.Windows.Forms.Control control)
        {
            // DoubleBuffered is a protected member of Control, so reflection with Instance,
            // NonPublic and SetProperty is needed to set it on a control from outside.
            typeof(System.Windows.Forms.Control).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetProperty, null, control, new object[] { true });
        }
        #endregion


        /// <summary>
        /// Startup order: language first, then saved settings, then the two combo selections, whose
        /// change handlers push the capacity unit and build the panel layout. A primary screen of
        /// at least 1800 x 1024 keeps a saved 10x6 mode; a smaller one is moved to 5x5 1 Page.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Raises nChangeLangeCount from 0 to 1, which selects English and applies it to the
            // open forms before anything else is shown.
            toolStripButton1_Click(sender, EventArgs.Empty);           

            //1. 顯示容量單位
            //2. 顯示主畫面設定
            settings.Reload();

            //強制DoubleBuffered 設定
            typeof(TableLayoutPanel).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(tableLayoutPanelState1, true, null);

            // The 10x6 entries are offered only when m_Version is 0. With the value 1 set above,
            // the list holds only the five 5x5 modes.
            if (m_Version == 0)
            {
                toolStripComboBox2.Items.Add("10x6 1 Page");
                toolStripComboBox2.Items.Add("10x6 2 Pages");
            }
            // The leading spaces are part of the item text. Every comparison in this file uses the
            // same padded strings, so the spaces must be kept.
            toolStripComboBox2.Items.Add("  5x5 1 Page");
            toolStripComboBox2.Items.Add("  5x5 2 Pages");
            toolStripComboBox2.Items.Add("  5x5 3 Pages");
            toolStripComboBox2.Items.Add("  5x5 4 Pages");
            toolStripComboBox2.Items.Add("  5x5 5 Pages");

            //容量顯示位置(MB or GB))
            toolStripComboBox1.SelectedIndex = settings.CapacityUnit;

            // With no saved mode, the single-page default for the current m_Version is selected,
            // which builds the first layout through toolStripComboBox2_SelectedIndexChanged.
            if (String.IsNullOrEmpty(settings.DisplayMode))
            {
                if (m_Version == 0)
                {
                    toolStripComboBox2.SelectedItem = "10x6 1 Page";
                }
                else
                {
                    toolStripComboBox2.SelectedItem = "  5x5 1 Page";
                }
            }
            else
            {
                if (m_Version == 0)
                {
                    toolStripComboBox2.SelectedItem = settings.DisplayMode;
                }
                else if (settings.DisplayMode == "10x6 1 Page" || settings.DisplayMode == "10x6 2 Pages")
                {
                    // A saved 10x6 mode has no matching entry when m_Version is not 0, so it is
                    // mapped to 5x5 1 Page.
                    toolStripComboBox2.SelectedItem = "  5x5 1 Page";
                }
                else
                {
                    toolStripComboBox2.SelectedItem = settings.DisplayMode;
                }
            }


            // On a screen of at least 1800 x 1024, whatever mode was selected is kept, and the
            // check below runs only on smaller screens.
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            if ((rect.Width >= 1800) && (rect.Height >= 1024))
            {
                return;
            }

            // On a smaller screen, a 10x6 selection is replaced by 5x5 1 Page, and the change
            // handler rebuilds the layout a second time.
            if ((string)toolStripComboBox2.SelectedItem == "10x6 1 Page" 
                || (string)toolStripComboBox2.SelectedItem == "10x6 2 Pages")
            {
                toolStripComboBox2.SelectedItem = "  5x5 1 Page";
            }
        }

        /// <summary>
        /// Saves the capacity unit and display mode, then shuts down the about box, every panel and
        /// the socket manager. The socket manager's events are detached before CloseForm, so its
        /// closing cannot reach these handlers.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        { 
            //1. 顯示容量單位
            //2. 顯示主畫面設定
            settings.CapacityUnit = toolStripComboBox1.SelectedIndex;
            // SelectedItem is null after a zero-port report cleared the list. In that case the
            // previously saved display mode is kept.
            if ( toolStripComboBox2.SelectedItem != null )
                settings.DisplayMode = toolStripComboBox2.SelectedItem.ToString();

            settings.Save();
            if (pMachineAboutBox != null)
            {
                if (!pMachineAboutBox.IsDisposed)
                {
                    pMachineAboutBox.Close();
                    pMachineAboutBox = null;
                }
            }

            // KillMe is called on each of the 120 panels, including those that are not on any
            // shown page.
            for (int i = 0; i < m_EraseUnitMax; i++)
            {
                pEraseUnits[i].KillMe();
            }

            if (pSocketManagerForm != null)
            {
                // Removal with a new delegate works because delegates compare equal by target and
                // method. Each of the eleven handlers added in toolStripBtnSocketManager_Click is
                // removed here.
                pSocketManagerForm.OnReceivedMessageClient -= new System.EventHandler(SocketManager_OnReceivedMessageClient);

                pSocketManagerForm.OnReceivedMediaInfo -= new System.EventHandler(SocketManager_OnReceivedMediaInfo);
                pSocketManagerForm.OnReceivedMediaStatus -= new System.EventHandler(SocketManager_OnReceivedMediaStatus);
                pSocketManagerForm.OnReceivedMediaInit -= new System.EventHandler(SocketManager_OnReceivedMediaInit);
                pSocketManagerForm.OnReceivedMediaWait -= new System.EventHandler(SocketManager_OnReceivedMediaWait);
                pSocketManagerForm.OnStartSocket -= new System.EventHandler(SocketManager_OnStartSocket);
                pSocketManagerForm.OnFormClose -= new System.EventHandler(SocketManager_OnFormClose);
                pSocketManagerForm.OnComportSetting -= new System.EventHandler(SocketManager_OnComportSetting);
                pSocketManagerForm.OnLogSetting -= new System.EventHandler(SocketManager_OnLogSetting);
                pSocketManagerForm.OnGetSysInfo -= new System.EventHandler(SocketManager_OnGetSysInfo);
                pSocketManagerForm.OnDisconnectComport -= new System.EventHandler(SocketManager_OnDisconnectComport);

                pSocketManagerForm.CloseForm();
            }
        }

        #region Up Toolstrip actions (檢視/變更放與現在顯示)
        /// <summary>
        /// The first click creates the socket manager window and subscribes to all its events.
        /// Later clicks only bring the existing window up again through PopupShow.
        /// </summary>
        private void toolStripBtnSocketManager_Click(object sender, EventArgs e)
        {
            if (pSocketManagerForm == null)
            {
                pSocketManagerForm = new SocketManager.SocketManagerForm();
                pSocketManagerForm.StartPosition = FormStartPosition.CenterScreen;      //表單預設開啟的位置為畫面中間

                pSocketManagerForm.OnStartSocket += new System.EventHandler(SocketManager_OnStartSocket);
                pSocketManagerForm.OnFormClose += new System.EventHandler(SocketManager_OnFormClose);
                pSocketManagerForm.OnComportSetting += new System.EventHandler(SocketManager_OnComportSetting);
                pSocketManagerForm.OnLogSetting += new System.EventHandler(SocketManager_OnLogSetting);           
                pSocketManagerForm.OnGetSysInfo += new System.EventHandler(SocketManager_OnGetSysInfo);
                pSocketManagerForm.OnDisconnectComport += new System.EventHandler(SocketManager_OnDisconnectComport);
                pSocketManagerForm.OnReceivedMessageClient += new System.EventHandler(SocketManager_OnReceivedMessageClient);
                pSocketManagerForm.OnReceivedMediaInfo += new System.EventHandler(SocketManager_OnReceivedMediaInfo);
                pSocketManagerForm.OnReceivedMediaStatus += new System.EventHandler(SocketManager_OnReceivedMediaStatus);
                pSocketManagerForm.OnReceivedMediaInit += new System.EventHandler(SocketManager_OnReceivedMediaInit);
                pSocketManagerForm.OnReceivedMediaWait += new System.EventHandler(SocketManager_OnReceivedMediaWait);

                // If no COM port is found, the window is never shown, and
                // SocketManager_OnFormClose clears the reference, so the next click builds and
                // checks a fresh window.
                if (pSocketManagerForm.ExistComPort == true)
                {
                    pSocketManagerForm.Show();
                }
                else
                {
                    SocketManager_OnFormClose(sender, e);
                }
            }
            else
            {
                pSocketManagerForm.PopupShow();
            }
        }
        #endregion
        
        #region EraseUnit Events
        /// <summary>
        /// Does nothing when a panel raises its device info begin event.
        /// </summary>
        protected void EraseUnit_OnGetDeviceInfoBegin(EraseUnitForm.EraseUnit pEraseUnit)
        {

        }

        //透過 Form1 執行程式序
        protected bool EraseUnit_OnExcuteBegin(EraseUnitForm.EraseUnit pEraseUnit)
        {
            // Returns false and sends nothing until the socket manager window and its server both
            // exist.
            if (pSocketManagerForm == null)
                return false;

            if (pSocketManagerForm.pServer == null)
                return false;

            // UnitNumber is 1-based; a value of 0 or less has no slot, so nothing is sent.
            if (pEraseUnit.UnitNumber - 1 < 0)
                return false;

            // Example: UnitNumber 5 gives target 4. IPAddress.None is passed as the client
            // address, and the panel's EraseType becomes the erase method.
            uint target = (uint)(pEraseUnit.UnitNumber - 1);
            ExcuteRemoteCommand(IPAddress.None, target, pEraseUnit.EraseType);

            return true;
        }

        protected bool EraseUnit_OnStopBegin(EraseUnitForm.EraseUnit pEraseUnit)
        {
            if (pSocketManagerForm == null)
                return false;

            if (pSocketManagerForm.pServer == null)
                return false;

            if (pEraseUnit.UnitNumber - 1 < 0)
                return false;

            uint target = (uint)(pEraseUnit.UnitNumber - 1);
            // Same checks as execute. Passing uint.MaxValue as the erase type makes
            // ExcuteRemoteCommand send a channel cancel for the slot instead of an erase.
            ExcuteRemoteCommand(IPAddress.None, target, uint.MaxValue);

            return true;
        }

        #region 清除裝置 Clear
        protected void EraseUnit_OnClearBegin(EraseUnitForm.EraseUnit pEraseUnit)
        {
            // Mirrors a panel's clear onto its device list row.
            deviceListForm.Clear(pEraseUnit);
        }
        
        #endregion
        #endregion

        #region Remote Control Function - ExcuteRemoteCommand
        /// <summary>
        /// Builds one TECB_REMOTE_CONTROL_METACMD, writes a readable trace of its fields, copies it
        /// to unmanaged memory and hands it to the server as a SendDataToTargetClient command for
        /// pClientIP. An nEraseType of uint.MaxValue means cancel slot nTarget; any other value
        /// means full erase of nTarget with that method. A failed send is noted in the trace, and
        /// exceptions become a warning box.
        /// </summary>
        private void ExcuteRemoteCommand(IPAddress pClientIP, uint nTarget, uint nEraseType)
        {
            try
            {

                // Size of the marshalled structure. It sets both the length of the zero buffer and
                // the Length field.
                int iStructSize = Marshal.SizeOf(typeof(TECB_REMOTE_CONTROL_METACMD));

                byte[] bytes = Enumerable.Repeat<byte>(0, iStructSize).ToArray();

                GCHandle hBytes = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                // Marshalling a pinned, zero-filled buffer gives a structure with every field
                // zero. The pin is released right after, because PtrToStructure returns a new
                // copy.
                TECB_REMOTE_CONTROL_METACMD Data = (TECB_REMOTE_CONTROL_METACMD)Marshal.PtrToStructure(hBytes.AddrOfPinnedObject(), typeof(TECB_REMOTE_CONTROL_METACMD));
                hBytes.Free();
                // Length counts the structure minus the size of one UInt16. For example, a 20-byte
                // structure gets Length 18.
                Data.Length = (ushort)(iStructSize - Marshal.SizeOf(typeof(UInt16)));

                //行程控制
                string sCommandList = "RC_CMD1 = 02" + Environment.NewLine;
                Data.RC_CMD1 = (UInt32)RemoteMetaCmd.RC_CMD1_PID_CONTROL_COMMAND;

                //行程模式
                string sEraseType;
                // Stop requests arrive with uint.MaxValue, a value that none of the erase methods
                // uses.
                if (nEraseType == uint.MaxValue)
                {
                    //指定 Channel 取消
                    Data.RC_CMD2 = (UInt32)RemoteMetaCmd.RC_CMD2_PROCESS_MODE_CHANNEL_CANCEL;
                    sCommandList = sCommandList + "RC_CMD2 = PROCESS_MODE_CHANNEL_CANCEL" + Environment.NewLine;

                    // The cancel command carries only the slot number; RC_PMA2 and RC_PMA3 keep
                    // their zero values.
                    Data.RC_PMA1 = nTarget;
                    sCommandList = sCommandList + "RC_PMA1 = " + nTarget + Environment.NewLine;
                }
                else
                {
                    Data.RC_CMD2 = (UInt32)RemoteMetaCmd.RC_CMD2_PROCESS_MODE_FULL_ERASE;
                    sCommandList = sCommandList + "RC_CMD2 = PROCESS_MODE_FULL_ERASE" + Environment.NewLine;

                    //Erase operation
                    Data.RC_PMA1 = nTarget;
                    sCommandList = sCommandList + "RC_PMA1 = " + nTarget + Environment.NewLine;

                    Data.RC_PMA2 = nEraseType;          //nType      :0：快速抹除、1：完全抹除、2：DOD 抹除、3：一般安全抹除、
                                                        //4：增強型安全抹除、5：綜合式安全抹除、6：SSD 特殊抹除
                    string sType = "Unknown";
                    // These names are for the log only. A value above 6 is logged as Unknown but
                    // is still sent unchanged in RC_PMA2.
                    if (nEraseType == 0)
                        sType = "NORMAL_ERASE";
                    else if (nEraseType == 1)
                        sType = "NSA_ERASE";
                    else if (nEraseType == 2)
                        sType = "DOD_ERASE";
                    else if (nEraseType == 3)
                        sType = "SECURITY_ERASE";
                    else if (nEraseType == 4)
                        sType = "ENH_SECURITY_ERASE";
                    else if (nEraseType == 5)
                        sType = "SECURITY_COMBO_ERASE";
                    else if (nEraseType == 6)
                        sType = "SSD_SPECIAL_ERASE";
                    sCommandList = sCommandList + "RC_PMA2 = " + sType + Environment.NewLine;

                    Data.RC_PMA3 = 0;
                    sCommandList = sCommandList + "RC_PMA3 = " + "00" + Environment.NewLine;
                }

                // The log names the first connected client when there is one, and pClientIP
                // otherwise. From both panel paths pClientIP is IPAddress.None.
                if (pSocketManagerForm.pServer.clients.Count > 0)
                {
                    if (pSocketManagerForm.pServer.clients[0] != null)
                    {
                        sCommandList = sCommandList + "Send Command to : " + pSocketManagerForm.pServer.clients[0].IP.ToString() + Environment.NewLine;
                    }
                    else
                    {
                        sCommandList = sCommandList + "Send Command to : " + pClientIP.ToString() + Environment.NewLine;
                    }
                }
                else
                {
                    sCommandList = sCommandList + "Send Command to : " + pClientIP.ToString() + Environment.NewLine;
                }

                sCommandList = sCommandList + "-----------------------" + Environment.NewLine;

                //direct send Server's Client
                int size = Marshal.SizeOf(Data);
                // Unmanaged copy of Data, which the command carries by pointer instead of as a
                // managed structure.
                IntPtr ptrData = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(Data, ptrData, true);

                // The command is addressed to pClientIP, and SenderIP and SenderName mark it as
                // coming from this server.
                Milatix.CommandServer.Command command = new Milatix.CommandServer.Command(Milatix.CommandServer.CommandType.SendDataToTargetClient, pClientIP);
                command.MetaData = "";
                command.IntPtrData = ptrData;
                command.SenderIP = pSocketManagerForm.pServer.Server_IPAddress;
                command.SenderName = "Server";

                // A false result from the server is written into the trace as no client found, and
                // the trace is still logged below.
                if (pSocketManagerForm.pServer.SendCommandToTargets(command) == false)
                {
                    sCommandList = sCommandList + "Cant't found any clients!! Command send error!" + Environment.NewLine;
                    sCommandList = sCommandList + "-----------------------" + Environment.NewLine;
                }

                //記錄執行 Command
                pSocketManagerForm.Log_RemoteControl(sCommandList);
            }
            catch (Exception er)
            {
                // Exceptions from marshalling, sending or logging end here as a warning box, and
                // the trace is then not logged.
                System.Windows.Forms.MessageBox.Show("ExcuteRemoteCommand() Failed! - " + er.Message, "Warring");
            }
        }
        #endregion

        #region socketManager Events
        protected void SocketManager_OnStartSocket(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Dropping the reference makes the next toolbar click build a new socket manager window.
        /// </summary>
        protected void SocketManager_OnFormClose(object sender, EventArgs e)
        {
            if (pSocketManagerForm != null)
            {
                ComportSetting settings = new ComportSetting();
                settings.ClickConnect = false;

                pSocketManagerForm = null;
            }
        }

        /// <summary>
        /// 按下HUB Port Connect
        /// 檢查檔案格式和路徑名稱 sPath.sPrefix 是否存在!!
        /// Check folder name + file name existed or not!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SocketManager_OnComportSetting(object sender, EventArgs e)
        {
            // Handles a Connect or Disconnect request from the socket manager. Before a connect it
            // asks whether an existing log folder may be used, then applies the port settings
            // through logInfoForm1. Result 0 with a ready port starts the system info worker,
            // result 0 without a ready port marks the link as disconnected, and results 1 to 8
            // show a matching error.
            if (sender != null && sender is ComportSetting)
            {
                ComportSetting pSettings = (ComportSetting)sender;

                String sCaption = "";
                String sText = "";
                if ( pSettings.ClickConnect == true )
                { 
                    // Makes sPath end in a backslash so that path plus prefix forms one folder
                    // name; for example, "Logs" becomes "Logs\".
                    if ( pSettings.sPath.LastIndexOf("\\") + 1 != pSettings.sPath.Length )
                    {
                        pSettings.sPath = pSettings.sPath + "\\";
                    }

                    // If the folder already exists, a Yes/No prompt appears. No cancels the whole
                    // request before the port settings are applied.
                    if ( Directory.Exists(pSettings.sPath + pSettings.sPrefix) )
                    {
                        sCaption = Language.ApplyLanguage("MsgboxCap15");
                        sText = Language.ApplyLanguage("MsgboxMsg15");

                        sText = pSettings.sPath + pSettings.sPrefix + " " + sText;

                        DialogResult dialogResult = MessageBox.Show(sText, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.No)
                            return;
                    }
                }

                // 0 means the settings were applied; codes 1 to 8 select the message pair in the
                // switch below.
                byte bResult = logInfoForm1.PortSetting(pSettings);
                if (bResult == 0)
                {
                    if (logInfoForm1.ComportIsReady() == true)
                    {
                        //取得ERS Machine System information  
                        if (m_tWaitConnectMachine != null)
                        {
                            // A previous worker that is still alive is aborted, and the UI thread
                            // waits one second before the new one starts.
                            if (m_tWaitConnectMachine.IsAlive)
                            {
                                m_tWaitConnectMachine.Abort();
                            }

                            Thread.Sleep(1000);
                        }
                        
                        // WaitComportSysInfo runs on its own thread, so the UI thread does not
                        // block while it runs.
                        m_tWaitConnectMachine = new Thread(pSocketManagerForm.WaitComportSysInfo);
                        m_tWaitConnectMachine.Start(); 
                    }
                    else
                    {
                        // The settings were applied but the port is not ready, so the socket
                        // manager is set to disconnected and the caption loses the product name.
                        if (pSocketManagerForm != null)
                        {
                            pSocketManagerForm.ComportConnect(false);
                        }
                        this.Text = m_OrgFormCaptionText;
                    }
                }
                else
                {
                    // The codes map one to one: bResult n gives the keys MsgboxCap(n+4) and
                    // MsgboxMsg(n+4), so 3 gives MsgboxCap7 and MsgboxMsg7. Codes outside 1 to 8
                    // leave both strings empty.
                    switch (bResult)
                    {
                        case 1:
                            sCaption = "MsgboxCap5";
                            sText = "MsgboxMsg5";
                            break;
                        case 2:
                            sCaption = "MsgboxCap6";
                            sText = "MsgboxMsg6";
                            break;
                        case 3:
                            sCaption = "MsgboxCap7";
                            sText = "MsgboxMsg7";
                            break;
                        case 4:
                            sCaption = "MsgboxCap8";
                            sText = "MsgboxMsg8";
                            break;
                        case 5:
                            sCaption = "MsgboxCap9";
                            sText = "MsgboxMsg9";
                            break;
                        case 6:
                            sCaption = "MsgboxCap10";
                            sText = "MsgboxMsg10";
                            break;
                        case 7:
                            sCaption = "MsgboxCap11";
                            sText = "MsgboxMsg11";
                            break;
                        case 8:
                            sCaption = "MsgboxCap12";
                            sText = "MsgboxMsg12";
                            break;
                    }
 
                    // The socket manager is hidden while the modal error box is open, shown again
                    // afterwards, and then set to disconnected.
                    pSocketManagerForm.Hide();

                    sCaption = Language.ApplyLanguage(sCaption);
                    sText = Language.ApplyLanguage(sText);

                    //PortName
                    if (bResult == 7 || bResult == 8)
                    {
                        // Codes 7 and 8 put the port name in front of the translated message text.
                        sText = pSettings.sPortName + sText;
                    }

                    MessageBox.Show(this, sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    pSocketManagerForm.Show();

                    pSocketManagerForm.ComportConnect(false);
                }
            }
            else
            {
                // A sender that is not a ComportSetting is treated as a failed connect.
                pSocketManagerForm.ComportConnect(false);
            }
        }

        protected void SocketManager_OnLogSetting(object sender, EventArgs e)
        {
            if (sender != null && sender is ComportSetting)
            {
                ComportSetting pSettings = (ComportSetting)sender;
                // Passes the log setting to the log control and reports back whether it was
                // accepted; a sender of the wrong type reports false.
                bool bFound = logInfoForm1.LogSetting(pSettings);
                pSocketManagerForm.IsLogSetting(bFound);
            }
            else
            {
                pSocketManagerForm.IsLogSetting(false);
            }
        }

        protected void SocketManager_OnGetSysInfo(object sender, EventArgs e)
        {
            // Invoke runs this block on the thread that owns the form, so the caption and the
            // socket manager can be updated whatever thread raised the event.
            EventHandler invoker = delegate
            {
                string sProductName = "";
                string sHardware = "";
                string sFirmware = "";

                String sTotalPorts = "";
                String sLanguage = "";
                //取得ERS Machine System information
                sProductName = logInfoForm1.GetMachineProductName();
                sHardware = logInfoForm1.GetMachineHardware();
      
                sFirmware = logInfoForm1.GetMachineFirmware();
                sLanguage = logInfoForm1.GetMachineLanguage();

                sTotalPorts = logInfoForm1.GetMachineTotalPorts();
                // All five values must be non-empty. If even one is missing, the caption suffix
                // and the socket manager's info are cleared.
                if ( !String.IsNullOrEmpty(sProductName) && !String.IsNullOrEmpty(sHardware) && !String.IsNullOrEmpty(sFirmware) && !String.IsNullOrEmpty(sLanguage) && !String.IsNullOrEmpty(sTotalPorts) )
                {
                    // Keeps the text after the first colon, trimmed, so "Product: ABC-120" becomes
                    // "ABC-120". A name without a colon is used whole.
                    int index = sProductName.IndexOf(":");
                    if (index != -1 && index + 1 <= sProductName.Length)
                    {
                        sProductName = sProductName.Substring(index + 1).Trim();
                    }

                    //設定機台名稱於windows form caption上
                    this.Text = m_OrgFormCaptionText + " - " + sProductName;

                    pSocketManagerForm.SetSysInfo(sProductName, sHardware, sFirmware, sTotalPorts, sLanguage);
                }
                else
                {
                    this.Text = m_OrgFormCaptionText;
                    pSocketManagerForm.SetSysInfo("", "", "", "", "");
                }
            };

            this.Invoke(invoker);
        }

        protected void SocketManager_OnDisconnectComport(object sender, EventArgs e)
        {
            if ( logInfoForm1 == null )
                return;
            
            // Only forwards the request; if there is no log control, the request is ignored.
            logInfoForm1.DisconnectComport();
        }


        protected void SocketManager_OnReceivedMessageClient(object sender, EventArgs e)
        {
            if (sender is Milatix.CommandServer.Command)
            {
                Milatix.CommandServer.Command command = (Milatix.CommandServer.Command)sender;
                // Only the command's MetaData text reaches the log control; other command fields
                // are not used here.
                logInfoForm1.OnEnthNetDataReceived(command.MetaData);
            }
        }


        protected void SocketManager_OnReceivedMediaInfo(object sender, EventArgs e)
        {
            // slotID is used directly as the 0-based panel index and is not range-checked here.
            MediaInfo info = (ShareMemLib.MediaInfo)sender;

            // An empty or blank Model falls back to the vendor string.
            if (info.Model.Trim().Length == 0)
            {
                pEraseUnits[info.slotID].Model = info.Vender;
            }
            else
            {
                pEraseUnits[info.slotID].Model = info.Model;
            }
            pEraseUnits[info.slotID].Serial = info.Serial;
            pEraseUnits[info.slotID].Firmware = info.Firmware;
            // A capacity of zero shows as an empty field, not as "0".
            if (info.capacity > 0)
            {
                pEraseUnits[info.slotID].Capacity = info.capacity.ToString();
            }
            else
            {
               pEraseUnits[info.slotID].Capacity = "";
            }
            // New media resets the progress counts and the Progress flag, so the next status
            // report takes the first-report branch of SocketManager_OnReceivedMediaStatus.
            pEraseUnits[info.slotID].ProgressNumber = 0;
            pEraseUnits[info.slotID].ProgressedNumber = 0;
            pEraseUnits[info.slotID].Progress = false;

            // A serial job may have pointed the unit at a summary row: pair it with its device list
            // row again, as the constructor does.
            pEraseUnits[info.slotID].Row = deviceListForm.Row(info.slotID);
            deviceListForm.SetDeviceInfo(pEraseUnits[info.slotID]);

            // A summary row is added only when the slot reports something: a vendor, model,
            // firmware or capacity. An all-empty report only updates the panel and its device list
            // row.
            if (info.Vender.Length != 0 || info.Model.Length != 0 || info.Firmware.Length != 0 || info.capacity != 0)
            {
                logInfoForm1.AppendSummaryE1(pEraseUnits[info.slotID].Row);
            }
        }


        protected void SocketManager_OnReceivedMediaWait(object sender, EventArgs e)
        {
            MediaInfo info = (ShareMemLib.MediaInfo)sender;
            // A slot whose job was started by the machine or by the PC is marked waiting, with
            // message 3 and only the third button enabled, and its result is shown. An idle slot
            // is cleared instead.
            if (pEraseUnits[info.slotID].StartByMachine || pEraseUnits[info.slotID].StartByPc )
            {
                pEraseUnits[info.slotID].SetLabelMessage(3);
                pEraseUnits[info.slotID].SetButton(false, false, true);
                deviceListForm.SetDeviceResult(pEraseUnits[info.slotID]);
            }
            else
            { 
                // Clear(true) here, but Clear(false) on init: the argument is the only difference
                // between the two reset paths for a panel.
                pEraseUnits[info.slotID].Clear(true);
                deviceListForm.Clear(pEraseUnits[info.slotID]);
            }
        }

        protected void SocketManager_OnReceivedMediaInit(object sender, EventArgs e)
        {
            MediaInfo info = (ShareMemLib.MediaInfo)sender;

            // StartByPc takes priority: a PC-started slot keeps that mark, and any other slot is
            // recorded as started from the machine.
            if (!pEraseUnits[info.slotID].StartByPc)
            {
                pEraseUnits[info.slotID].StartByMachine = true;
            }
            pEraseUnits[info.slotID].Progress = false;
            pEraseUnits[info.slotID].Clear(false);
            // Pairs the panel with its own device list row again, as the constructor did.
            pEraseUnits[info.slotID].Row = deviceListForm.Row(info.slotID);
            deviceListForm.Clear(pEraseUnits[info.slotID]);
        }

        /// <summary>
        /// Progress reports for one slot. The first report of a job sets up the panel, later
        /// reports only move the counts, and state Completed closes the job.
        /// </summary>
        protected void SocketManager_OnReceivedMediaStatus(object sender, EventArgs e)
        {
            MediaInfo info = (ShareMemLib.MediaInfo)sender;

            //按下Clone或Erase下達此指令後,update數值
            if (info.copyedSector > 0 || info.stopTime > 0 )
            {
                // Progress is false only for the first report that carries a count or stop time
                // since the last init or new media.
                if (pEraseUnits[info.slotID].Progress == false)
                {
                    pEraseUnits[info.slotID].SetButton(false, true, false);

                    byte bType;
                    byte bF0 = 0xF0;
                    byte b0F = 0x0F;
                    // capacity is the total and copyedSector the amount done; the panel shows its
                    // progress from these two numbers.
                    pEraseUnits[info.slotID].ProgressNumber = info.capacity;
                    pEraseUnits[info.slotID].ProgressedNumber = info.copyedSector;

                    // errorCode packs two fields: the high nibble is the transfer type and the low
                    // nibble is the erase method. For example, with 0x25, 0x25 & 0xF0 = 0x20 is
                    // compared with the EraseHdType values, and 0x25 & 0x0F = 5 sets EraseType 5.
                    bType = info.errorCode;
                    bType &= bF0;
                    if (bType == (byte)EraseHdType.Ide)
                    {
                        pEraseUnits[info.slotID].TransferType = "IDE";
                    }
                    else if (bType == (byte)EraseHdType.SATA)
                    {
                        pEraseUnits[info.slotID].TransferType = "SATA";
                    }
                    else
                    {
                        pEraseUnits[info.slotID].TransferType = "";
                    }

                    // A low nibble of 0 to 6 is a known method; values 7 to 15 are stored as 99.
                    // For example, 0x0B gives 11 and therefore EraseType 99.
                    bType = info.errorCode;
                    bType &= b0F;
                    if (bType >= 0 && bType <= 6)
                    {
                        pEraseUnits[info.slotID].EraseType = bType;
                    }
                    else
                    {
                        pEraseUnits[info.slotID].EraseType = 99;
                    }

                    pEraseUnits[info.slotID].Progress = true;

                    // Progress is set before StartProcess, so later reports for this slot take the
                    // update branch.
                    pEraseUnits[info.slotID].StartProcess();

                    // A stopTime above zero starts the panel's countdown from that value. Such a
                    // report enters this branch even if it carries no sector count.
                    if (info.stopTime > 0)
                    {
                        pEraseUnits[info.slotID].SecurityCountDown_Start((ulong)info.stopTime);
                    }

                    deviceListForm.SetDeviceInfo(pEraseUnits[info.slotID]);
                    deviceListForm.SetDeviceStart(pEraseUnits[info.slotID]);

                    logInfoForm1.UpdateSummaryE1(pEraseUnits[info.slotID].Row);
                }
                else
                {
                    //change erase type                
                    if (pEraseUnits[info.slotID].TransferType == "")
                    {
                       // If the transfer type is still empty, the first report did not carry it,
                       // so both nibbles are decoded again from this report and the summary gets
                       // its E2 update.
                       byte bType;
                       byte bF0 = 0xF0;
                       byte b0F = 0x0F;
                       bType = info.errorCode;
                       bType &= bF0;
                       if (bType == (byte)EraseHdType.Ide)
                       {
                           pEraseUnits[info.slotID].TransferType = "IDE";
                       }
                       else if (bType == (byte)EraseHdType.SATA)
                       {
                           pEraseUnits[info.slotID].TransferType = "SATA";
                       }
                       else
                       {
                           pEraseUnits[info.slotID].TransferType = "";
                       }

                       bType = info.errorCode;
                       bType &= b0F;
                       if (bType >= 0 && bType <= 6)
                       {
                           pEraseUnits[info.slotID].EraseType = bType;
                       }
                       else
                       {
                           pEraseUnits[info.slotID].EraseType = 99;
                       }
                       deviceListForm.SetDeviceInfo(pEraseUnits[info.slotID]);

                       logInfoForm1.UpdateSummaryE2(pEraseUnits[info.slotID].Row);
                    }

                    // Each later report only moves the count done and refreshes the device list
                    // status.
                    pEraseUnits[info.slotID].ProgressedNumber = info.copyedSector;

                    deviceListForm.SetDeviceStatus(pEraseUnits[info.slotID]);
                }
            }

            // State Completed ends the job. The countdown is stopped even if the report carries
            // no counts.
            if (info.state == ShareMemLib.StateType.Completed)
            {
                // A Completed report closes the panel's job only if it carries a count, a stop
                // time or an error code. The result maps Pass to 1, Fail to 0, UnableToVerify to 2
                // and any other value to 3.
                if (info.copyedSector > 0 || info.stopTime > 0 || info.errorCode > 0 )
                {
                    //左邊報狀態
                    if (info.result == ShareMemLib.ResultType.Pass)
                    {
                        pEraseUnits[info.slotID].StopProcess(1);
                    }
                    else if (info.result == ShareMemLib.ResultType.Fail)
                    {
                        pEraseUnits[info.slotID].StopProcess(0);
                    }
                    else if (info.result == ShareMemLib.ResultType.UnableToVerify)
                    {
                        pEraseUnits[info.slotID].StopProcess(2);
                    }
                    else
                    {
                        pEraseUnits[info.slotID].StopProcess(3);
                    }

                    deviceListForm.SetDeviceStatus(pEraseUnits[info.slotID]);

                    logInfoForm1.UpdateSummaryE1(pEraseUnits[info.slotID].Row);
                }

                pEraseUnits[info.slotID].SecurityCountDown_Stop();
            }
        }
        #endregion

        #region Logger Events
        private void logInfoForm1_OnDeviceInfoBegin(DataGridViewRow pRow)
        {
            // The device list always gets the row. The panel is updated only when the row's Tag is
            // not 1 and both the Machine and Port cells parse as numbers; a Port value of "S" is
            // read as 0.
            deviceListForm.DeviceInfoBegin(pRow);

            // Rows with Tag 1 stop here, after the device list update.
            if (pRow.Tag != null)
            {
                if ((int)pRow.Tag == 1)
                {
                    return;
                }
            }

            string sMachineID = pRow.Cells["Machine"].Value.ToString();
            string sPortID = pRow.Cells["Port"].Value.ToString();

            if (sPortID == "S")
                sPortID = "0";

            int iMachineID;
            int iPortID;
            bool bFindMachine = Int32.TryParse(sMachineID, out iMachineID);
            bool bFindPort = Int32.TryParse(sPortID, out iPortID);
            if (bFindMachine == true)
            {
                if (bFindPort == true)
                {
                    // Machine numbers are 1-based, and port numbers are decremented only for
                    // machines after the first. For example, Machine "1" with Port "3" gives 0 *
                    // 120 + 3 = index 3, and Machine "1" with Port "S" gives index 0.
                    iMachineID--;
                    if (iMachineID > 0)
                    {
                        iPortID--;
                    }

                    // The row becomes the panel's Row, then the panel's begin delegate runs
                    // through Invoke on the thread that owns the panel.
                    pEraseUnits[(iMachineID * m_PortsMax + iPortID)].Row = pRow;
                    this.pEraseUnits[(iMachineID * m_PortsMax + iPortID)].Invoke(this.pEraseUnits[(iMachineID * m_PortsMax + iPortID)].mDeviceInfoBeginDelegate);
                }
            }
        }

        private void logInfoForm1_OnDeviceInfoEnd(DataGridViewRow pRow)
        {
            // Uses the same row-to-panel mapping as logInfoForm1_OnDeviceInfoBegin, but calls
            // DeviceInfoEnd directly, without Invoke and without changing the panel's Row.
            deviceListForm.DeviceInfoEnd(pRow);

            if (pRow.Tag != null)
            {
                if ((int)pRow.Tag == 1)
                {
                    return;
                }
            }

            string sMachineID = pRow.Cells["Machine"].Value.ToString();
            string sPortID = pRow.Cells["Port"].Value.ToString();

            if (sPortID == "S")
                sPortID = "0";

            int iMachineID;
            int iPortID;
            bool bFindMachine = Int32.TryParse(sMachineID, out iMachineID);
            bool bFindPort = Int32.TryParse(sPortID, out iPortID);
            if (bFindMachine == true)
            {
                if (bFindPort == true)
                {
                    iMachineID--;
                    if (iMachineID > 0)
                    {
                        iPortID--;
                    }

                    this.pEraseUnits[(iMachineID * m_PortsMax + iPortID)].DeviceInfoEnd(pRow);                    
                }
            }            
        }

        private void logInfoForm1_OnDeviceInfoEmpty(String sMachine, String sPort)
        {
            // If both arguments are null, every panel and the whole device list are emptied.
            // Otherwise only the one machine and port is emptied, mapped to a panel as in the
            // other device info handlers.
            if (sMachine == null && sPort == null)  //清掉全部
            {                                       
                deviceListForm.DeviceInfoEmptyAll();

                for (int i = 0; i < m_EraseUnitMax; i++)
                {
                    pEraseUnits[i].DeviceInfoEmptyAll();
                }
            }
            else
            {            
                deviceListForm.DeviceInfoEmpty(sMachine, sPort);

                if (sPort == "S")
                    sPort = "0";

                int iMachineID;
                int iPortID;
                bool bFindMachine = Int32.TryParse(sMachine, out iMachineID);
                bool bFindPort = Int32.TryParse(sPort, out iPortID);
                if (bFindMachine == true)
                {
                    if (bFindPort == true)
                    {
                        iMachineID--;
                        if (iMachineID > 0)
                        {
                            iPortID--;
                        }

                        this.pEraseUnits[(iMachineID * m_PortsMax + iPortID)].DeviceInfoEmpty();
                    }
                }
            }
        }

        private void logInfoForm1_OnDeviceInfoUpdate(DataGridViewRow pRow)
        {
            // Same mapping again; the panel receives the updated row.
            deviceListForm.DeviceInfoUpdate(pRow);

            if (pRow.Tag != null)
            {
                if ((int)pRow.Tag == 1)
                {
                    return;
                }
            }

            string sMachineID = pRow.Cells["Machine"].Value.ToString();
            string sPortID = pRow.Cells["Port"].Value.ToString();

            if (sPortID == "S")
                sPortID = "0";

            int iMachineID;
            int iPortID;
            bool bFindMachine = Int32.TryParse(sMachineID, out iMachineID);
            bool bFindPort = Int32.TryParse(sPortID, out iPortID);
            if (bFindMachine == true)
            {
                if (bFindPort == true)
                {
                    iMachineID--;
                    if (iMachineID > 0)
                    {
                        iPortID--;
                    }

                    this.pEraseUnits[(iMachineID * m_PortsMax + iPortID)].DeviceInfoUpdate(pRow);
                }
            }          
        }

        //更新 Erase unit 的 PartitionInformation
        private void logInfoForm1_OnPartitionInformation(String sPartitionsInformation)
        {
            // Partition text always goes to the first panel, whatever slot it came from.
            pEraseUnits[0].PartitionInformation(sPartitionsInformation);
        }

        #region restore image number
        private void EnabledtoolStrip(bool bEnabled)
        {
            // Enables or disables the whole toolbar through Invoke, so this can be called from any
            // thread.
            EventHandler invoker = delegate
            {
                toolStrip1.Enabled = bEnabled;
            };

            toolStrip1.Invoke(invoker);
        }

        void logInfoForm1_OnRestoreImageNumberWait(Int32 nType)
        {
            // Blocks the toolbar, then starts a WaitMessageBox of type nType on a background
            // worker. If a worker is still busy with an earlier wait, its thread is aborted, and
            // the UI thread pumps messages until that thread has ended. The worker is then
            // replaced, so the new handler captures this nType.
            EnabledtoolStrip(false);

            m_WaitImageNumberMessageBox = new WaitMessageBox(null);
            m_WaitImageNumberMessageBox.OnGetImageNumber += new WaitMessageBox.GetImageNumber(WaitMessageBox_OnGetImageNumber);

            if (m_BgWorker == null)
            {
                m_BgWorker = new BackgroundWorker();
                m_BgWorker.WorkerReportsProgress = false;
                m_BgWorker.WorkerSupportsCancellation = true;
                m_BgWorker.DoWork += new DoWorkEventHandler(
                    (workObject, workEvent) =>
                    {
                        // Records the worker's thread so that a later wait request can abort it.
                        m_tWaitRestoreImageNumber = Thread.CurrentThread;

                        m_WaitImageNumberMessageBox.DoWork(nType);
                    });
            }
            else
            {
                if (m_BgWorker.IsBusy)
                {
                    m_tWaitRestoreImageNumber.Abort();
                    while (m_tWaitRestoreImageNumber.IsAlive)
                    {
                        // DoEvents keeps the UI thread processing messages while it waits for the
                        // aborted thread to finish.
                        Application.DoEvents();
                    }
                    m_tWaitRestoreImageNumber = null;
                }
                // A new worker is built each time because the DoWork lambda captures this call's
                // nType; reusing the old worker would keep the old handler.
                m_BgWorker.Dispose();

                m_BgWorker = null;
                m_BgWorker = new BackgroundWorker();
                m_BgWorker.WorkerReportsProgress = false;
                m_BgWorker.WorkerSupportsCancellation = true;
                m_BgWorker.DoWork += new DoWorkEventHandler(
                    (workObject, workEvent) =>
                    {
                        m_tWaitRestoreImageNumber = Thread.CurrentThread;

                        m_WaitImageNumberMessageBox.DoWork(nType);
                    });
            }


            // RunWorkerAsync returns at once. DoWork runs until EndWork is called or, for type 1,
            // until an image number exists.
            m_BgWorker.RunWorkerAsync();
        }

        protected int WaitMessageBox_OnGetImageNumber()
        {
            int nResult = 0;

            // Forwarded to the log control; 0 means there is no image number yet.
            nResult = logInfoForm1.GetImageNumber();

            return nResult;
        }

        void logInfoForm1_OnRestoreImageNumberStatus(int nStatus, int nImageNumber)
        {
            // Status 0 shows the image number on the first panel, statuses 1 and 4 end the wait,
            // and statuses 2 and 5 end the wait and show the number. CtrlText4 is a format string
            // whose {0} receives nImageNumber.
            if (nStatus == 0)
            { 
                String strText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText4");
                strText = String.Format(strText, nImageNumber);

                pEraseUnits[0].RestoreImageNumberEnd(strText);
            }
            else if (nStatus == 1 || nStatus == 4)
            {
                if (m_WaitImageNumberMessageBox != null)
                {
                    m_WaitImageNumberMessageBox.EndWork();
                } 
            }
            else if (nStatus == 2 || nStatus == 5)
            {
                if (m_WaitImageNumberMessageBox != null)
                {
                    m_WaitImageNumberMessageBox.EndWork();
                }

                String strText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText4");
                strText = String.Format(strText, nImageNumber);

                pEraseUnits[0].RestoreImageNumberEnd(strText);
            }

            // The toolbar is enabled again for every status, including values that match no
            // branch.
            EnabledtoolStrip(true);
        }
        #endregion

        private void logInfoForm1_OnDeviceEvent(int nDeviceID, int nEventType)
        {
            String sText = "";
            Color fontColor = Color.Black;
            // Event types 1 to 5 each pick a text and a color: 1 and 4 black, 2 and 5 red, 3 blue.
            // Any other value shows an empty text in black.
            switch (nEventType)
            {
                case 1:
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText5");
                    fontColor = Color.Black;
                    break;
                case 2:
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText6");
                    fontColor = Color.Red;
                    break;
                case 3:
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText7");
                    fontColor = Color.Blue;
                    break;
                case 4:
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText8");
                    fontColor = Color.Black;
                    break;
                case 5:
                    sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("CtrlText9");
                    fontColor = Color.Red;
                    break;
            }

            // nDeviceID is used directly as the 0-based panel index.
            pEraseUnits[nDeviceID].DeviceEvent(sText, fontColor);
        }

        /// <summary>
        /// System info
        /// </summary>
        /// <param name="sProduct"></param>
        /// <param name="sHardware"></param>
        /// <param name="sFirmware"></param>
        /// <param name="sLanguage"></param>
        /// <param name="sTotalPorts"></param>
        private void logInfoForm1_OnSystemInfo(String sProduct, String sHardware, String sFirmware, String sLanguage, String sTotalPorts)
        {
            //取得ERS Machine System information
            EventHandler invoker = delegate
            {
                // Machine information arrives as five strings. All five must be non-empty for the
                // caption, the socket manager, the display-mode list and the about box to be
                // updated.
                if (!String.IsNullOrEmpty(sProduct) && !String.IsNullOrEmpty(sHardware) && !String.IsNullOrEmpty(sFirmware) && !String.IsNullOrEmpty(sLanguage) && !String.IsNullOrEmpty(sTotalPorts))
                {
                    this.Text = m_OrgFormCaptionText + " - " + sProduct;

                    pSocketManagerForm.SetSysInfo(sProduct, sHardware, sFirmware, sTotalPorts, sLanguage);

                    bool bChangeByTotalPort = false;
                    uint uiTotalPorts = 0;
                    // A port count that does not parse skips the display-mode update, but an open
                    // about box is still refreshed below.
                    if (UInt32.TryParse(sTotalPorts, out uiTotalPorts) == true)
                    {                        
                        // The list is rebuilt only on the first report or when the count changes,
                        // so a repeated report keeps the user's current layout.
                        if (m_CurrentTotalPorts == 0)   //第一次執行時資料進來
                        {
                            m_CurrentTotalPorts = uiTotalPorts;                                
                            bChangeByTotalPort = true;
                        }
                        else if (m_CurrentTotalPorts != uiTotalPorts) //後來執行時時比較前次問題
                        {
                            m_CurrentTotalPorts = uiTotalPorts;  
                            bChangeByTotalPort = true;
                        }
                        
                        
                        if (bChangeByTotalPort)
                        {
                            // With 0 ports, the list is emptied and no layout is selected. Each
                            // range offers only the page counts that fit at 25 slots per 5x5 page
                            // and selects the largest. For example, 60 ports fall in 51-75 and
                            // select index 2, "  5x5 3 Pages" when m_Version is 1. Counts above
                            // 125 change nothing.
                            if (uiTotalPorts == 0 )                                     //斷線
                            {
                                toolStripComboBox2.Items.Clear();
                                toolStripComboBox2.SelectedIndex = -1;
                            }
                            else if (uiTotalPorts >= 1 && uiTotalPorts <= 25)
                            {
                                toolStripComboBox2.Items.Clear();
                                toolStripComboBox2.Items.Add("  5x5 1 Page");

                                // After Clear the index is -1, so setting SelectedIndex always
                                // raises toolStripComboBox2_SelectedIndexChanged, which rebuilds
                                // the panels.
                                toolStripComboBox2.SelectedIndex = 0;
                            }
                            else if (uiTotalPorts >= 26 && uiTotalPorts <= 50)
                            {
                                toolStripComboBox2.Items.Clear();
                                if (m_Version == 0)
                                {
                                    toolStripComboBox2.Items.Add("10x6 1 Page");
                                }
                                toolStripComboBox2.Items.Add("  5x5 1 Page");
                                toolStripComboBox2.Items.Add("  5x5 2 Pages");

                                toolStripComboBox2.SelectedIndex = 1;
                            }
                            else if (uiTotalPorts >= 51 && uiTotalPorts <= 75)
                            {
                                toolStripComboBox2.Items.Clear();
                                if (m_Version == 0)
                                {
                                    toolStripComboBox2.Items.Add("10x6 1 Page");
                                    toolStripComboBox2.Items.Add("10x6 2 Pages");
                                }
                                toolStripComboBox2.Items.Add("  5x5 1 Page");
                                toolStripComboBox2.Items.Add("  5x5 2 Pages");
                                toolStripComboBox2.Items.Add("  5x5 3 Pages");

                                toolStripComboBox2.SelectedIndex = 2;
                            }
                            else if (uiTotalPorts >= 76 && uiTotalPorts <= 100)
                            {
                                toolStripComboBox2.Items.Clear();
                                if (m_Version == 0)
                                {
                                    toolStripComboBox2.Items.Add("10x6 1 Page");
                                    toolStripComboBox2.Items.Add("10x6 2 Pages");
                                }
                                toolStripComboBox2.Items.Add("  5x5 1 Page");
                                toolStripComboBox2.Items.Add("  5x5 2 Pages");
                                toolStripComboBox2.Items.Add("  5x5 3 Pages");
                                toolStripComboBox2.Items.Add("  5x5 4 Pages");

                                // With m_Version 1, index 3 is "5x5 4 Pages".
                                toolStripComboBox2.SelectedIndex = 3;
                            }
                            else if (uiTotalPorts >= 101 && uiTotalPorts <= 125)
                            {
                                toolStripComboBox2.Items.Clear();
                                if (m_Version == 0)
                                {
                                    toolStripComboBox2.Items.Add("10x6 1 Page");
                                    toolStripComboBox2.Items.Add("10x6 2 Pages");
                                }
                                toolStripComboBox2.Items.Add("  5x5 1 Page");
                                toolStripComboBox2.Items.Add("  5x5 2 Pages");
                                toolStripComboBox2.Items.Add("  5x5 3 Pages");
                                toolStripComboBox2.Items.Add("  5x5 4 Pages");
                                toolStripComboBox2.Items.Add("  5x5 5 Pages");

                                // With m_Version 1, index 4 is "5x5 5 Pages".
                                toolStripComboBox2.SelectedIndex = 4;
                            }
                        }
                    }

                    // An open about box gets the new values together with the machine parameter
                    // string.
                    if (pMachineAboutBox != null)
                    {
                        if (!pMachineAboutBox.IsDisposed)
                        {
                            string strPara = logInfoForm1.GetMachineParameter();

                            pMachineAboutBox.InitAboutBox(sProduct, sHardware, sFirmware, sTotalPorts, sLanguage, strPara);
                        }
                    }
                }
                else
                {
                    this.Text = m_OrgFormCaptionText;
                    pSocketManagerForm.SetSysInfo("", "", "", "", "");
                }
            };

            this.Invoke(invoker);
        }
        #endregion


        #region RestoreSettings
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pushes the selected capacity unit index to all 120 panels and refreshes the capacity
            // shown in each device list row.
            for (UInt32 index = 0; index < m_EraseUnitMax; index++)
            {
                pEraseUnits[index].CapacityUnit = toolStripComboBox1.SelectedIndex;
                this.deviceListForm.SetCapacityInfo(this.pEraseUnits[index]);
            }
            // Moves focus back to the toolbar, away from the combo box.
            toolStrip1.Focus();
        }

        private void toolStripComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null after a zero-port report cleared the list; nothing is rebuilt.
            if (toolStripComboBox2.SelectedItem == null)
                return;

            // The tab control is hidden while the panels are moved between pages and shown again
            // when the layout is complete.
            tabControlManager.Visible = false;

            // Each item text selects one layout method. "10x6 1 Page" matches this test and none
            // of the following chain.
            if (toolStripComboBox2.SelectedItem.ToString() == "10x6 1 Page")
            {
                Display_10x6_1Page();
            }

            if (toolStripComboBox2.SelectedItem.ToString() == "10x6 2 Pages")
            {
                Display_10x6_2Page();
            }            
            else if ( toolStripComboBox2.SelectedItem.ToString() == "  5x5 1 Page")
            {
                Display_5x4_1Page();
            }
            else if (toolStripComboBox2.SelectedItem.ToString() == "  5x5 2 Pages")
            {
                Display_5x4_2Page();
            }
            else if (toolStripComboBox2.SelectedItem.ToString() == "  5x5 3 Pages")
            {
                Display_5x4_3Page();
            }
            else if (toolStripComboBox2.SelectedItem.ToString() == "  5x5 4 Pages")
            {
                Display_5x4_4Page();
            }
            else if (toolStripComboBox2.SelectedItem.ToString() == "  5x5 5 Pages")
            {
                Display_5x4_5Page();
            }

            tabControlManager.Visible = true;
            toolStrip1.Focus();
        }

        /// <summary>
        /// Lays out panels 0 to 59 as 10 columns by 6 rows on page 1 only, with the window filling
        /// the primary screen's working area from its top-left corner.
        /// </summary>
        private void Display_10x6_1Page()
        {
            // Detaching pages 2 to 5 first makes the result independent of the previous layout;
            // removing a page that is not shown changes nothing.
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            int iWindowWidth = rect.Width;
            int iWindowHeight = rect.Height;
            this.Width = iWindowWidth;
            this.Height = iWindowHeight;
            this.Location = new System.Drawing.Point(0, 0);
            // The scroll area and grid minimum widths are the window width less 117 and 114
            // pixels, with heights of 925 and 928. For example, a 1920-wide working area gives
            // 1803 and 1806.
            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(this.Width - 114 - 3, 914 + 11);
            tableLayoutPanelState1.MinimumSize = new Size(this.Width - 114, 917 + 11);
            

            // Translates the texts on this page into the current language.
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);



            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            // Equal percentage shares: 1/6 for each row and 1/10 for each column.
            tableLayoutPanelState1.RowCount = 6;   //6 rows y
            tableLayoutPanelState1.ColumnCount = 10;   //10 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = (1.0f / tableLayoutPanelState1.RowCount);
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = (1.0f / tableLayoutPanelState1.ColumnCount);
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    // Setting Size, MinimumSize and MaximumSize to the same 178 x 152 fixes each
                    // panel's size.
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    // Adding a panel that sits in another grid moves it here, because a control
                    // has only one parent.
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }
        }

        /// <summary>
        /// Two 10x6 pages: panels 0 to 59 on page 1 and 60 to 119 on page 2, which uses all 120.
        /// </summary>
        private void Display_10x6_2Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            // Page 2 goes back directly after page 1, ahead of quick view and summary.
            tabControlManager.TabPages.Insert(1, tabPageControlCenter2);

            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            int iWindowWidth = rect.Width;
            int iWindowHeight = rect.Height;
            this.Width = iWindowWidth;
            this.Height = iWindowHeight;
            this.Location = new System.Drawing.Point(0, 0);
            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(this.Width - 114 - 3, 914 + 11);
            tabPageControlCenter2.AutoScrollMinSize = new System.Drawing.Size(this.Width - 114 - 3, 914 + 11);
            tableLayoutPanelState1.MinimumSize = new Size(this.Width - 114, 917 + 11);
            tableLayoutPanelState2.MinimumSize = new Size(this.Width - 114, 917 + 11);
            
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter2);

            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 6;   //6 rows y
            tableLayoutPanelState1.ColumnCount = 10;   //10 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = (1.0f / tableLayoutPanelState1.RowCount);
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = (1.0f / tableLayoutPanelState1.ColumnCount);
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page2
            tableLayoutPanelState2.Controls.Clear();

            // uiPage is not reset, so page 2 continues from panel 60.
            tableLayoutPanelState2.RowCount = 6;   //6 rows y
            tableLayoutPanelState2.ColumnCount = 10;   //10 columns x
            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                tableLayoutPanelState2.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.RowStyles[i].Height = (1.0f / tableLayoutPanelState2.RowCount);
            }
            for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
            {
                tableLayoutPanelState2.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.ColumnStyles[j].Width = (1.0f / tableLayoutPanelState2.ColumnCount);
            }

            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState2.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }
        }

        /// <summary>
        /// One 5x5 page with panels 0 to 24 in a fixed 1116 x 1004 window centred on the primary
        /// screen. Panels 25 to 119 are not on any page that is shown.
        /// </summary>
        private void Display_5x4_1Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            this.Width = 1116;
            this.Height = 1004;

            int iWindowWidth = 0;
            int iWindowHeight = 0;
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            iWindowWidth = rect.Width;
            iWindowHeight = rect.Height;
            // Centring uses the full screen bounds; for example, a 1920 x 1080 screen gives the
            // location (402, 38).
            this.Location = new System.Drawing.Point((iWindowWidth - this.Width) / 2, (iWindowHeight - this.Height) / 2);

            // Fixed scroll and minimum sizes, the same for every 5x5 layout and independent of the
            // screen.
            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tableLayoutPanelState1.MinimumSize = new Size(1055, 888);

            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);


            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 5;   //5 rows y
            tableLayoutPanelState1.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                // Every row and column gets percent 20, so the five of each share the space
                // equally.
                tableLayoutPanelState1.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    

                    // Panels fill row by row, so panel 6 goes to row 1, column 1.
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }
        }

        /// <summary>
        /// Two 5x5 pages: panels 0 to 24 on page 1 and 25 to 49 on page 2.
        /// </summary>
        private void Display_5x4_2Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            // Page 2 goes back directly after page 1.
            tabControlManager.TabPages.Insert(1, tabPageControlCenter2);

            this.Width = 1116;
            this.Height = 1004;

            int iWindowWidth = 0;
            int iWindowHeight = 0;
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            iWindowWidth = rect.Width;
            iWindowHeight = rect.Height;
            this.Location = new System.Drawing.Point((iWindowWidth - this.Width) / 2, (iWindowHeight - this.Height) / 2);

            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter2.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tableLayoutPanelState1.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState2.MinimumSize = new Size(1055, 888);

            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter2);

            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 5;   //5 rows y
            tableLayoutPanelState1.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page2
            tableLayoutPanelState2.Controls.Clear();

            // Page 2 continues from panel 25, because uiPage carries over from page 1.
            tableLayoutPanelState2.RowCount = 5;   //5 rows y
            tableLayoutPanelState2.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                tableLayoutPanelState2.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
            {
                tableLayoutPanelState2.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState2.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }
        }

        /// <summary>
        /// Three 5x5 pages holding panels 0 to 74.
        /// </summary>
        private void Display_5x4_3Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            tabControlManager.TabPages.Insert(1, tabPageControlCenter2);
            // The pages are inserted in index order, so they appear as 1, 2, 3 before quick view
            // and summary.
            tabControlManager.TabPages.Insert(2, tabPageControlCenter3);

            this.Width = 1116;
            this.Height = 1004;

            int iWindowWidth = 0;
            int iWindowHeight = 0;
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            iWindowWidth = rect.Width;
            iWindowHeight = rect.Height;
            this.Location = new System.Drawing.Point((iWindowWidth - this.Width) / 2, (iWindowHeight - this.Height) / 2);

            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter2.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter3.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tableLayoutPanelState1.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState2.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState3.MinimumSize = new Size(1055, 888);

            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter2);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter3);


            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 5;   //5 rows y
            tableLayoutPanelState1.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page2
            tableLayoutPanelState2.Controls.Clear();

            tableLayoutPanelState2.RowCount = 5;   //5 rows y
            tableLayoutPanelState2.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                tableLayoutPanelState2.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
            {
                tableLayoutPanelState2.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState2.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page3
            tableLayoutPanelState3.Controls.Clear();

            tableLayoutPanelState3.RowCount = 5;   //5 rows y
            tableLayoutPanelState3.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                tableLayoutPanelState3.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
            {
                tableLayoutPanelState3.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState3.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    // Stops once every panel has been placed. With three pages of 25 the counter
                    // ends at 75, below m_EraseUnitMax.
                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }
        }
        
        /// <summary>
        /// Four 5x5 pages holding panels 0 to 99.
        /// </summary>
        private void Display_5x4_4Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            tabControlManager.TabPages.Insert(1, tabPageControlCenter2);
            tabControlManager.TabPages.Insert(2, tabPageControlCenter3);
            tabControlManager.TabPages.Insert(3, tabPageControlCenter4);
            
            this.Width = 1116;
            this.Height = 1004;

            int iWindowWidth = 0;
            int iWindowHeight = 0;
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            iWindowWidth = rect.Width;
            iWindowHeight = rect.Height;
            this.Location = new System.Drawing.Point((iWindowWidth - this.Width) / 2, (iWindowHeight - this.Height) / 2);

            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter2.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter3.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter4.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tableLayoutPanelState1.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState2.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState3.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState4.MinimumSize = new Size(1055, 888);

            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter2);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter3);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter4);

            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 5;   //5 rows y
            tableLayoutPanelState1.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page2
            tableLayoutPanelState2.Controls.Clear();

            tableLayoutPanelState2.RowCount = 5;   //5 rows y
            tableLayoutPanelState2.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                tableLayoutPanelState2.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
            {
                tableLayoutPanelState2.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState2.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    // The same stop test runs after each placed panel; 100 panels on four pages
                    // stay below 120.
                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }

            //page3
            tableLayoutPanelState3.Controls.Clear();

            tableLayoutPanelState3.RowCount = 5;   //5 rows y
            tableLayoutPanelState3.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                tableLayoutPanelState3.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
            {
                tableLayoutPanelState3.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState3.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }

            //page4
            tableLayoutPanelState4.Controls.Clear();

            tableLayoutPanelState4.RowCount = 5;   //5 rows y
            tableLayoutPanelState4.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState4.RowCount; i++)
            {
                tableLayoutPanelState4.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState4.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState4.ColumnCount; j++)
            {
                tableLayoutPanelState4.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState4.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState4.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState4.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState4.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }
        }

        /// <summary>
        /// Five 5x5 pages have 125 cells, but only 120 panels exist, so the stop test ends page 5
        /// after 20 panels, in its first four rows, leaving the fifth row empty.
        /// </summary>
        private void Display_5x4_5Page()
        {
            tabControlManager.TabPages.Remove(tabPageControlCenter2);
            tabControlManager.TabPages.Remove(tabPageControlCenter3);
            tabControlManager.TabPages.Remove(tabPageControlCenter4);
            tabControlManager.TabPages.Remove(tabPageControlCenter5);

            tabControlManager.TabPages.Insert(1, tabPageControlCenter2);
            tabControlManager.TabPages.Insert(2, tabPageControlCenter3);
            tabControlManager.TabPages.Insert(3, tabPageControlCenter4);
            // All four extra pages return, in order, after page 1.
            tabControlManager.TabPages.Insert(4, tabPageControlCenter5);

            this.Width = 1116;
            this.Height = 1004;

            int iWindowWidth = 0;
            int iWindowHeight = 0;
            Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            iWindowWidth = rect.Width;
            iWindowHeight = rect.Height;
            this.Location = new System.Drawing.Point((iWindowWidth - this.Width) / 2, (iWindowHeight - this.Height) / 2);

            tabPageControlCenter1.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter2.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter3.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter4.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tabPageControlCenter5.AutoScrollMinSize = new System.Drawing.Size(1052, 885);
            tableLayoutPanelState1.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState2.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState3.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState4.MinimumSize = new Size(1055, 888);
            tableLayoutPanelState5.MinimumSize = new Size(1055, 888);

            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter1);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter2);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter3);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter4);
            ControlManager.ChangeLanguage.Language.ApplyControl(this, tabPageControlCenter5);

            int i;
            int j;

            uint uiPage = 0;

            //page1
            tableLayoutPanelState1.Controls.Clear();

            tableLayoutPanelState1.RowCount = 5;   //5 rows y
            tableLayoutPanelState1.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                tableLayoutPanelState1.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
            {
                tableLayoutPanelState1.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState1.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState1.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState1.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;
                    
                    tableLayoutPanelState1.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    
                }
            }

            //page2
            tableLayoutPanelState2.Controls.Clear();

            tableLayoutPanelState2.RowCount = 5;   //5 rows y
            tableLayoutPanelState2.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                tableLayoutPanelState2.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
            {
                tableLayoutPanelState2.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState2.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState2.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState2.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState2.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }

            //page3
            tableLayoutPanelState3.Controls.Clear();

            tableLayoutPanelState3.RowCount = 5;   //5 rows y
            tableLayoutPanelState3.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                tableLayoutPanelState3.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
            {
                tableLayoutPanelState3.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState3.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState3.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState3.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState3.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }

            //page4
            tableLayoutPanelState4.Controls.Clear();

            tableLayoutPanelState4.RowCount = 5;   //5 rows y
            tableLayoutPanelState4.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState4.RowCount; i++)
            {
                tableLayoutPanelState4.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState4.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState4.ColumnCount; j++)
            {
                tableLayoutPanelState4.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState4.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState4.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState4.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState4.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }

            //page5
            tableLayoutPanelState5.Controls.Clear();

            tableLayoutPanelState5.RowCount = 5;   //5 rows y
            tableLayoutPanelState5.ColumnCount = 5;   //5 columns x
            for (i = 0; i < tableLayoutPanelState5.RowCount; i++)
            {
                tableLayoutPanelState5.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState5.RowStyles[i].Height = 20;
            }
            for (j = 0; j < tableLayoutPanelState5.ColumnCount; j++)
            {
                tableLayoutPanelState5.ColumnStyles[j].SizeType = System.Windows.Forms.SizeType.Percent;
                tableLayoutPanelState5.ColumnStyles[j].Width = 20;
            }

            for (i = 0; i < tableLayoutPanelState5.RowCount; i++)
            {
                for (j = 0; j < tableLayoutPanelState5.ColumnCount; j++)
                {
                    pEraseUnits[uiPage].Size = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MaximumSize = new System.Drawing.Size(178, 152);
                    pEraseUnits[uiPage].MinimumSize = new System.Drawing.Size(178, 152);

                    pEraseUnits[uiPage].Dock = System.Windows.Forms.DockStyle.Fill;
                    pEraseUnits[uiPage].Anchor = System.Windows.Forms.AnchorStyles.None;

                    tableLayoutPanelState5.Controls.Add(pEraseUnits[uiPage], j, i);

                    uiPage++;                    

                    // Here uiPage reaches 120 at row 3, column 4 of page 5 (100 + 20), and the
                    // method returns.
                    if (uiPage == m_EraseUnitMax)
                        return;
                }
            }
        }
        #endregion

        #region Buttons action (後續按鍵)

        #region briefToolStripMenuItem
        /// <summary>
        /// Builds the choice text from the parent item, which is the sender, and the clicked item.
        /// In English (odd parity) a space separates them; in Chinese it does not. The clicked
        /// item's Name goes into Tag, which toolStripBtnExecute_Click maps to a command.
        /// </summary>
        private void briefToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                toolStripTextBox1.Text = sender.ToString() + e.ClickedItem.Text;
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = sender.ToString() + " " + e.ClickedItem.Text;
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region diskToolStripMenuItem
        /// <summary>
        /// Same text and Tag pattern as the brief menu, for the disk items.
        /// </summary>
        private void diskToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                toolStripTextBox1.Text = sender.ToString() + e.ClickedItem.Text;
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = sender.ToString() + " " + e.ClickedItem.Text;
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region smartToolStripMenuItem
        /// <summary>
        /// Same pattern, for the smart items.
        /// </summary>
        private void smartToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                toolStripTextBox1.Text = sender.ToString() + e.ClickedItem.Text;
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = sender.ToString() + " " + e.ClickedItem.Text;
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region eraseToolStripMenuItem
        /// <summary>
        /// Erase texts put the clicked item before the parent text. In Chinese mode only the item
        /// "DOD" gets a space; in English mode every item does.
        /// </summary>
        private void eraseToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                if (e.ClickedItem.Text == "DOD")
                {
                    toolStripTextBox1.Text = e.ClickedItem.Text + " " + sender.ToString();
                }
                else
                {
                    toolStripTextBox1.Text = e.ClickedItem.Text + sender.ToString();
                }
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = e.ClickedItem.Text + " " + sender.ToString();
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region areaToolStripMenuItem
        /// <summary>
        /// Same pattern as the brief menu, for the area items.
        /// </summary>
        private void areaToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                toolStripTextBox1.Text = sender.ToString() + e.ClickedItem.Text;
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = sender.ToString() + " " + e.ClickedItem.Text;
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region ratioToolStripMenuItem
        /// <summary>
        /// Same pattern, for the ratio items.
        /// </summary>
        private void ratioToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (nChangeLangeCount % 2 == 0)
            {
                toolStripTextBox1.Text = sender.ToString() + e.ClickedItem.Text;
            }
            else if (nChangeLangeCount % 2 == 1)
            {
                toolStripTextBox1.Text = sender.ToString() + " " + e.ClickedItem.Text;
            }

            toolStripTextBox1.Tag = e.ClickedItem.Name;
        }
        #endregion

        #region resizeToolStripMenuItem
        /// <summary>
        /// Single item with no submenu: its own text and Name are used.
        /// </summary>
        private void resizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripTextBox1.Text = sender.ToString();
            toolStripTextBox1.Tag = ((ToolStripMenuItem)sender).Name;
        }
        #endregion

        #region allStopToolStripMenuItem
        /// <summary>
        /// Like resize, it is only recorded here; the cancel command is sent when Execute is
        /// pressed.
        /// </summary>
        private void allStopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripTextBox1.Text = sender.ToString();
            toolStripTextBox1.Tag = ((ToolStripMenuItem)sender).Name;
        }
        #endregion

        #region Execute Button
        /// <summary>
        /// Sends the selected toolbar command to the machine. It needs a ready port link and a menu
        /// choice, then writes a timestamp line followed by the command line through logInfoForm1.
        /// </summary>
        private void toolStripBtnExecute_Click(object sender, EventArgs e)
        {
            toolStrip1.Focus();

            if ( pSocketManagerForm != null )
            {
                pSocketManagerForm.Hide();
            }

            // With no link, an error is shown and the socket manager opens so a connection can be
            // made.
            if (logInfoForm1.ComportIsReady() == false)
            {
                String sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap1");
                String sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg1");
                System.Windows.Forms.MessageBox.Show(this, sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                toolStripBtnSocketManager_Click(toolStripBtnSocketManager, System.EventArgs.Empty);

                return;
            }

            // Empty text means no menu choice has been made yet; Tag is read only after this
            // check.
            if (String.IsNullOrEmpty(toolStripTextBox1.Text))
            {
                String sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap2");
                String sText =ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg2");
                System.Windows.Forms.MessageBox.Show(this, sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            String sCommmand = "";
            // The button stays disabled while the two lines are sent and is enabled again
            // afterwards.
            toolStripBtnExecute.Enabled = false;

            // Each menu item Name maps to one quoted ten-character command, padded with a trailing
            // space where shorter, such as "DISK COPY " or "DOD ERASE ". A Tag that matches no
            // case leaves sCommmand empty.
            switch (toolStripTextBox1.Tag.ToString())
            {                
                case "allStopToolStripMenuItem":                //全部停止 MenuItem
                    sCommmand = "@@CMD@@=\"CANCEL-ALL\"\n";
                    break;
                case "briefcopyToolStripMenuItem":              //簡易　－　複製
                    sCommmand = "@@CMD@@=\"BRIEF COPY\"\n";
                    break;
                case "briefcompareToolStripMenuItem":           //簡易　－　比較
                    sCommmand = "@@CMD@@=\"BRIEF COMP\"\n";
                    break;
                case "briefcopyCompareToolStripMenuItem":       //簡易　－　複製+比較
                    sCommmand = "@@CMD@@=\"BRIEFCPYCM\"\n";
                    break;
                case "diskcopyToolStripMenuItem":               //全檢　－　複製
                    sCommmand = "@@CMD@@=\"DISK COPY \"\n";
                    break;
                case "diskcompareToolStripMenuItem":            //全檢　－　比較
                    sCommmand = "@@CMD@@=\"DISK COMP \"\n";
                    break;          
                case "diskcopyCompareToolStripMenuItem":        //全檢　－　複製+比較
                    sCommmand = "@@CMD@@=\"DISKCPYCMP\"\n";
                    break;                        
                case "smartcopyToolStripMenuItem":              //掃描　－　複製
                    sCommmand = "@@CMD@@=\"SMART COPY\"\n";
                    break;
                case "smartcompareToolStripMenuItem":           //掃描　－　比較
                    sCommmand = "@@CMD@@=\"SMART COMP\"\n";
                    break;
                case "smartcopycompareToolStripMenuItem":       //掃描　－　複製+比較
                    sCommmand = "@@CMD@@=\"SMARTCPYCM\"\n";
                    break;
                case "quickeraseToolStripMenuItem":
                    sCommmand = "@@CMD@@=\"QUICKERASE\"\n";
                    break;
                case "diskeraseToolStripMenuItem":
                    sCommmand = "@@CMD@@=\"FULL ERASE\"\n";
                    break;
                case "doderaseToolStripMenuItem":
                    sCommmand = "@@CMD@@=\"DOD ERASE \"\n";
                    break;
                case "areaeraseToolStripMenuItem":
                    sCommmand = "@@CMD@@=\"AREA ERASE\"\n";
                    break;
                case "ratioeraseToolStripMenuItem":
                    sCommmand = "@@CMD@@=\"RATIOERASE\"\n";
                    break;
                case "areacopyToolStripMenuItem":               //指定磁區　－　複製
                    sCommmand = "@@CMD@@=\"AREA COPY \"\n";
                    break;
                case "areacompareToolStripMenuItem":            //指定磁區　－　比較
                    sCommmand = "@@CMD@@=\"AREA COMP \"\n";
                    break;
                case "areacopyCompareToolStripMenuItem":        //指定磁區　－　複製+比較
                    sCommmand = "@@CMD@@=\"AREACPYCMP\"\n";
                    break;
                case "ratiocopyToolStripMenuItem":              //比例　－　複製
                    sCommmand = "@@CMD@@=\"RATIO COPY\"\n";
                    break;
                case "ratiocompareToolStripMenuItem":           //比例　－　比較
                    sCommmand = "@@CMD@@=\"RATIO COMP\"\n";
                    break;
                case "ratiocopyCompareToolStripMenuItem":       //比例　－　複製+比較
                    sCommmand = "@@CMD@@=\"RATIOCPYCM\"\n";
                    break;
                case "resizeToolStripMenuItem":                 //調整磁區大小(硬體)    
                    sCommmand = "@@CMD@@=\"RESIZE CPY\"\n";
                    break;
            }

            // The timestamp line goes first, as year, month and day, a dash, then hour, minute and
            // second with no separators; the command follows. Both calls pass true as the second
            // argument.
            logInfoForm1.SendData("@@SDT@@=\"" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "\"\n", true);
            logInfoForm1.SendData(sCommmand, true);
            toolStripBtnExecute.Enabled = true;
        }
        #endregion

        #region Machine Infomation button
        /// <summary>
        /// Shows the machine information in a new about box. It needs a ready link and at least one
        /// non-empty value among product, hardware, firmware, language and parameter.
        /// </summary>
        private void toolStripBtnMachineInfo_Click(object sender, EventArgs e)
        {
            if ( pSocketManagerForm != null )
            {
                pSocketManagerForm.Hide();
            }

            if ( logInfoForm1 == null )
                return;

            // The same not-connected message serves both the link check and the
            // missing-information check below.
            String sCaption = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxCap1");
            String sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("MsgboxMsg1");

            if (logInfoForm1.ComportIsReady() == false)
            {                
                System.Windows.Forms.MessageBox.Show(this, sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                toolStripBtnSocketManager_Click(toolStripBtnSocketManager, System.EventArgs.Empty);

                return;
            }

            string sProductName;
            string sHardWareVersion;
            string sFirmwareVersion;
            string sTotalPorts;
            string sLanguage;
            string sPara;
            string sEcbParaList;
            
            sProductName = logInfoForm1.GetMachineProductName();
            sHardWareVersion = logInfoForm1.GetMachineHardware();
            sFirmwareVersion = logInfoForm1.GetMachineFirmware();
            sTotalPorts = logInfoForm1.GetMachineTotalPorts();
            sLanguage = logInfoForm1.GetMachineLanguage();
            sPara = logInfoForm1.GetMachineParameter();
            sEcbParaList = logInfoForm1.GetMachineEcbParameter();

            // The information counts as missing only when all five strings are empty; the total
            // ports and the ECB parameter list are not part of this test.
            if (String.IsNullOrEmpty(sProductName) && String.IsNullOrEmpty(sHardWareVersion) && String.IsNullOrEmpty(sFirmwareVersion) && String.IsNullOrEmpty(sLanguage) && String.IsNullOrEmpty(sPara))
            {
                System.Windows.Forms.MessageBox.Show(this, sText, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                toolStripBtnSocketManager_Click(toolStripBtnSocketManager, System.EventArgs.Empty);

                return;                          
            }
            
            // Any previous about box is closed first, so only one is open at a time.
            if (pMachineAboutBox != null)
            {
                if (!pMachineAboutBox.IsDisposed)
                {
                    pMachineAboutBox.Close();
                    pMachineAboutBox = null;
                }
            }

            pMachineAboutBox = new MachineAboutBox();
            pMachineAboutBox.InitAboutBox(sProductName, sHardWareVersion, sFirmwareVersion, sTotalPorts, sLanguage, sPara);
            pMachineAboutBox.Show();
        }
        #endregion

        #region ControlManager.ChangeLanguage.Language
        private void toolStripButton1_Click(object sender, EventArgs e)
        {            
            // After the increment, an odd count means en-US and an even count means zh-CHS.
            // Form1_Load calls this once at start, so the first user click switches to Chinese.
            nChangeLangeCount++;
            if (nChangeLangeCount % 2 == 0)
            {
                Language.CurrentLanguage = "zh-CHS";
                
                // Applies the language to the main form, the log control and the device list, then
                // to the socket manager and an undisposed about box if they are open.
                Language.Apply(this, "zh-CHS");
                Language.Apply(logInfoForm1, "zh-CHS");
				Language.Apply(deviceListForm, "zh-CHS");

                if (pSocketManagerForm != null)
                {
                    Language.Apply(pSocketManagerForm, "zh-CHS");
                }

                if (pMachineAboutBox != null)
                {
                    if (!pMachineAboutBox.IsDisposed)
                    {
                        Language.Apply(pMachineAboutBox, "zh-CHS");
                    }
                }
            }
            else
            {
                Language.CurrentLanguage = "en-US";
                
                Language.Apply(this, "en-US");
                Language.Apply(logInfoForm1, "en-US");
				Language.Apply(deviceListForm, "en-US");

				if (pSocketManagerForm != null)
				{
                    Language.Apply(pSocketManagerForm, "en-US");
                }

                if (pMachineAboutBox != null)
                {
                    if (!pMachineAboutBox.IsDisposed)
                    {
                        Language.Apply(pMachineAboutBox, "en-US");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when the pointer rests on the socket manager button.
        /// </summary>
        private void toolStripBtnSocketManager_MouseHover(object sender, EventArgs e)
        {

        }
        #endregion
    }
}

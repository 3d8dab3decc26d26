using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using Milatix.CommandServer;

namespace LogInfoFormControls
{
    public class LogInfoForm : UserControl
    {
        #region [Delegate]

        /// <summary>
        /// Event signatures raised to the host. The row passed to the begin, end and update events
        /// is a row of the summary grid dgSummary, not one of the host's device rows, so a handler
        /// that edits it changes what the grid shows.
        /// </summary>
        public delegate void DeviceInfoBegin(DataGridViewRow pRow);
        public delegate void DeviceInfoEnd(DataGridViewRow pRow);
        public delegate void DeviceInfoUpdate(DataGridViewRow pRow);
        public delegate void DeviceInfoEmpty(String sMachine, String sPort);
        /// <summary>
        /// PartitionInformation receives the formatted partition table built at ##PARTITION INFO
        /// END, or an empty string when a task starts.
        /// </summary>
        public delegate void PartitionInformation(string sPartitionInformation);
        /// <summary>
        /// RestoreImageNumberWait receives 1 for the copy and compare waiting prompts, 99 for the
        /// load prompt and 88 for the "Image number exist" message.
        /// </summary>
        public delegate void RestoreImageNumberWait(int nType);
        /// <summary>
        /// RestoreImageNumberStatus receives a status code with the current image number: 0 when
        /// slot 0 turns Active while a positive image number is set, 1 for a selected image or a
        /// skipped one (number -1), 2 for a changed file number, 4 for an aborted overwrite and 5
        /// for an accepted one.
        /// </summary>
        public delegate void RestoreImageNumberStatus(int nStatus, int nImageNumber);
        /// <summary>
        /// DeviceEvent receives the slot parsed from a SATA CH line and a status: 1 Ready, 2 Empty,
        /// 3 Analyze, 4 Active, 5 Error, or 0 when none of these words appears.
        /// </summary>
        public delegate void DeviceEvent(int nDeviceID, int nEventType);
        /// <summary>
        /// SystemInfo takes its arguments in the order product, hardware, firmware, language,
        /// ports, which is not the order those fields appear in a ##BOOTSTART line.
        /// </summary>
        public delegate void SystemInfo(String sProduct, String sHardware, String sFirmware, String sLanguage, string sTotalPorts);

        private delegate bool AppendSummary1Callback(string sText);
        private delegate bool AppendSummaryCallback(string sText);
        private delegate bool AppendSummaryECallback(string sText);
        private delegate bool EmptySummaryCallback(string sText);
        private delegate bool ParserDetailCallback(string sMessage);
        private delegate bool UpdateSummary1Callback(string sText);
        private delegate bool UpdateSummary2Callback(string sText);
        private delegate bool UpdateSummaryCallback(string sText);
        private delegate bool UpdateSummaryECallback(string sText);

        #endregion

        #region [Controls and Components]

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageRecordList;
        /// <summary>
        /// Summary grid with one row per device per task. A row whose Result cell holds an empty
        /// string is open; the update methods search open rows from the newest backwards and close
        /// one by writing Result. Every method that adds a row sets Result to "" because the
        /// searches call ToString on that value.
        /// </summary>
        private System.Windows.Forms.DataGridView dgSummary;
        private TabCtlEx tabCtlEx1;
        private System.Windows.Forms.TabPage tabPageLogInformation;
        /// <summary>
        /// Terminal text: ShowInformation and EventLog append to it, ###STARTTASK clears it, and
        /// SaveLogInformation writes all of it to the detail log file.
        /// </summary>
        public System.Windows.Forms.RichTextBox rtfTerminal;
        private System.Windows.Forms.DataGridViewTextBoxColumn SN;
        private System.Windows.Forms.DataGridViewTextBoxColumn Machine;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn EraseMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Interface;
        private System.Windows.Forms.DataGridViewTextBoxColumn Model;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Capacity;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sectors;
        private System.Windows.Forms.DataGridViewTextBoxColumn BytePerSector;
        private System.Windows.Forms.DataGridViewTextBoxColumn Firmware;
        private System.Windows.Forms.DataGridViewTextBoxColumn Progress;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ElapsedTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn CheckSum;
        private System.Windows.Forms.DataGridViewTextBoxColumn CRC32;
        private System.Windows.Forms.DataGridViewButtonColumn LogButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogPathFile;

        /// <summary>
        /// Shared application settings; the constructor reloads them before InitializeControlValues
        /// reads Prefix and LogPath.
        /// </summary>
        private ControlManager.Properties.Settings settings = ControlManager.Properties.Settings.Default;
        /// <summary>
        /// GetSummaryItem returns null while this is empty, and GetDeviceState returns it as it is.
        /// </summary>
        private String sDeviceMessage = "";
        /// <summary>
        /// Name of the running function from a "Select Function : " line, translated when it is in
        /// the known list; AppendSummary1 copies it into the EraseMode cell of each new row, and
        /// ClearMachineInformation empties it.
        /// </summary>
        private String m_sExcuteFunction = "";
        #endregion

        #region [Attribute Variable]

        private char m_cModel = 'N';
        
        /// <summary>
        /// Carriage return and line feed are separate separators and empty entries are dropped, so
        /// "\r\n", "\n" and "\r" each end a line and blank lines vanish: "a\r\n\r\nb" gives exactly
        /// two lines.
        /// </summary>
        private String[] sSeparator = { "\r", "\n" };
        /// <summary>
        /// Separators for partition records (;), for fields and parameter entries (,), for key and
        /// value (:), and for the parts of ##BOOTSTART and ##MENUCHANGE lines (::).
        /// </summary>
        private String[] sSeparator1 = { ";" };
        private String[] sSeparator2 = { "," };
        private String[] sSeparator3 = { ":" };
        private String[] sSeparator4 = { "::" };
        public String m_sAliasName = "";
        /// <summary>
        /// m_sPrefix names a subfolder of m_sLogPath and begins every generated file name;
        /// m_sLogPath should end with a backslash, because the folders are built from it by plain
        /// concatenation.
        /// </summary>
        public String m_sPrefix = "";
        public String m_sLogPath = "";
        /// <summary>
        /// Detail folder for the terminal log and the channel logs, and summary folder for the CSV;
        /// the two file names below are chosen inside them by the file-name helpers and by
        /// PortSetting or LogSetting.
        /// </summary>
        public String m_DetailPath = "";
        public String m_SummaryPath = "";            
        /// <summary>
        /// CreateDetailLogFileName sets this at ###STARTTASK and CreateChannelLogFileName sets it
        /// for each channel log, so it holds whichever name was chosen last; SaveLogInformation,
        /// ToCsV and the menu use that name.
        /// </summary>
        public String m_DetailFileName = "";            
        public String m_SummaryFileName = "";                        
        /// <summary>
        /// Partition lines collected between ##PARTITION INFO START and END. Each "Log Index" line
        /// is added with a trailing comma and each Start/End/Sector/Data line with a trailing
        /// semicolon, so a semicolon closes one record.
        /// </summary>
        private String m_PartitionInformation = "";
        /// <summary>
        /// Lines collected between ##PARA_START and ##PARA_END, each followed by a comma. At
        /// ##PARA_END this is replaced by sorted "key =&gt; value" lines, and GetMachineParameter
        /// returns that text.
        /// </summary>
        private String m_Parameter = "";
        private String m_EcbParameter = "";
        /// <summary>
        /// Machine details taken from ##BOOTSTART and ##MENUCHANGE lines with parentheses removed.
        /// They stay until replaced, cleared by ClearMachineInformation, or blanked by a
        /// ##BOOTSTART line that does not have seven parts.
        /// </summary>
        private String m_MachineProductName = "";
        private String m_MachineTotalPorts = "";
        private String m_MachineHardware = "";
        private String m_MachineFirmware = "";
        private String m_MachineLanguage = "";
        /// <summary>
        /// Text between "Used capacity = " and "(Part = " (or the end of the line), parsed into
        /// m_nUsedCapacity, which GetProcess uses as its denominator.
        /// </summary>
        public String m_sUsedCapacity = "";
        /// <summary>
        /// Totals as text. GetSourceTotalRead and GetTargetTotalWrite parse them on each call into
        /// the numeric fields nSourceTotalRead and nTargetTotalWrite.
        /// </summary>
        public String sSourceTotalRead = "";
        public String sTargetTotalWrite = "";
        /// <summary>
        /// Stay -1 until the TotalSecond setter copies its value into both.
        /// </summary>
        public long nSourceTotalSecond = -1;
        public long nTargetTotalSecond = -1;
        public String ClientIP = "000.000.000.000";

        private int m_Model;
        private bool bEndTask;
        private bool bStartTask;
        /// <summary>
        /// Choose whether generated log file names carry the date (yyyyMMdd) and the time
        /// (HH-mm-ss); both come from the ComportSetting passed to PortSetting or LogSetting.
        /// </summary>
        public bool m_bRecordWithDate;
        public bool m_bRecordWithTime;
        /// <summary>
        /// Set by ##TASK END and cleared at ###STARTTASK. If it is still false when ###ENDTASK
        /// arrives, the open device rows are closed as FAIL.
        /// </summary>
        public bool m_TaskEndFlag;
        private bool m_SummaryStartFlag;
        private bool m_SummaryEndFlag;
        /// <summary>
        /// Partition and parameter block flags. The partition start flag lets matching lines be
        /// collected. Both parameter flags are cleared again at ##PARA_END, so collection stops
        /// there.
        /// </summary>
        private bool m_PartitionInfoStartFlag;
        private bool m_PartitionInfoEndFlag;
        private bool m_ParameterStartFlag;
        private bool m_ParameterEndFlag;
        private bool m_EcbParameterStartFlag;
        private bool m_EcbParameterEndFlag;
        /// <summary>
        /// Image number for a restore: 0 when none is set, -1 after "Skip Select Image", otherwise
        /// the number parsed from the last select or change line.
        /// </summary>
        private int m_RestoreImageNumber;
        /// <summary>
        /// m_DeviceMax and m_MachineMax come from InitDeviceListRow. m_PortsMax, their quotient,
        /// turns a slot number into a machine (slot / m_PortsMax + 1) and a port, so it must be
        /// non-zero before any slot line is parsed or the division throws.
        /// </summary>
        private int m_DeviceMax;
        private int m_MachineMax;
        private int m_PortsMax;
        private byte m_ProcessType;
        private Milatix.CommandServer.RemoteMetaCmd m_ProcessMode;
        /// <summary>
        /// GetProcess gives nTargetTotalWrite as a percentage of m_nUsedCapacity.
        /// </summary>
        public UInt64 m_nUsedCapacity;
        public UInt64 nSourceTotalRead;
        public UInt64 nTargetTotalWrite;
        public UInt32 nTotalSecond;
        public UInt32 nTransferAvgXsec;
        public int nErrorCode;
        public bool bWithoutSectorData;
        public bool bNeedClearSummary;
        /// <summary>
        /// References to the host's device grid rows, indexed by slot number. AppendSummaryE and
        /// UpdateSummaryE read their "SummaryIndex" cell to find the linked row of dgSummary, and
        /// ###ENDTASK reads their Port, SerialNumber, EraseMode and Machine cells.
        /// </summary>
        public DataGridViewRow[] m_DeviceRows;

        #endregion

        #region [Structure and Class]

        Summary mSummary;
        /// <summary>
        /// Serial port wrapper; its DataReceived string holds the unfinished tail of the last chunk
        /// until a line feed completes it.
        /// </summary>
        Comports m_Comport;
        /// <summary>
        /// One channel log per slot, 120 slots, created by ParserDetail at STARTTASK. The slot
        /// number from a message is the array index and is checked with IsChannelIndex.
        /// </summary>
        ChannelLog[] m_ChannelLog;
        TSOCKET_MESSAGE_UHAAPP_PARA_INF m_UhaParaInfo;
        /// <summary>
        /// Created empty in the constructor; GetUhaSmartInfoCount returns -1 only if a caller sets
        /// it to null.
        /// </summary>
        public List<TSOCKET_MESSAGE_UHA_SMART_INF> pUhaSmartInfos;
        #endregion

        #region [Constants and Readonly Variables]


        #endregion

        #region [Variable]

		private Color[] LogMsgTypeColor = {Color.Blue, Color.Green, Color.Black, Color.Orange, Color.Red};
        #endregion

        #region [Event]

        /// <summary>
        /// Backing fields of the public events below. Each is combined in the event accessors
        /// through a compare-and-swap loop and raised after a null check.
        /// </summary>
        private EventHandler OnEventClearStateMonitorForm;
        private DeviceInfoBegin OnEventDeviceInfoBegin;
        private DeviceInfoEnd OnEventDeviceInfoEnd;
        private DeviceInfoUpdate OnEventDeviceInfoUpdate;
        private DeviceInfoEmpty OnEventDeviceInfoEmpty;
        private PartitionInformation OnEventPartitionInformation;
        private RestoreImageNumberWait OnEventRestoreImageNumberWait;
        private RestoreImageNumberStatus OnEventRestoreImageNumberStatus;
        private DeviceEvent OnEventDeviceEvent;
        private SystemInfo OnEventSystemInfo;

        #endregion

        #region [Windows Form Designer Generated Code]

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>

        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only when called from Dispose(), not
            // from a finalizer; the base class then releases the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogInfoForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageRecordList = new System.Windows.Forms.TabPage();
            this.dgSummary = new System.Windows.Forms.DataGridView();
            this.SN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Machine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EraseMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Interface = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Model = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sectors = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BytePerSector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Firmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ElapsedTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckSum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CRC32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.LogPathFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageLogInformation = new System.Windows.Forms.TabPage();
            this.rtfTerminal = new System.Windows.Forms.RichTextBox();
            this.tabCtlEx1 = new LogInfoFormControls.TabCtlEx();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageRecordList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSummary)).BeginInit();
            this.tabPageLogInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabCtlEx1);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageRecordList);
            this.tabControl1.Controls.Add(this.tabPageLogInformation);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageRecordList
            // 
            this.tabPageRecordList.Controls.Add(this.dgSummary);
            resources.ApplyResources(this.tabPageRecordList, "tabPageRecordList");
            this.tabPageRecordList.Name = "tabPageRecordList";
            this.tabPageRecordList.UseVisualStyleBackColor = true;
            // 
            // dgSummary
            // 
            this.dgSummary.AllowUserToAddRows = false;
            this.dgSummary.AllowUserToDeleteRows = false;
            this.dgSummary.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSummary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SN,
            this.Machine,
            this.Port,
            this.EraseMode,
            this.Interface,
            this.Model,
            this.SerialNumber,
            this.Capacity,
            this.Sectors,
            this.BytePerSector,
            this.Firmware,
            this.Progress,
            this.StartTime,
            this.ElapsedTime,
            this.EndTime,
            this.Result,
            this.CheckSum,
            this.CRC32,
            this.LogButton,
            this.LogPathFile});
            resources.ApplyResources(this.dgSummary, "dgSummary");
            this.dgSummary.Name = "dgSummary";
            this.dgSummary.ReadOnly = true;
            this.dgSummary.RowHeadersVisible = false;
            this.dgSummary.RowTemplate.Height = 24;
            this.dgSummary.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgSummary_CellClick);
            // 
            // SN
            // 
            resources.ApplyResources(this.SN, "SN");
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.SN.DefaultCellStyle = dataGridViewCellStyle2;
            this.SN.FillWeight = 48F;
            this.SN.Name = "SN";
            this.SN.ReadOnly = true;
            // 
            // Machine
            // 
            resources.ApplyResources(this.Machine, "Machine");
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Machine.DefaultCellStyle = dataGridViewCellStyle3;
            this.Machine.FillWeight = 64F;
            this.Machine.Name = "Machine";
            this.Machine.ReadOnly = true;
            // 
            // Port
            // 
            resources.ApplyResources(this.Port, "Port");
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Port.DefaultCellStyle = dataGridViewCellStyle4;
            this.Port.FillWeight = 36F;
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            // 
            // EraseMode
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.EraseMode.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.EraseMode, "EraseMode");
            this.EraseMode.Name = "EraseMode";
            this.EraseMode.ReadOnly = true;
            // 
            // Interface
            // 
            resources.ApplyResources(this.Interface, "Interface");
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Interface.DefaultCellStyle = dataGridViewCellStyle6;
            this.Interface.FillWeight = 64F;
            this.Interface.Name = "Interface";
            this.Interface.ReadOnly = true;
            // 
            // Model
            // 
            resources.ApplyResources(this.Model, "Model");
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Model.DefaultCellStyle = dataGridViewCellStyle7;
            this.Model.FillWeight = 156F;
            this.Model.Name = "Model";
            this.Model.ReadOnly = true;
            // 
            // SerialNumber
            // 
            resources.ApplyResources(this.SerialNumber, "SerialNumber");
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SerialNumber.DefaultCellStyle = dataGridViewCellStyle8;
            this.SerialNumber.FillWeight = 128F;
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.ReadOnly = true;
            // 
            // Capacity
            // 
            resources.ApplyResources(this.Capacity, "Capacity");
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Capacity.DefaultCellStyle = dataGridViewCellStyle9;
            this.Capacity.Name = "Capacity";
            this.Capacity.ReadOnly = true;
            // 
            // Sectors
            // 
            resources.ApplyResources(this.Sectors, "Sectors");
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Sectors.DefaultCellStyle = dataGridViewCellStyle10;
            this.Sectors.Name = "Sectors";
            this.Sectors.ReadOnly = true;
            // 
            // BytePerSector
            // 
            resources.ApplyResources(this.BytePerSector, "BytePerSector");
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.BytePerSector.DefaultCellStyle = dataGridViewCellStyle11;
            this.BytePerSector.FillWeight = 48F;
            this.BytePerSector.Name = "BytePerSector";
            this.BytePerSector.ReadOnly = true;
            // 
            // Firmware
            // 
            resources.ApplyResources(this.Firmware, "Firmware");
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Firmware.DefaultCellStyle = dataGridViewCellStyle12;
            this.Firmware.FillWeight = 72F;
            this.Firmware.Name = "Firmware";
            this.Firmware.ReadOnly = true;
            // 
            // Progress
            // 
            resources.ApplyResources(this.Progress, "Progress");
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Progress.DefaultCellStyle = dataGridViewCellStyle13;
            this.Progress.FillWeight = 64F;
            this.Progress.Name = "Progress";
            this.Progress.ReadOnly = true;
            // 
            // StartTime
            // 
            resources.ApplyResources(this.StartTime, "StartTime");
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.NullValue = null;
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle14;
            this.StartTime.FillWeight = 128F;
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            // 
            // ElapsedTime
            // 
            resources.ApplyResources(this.ElapsedTime, "ElapsedTime");
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ElapsedTime.DefaultCellStyle = dataGridViewCellStyle15;
            this.ElapsedTime.FillWeight = 128F;
            this.ElapsedTime.Name = "ElapsedTime";
            this.ElapsedTime.ReadOnly = true;
            // 
            // EndTime
            // 
            resources.ApplyResources(this.EndTime, "EndTime");
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EndTime.DefaultCellStyle = dataGridViewCellStyle16;
            this.EndTime.FillWeight = 128F;
            this.EndTime.Name = "EndTime";
            this.EndTime.ReadOnly = true;
            // 
            // Result
            // 
            resources.ApplyResources(this.Result, "Result");
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Result.DefaultCellStyle = dataGridViewCellStyle17;
            this.Result.FillWeight = 80F;
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            // 
            // CheckSum
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CheckSum.DefaultCellStyle = dataGridViewCellStyle18;
            this.CheckSum.FillWeight = 72F;
            resources.ApplyResources(this.CheckSum, "CheckSum");
            this.CheckSum.Name = "CheckSum";
            this.CheckSum.ReadOnly = true;
            // 
            // CRC32
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CRC32.DefaultCellStyle = dataGridViewCellStyle19;
            this.CRC32.FillWeight = 72F;
            resources.ApplyResources(this.CRC32, "CRC32");
            this.CRC32.Name = "CRC32";
            this.CRC32.ReadOnly = true;
            // 
            // LogButton
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.NullValue = "Log";
            this.LogButton.DefaultCellStyle = dataGridViewCellStyle20;
            this.LogButton.FillWeight = 48F;
            resources.ApplyResources(this.LogButton, "LogButton");
            this.LogButton.Name = "LogButton";
            this.LogButton.ReadOnly = true;
            // 
            // LogPathFile
            // 
            resources.ApplyResources(this.LogPathFile, "LogPathFile");
            this.LogPathFile.Name = "LogPathFile";
            this.LogPathFile.ReadOnly = true;
            // 
            // tabPageLogInformation
            // 
            this.tabPageLogInformation.Controls.Add(this.rtfTerminal);
            resources.ApplyResources(this.tabPageLogInformation, "tabPageLogInformation");
            this.tabPageLogInformation.Name = "tabPageLogInformation";
            this.tabPageLogInformation.UseVisualStyleBackColor = true;
            // 
            // rtfTerminal
            // 
            resources.ApplyResources(this.rtfTerminal, "rtfTerminal");
            this.rtfTerminal.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.rtfTerminal.Name = "rtfTerminal";
            this.rtfTerminal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtfTerminal_KeyDown);
            this.rtfTerminal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtfTerminal_KeyPress);
            this.rtfTerminal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtfTerminal_KeyUp);
            // 
            // tabCtlEx1
            // 
            this.tabCtlEx1.ConfirmOnClose = true;
            resources.ApplyResources(this.tabCtlEx1, "tabCtlEx1");
            this.tabCtlEx1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabCtlEx1.Name = "tabCtlEx1";
            this.tabCtlEx1.SelectedIndex = 0;
            this.tabCtlEx1.TabStop = false;
            this.tabCtlEx1.OnClose += new LogInfoFormControls.TabCtlEx.OnHeaderCloseDelegate(this.tabCtlEx1_OnClose);
            // 
            // LogInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "LogInfoForm";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageRecordList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSummary)).EndInit();
            this.tabPageLogInformation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Order matters: settings are reloaded before InitializeControlValues reads them, and the
        /// context menu is built only after InitializeComponent has created rtfTerminal.
        /// </summary>
        public LogInfoForm()
        {
            settings.Reload();
            InitializeComponent();
            InitializeControlValues();            
            // Header text is centred after the designer has applied its styles, which overrides
            // the right alignment of the default header style.
            foreach (DataGridViewColumn dgvc in dgSummary.Columns)
            {
                dgvc.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }            
            pUhaSmartInfos = new List<TSOCKET_MESSAGE_UHA_SMART_INF>();
            // One slot per possible channel, 0 to 119; each entry stays null until ParserDetail
            // sees STARTTASK for that slot.
            m_ChannelLog = new ChannelLog[120];
            // Log正確模式開啟區
            rtfTerminal.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            // Six items in fixed order. ContextMenuStrip_Opening addresses them as Items[0] to
            // Items[5], so inserting or reordering items here changes which item each visibility
            // rule controls.
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Open Log Folder", null, OpenLogFolder_Event));            
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Open Summary Folder", null, OpenSummaryFolder_Event));            
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Open Detail Folder", null, OpenDetailFolder_Event));            
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Open Summary File", null, OpenSummaryFile_Event));
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Open Detail File", null, OpenDetailFile_Event));                        
            rtfTerminal.ContextMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem("Save as File", null, SaveDetailFile_Event));
            // Visibility and translated text are worked out again each time the menu opens, so the
            // items match the folders and files that exist at that moment.
            rtfTerminal.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            // The second pane, which holds tabCtlEx1, starts hidden; tabCtlEx1_OnClose hides it
            // again when its last tab is closed.
            splitContainer2.Panel2Collapsed = true;
        }

        /// <summary>
        /// Builds the log folders from the saved settings. For LogPath "D:\Logs" and Prefix "P1",
        /// the log path becomes "D:\Logs\", the summary folder "D:\Logs\P1\Summary" and the detail
        /// folder "D:\Logs\P1\Detail"; with no prefix both folders sit directly under the log path.
        /// An empty LogPath leaves all three paths empty and creates nothing.
        /// </summary>
        private void InitializeControlValues()
        {
            m_sPrefix = settings.Prefix.ToString();
            m_sLogPath = settings.LogPath.ToString();            
            if (!String.IsNullOrEmpty(m_sLogPath))
            {
                // A trailing backslash is added so that the concatenations here and in other
                // methods form valid paths.
                if (!m_sLogPath.EndsWith("\\"))
                {
                    m_sLogPath += "\\";
                }
                if (m_sPrefix.Length == 0)
                {
                    m_SummaryPath = m_sLogPath + "Summary";
                    m_DetailPath = m_sLogPath + "Detail";
                }
                else
                {
                    m_SummaryPath = m_sLogPath + m_sPrefix + "\\Summary";
                    m_DetailPath = m_sLogPath + m_sPrefix + "\\Detail";
                }
                // Errors from folder creation are caught and ignored so the constructor still
                // completes; the folders can then be missing until PortSetting or LogSetting
                // creates them.
                try
                {
                    // 如果根目錄不存在
                    if (!Directory.Exists(m_sLogPath))
                    {
                        Directory.CreateDirectory(m_sLogPath);
                    }
                    // 如果Summary目錄不存在
                    if (!Directory.Exists(m_SummaryPath))
                    {
                        Directory.CreateDirectory(m_SummaryPath);
                    }
                    if (!Directory.Exists(m_DetailPath))
                    {
                        Directory.CreateDirectory(m_DetailPath);
                    }
                }
                catch (Exception exp)
                {

                }
            }
        }

        /// <summary>
        /// Keeps references to the host's device rows, not copies. m_PortsMax is the integer
        /// division of rows by machines: 32 rows on 2 machines gives 16. nMachineMax must be
        /// non-zero, or this throws. An empty or null collection leaves m_DeviceRows null and no
        /// device count; the other counts stay unchanged.
        /// </summary>
        public void InitDeviceListRow(DataGridViewRowCollection pRows, int nMachineMax)
        {
            if (pRows != null && pRows.Count > 0)
            {
                this.m_DeviceRows = new DataGridViewRow[pRows.Count];
            }
            else
            {
                this.m_DeviceRows = null;
                this.m_DeviceMax = 0;
                return;
            }
            this.m_DeviceMax = pRows.Count;
            this.m_MachineMax = nMachineMax;
            this.m_PortsMax = m_DeviceMax / m_MachineMax;
            
            // The slot number that AppendSummaryE and UpdateSummaryE parse is used as an index
            // into this array, so the host's row order decides which row belongs to which slot.
            for (int i = 0; i < m_DeviceMax; i++)
            {
                m_DeviceRows[i] = pRows[i];   
            }
        }

        /// <summary>
        /// Unread and unsent bytes are discarded only while the port is open, then the port is
        /// closed; with no port created, nothing happens.
        /// </summary>
        public void DisconnectComport()
        {
            if (m_Comport == null || m_Comport.Comport == null)
            {
                return;
            }
            if (m_Comport.Comport.IsOpen)
            {
                m_Comport.Comport.DiscardInBuffer();
                m_Comport.Comport.DiscardOutBuffer();
            }
            m_Comport.Comport.Close();
        }

        /// <summary>
        /// False when no port has been created yet, otherwise the port's open state.
        /// </summary>
        public bool ComportIsReady()
        {
            if (m_Comport == null || m_Comport.Comport == null)
            {
                return false;
            }
            return this.m_Comport.Comport.IsOpen;
        }

        /// <summary>
        /// When the port is not open the command is dropped, with a message box only if
        /// bNeedWarring is true. A backslash followed by n, as typed in a text box, is turned into
        /// a real line feed; commands built in code already contain one. The calling thread then
        /// sleeps 250 ms after each write, which also delays ShowInformation and SetMesage when
        /// they send from the serial thread.
        /// </summary>
        public void SendData(String sCommand, bool bNeedWarring)
        {
            if (!ComportIsReady())
            {
                if (bNeedWarring)
                {
                    MessageBox.Show(this, "The COM Port is not connected.", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            m_Comport.Comport.Write(sCommand.Replace(@"\n", "\n"));
            Thread.Sleep(250);
        }

        /// <summary>
        /// Runs on the thread on which the serial port raises DataReceived. Chunks arrive at
        /// arbitrary boundaries, so only text up to the last line feed is passed on, and the rest
        /// waits in m_Comport.DataReceived. Each complete block goes first to ShowInformation and
        /// then to SetMesage. Because EventLog waits for the UI thread, the terminal already holds
        /// a block's lines when SetMesage saves it at ###ENDTASK.
        /// </summary>
        private void OnPortDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if ((sender as System.IO.Ports.SerialPort).BytesToRead > 0)
            {
                string dataReceived = (sender as System.IO.Ports.SerialPort).ReadExisting();
                string sMessage = null;                                
                int idx = dataReceived.LastIndexOf('\n');
                try
                {
                    // The chunk has no line feed, so it cannot complete a line by itself; it
                    // either becomes the new tail or is appended to the existing one.
                    if (idx == -1)
                    {
                        // A buffer that already ends with a line feed is a whole block: it is
                        // shown and parsed, and the new chunk becomes the buffer.
                        if (m_Comport.DataReceived.EndsWith("\n"))
                        {
                            ShowInformation(m_Comport.DataReceived);
                            SetMesage(m_Comport.DataReceived);                            
                            m_Comport.DataReceived = dataReceived;
                        }
                        else
                        {
                            // Otherwise the chunk joins the buffer, and anything up to the last
                            // line feed in the combined text is passed on.
                            m_Comport.DataReceived += dataReceived;
                            idx = m_Comport.DataReceived.LastIndexOf('\n');
                            if (idx != -1)
                            {
                                string newDataReceived = m_Comport.DataReceived.Substring(idx + 1);
                                ShowInformation(m_Comport.DataReceived.Substring(0, idx + 1));
                                SetMesage(m_Comport.DataReceived.Substring(0, idx + 1));
                                m_Comport.DataReceived = newDataReceived;
                            }
                        }
                    }
                    else
                    {
                        // The chunk ends exactly at a line feed, so buffer plus chunk is a whole
                        // block: a buffer "BI:00,Sel" and a chunk "ect Function : X\n" give one
                        // full line, and the buffer is emptied.
                        if (dataReceived.EndsWith("\n"))
                        {
                            sMessage = m_Comport.DataReceived + dataReceived;
                            ShowInformation(sMessage);
                            SetMesage(sMessage);
                            m_Comport.DataReceived = "";
                        }
                        else
                        {
                            // The chunk has a line feed but ends mid-line: for buffer "" and chunk
                            // "A\nB", the block "A\n" is passed on and "B" stays as the buffer.
                            m_Comport.DataReceived += dataReceived;
                            idx = m_Comport.DataReceived.LastIndexOf('\n');
                            if (idx != -1)
                            {
                                string newDataReceived = m_Comport.DataReceived.Substring(idx + 1);
                                sMessage = m_Comport.DataReceived.Substring(0, idx + 1);
                                ShowInformation(sMessage);
                                SetMesage(sMessage);
                                m_Comport.DataReceived = newDataReceived;
                            }
                        }
                    }
                }
                catch (Exception exp)
                {

                }                
            }
        }

        public void ShowInformation(String sMessage)
        {
            # region [ShowInformation]
            String[] lines;
            String sInformation = null;            
            lines = sMessage.Split(sSeparator, StringSplitOptions.RemoveEmptyEntries);
            int size = lines.Length;
            for (int i = 0; i < size; i++)
            {
                #region [開機回應]
                // At a task start the machine is answered with the host clock as
                // @@SDT@@="yyyyMMdd-HHmmss", the task state that SetMesage also resets is reset,
                // and the terminal is cleared. Dropping sInformation discards lines gathered
                // before the marker in this chunk, so the cleared terminal starts with the
                // ###STARTTASK line itself, which is added just below.
                if (lines[i].IndexOf("###STARTTASK") >= 0)
                {
                    SendData("@@SDT@@=\"" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "\"\n", true);
                    m_SummaryStartFlag = false;
                    m_SummaryEndFlag = false;
                    m_PartitionInfoStartFlag = false;
                    m_PartitionInfoEndFlag = false;
                    m_PartitionInformation = "";
                    m_ParameterStartFlag = false;
                    m_ParameterEndFlag = false;
                    m_Parameter = "";
                    m_EcbParameterStartFlag = false;
                    m_EcbParameterEndFlag = false;
                    m_EcbParameter = "";
                    m_TaskEndFlag = false;
                    m_RestoreImageNumber = 0;
                    m_nUsedCapacity = 0;
                    ClearLogInformation();
                    sInformation = null;
                }
                #endregion

                #region [建立畫面接收資訊]
                if (lines[i].IndexOf("@@TS@@") == -1)
                {
                    sInformation += DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + lines[i] + Environment.NewLine;
                }
                #endregion
            }
            // Nothing is written when the chunk was empty or held only @@TS@@ lines.
            if (sInformation != null)
            {
                this.EventLog(LogMsgType.Incoming, sInformation);
            }
            #endregion
        }

        /// <summary>
        /// Parses a block of lines in order. For each line, bNeedDetailMsg means "not yet claimed":
        /// a recognised marker sets it false and most later sections then skip the line, so the
        /// earlier section wins when a line matches two markers. The image-number checks are an
        /// exception and all test the line. Some sections shorten sText while testing it, and the
        /// sections after them test the shortened text. sInformation here only collects parser
        /// error lines; the normal terminal text comes from ShowInformation.
        /// </summary>
        public void SetMesage(Object sMessage)
        {
            #region [SetMessage]
            
            String sText = "";
            String sInformation = null;
            String[] lines = sMessage.ToString().Split(sSeparator, StringSplitOptions.RemoveEmptyEntries);
            int size = lines.Length;
            bool bNeedDetailMsg = false;
            
            try
            {
                for (int i = 0; i < size; i++)
                {
                    sText = lines[i];                    
                    #region [Detail LogFileName] 
                    // Detail
                    bNeedDetailMsg = true;
                    if (bNeedDetailMsg)
                    {
                        // The function name is whatever follows the line's first colon, trimmed.
                        // For "Select Function : DISK COPY" that is "DISK COPY", which maps to
                        // language key VarText3 and is replaced by its translated text; a name
                        // outside the table is kept as received. The line is claimed, so no other
                        // section sees it.
                        if (sText.IndexOf("Select Function : ") != -1)
                        {                                                        
                            bNeedDetailMsg = false;     
                            this.m_sExcuteFunction = sText.Substring(sText.IndexOf(":") + 1);
                            this.m_sExcuteFunction = m_sExcuteFunction.Trim();
                            String sLine = null;
                            switch (this.m_sExcuteFunction)
                            {
                                case "LOAD IMAGE":
                                    sLine = "VarText1";
                                    break;
                                case "SMART COPY":
                                    sLine = "VarText2";
                                    break;
                                case "DISK COPY":
                                    sLine = "VarText3";
                                    break;
                                case "BRIEF COPY":
                                    sLine = "VarText4";
                                    break;
                                case "RESIZE COPY":
                                    sLine = "VarText5";
                                    break;
                                case "RATIO COPY":
                                    sLine = "VarText6";
                                    break;
                                case "SMART COMPARE":
                                    sLine = "VarText7";
                                    break;
                                case "DISK COMPARE":
                                    sLine = "VarText8";
                                    break;
                                case "BRIEF COMPARE":
                                    sLine = "VarText9";
                                    break;
                                case "RATIO COMPARE":
                                    sLine = "VarText10";
                                    break;
                                case "SMART COPY & COMPARE":
                                    sLine = "VarText11";
                                    break;
                                case "DISK COPY & COMPARE":
                                    sLine = "VarText12";
                                    break;
                                case "BRIEF COPY & COMPARE":
                                    sLine = "VarText13";
                                    break;
                                case "RATIO COPY & COMPARE":
                                    sLine = "VarText14";
                                    break;
                                case "QUICK ERASE":
                                    sLine = "VarText15";
                                    break;
                                case "DISK ERASE":
                                    sLine = "VarText16";
                                    break;
                                case "RATIO ERASE":
                                    sLine = "VarText17";
                                    break;
                                case "DOD ERASE":
                                    sLine = "VarText18";
                                    break;
                            }
                            if (!String.IsNullOrEmpty(sLine))
                            {
                                this.m_sExcuteFunction = ControlManager.ChangeLanguage.Language.ApplyLanguage(sLine);                            
                            }
                        }
                        if (bNeedDetailMsg)
                        {
                            #region ["BI:00,Use Select Image:"]
                            // The image number is the text after "Image:" (six characters) with
                            // exclamation marks removed: "BI:00,Use Select Image: 3!" gives 3 and
                            // raises status 1 with 3. An empty remainder keeps the previous
                            // number, a non-numeric one sets 0, and the status event is raised in
                            // every case.
                            if (sText.IndexOf("BI:00,Use Select Image:") != -1)
                            {
                                int nIdx = sText.IndexOf("Image:");
                                if (nIdx != -1)
                                {
                                    sText = sText.Replace("!", "");
                                    sText = sText.Substring(nIdx + 6);
                                    sText = sText.Trim();
                                    if (sText.Length > 0)
                                    {
                                        this.m_RestoreImageNumber = 0;
                                        int.TryParse(sText, out m_RestoreImageNumber);
                                    }
                                }
                                if (OnEventRestoreImageNumberStatus != null)
                                {
                                    OnEventRestoreImageNumberStatus(1, m_RestoreImageNumber);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Brief Copy"]
                            // Each waiting prompt asks the host for an image number with type 1
                            // and claims the line.
                            if (sText.IndexOf("BI:00,Waiting select image number for Brief Copy") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Brief Compare"]
                            if (sText.IndexOf("BI:00,Waiting select image number for Brief Compare") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Disk Copy" | "BI:00,Waiting select image number for Disk Copy & Compare"]
                            // This test and the Smart Copy test also match the "& Compare" forms
                            // of their prompts, because they look for a prefix of those texts.
                            if (sText.IndexOf("BI:00,Waiting select image number for Disk Copy") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Disk Compare"]
                            if (sText.IndexOf("BI:00,Waiting select image number for Disk Compare") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Smart Copy" | "BI:00,Waiting select image number for Smart Copy & Compare"]
                            if (sText.IndexOf("BI:00,Waiting select image number for Smart Copy") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Smart Compare"]
                            if (sText.IndexOf("BI:00,Waiting select image number for Smart Compare") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Resize Copy"]
                            if (sText.IndexOf("BI:00,Waiting select image number for Resize Copy") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(1);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Waiting select image number for Load"] 
                            // The load prompt uses type 99 and, unlike the other prompts, leaves
                            // the line unclaimed, so the sections below still test it.
                            if (sText.IndexOf("BI:00,Waiting select image number for Load") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {                                    
                                    OnEventRestoreImageNumberWait(99);
                                }   
                            }
                            #endregion
                            
                            #region ["BI:00,Image number exist"]
                            // Type 88 reports the "Image number exist" message to the host.
                            if (sText.IndexOf("BI:00,Image number exist") != -1)
                            {
                                if (OnEventRestoreImageNumberWait != null)
                                {
                                    OnEventRestoreImageNumberWait(88);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion
                            
                            #region ["BI:00,Skip Select Image"]
                            // Skipping sets the number to -1, which the SATA CH check below treats
                            // as no image, since that check needs a positive number.
                            if (sText.IndexOf("BI:00,Skip Select Image") != -1)
                            {
                                this.m_RestoreImageNumber = -1;
                                if (OnEventRestoreImageNumberStatus != null)
                                {
                                    OnEventRestoreImageNumberStatus(1, m_RestoreImageNumber);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Change current file number to "]
                            // The number after "to " becomes the current image number, or 0 if it
                            // is missing or not numeric, and is reported with status 2:
                            // "BI:00,Change current file number to 7" gives 7.
                            if (sText.IndexOf("BI:00,Change current file number to ") != -1)                            
                            {
                                this.m_RestoreImageNumber = 0;
                                int nIdx = sText.IndexOf("to ");
                                sText = sText.Substring(nIdx + 3);
                                sText = sText.Trim();
                                if (sText.Length > 0)
                                {
                                    int.TryParse(sText, out m_RestoreImageNumber);
                                }
                                if (OnEventRestoreImageNumberStatus != null)
                                {                                    
                                    OnEventRestoreImageNumberStatus(2, m_RestoreImageNumber);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Abort overwrite image number Mission"]
                            // Abort and accept report status 4 and 5 with the number already held;
                            // neither changes it.
                            if (sText.IndexOf("BI:00,Abort overwrite image number") != -1)
                            {
                                if (OnEventRestoreImageNumberStatus != null)
                                {
                                    OnEventRestoreImageNumberStatus(4, m_RestoreImageNumber);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:00,Accept overwrite image number Mission"]
                            if (sText.IndexOf("BI:00,Accept overwrite image number") != -1)
                            {
                                if (OnEventRestoreImageNumberStatus != null)
                                {
                                    OnEventRestoreImageNumberStatus(5, m_RestoreImageNumber);
                                }
                                bNeedDetailMsg = false;
                            }
                            #endregion

                            #region ["BI:01)SATA CH "]                            
                            // Slot lines: the slot is read from the three characters at index 6,
                            // trimmed, so it must sit at that fixed position. If it is not an
                            // integer, the line stays unclaimed and sText keeps those three
                            // characters for the later sections.
                            if (sText.IndexOf("BI:") != -1 && sText.IndexOf(")SATA CH") != -1 && sText.Length > 17)
                            {
                                sText = sText.Substring(6, 3);
                                sText = sText.Trim();
                                if (sText.Length > 0)
                                {
                                    int nPortNo = 0;
                                    if (int.TryParse(sText, out nPortNo))
                                    {
                                        int nPortStatus = 0;
                                        // sText was cut down to the slot characters above, so the
                                        // full line is restored before the status words are
                                        // searched. The words are tested in the order Ready,
                                        // Empty, Analyze, Active, Error, and the first one found
                                        // wins.
                                        sText = lines[i];
                                        if (sText.IndexOf("Ready") != -1)
                                        {
                                            nPortStatus = 1;
                                        }
                                        else if (sText.IndexOf("Empty") != -1)
                                        {
                                            nPortStatus = 2;
                                        }
                                        else if (sText.IndexOf("Analyze") != -1)
                                        {
                                            nPortStatus = 3;
                                        }
                                        else if (sText.IndexOf("Active") != -1)
                                        {
                                            nPortStatus = 4;
                                        }
                                        else if (sText.IndexOf("Error") != -1)
                                        {
                                            nPortStatus = 5;
                                        }
                                        // Slot 0 turning Active while a positive image number is
                                        // set is reported as image status 0 instead of a device
                                        // event; every other slot and status goes to
                                        // OnEventDeviceEvent.
                                        if (nPortNo == 0 && this.m_RestoreImageNumber > 0 && nPortStatus == 4)
                                        {
                                            if (OnEventRestoreImageNumberStatus != null)
                                            {
                                                OnEventRestoreImageNumberStatus(0, m_RestoreImageNumber);
                                            }
                                        }
                                        else
                                        {
                                            if (this.OnEventDeviceEvent != null)
                                            {
                                                this.OnEventDeviceEvent(nPortNo, nPortStatus);
                                            }
                                        }
                                        bNeedDetailMsg = false;
                                    }                                    
                                }
                            }
                            #endregion
                        }

                        if (bNeedDetailMsg)
                        {

                            #region [進度表 : update Sumamry and write detail log] 
                            // Only lines that begin with @@TS@@ are handled here. They are claimed
                            // even when the grid is not updated, and they change progress only
                            // after both SLOG_S:: and SLOG_E:: have been seen in this task.
                            if (sText.IndexOf("@@TS@@") == 0) // Normal Process in CSV
                            {
                                bNeedDetailMsg = false;                                
                                if (m_SummaryStartFlag && m_SummaryEndFlag)
                                {
                                    UpdateSummary2(sText);
                                }
                            }                            
                            #endregion

                            #region [CheckSum : update Sumamry and write detail log]
                            if (bNeedDetailMsg)
                            {
                                // Checksum and CRC lines are matched anywhere in the line and
                                // update the newest open row for the slot they name.
                                if (sText.IndexOf("Source CheckSum :") != -1 || sText.IndexOf("Target CheckSum :") != -1)
                                {
                                    bNeedDetailMsg = false;
                                    UpdateSummary_CheckSum(sText);                                    
                                }
                            }
                            #endregion

                            #region [CheckCRC32 : update Sumamry and write detail log]
                            if (bNeedDetailMsg)
                            {
                                if (sText.IndexOf("Source CheckCRC32 :") != -1 || sText.IndexOf("Target CheckCRC32 :") != -1)
                                {
                                    bNeedDetailMsg = false;
                                    UpdateSummary_CheckCRC32(sText);
                                }
                            }
                            #endregion

                            #region [Machine Boot]
                            
                            // This section claims the line first and gives it back in its final
                            // else branches, so only the markers listed here are consumed.
                            if (bNeedDetailMsg)
                            {
                                bNeedDetailMsg = false;                              
                                if (sText.IndexOf("##BOOTSTART::") != -1)
                                {
                                    // 回應開機資訊
                                    // The machine's boot announcement is answered with the host
                                    // clock in the same @@SDT@@ form used on connect and at
                                    // ###STARTTASK.
                                    SendData("@@SDT@@=\"" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "\"\n", true);                                    

                                    String[] sParser;
                                    // A ##BOOTSTART line is split on "::" and needs exactly seven
                                    // parts. Parts 1, 3, 4, 5 and 6 become product, total ports,
                                    // hardware, firmware and language with parentheses removed;
                                    // parts 0 and 2 are not used. With any other count all five
                                    // values are left empty, and SystemInfo is still raised with
                                    // them.
                                    sParser = sText.Split(sSeparator4, StringSplitOptions.RemoveEmptyEntries);
                                    m_MachineProductName = "";
                                    m_MachineTotalPorts = "";
                                    m_MachineHardware = "";
                                    m_MachineFirmware = "";
                                    m_MachineLanguage = "";
                                    if (sParser.Length == 7)
                                    {
                                        m_MachineProductName = sParser[1].Replace("(", "");
                                        m_MachineTotalPorts = sParser[3].Replace("(", "");
                                        m_MachineHardware = sParser[4].Replace("(", "");
                                        m_MachineFirmware = sParser[5].Replace("(", "");
                                        m_MachineLanguage = sParser[6].Replace("(", "");
                                        m_MachineProductName = m_MachineProductName.Replace(")", "");
                                        m_MachineTotalPorts = m_MachineTotalPorts.Replace(")", "");
                                        m_MachineHardware = m_MachineHardware.Replace(")", "");
                                        m_MachineFirmware = m_MachineFirmware.Replace(")", "");
                                        m_MachineLanguage = m_MachineLanguage.Replace(")", "");
                                        
                                    }
                                    if (OnEventSystemInfo != null)
                                    {
                                        OnEventSystemInfo(m_MachineProductName, m_MachineHardware, m_MachineFirmware, m_MachineLanguage, m_MachineTotalPorts);
                                    }
                                }
                                else if (sText.IndexOf("##MENUCHANGE::") != -1)
                                {
                                    String[] sParser;
                                    sParser = sText.Split(sSeparator4, StringSplitOptions.RemoveEmptyEntries);
                                    // A ##MENUCHANGE line needs nine parts and reads parts 1, 5,
                                    // 6, 7 and 8; with another count the previous values are kept.
                                    // No event is raised here, so the host gets these values with
                                    // the next SystemInfo event.
                                    if (sParser.Length == 9)
                                    {
                                        m_MachineProductName = sParser[1].Replace("(", "");
                                        m_MachineTotalPorts = sParser[5].Replace("(", "");
                                        m_MachineHardware = sParser[6].Replace("(", "");
                                        m_MachineFirmware = sParser[7].Replace("(", "");
                                        m_MachineLanguage = sParser[8].Replace("(", "");
                                        m_MachineProductName = m_MachineProductName.Replace(")", "");
                                        m_MachineTotalPorts = m_MachineTotalPorts.Replace(")", "");
                                        m_MachineHardware = m_MachineHardware.Replace(")", "");
                                        m_MachineFirmware = m_MachineFirmware.Replace(")", "");
                                        m_MachineLanguage = m_MachineLanguage.Replace(")", "");
                                    }
                                }
                                else if (sText.IndexOf("SLOG_S::") != -1)
                                {
                                    // These two flags gate the @@TS@@ progress updates above.
                                    m_SummaryStartFlag = true;
                                }
                                else if (sText.IndexOf("SLOG_E::") != -1)
                                {   
                                    m_SummaryEndFlag = true;
                                }
                                else if (sText.IndexOf("SRC(") != -1)
                                {                              
                                    // SRC( and TRG( lines each add a new summary row through
                                    // AppendSummary1, whether or not the SLOG flags are set.
                                    AppendSummary1(sText);                                    
                                }
                                else if (sText.IndexOf("TRG(") != -1)
                                {                            
                                    AppendSummary1(sText);             
                                }
                                else if (sText.IndexOf("=>(") != -1)
                                {   
                                    if (sText.IndexOf("SOURCE") != -1)
                                    {                                       
                                        UpdateSummary1(sText);
                                    }
                                    else if (sText.IndexOf("TARGET") != -1)
                                    {                                        
                                        UpdateSummary1(sText);                                                                  
                                    }
                                    else
                                    {
                                        bNeedDetailMsg = true;
                                    }
                                }
                                else
                                {
                                    bNeedDetailMsg = true;
                                }
                            }
                            #endregion

                            #region [HPA and DCO]                            
                            if (bNeedDetailMsg)
                            {
                                // "Used capacity = " is 16 characters long, so the marker must
                                // begin the line. "Used capacity = 1953525168 (Part = 2)" gives
                                // "1953525168 ", which still parses because the default integer
                                // style allows surrounding white space. A value that does not
                                // parse sets 0, adds a parser error line and skips the remaining
                                // sections for this line.
                                if (sText.IndexOf("Used capacity = ") != -1)
                                {
                                    bNeedDetailMsg = false;
                                    if (sText.IndexOf("(Part = ") != -1)
                                    {
                                        int nIdx = sText.IndexOf("(Part = ");
                                        if (nIdx != -1)
                                        {
                                            m_sUsedCapacity = sText.Substring(16, nIdx - 16);
                                        }
                                    }
                                    else
                                    {
                                        m_sUsedCapacity = sText.Substring(16);
                                    }
                                    if (!UInt64.TryParse(m_sUsedCapacity, out m_nUsedCapacity))
                                    {
                                        m_nUsedCapacity = 0;
                                        sInformation += DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + "[PARSER ERROR] " + sText + Environment.NewLine;
                                        continue;
                                    }
                                }
                                else if (sText.IndexOf("##PARTITION INFO START") != -1)
                                {
                                    bNeedDetailMsg = false;
                                    m_PartitionInfoStartFlag = true;
                                }
                                else if (sText.IndexOf("##PARTITION INFO END") != -1)
                                {
                                    // Builds the partition table from the collected text. Records
                                    // are split on semicolons and fields on commas; a record needs
                                    // exactly six fields and becomes a row only when all six split
                                    // on ":" into exactly two parts, so a value that contains a
                                    // colon drops its record. Neither the collected text nor the
                                    // start flag is reset here; both reset at ###STARTTASK, so a
                                    // second END in the same task prints the earlier records
                                    // again.
                                    bNeedDetailMsg = false;
                                    m_PartitionInfoEndFlag = true;
                                    int iCount = 0;
                                    int nCount = 0;
                                    String sLogIndex = "";
                                    String sPartType = "";
                                    String sFileSystem = "";
                                    String sStart = "";
                                    String sEnd = "";
                                    String sSector = "";
                                    String sRow = "";
                                    String sData = "";
                                    String sPartitionInfo = "";
                                    String[] sLines = m_PartitionInformation.Split(sSeparator1, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (String sRecord in sLines)
                                    {                                        
                                        String[] sArray = sRecord.Split(sSeparator2, StringSplitOptions.RemoveEmptyEntries);
                                        if (sArray.Length == 6)
                                        {
                                            // Only the pair count is reset for each record;
                                            // sPartType and sFileSystem keep the previous record's
                                            // values when a Partition Type value has no space.
                                            iCount = 0;
                                            for (int j = 0; j < sArray.Length; j++)
                                            {
                                                String[] sArray1 = sArray[j].Split(sSeparator3, StringSplitOptions.RemoveEmptyEntries);
                                                if (sArray1.Length == 2)
                                                {
                                                    iCount++;
                                                    String sKey = sArray1[0].Trim();
                                                    String sValue = sArray1[1].Trim();
                                                    switch (sKey)
                                                    {
                                                        case "Log Index":
                                                            // Column widths: the index is right-aligned in 2,
                                                            // the type in 4 and the file system in 8, while
                                                            // Start, End, Sector and Data are left-aligned in
                                                            // 10. "07 NTFS" splits at its first space into "
                                                            // 07" and "    NTFS".
                                                            sLogIndex = String.Format("{0, 2}", sValue);
                                                            break;
                                                        case "Partition Type":
                                                            if (sValue.IndexOf(" ") != -1)
                                                            {
                                                                sPartType = sValue.Substring(0, sValue.IndexOf(" "));
                                                                sPartType = sPartType.Trim();
                                                                sPartType = String.Format("{0, 4}", sPartType);
                                                                sFileSystem = sValue.Substring(sValue.IndexOf(" ") + 1);
                                                                sFileSystem = sFileSystem.Trim();
                                                                sFileSystem = String.Format("{0, 8}", sFileSystem);
                                                            }
                                                            break;
                                                        case "Start":
                                                            sStart = String.Format("{0,-10}", sValue);
                                                            break;
                                                        case "End":
                                                            sEnd = String.Format("{0,-10}", sValue);
                                                            break;
                                                        case "Sector":
                                                            sSector = String.Format("{0,-10}", sValue);
                                                            break;
                                                        case "Data":
                                                            sData = String.Format("{0,-10}", sValue);
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                }
                                            }
                                            if (iCount == 6)
                                            {
                                                // Sector and Data are joined without a space because
                                                // each is already padded to ten characters; the
                                                // header and dashed rule are emitted once, before
                                                // the first row.
                                                sRow = sLogIndex + " " + sPartType + " " + sFileSystem + " " + sStart + " " + sEnd + " " + sSector + sData;
                                                if (nCount == 0)
                                                {
                                                    sPartitionInfo = "Id Type File.Sys Part.Start  Part.End   Part.Len  Used.Data \n------------------------------------------------------------\n" + sRow;
                                                }
                                                else
                                                {
                                                    sPartitionInfo += "\n" + sRow;
                                                }
                                                nCount++;
                                            }
                                        }
                                    }
                                    // The event fires even when no record qualified, and then
                                    // carries an empty string.
                                    if (this.OnEventPartitionInformation != null)
                                    {
                                        this.OnEventPartitionInformation(sPartitionInfo);
                                    }
                                }
                                // Only lines not claimed by the markers above are collected, and
                                // only after START. "Start" may sit at index 0, but "End",
                                // "Sector" and "Data" must come after the first character.
                                if (bNeedDetailMsg && m_PartitionInfoStartFlag)
                                {
                                    if (sText.IndexOf("Log Index :") != -1 && sText.IndexOf("Partition Type") != -1)
                                    {                                        
                                        bNeedDetailMsg = false;
                                        m_PartitionInformation += sText + ",";
                                    }
                                    else if (sText.IndexOf("Start") >= 0 && sText.IndexOf("End") > 0 && sText.IndexOf("Sector") > 0 && sText.IndexOf("Data") > 0)
                                    {
                                        bNeedDetailMsg = false;
                                        m_PartitionInformation += sText + ";";
                                    }
                                }
                            }                                
                            #endregion
                            
                            #region [PARAMATER SETTING INF]
                            if (bNeedDetailMsg)
                            {
                                // ##PARA_START empties the collection, and continue skips the
                                // remaining sections for this line.
                                if (sText.IndexOf("##PARA_START") != -1)
                                {
                                    bNeedDetailMsg = false;
                                    m_ParameterStartFlag = true;
                                    m_Parameter = "";
                                    continue;
                                }
                                else if (sText.IndexOf("##PARA_END") != -1)
                                {
                                    // Each comma-separated entry must split on ":" into exactly
                                    // two parts. "BI" keys are dropped because a collected line
                                    // such as "BI:00,Mode : A" splits into "BI:00" and "Mode : A".
                                    // Entries are sorted by key with Icp and joined, so "Speed :
                                    // 3,Mode : A," becomes "Mode => A" and then "Speed => 3", one
                                    // per line. SystemInfo is raised again and both flags are
                                    // cleared, so later lines are no longer collected.
                                    bNeedDetailMsg = false;
                                    m_ParameterEndFlag = true;
                                    String sTemp = "";
                                    List<String[]> pArray = new List<String[]>();
                                    foreach (String sEntry in m_Parameter.Split(sSeparator2, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        String[] sArray = sEntry.Split(sSeparator3, StringSplitOptions.RemoveEmptyEntries);
                                        if (sArray.Length == 2)
                                        {
                                            String sKey = sArray[0].Trim();
                                            String sValue = sArray[1].Trim();
                                            if (sKey != "BI")
                                            {
                                                sArray[0] = sKey;
                                                sArray[1] = sValue;
                                                pArray.Add(sArray);
                                            }
                                        }
                                    }
                                    sTemp = "";
                                    pArray.Sort(new Icp());
                                    foreach (String[] sArray in pArray.ToArray())
                                    {                                        
                                        sTemp += sArray[0] + " => " + sArray[1] + Environment.NewLine;
                                    }                                                                                                            
                                    m_Parameter = sTemp;
                                    if (OnEventSystemInfo != null)
                                    {
                                        OnEventSystemInfo(m_MachineProductName, m_MachineHardware, m_MachineFirmware, m_MachineLanguage, m_MachineTotalPorts);
                                    }
                                    m_ParameterStartFlag = false;
                                    m_ParameterEndFlag = false;
                                    continue;
                                }
                                else
                                {
                                    // Any unclaimed line inside the block is collected as it is.
                                    if (bNeedDetailMsg && m_ParameterStartFlag && !m_ParameterEndFlag)
                                    {
                                        bNeedDetailMsg = false;
                                        m_Parameter += sText + ",";
                                    }
                                }
                            }
                            #endregion
                            
                            #region [Device Info Begin And Device Info End]
                            if (bNeedDetailMsg)
                            {
                                // The same marker was already handled by ShowInformation, which
                                // reset these fields; here the host also gets the empty partition
                                // and device notifications from EmptySummary1, and a new detail
                                // log name is chosen, so the next ###ENDTASK writes a new file.
                                if (sText.IndexOf("###STARTTASK") >= 0)
                                {
                                    m_SummaryStartFlag = false;
                                    m_SummaryEndFlag = false;
                                    m_PartitionInfoStartFlag = false;
                                    m_PartitionInfoEndFlag = false;
                                    m_PartitionInformation = "";
                                    m_ParameterStartFlag = false;
                                    m_ParameterEndFlag = false;
                                    m_Parameter = "";
                                    m_EcbParameterStartFlag = false;
                                    m_EcbParameterEndFlag = false;
                                    m_EcbParameter = "";
                                    m_TaskEndFlag = false;
                                    m_RestoreImageNumber = 0;
                                    m_nUsedCapacity = 0;
                                    EmptySummary1();                                    
                                    CreateDetailLogFileName();
                                }
                                else if (sText.IndexOf("##TASK END") >= 0)
                                {
                                    // Marks a normal end of task, so ###ENDTASK does not force the
                                    // open rows closed.
                                    m_TaskEndFlag = true;
                                }
                                else if (sText.IndexOf("###ENDTASK") >= 0)
                                {
                                    // ##TASK END sets m_TaskEndFlag. If ###ENDTASK arrives without
                                    // it, every device row that has a port, serial number and
                                    // erase mode is closed as FAIL. Each synthetic line uses the
                                    // layout UpdateSummary1 parses: three bracket groups (mode,
                                    // result, serial), with the slot number in characters 6 to 8.
                                    // For example, machine 1 port "5" gives "TARGET
                                    // 5=>(mode)::(FAIL)::S/N:(serial)", and characters 6 to 8 are
                                    // "  5"; on machine 2 the slot is m_PortsMax + 5. The source
                                    // gives "SOURCE  0=>", which reads as slot 0 and so as port "S".
                                    if (!m_TaskEndFlag)
                                    {
                                        String sTmp = "";
                                        int nPort = 0;
                                        for (int j = 0; j < m_DeviceMax; j++)
                                        {
                                            // Host rows lacking Port, SerialNumber or EraseMode
                                            // are skipped. UpdateSummary1 closes only open grid
                                            // rows with a matching machine, port and serial, so
                                            // rows that already have a result stay as they are.
                                            if (m_DeviceRows[j].Cells["Port"].Value != null && m_DeviceRows[j].Cells["SerialNumber"].Value != null && m_DeviceRows[j].Cells["EraseMode"].Value != null)
                                            {
                                                String sPort = m_DeviceRows[j].Cells["Port"].Value.ToString();
                                                String sSerial = m_DeviceRows[j].Cells["SerialNumber"].Value.ToString();
                                                String sEraseMode = m_DeviceRows[j].Cells["EraseMode"].Value.ToString();

                                                if (sPort == "S")
                                                {
                                                    sTmp = "SOURCE  0=>(MASTER)::(FAIL)::S/N:(" + sSerial + ")";
                                                }
                                                else
                                                {
                                                    int.TryParse(sPort, out nPort);
                                                    // With m_PortsMax 16, machine 2 port "5" gives 21,
                                                    // which UpdateSummary1 turns back into machine 21 /
                                                    // 16 + 1 = 2 and port 21 % 16 = 5.
                                                    nPort += (Convert.ToInt32(m_DeviceRows[j].Cells["Machine"].Value) - 1) * m_PortsMax;
                                                    sTmp = "TARGET" + String.Format("{0,3}",nPort) + "=>(" + sEraseMode + ")::(FAIL)::S/N:(" + sSerial + ")";
                                                }
                                                UpdateSummary1(sTmp);
                                            }   
                                        }
                                    }                       
                                    // The one-second pause blocks the calling thread, which on the
                                    // COM path is the serial receive thread, before the error
                                    // lines and the terminal text are saved.
                                    System.Threading.Thread.Sleep(1000);
                                    if (sInformation != null)
                                    {
                                        this.EventLog(LogMsgType.Incoming, sInformation);
                                    }
                                    sInformation = null;
                                    // Writes the whole terminal to the current detail file name,
                                    // which is the name chosen at ###STARTTASK unless a channel
                                    // log name has been chosen since.
                                    SaveLogInformation();
                                }
                            }
                            #endregion
                        }                        
                    }                    
                    #endregion
                }
                // Parser error lines gathered in this block are written to the terminal once, at
                // the end.
                if (sInformation != null)
                {
                    this.EventLog(LogMsgType.Incoming, sInformation);
                }
                sInformation = null;
            }
            catch (Exception exp)
            {
                // Any exception stops the block at the failing line. The error lines gathered so
                // far are written, then the exception message as a [PARSER ERROR] line, and the
                // remaining lines of the block are not parsed. Exceptions thrown inside an Invoke
                // delegate also arrive here, because Invoke passes them back to its caller.
                if (sInformation != null)
                {
                    this.EventLog(LogMsgType.Incoming, sInformation);
                }
                sInformation = null;                                
                this.EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + "[PARSER ERROR] " + exp.Message + Environment.NewLine);
            }

            #endregion
        }

        /// <summary>
        /// Adds a summary row from a line with exactly nine parenthesised groups: 1 slot, 2 erase
        /// mode, 3 interface, 4 model, 5 serial, 6 firmware, 7 bytes per sector and 8 sectors;
        /// group 0 is ignored. The regex is lazy, so each group runs from "(" to the nearest ")"
        /// and cannot contain ")". "()" matches nothing, because at least one character is
        /// required. Runs on the UI thread through Invoke, and the caller waits until it is done.
        /// </summary>
        private void AppendSummary(String sText)
        {
            #region [AppendSummary]

            this.dgSummary.Invoke(new EventHandler(delegate
            {
                #region ["BI:01)MA:18340AT Rev.0,MDD01.F5,MB030008,"]

                //如果新增summary時，欄位設計有更動，這邊的資料就跟著更動
                MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
                if (sParser.Count == 9)
                {
                    int idx = dgSummary.Rows.Add();                    
                    // SN is the 1-based row number, so the first row gets 1.
                    dgSummary.Rows[idx].Cells["SN"].Value = (idx + 1);
                    dgSummary.Rows[idx].Cells["Result"].Value = "";
                    dgSummary.Rows[idx].Cells["EndTime"].Value = "";
                    dgSummary.Rows[idx].Cells["ElapsedTime"].Value = "";
                    // Result, EndTime and ElapsedTime start as empty strings, which marks the row
                    // as open for the update searches.
                    dgSummary.Rows[idx].Cells["StartTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    String sTemp;
                    long nBytePerSector = 0;
                    bool bPortIDOK = false;
                    int nPortID = 0;
                    for (int i = 0; i < 9; i++)
                    {
                        sTemp = sParser[i].Value.Replace("(", "");
                        sTemp = sTemp.Replace(")", "");
                        sTemp = sTemp.Trim();
                        switch (i)
                        {
                            case 0:
                                break;
                            case 1:
                                bPortIDOK = int.TryParse(sTemp, out nPortID);
                                break;
                            case 2:
                                // Erase mode codes become display names, for example "NML ERASE"
                                // becomes "NORMAL"; an unlisted code is stored as received.
                                // UpdateSummary applies the same mapping, so the two values can be
                                // compared.
                                if (sTemp.Equals("NML ERASE"))
                                {
                                    sTemp = "NORMAL";
                                }
                                else if (sTemp.Equals("NSA ERASE"))
                                {
                                    sTemp = "NSA";
                                }
                                else if (sTemp.Equals("DOD ERASE"))
                                {
                                    sTemp = "DOD";
                                }
                                else if (sTemp.Equals("SCR ERASE"))
                                {
                                    sTemp = "SECURITY";
                                }
                                else if (sTemp.Equals("ENH ERASE"))
                                {
                                    sTemp = "ENH_SECURITY";
                                }
                                else if (sTemp.Equals("CMB ERASE"))
                                {
                                    sTemp = "SECURITY_COMBO";
                                }
                                else if (sTemp.Equals("SSD ERASE"))
                                {
                                    sTemp = "SSD_SPECIAL";
                                }
                                dgSummary.Rows[idx].Cells["EraseMode"].Value = sTemp;
                                break;
                            case 3:
                                dgSummary.Rows[idx].Cells["Interface"].Value = sTemp;
                                break;
                            case 4:
                                dgSummary.Rows[idx].Cells["Model"].Value = sTemp;
                                break;
                            case 5:
                                dgSummary.Rows[idx].Cells["SerialNumber"].Value = sTemp;
                                break;
                            case 6:
                                dgSummary.Rows[idx].Cells["Firmware"].Value = sTemp;
                                break;
                            case 7:
                                dgSummary.Rows[idx].Cells["BytePerSector"].Value = sTemp;
                                Int64.TryParse(sTemp, out nBytePerSector);
                                break;
                            case 8:
                                dgSummary.Rows[idx].Cells["Sectors"].Value = sTemp;
                                long nSectors;
                                Int64.TryParse(sTemp, out nSectors);
                                // Capacity is sectors times bytes per sector, for example
                                // 1953525168 × 512 = 1000204886016. Group 7 is handled before
                                // group 8, so nBytePerSector is already set here; a value that
                                // does not parse counts as 0.
                                dgSummary.Rows[idx].Cells["Capacity"].Value = DigitalForensics.Tools.ToDecimalPrefixString(nSectors * nBytePerSector);
                                break;
                        }
                    }
                    if (bPortIDOK)
                    {
                        // This pairing uses a 1-based port: with m_PortsMax 16, slot 17 gives
                        // machine 17 / 16 + 1 = 2 and port 17 % 16 + 1 = 2. UpdateSummary and
                        // EmptySummary use the same rule, while AppendSummary1 and the updaters
                        // that decode slot codes do not add 1.
                        dgSummary.Rows[idx].Cells["Machine"].Value = (nPortID / m_PortsMax + 1).ToString();
                        dgSummary.Rows[idx].Cells["Port"].Value = (nPortID % m_PortsMax + 1).ToString();
                    }
                    // The line is copied into the slot's channel log only if ParserDetail has
                    // already created that log.
                    if (bPortIDOK && IsChannelIndex(nPortID) && m_ChannelLog[nPortID] != null)
                    {
                        dgSummary.Rows[idx].Cells["LogPathFile"].Value = m_ChannelLog[nPortID].PathFileName;
                        m_ChannelLog[nPortID].AddLog(sText);
                    }
                    // The host receives the grid row itself, so changes its handler makes to the
                    // row show in the grid.
                    if (this.OnEventDeviceInfoBegin != null)
                    {
                        this.OnEventDeviceInfoBegin(dgSummary.Rows[idx]);
                    }
                }
                #endregion

            }));

            #endregion
        }

        /// <summary>
        /// Closes one open row from a line with exactly six groups: 1 slot, 2 erase mode (mapped as
        /// in AppendSummary), 4 serial and 5 result; groups 0 and 3 are ignored. The search runs
        /// from the newest row back and stops at the first open row whose machine, 1-based port,
        /// mode and serial all match, so a repeated result for an already closed row changes
        /// nothing.
        /// </summary>
        private void UpdateSummary(String sText)
        {
            #region [UpdateSummary]
            
            dgSummary.Invoke(new EventHandler(delegate
            {
                MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
                if (sParser.Count == 6)
                {
                    #region [BI:01)TRG(AA")R(Pass)]

                    // 解析命令
                    String sTemp;
                    String sInnerPort = "";
                    String sExcuteMode = "";
                    String sResult = "";
                    String sSerialNumber = "";
                    for (int i = 0; i < 6; i++)
                    {
                        sTemp = sParser[i].Value.Replace("(", "");
                        sTemp = sTemp.Replace(")", "");
                        sTemp = sTemp.Trim();
                        switch (i)
                        {
                            case 0:
                                break;
                            case 1:
                                sInnerPort = sTemp;
                                break;
                            case 2:
                                if (sTemp.Equals("NML ERASE"))
                                {
                                    sTemp = "NORMAL";
                                }
                                else if (sTemp.Equals("NSA ERASE"))
                                {
                                    sTemp = "NSA";
                                }
                                else if (sTemp.Equals("DOD ERASE"))
                                {
                                    sTemp = "DOD";
                                }
                                else if (sTemp.Equals("SCR ERASE"))
                                {
                                    sTemp = "SECURITY";
                                }
                                else if (sTemp.Equals("ENH ERASE"))
                                {
                                    sTemp = "ENH_SECURITY";
                                }
                                else if (sTemp.Equals("CMB ERASE"))
                                {
                                    sTemp = "SECURITY_COMBO";
                                }
                                else if (sTemp.Equals("SSD ERASE"))
                                {
                                    sTemp = "SSD_SPECIAL";
                                }
                                sExcuteMode = sTemp;
                                break;
                            case 3:
                                break;
                            case 4:
                                sSerialNumber = sTemp;
                                break;
                            case 5:
                                sResult = sTemp;
                                break;
                        }
                    }

                    // 搜尋Summary和Channe Log                
                    int nMachineIndex = -1;
                    int nMachine = -1;
                    int nPortIndex = -1;
                    // A slot that is not a number leaves machine and port as "-1", which no row
                    // added from a parsed slot holds, so then no row matches.
                    bool bFound = int.TryParse(sInnerPort, out nMachineIndex);
                    if (bFound)
                    {
                        nMachine = (nMachineIndex / m_PortsMax + 1);
                        nPortIndex = nMachineIndex % m_PortsMax + 1;
                        if (IsChannelIndex(nMachineIndex) && m_ChannelLog[nMachineIndex] != null)
                        {
                            m_ChannelLog[nMachineIndex].AddLog(sText);
                        }
                    }
                    sTemp = nMachine.ToString();
                    sInnerPort = nPortIndex.ToString();
                    for (int index = dgSummary.Rows.Count - 1; index >= 0; index--)
                    {
                        DataGridViewRow row = dgSummary.Rows[index];
                        if (String.IsNullOrEmpty(row.Cells["Result"].Value.ToString()))
                        {
                            bool bNeedUpdate = true;
                            bool bMachineOK = Convert.ToString(row.Cells["Machine"].Value).Equals(sTemp);
                            bFound = Convert.ToString(row.Cells["Port"].Value).Equals(sInnerPort);
                            bool bModeOK = row.Cells["EraseMode"].Value.ToString().Equals(sExcuteMode);
                            bool bSerialNumberOK = row.Cells["SerialNumber"].Value.ToString().Equals(sSerialNumber);
                            if (!bMachineOK || !bFound || !bModeOK || !bSerialNumberOK)
                            {
                                bNeedUpdate = false;
                            }
                            if (bNeedUpdate)
                            {
                                row.Cells["Result"].Style.ForeColor = Color.Black;
                                // Only "Pass" turns green. "Fail", "Cancel by User", "Empty or
                                // Fail" and any other text turn red, and the comparisons ignore
                                // case.
                                if (String.Compare(sResult, "Fail", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else if (String.Compare(sResult, "Pass", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Green;
                                }
                                else if (String.Compare(sResult, "Cancel by User", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else if (String.Compare(sResult, "Empty or Fail", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                row.Cells["Result"].Value = sResult;
                                row.Cells["EndTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                                // The host is notified before the CSV is rewritten, so its handler
                                // sees the closed row first.
                                if (this.OnEventDeviceInfoEnd != null)
                                {
                                    this.OnEventDeviceInfoEnd(row);
                                }
                                try
                                {
                                    // The whole grid is rewritten to the summary CSV after each
                                    // closed row; a failure is logged to the terminal and the row
                                    // stays closed.
                                    ToCsV(dgSummary, m_SummaryPath + "\\" + this.m_SummaryFileName);
                                }
                                catch (Exception exp)
                                {
                                    this.EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [SAVECSV ERROR]" + exp.Message + Environment.NewLine);
                                }
                                // At most one row is closed per line.
                                break;
                            }
                        }
                    }
                    #endregion
                }
            }));

            #endregion
        }

        /// <summary>
        /// Reads the slot from the second of exactly two groups and raises DeviceInfoEmpty with
        /// machine slot / m_PortsMax + 1 and 1-based port slot % m_PortsMax + 1 as text, or "-1"
        /// for both when the slot is not a number. It does not touch the grid, so it needs no
        /// Invoke.
        /// </summary>
        private void EmptySummary(String sText)
        {
            #region [EmptySummary]

            # region [BI:00)AM(01,Empty,000)]
            MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
            if (sParser.Count == 2)
            {
                // 解析命令
                String sTemp;
                String sInnerPort = "";
                for (int i = 0; i < 2; i++)
                {
                    sTemp = sParser[i].Value.Replace("(", "");
                    sTemp = sTemp.Replace(")", "");
                    sTemp = sTemp.Trim();
                    switch (i)
                    {
                        case 0:
                            break;
                        case 1:
                            sInnerPort = sTemp;
                            break;
                    }
                }

                // 搜尋Summary和Channe Log                
                int nMachineIndex = -1;
                int nMachine = -1;
                int nPortIndex = -1;
                bool bFound = int.TryParse(sInnerPort, out nMachineIndex);
                if (bFound)
                {
                    nMachine = (nMachineIndex / m_PortsMax + 1);
                    nPortIndex = nMachineIndex % m_PortsMax + 1;
                }
                String sMachine = nMachine.ToString();
                sInnerPort = nPortIndex.ToString();
                if (this.OnEventDeviceInfoEmpty != null)
                {
                    this.OnEventDeviceInfoEmpty(sMachine, sInnerPort);
                }
            }
            #endregion            

            #endregion
        }

        /// <summary>
        /// Feeds the per-slot channel logs from AM( lines. Group 0 is the machine, group 1 the
        /// slot, and the log body is all text after the second group: for "AM(0)(12) STARTTASK" the
        /// body is " STARTTASK" and slot 12's log is started. The log array is indexed by slot
        /// only; the machine number goes to the new ChannelLog.
        /// </summary>
        private void ParserDetail(Object sMessage)
        {
            #region [修改建立完整LOG的方法]
            String sText = sMessage.ToString();

            MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
            // Lines with fewer than two groups are ignored; any groups after the second stay part
            // of the body.
            if (sParser.Count >= 2)
            {
                # region [BI:01)MA:DP032BB1,MH4021,DQMTHOVC00F09P,]                
                String sTemp;
                String sLogBody = "";
                String sInnerMachine = "";
                String sInnerPort = "";
                int i, nMachine, nPort;

                for (i = 0; i < 2; i++)
                {
                    // The group's own position: "AM(0)(0)" has the same text in both groups.
                    int idx = sParser[i].Index;
                    if (i == 1 && idx > 0 && !String.IsNullOrEmpty(sParser[i].Value))
                    {
                        sLogBody = sText.Substring(idx + sParser[i].Value.Length);
                    }
                    sTemp = sParser[i].Value.Replace("(", "");
                    sTemp = sTemp.Replace(")", "");
                    sTemp = sTemp.Trim();
                    switch (i)
                    {
                        case 0:
                            sInnerMachine = sTemp;
                            break;
                        case 1:
                            sInnerPort = sTemp;
                            break;
                    }                    
                }
                
                // Both numbers must parse and the slot must be 0 to 119; otherwise the line is
                // dropped.
                if (int.TryParse(sInnerMachine, out nMachine) && int.TryParse(sInnerPort, out nPort) && IsChannelIndex(nPort))
                {                    
                    // "STARTTASK" is tested before "ENDTASK", so a line that holds both starts a
                    // log.
                    if (sText.IndexOf("STARTTASK") != -1)
                    {
                        //先判斷是否有舊Channel Log, 如未有Board Port件檔
                        if (m_ChannelLog[nPort] == null)
                        {
                            m_ChannelLog[nPort] = new ChannelLog(nMachine, nPort);
                        }
                        else
                        {
                            // A reused log whose file was never written is saved first, so the
                            // previous task's lines are kept on disk; the log is then cleared and
                            // gets a new file name.
                            if (!System.IO.File.Exists(this.m_ChannelLog[nPort].PathFileName))
                            {                                
                                //存檔                                
                                System.IO.File.WriteAllLines(this.m_ChannelLog[nPort].PathFileName, this.m_ChannelLog[nPort].LogList.ToArray());
                            }
                            this.m_ChannelLog[nPort].Clear();
                        }
                        if (m_ChannelLog[nPort] != null)
                        {
                            // CreateChannelLogFileName also sets m_DetailFileName to this channel
                            // file's name.
                            CreateChannelLogFileName(this.m_ChannelLog[nPort]);
                            this.m_ChannelLog[nPort].AddLog(sLogBody);
                        }
                    }
                    else if (sText.IndexOf("ENDTASK") != -1)
                    {
                        if (m_ChannelLog[nPort] != null)
                        {
                            this.m_ChannelLog[nPort].AddLog(sLogBody);
                            // At ENDTASK the log's full line list overwrites its file; lines added
                            // after that stay in memory until the next write.
                            System.IO.File.WriteAllLines(m_ChannelLog[nPort].PathFileName, this.m_ChannelLog[nPort].LogList.ToArray());
                        }
                    }
                    else
                    {                        
                        // Lines for a slot whose log has not been started are dropped.
                        if (m_ChannelLog[nPort] != null)
                        {
                            this.m_ChannelLog[nPort].AddLog(sLogBody);
                        }
                    }
                }
                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Adds a summary row from SRC( and TRG( lines with exactly six groups: 0 slot code, 1
        /// model, 2 serial, 3 firmware, 4 sectors and 5 bytes per sector. The row's EraseMode is
        /// the current function name, not a value from the line, and Progress starts empty.
        /// </summary>
        private void AppendSummary1(string sText)
        {
            #region [AppendSummary1]

            this.dgSummary.Invoke(new EventHandler(delegate
            {
                MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
                if (sParser.Count == 6)
                {
                    #region [BI:00)TRG(01,ST1000DM003-1CH162,W1DEGVKB,CC43,1953525168,512)]
                    // 解析命令
                    String sTemp;
                    long nSectors = 0;
                    long nBytePerSector = 0;
                    bool bPortIDOK = false;
                    int nPortID = 0;
                    int idx = dgSummary.Rows.Add();
                    dgSummary.Rows[idx].Cells["SN"].Value = (idx + 1);
                    dgSummary.Rows[idx].Cells["Result"].Value = "";
                    dgSummary.Rows[idx].Cells["EndTime"].Value = "";
                    dgSummary.Rows[idx].Cells["ElapsedTime"].Value = "";
                    dgSummary.Rows[idx].Cells["StartTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    dgSummary.Rows[idx].Cells["Progress"].Value = "";
                    dgSummary.Rows[idx].Cells["EraseMode"].Value = m_sExcuteFunction;
                    for (int i = 0; i < 6; i++)
                    {
                        sTemp = sParser[i].Value.Replace("(", "");
                        sTemp = sTemp.Replace(")", "");
                        sTemp = sTemp.Trim();
                        switch (i)
                        {
                            case 0:
                                // Slot codes A1 to A8 map to 0 to 7 and B1 to B8 to 8 to 15; any
                                // other text is parsed as a slot number directly, so "20" gives
                                // 20. Text that is neither a code nor a number leaves the row
                                // without Machine and Port, so no updater can match it.
                                if (sTemp == "A1")
                                {
                                    sTemp = "0";
                                }
                                else if (sTemp == "A2")
                                {
                                    sTemp = "1";
                                }
                                else if (sTemp == "A3")
                                {
                                    sTemp = "2";
                                }
                                else if (sTemp == "A4")
                                {
                                    sTemp = "3";
                                }
                                else if (sTemp == "A5")
                                {
                                    sTemp = "4";
                                }
                                else if (sTemp == "A6")
                                {
                                    sTemp = "5";
                                }
                                else if (sTemp == "A7")
                                {
                                    sTemp = "6";
                                }
                                else if (sTemp == "A8")
                                {
                                    sTemp = "7";
                                }
                                else if (sTemp == "B1")
                                {
                                    sTemp = "8";
                                }
                                else if (sTemp == "B2")
                                {
                                    sTemp = "9";
                                }
                                else if (sTemp == "B3")
                                {
                                    sTemp = "10";
                                }
                                else if (sTemp == "B4")
                                {
                                    sTemp = "11";
                                }
                                else if (sTemp == "B5")
                                {
                                    sTemp = "12";
                                }
                                else if (sTemp == "B6")
                                {
                                    sTemp = "13";
                                }
                                else if (sTemp == "B7")
                                {
                                    sTemp = "14";
                                }
                                else if (sTemp == "B8")
                                {
                                    sTemp = "15";
                                }
                                bPortIDOK = int.TryParse(sTemp, out nPortID);
                                break;
                            case 1:
                                dgSummary.Rows[idx].Cells["Model"].Value = sTemp;
                                break;
                            case 2:
                                dgSummary.Rows[idx].Cells["SerialNumber"].Value = sTemp;
                                break;
                            case 3:
                                dgSummary.Rows[idx].Cells["Firmware"].Value = sTemp;
                                break;
                            case 4:
                                dgSummary.Rows[idx].Cells["Sectors"].Value = sTemp;
                                Int64.TryParse(sTemp, out nSectors);
                                break;
                            case 5:
                                dgSummary.Rows[idx].Cells["BytePerSector"].Value = sTemp;
                                Int64.TryParse(sTemp, out nBytePerSector);                                
                                break;
                        }
                    }
                    // Capacity is computed after the loop, because here the sectors come before
                    // the bytes per sector; a value that does not parse counts as 0.
                    dgSummary.Rows[idx].Cells["Capacity"].Value = DigitalForensics.Tools.ToDecimalPrefixString(nSectors * nBytePerSector);                                                                
                    if (bPortIDOK)
                    {
                        // Slot 0 is the source and shows as port "S"; other slots show slot %
                        // m_PortsMax with no 1 added. With m_PortsMax 16, "B3" is slot 10 (machine
                        // 1, port 10) and slot 21 is machine 2, port 5. UpdateSummary1,
                        // UpdateSummary_CheckSum and UpdateSummary_CheckCRC32 rebuild the same
                        // pair to find this row.
                        dgSummary.Rows[idx].Cells["Machine"].Value = (nPortID / m_PortsMax + 1).ToString();
                        if (nPortID == 0)
                        {
                            dgSummary.Rows[idx].Cells["Port"].Value = "S";
                        }
                        else
                        {
                            dgSummary.Rows[idx].Cells["Port"].Value = (nPortID % m_PortsMax).ToString();
                        }
                    }                    
                    // The log path is the slot's channel log when one exists, otherwise the
                    // current detail file. With neither, the cell stays null and ToCsV writes the
                    // detail folder and file name for it.
                    if (bPortIDOK && IsChannelIndex(nPortID) && m_ChannelLog[nPortID] != null)
                    {
                        dgSummary.Rows[idx].Cells["LogPathFile"].Value = m_ChannelLog[nPortID].PathFileName;
                        m_ChannelLog[nPortID].AddLog(sText);
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(this.m_DetailPath) && !String.IsNullOrEmpty(this.m_DetailFileName))
                        {
                            dgSummary.Rows[idx].Cells["LogPathFile"].Value = this.m_DetailPath + "\\" + this.m_DetailFileName;
                        }
                    }  
                    if (OnEventDeviceInfoBegin != null)
                    {
                        OnEventDeviceInfoBegin(dgSummary.Rows[idx]);
                    }
                    #endregion
                }
            }));

            #endregion
        }

        /// <summary>
        /// Closes the newest open row that matches a result line with exactly three groups: 0 mode
        /// (ignored), 1 result and 2 serial. Unlike UpdateSummary it does not compare the erase
        /// mode, only machine, port and serial, and it reads the slot from the three characters at
        /// index 6 instead of from a group.
        /// </summary>
        private void UpdateSummary1(String sText)
        {
            #region [UpdateSummary1]

            dgSummary.Invoke(new EventHandler(delegate
            {

                MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
                if (sParser.Count == 3)
                {                    
                    #region [BI:00)TRG( 1)R(Pass)]

                    // 解析命令
                    String sTemp;                    
                    String sInnerMachine = "";
                    String sInnerPort = "A1";
                    String sResult = "";
                    String sInnerSerialNumber = "";
                    for (int i = 0; i < 3; i++)
                    {
                        sTemp = sParser[i].Value.Replace("(", "");
                        sTemp = sTemp.Replace(")", "");
                        sTemp = sTemp.Trim();
                        switch (i)
                        {
                            case 0:
                                break;
                            case 1:
                                sResult = sTemp;
                                break;
                            case 2:
                                sInnerSerialNumber = sTemp;
                                break;
                        }
                    }
                    // 搜尋Summary和Channe Log                
                    sInnerPort = sText.Substring(6, 3).Trim();                    
                    int nMachineIndex = -1;
                    int nMachine = -1;
                    int nPortIndex = -1;
                    if (sInnerPort == "A1")
                    {
                        sInnerPort = "0";
                    }
                    else if (sInnerPort == "A2")
                    {
                        sInnerPort = "1";
                    }
                    else if (sInnerPort == "A3")
                    {
                        sInnerPort = "2";
                    }
                    else if (sInnerPort == "A4")
                    {
                        sInnerPort = "3";
                    }
                    else if (sInnerPort == "A5")
                    {
                        sInnerPort = "4";
                    }
                    else if (sInnerPort == "A6")
                    {
                        sInnerPort = "5";
                    }
                    else if (sInnerPort == "A7")
                    {
                        sInnerPort = "6";
                    }
                    else if (sInnerPort == "A8")
                    {
                        sInnerPort = "7";
                    }
                    else if (sInnerPort == "B1")
                    {
                        sInnerPort = "8";
                    }
                    else if (sInnerPort == "B2")
                    {
                        sInnerPort = "9";
                    }
                    else if (sInnerPort == "B3")
                    {
                        sInnerPort = "10";
                    }
                    else if (sInnerPort == "B4")
                    {
                        sInnerPort = "11";
                    }
                    else if (sInnerPort == "B5")
                    {
                        sInnerPort = "12";
                    }
                    else if (sInnerPort == "B6")
                    {
                        sInnerPort = "13";
                    }
                    else if (sInnerPort == "B7")
                    {
                        sInnerPort = "14";
                    }
                    else if (sInnerPort == "B8")
                    {
                        sInnerPort = "15";
                    }
                    // Slot 0 is always matched as machine "1", port "S", the pair AppendSummary1
                    // gives the source; only non-source slots copy the line into a channel log.
                    if (sInnerPort == "0")
                    {
                        sInnerMachine = "1";
                        sInnerPort = "S";
                                              
                    }
                    else
                    {
                        bool bFound = int.TryParse(sInnerPort, out nMachineIndex);
                        if (bFound)
                        {
                            nMachine = (nMachineIndex / m_PortsMax + 1);
                            // The port is slot % m_PortsMax, the same rule as in AppendSummary1; a
                            // slot that does not parse gives "-1" for both machine and port.
                            nPortIndex = nMachineIndex % m_PortsMax;
                            if (IsChannelIndex(nMachineIndex) && m_ChannelLog[nMachineIndex] != null)
                            {
                                m_ChannelLog[nMachineIndex].AddLog(sText);                                
                            }
                        }
                        sInnerMachine = nMachine.ToString();
                        sInnerPort = nPortIndex.ToString();
                    }
                    for (int index = dgSummary.Rows.Count - 1; index >= 0; index--)
                    {
                        DataGridViewRow row = dgSummary.Rows[index];
                        if (String.IsNullOrEmpty(row.Cells["Result"].Value.ToString()))
                        {
                            bool bNeedUpdate = true;
                            bool bMachineOK = Convert.ToString(row.Cells["Machine"].Value).Equals(sInnerMachine);
                            bool bPortOK = Convert.ToString(row.Cells["Port"].Value).Equals(sInnerPort);
                            bool bSerial = row.Cells["SerialNumber"].Value.ToString().Equals(sInnerSerialNumber);
                            if (!bMachineOK || !bPortOK || !bSerial)
                            {
                                bNeedUpdate = false;
                            }
                            if (bNeedUpdate)
                            {
                                row.Cells["Result"].Style.ForeColor = Color.Black;
                                // Matching ignores case, so the "FAIL" produced at ###ENDTASK is
                                // coloured like "Fail"; only a pass is green.
                                if (String.Compare(sResult, "Fail", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else if (String.Compare(sResult, "Pass", true) == 0)
                                {
                                    // A passing row also has Progress set to "100%"; other results
                                    // leave the last reported progress.
                                    row.Cells["Result"].Style.ForeColor = Color.Green;
                                    row.Cells["Progress"].Value = "100%";
                                }
                                else if (String.Compare(sResult, "Cancel by User", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else if (String.Compare(sResult, "Empty or Fail", true) == 0)
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                else
                                {
                                    row.Cells["Result"].Style.ForeColor = Color.Red;
                                }
                                row.Cells["Result"].Value = sResult;
                                row.Cells["EndTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                                if (this.OnEventDeviceInfoEnd != null)
                                {
                                    this.OnEventDeviceInfoEnd(row);
                                }
                                try
                                {
                                    ToCsV(dgSummary, m_SummaryPath + "\\" + this.m_SummaryFileName);
                                }
                                catch (Exception exp)
                                {
                                    this.EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [SAVECSV ERROR]" + exp.Message + Environment.NewLine);
                                }
                                break;
                            }
                        }
                    }
                    #endregion
                }
            }));

            #endregion
        }

        private void UpdateSummary2(String sText)
        {
            #region [UpdateSummary2]

            dgSummary.Invoke(new EventHandler(delegate
            {

                // 解析命令
                //BI:00,::00::000::000::SP0000::SEC ERASE::SMART ERASE::25%::00:47::000000000000::02:00::
                String sCurrent = sText.Substring(0, 6);
                String sType = sText.Substring(6, 2);
                String sFlag = sText.Substring(8, 1);
                String sMode = sText.Substring(9, 7);                
                String sProgress = sText.Substring(16, 4);
                String sSpeed = sText.Substring(20, 6);
                for (int index = dgSummary.Rows.Count - 1; index >= 0; index--)
                {
                    DataGridViewRow row = dgSummary.Rows[index];
                    // Rows that already have a result keep their final progress.
                    if (String.IsNullOrEmpty(row.Cells["Result"].Value.ToString()))
                    {
                        // The four progress characters are stored as received, padding included.
                        row.Cells["Progress"].Value = sProgress;
                        if (this.OnEventDeviceInfoUpdate != null)
                        {
                            this.OnEventDeviceInfoUpdate(row);
                        }
                    }
                }
            }));

            #endregion
        }

        /// <summary>
        /// Stores a checksum on the newest open row for a slot. The value is everything after
        /// "CheckSum :" (10 characters), trimmed. The slot code is the three characters at index 1,
        /// trimmed, then mapped and split into machine and port as in UpdateSummary1. Serial and
        /// mode are not compared, and the CSV is not rewritten here; the value reaches the file
        /// with the next rewrite.
        /// </summary>
        private void UpdateSummary_CheckSum(String sText)
        {
            #region [UpdateSummary_CheckSum]

            dgSummary.Invoke(new EventHandler(delegate
            {
                #region [Normal Process in CSV]

                // 解析命令BI:0B:Target CheckSum :1B1B1B1B1B1B1B1B
                String sInnerPort = "";
                String sCheckSum = "";
                int index = sText.IndexOf("CheckSum :");
                if (index == -1)
                {
                    // This return leaves only the delegate; the Invoke call then returns normally.
                    return;
                }
                sCheckSum = sText.Substring(index + 10).Trim();
                sInnerPort = sText.Substring(1, 3).Trim();
                String sInnerMachine;
                int nMachineIndex = -1;
                int nMachine = -1;
                int nPortIndex = -1;

                if (sInnerPort == "A1")
                {
                    sInnerPort = "0";
                }
                else if (sInnerPort == "A2")
                {
                    sInnerPort = "1";
                }
                else if (sInnerPort == "A3")
                {
                    sInnerPort = "2";
                }
                else if (sInnerPort == "A4")
                {
                    sInnerPort = "3";
                }
                else if (sInnerPort == "A5")
                {
                    sInnerPort = "4";
                }
                else if (sInnerPort == "A6")
                {
                    sInnerPort = "5";
                }
                else if (sInnerPort == "A7")
                {
                    sInnerPort = "6";
                }
                else if (sInnerPort == "A8")
                {
                    sInnerPort = "7";
                }
                else if (sInnerPort == "B1")
                {
                    sInnerPort = "8";
                }
                else if (sInnerPort == "B2")
                {
                    sInnerPort = "9";
                }
                else if (sInnerPort == "B3")
                {
                    sInnerPort = "10";
                }
                else if (sInnerPort == "B4")
                {
                    sInnerPort = "11";
                }
                else if (sInnerPort == "B5")
                {
                    sInnerPort = "12";
                }
                else if (sInnerPort == "B6")
                {
                    sInnerPort = "13";
                }
                else if (sInnerPort == "B7")
                {
                    sInnerPort = "14";
                }
                else if (sInnerPort == "B8")
                {
                    sInnerPort = "15";
                }
                if (sInnerPort == "0")
                {
                    sInnerMachine = "1";
                    sInnerPort = "S";
                }
                else
                {
                    bool bFound = int.TryParse(sInnerPort, out nMachineIndex);
                    if (bFound)
                    {
                        nMachine = (nMachineIndex / m_PortsMax + 1);
                        nPortIndex = nMachineIndex % m_PortsMax;
                        if (IsChannelIndex(nMachineIndex) && m_ChannelLog[nMachineIndex] != null)
                        {
                            m_ChannelLog[nMachineIndex].AddLog(sText);
                        }
                    }
                    sInnerMachine = nMachine.ToString();
                    sInnerPort = nPortIndex.ToString();
                }

                for (int index2 = dgSummary.Rows.Count - 1; index2 >= 0; index2--)
                {
                    DataGridViewRow row = dgSummary.Rows[index2];
                    if (String.IsNullOrEmpty(row.Cells["Result"].Value.ToString()))
                    {
                        bool bNeedUpdate = true;
                        bool bMachineOK = Convert.ToString(row.Cells["Machine"].Value).Equals(sInnerMachine);
                        bool bPortOK = Convert.ToString(row.Cells["Port"].Value).Equals(sInnerPort);
                        if (!bMachineOK || !bPortOK)
                        {
                            bNeedUpdate = false;
                        }
                        if (bNeedUpdate)
                        {
                            row.Cells["CheckSum"].Value = sCheckSum;                            
                            // At most one row is updated per line.
                            break;
                        }
                    }
                }

                #endregion
            }));
            #endregion
        }

        /// <summary>
        /// Works like UpdateSummary_CheckSum but fills the CRC32 column; the value follows
        /// "CheckCRC32 :", which is 12 characters long.
        /// </summary>
        private void UpdateSummary_CheckCRC32(String sText)
        {
            #region [UpdateSummary_CheckCRC32]

            dgSummary.Invoke(new EventHandler(delegate
            {
                #region [Normal Process in CSV]

                // 解析命令BI:0B:Target CheckCRC32 :1B1B1B1B1B1B1B1B
                String sInnerPort = "";
                String sCRC32 = "";
                int index = sText.IndexOf("CheckCRC32 :");
                if (index == -1)
                {
                    return;
                }
                sCRC32 = sText.Substring(index + 12).Trim();
                sInnerPort = sText.Substring(1, 3).Trim();
                String sInnerMachine;
                int nMachineIndex = -1;
                int nMachine = -1;
                int nPortIndex = -1;

                if (sInnerPort == "A1")
                {
                    sInnerPort = "0";
                }
                else if (sInnerPort == "A2")
                {
                    sInnerPort = "1";
                }
                else if (sInnerPort == "A3")
                {
                    sInnerPort = "2";
                }
                else if (sInnerPort == "A4")
                {
                    sInnerPort = "3";
                }
                else if (sInnerPort == "A5")
                {
                    sInnerPort = "4";
                }
                else if (sInnerPort == "A6")
                {
                    sInnerPort = "5";
                }
                else if (sInnerPort == "A7")
                {
                    sInnerPort = "6";
                }
                else if (sInnerPort == "A8")
                {
                    sInnerPort = "7";
                }
                else if (sInnerPort == "B1")
                {
                    sInnerPort = "8";
                }
                else if (sInnerPort == "B2")
                {
                    sInnerPort = "9";
                }
                else if (sInnerPort == "B3")
                {
                    sInnerPort = "10";
                }
                else if (sInnerPort == "B4")
                {
                    sInnerPort = "11";
                }
                else if (sInnerPort == "B5")
                {
                    sInnerPort = "12";
                }
                else if (sInnerPort == "B6")
                {
                    sInnerPort = "13";
                }
                else if (sInnerPort == "B7")
                {
                    sInnerPort = "14";
                }
                else if (sInnerPort == "B8")
                {
                    sInnerPort = "15";
                }
                if (sInnerPort == "0")
                {
                    sInnerMachine = "1";
                    sInnerPort = "S";
                }
                else
                {
                    bool bFound = int.TryParse(sInnerPort, out nMachineIndex);
                    if (bFound)
                    {
                        nMachine = (nMachineIndex / m_PortsMax + 1);
                        nPortIndex = nMachineIndex % m_PortsMax;
                        if (IsChannelIndex(nMachineIndex) && m_ChannelLog[nMachineIndex] != null)
                        {
                            m_ChannelLog[nMachineIndex].AddLog(sText);
                        }
                    }
                    sInnerMachine = nMachine.ToString();
                    sInnerPort = nPortIndex.ToString();
                }

                for (int index2 = dgSummary.Rows.Count - 1; index2 >= 0; index2--)
                {
                    DataGridViewRow row = dgSummary.Rows[index2];
                    if (String.IsNullOrEmpty(row.Cells["Result"].Value.ToString()))
                    {
                        bool bNeedUpdate = true;
                        bool bMachineOK = Convert.ToString(row.Cells["Machine"].Value).Equals(sInnerMachine);
                        bool bPortOK = Convert.ToString(row.Cells["Port"].Value).Equals(sInnerPort);
                        if (!bMachineOK || !bPortOK)
                        {
                            bNeedUpdate = false;
                        }
                        if (bNeedUpdate)
                        {
                            row.Cells["CRC32"].Value = sCRC32;
                            break;
                        }
                    }
                }

                #endregion
            }));
            #endregion
        }

        /// <summary>
        /// Valid channel slots run from 0 to m_ChannelLog.Length - 1, that is 0 to 119.
        /// </summary>
        private bool IsChannelIndex(int nIndex)
        {
            return nIndex >= 0 && nIndex < m_ChannelLog.Length;
        }

        /// <summary>
        /// False while InitDeviceListRow has supplied no rows, or when the slot is past the last
        /// host row.
        /// </summary>
        private bool IsDeviceIndex(int nIndex)
        {
            return m_DeviceRows != null && nIndex >= 0 && nIndex < m_DeviceRows.Length;
        }

        /// <summary>
        /// At the start of a task this clears the host's partition view with an empty table, then
        /// raises DeviceInfoEmpty with null machine and port.
        /// </summary>
        private void EmptySummary1()
        {
            if (this.OnEventPartitionInformation != null)
            {
                this.OnEventPartitionInformation(String.Empty);
            }
            if (this.OnEventDeviceInfoEmpty != null)
            {
                this.OnEventDeviceInfoEmpty(null, null);
            }
        }

        #region [ENTH-NET CONTROL SLAVE SIDE PARSER]

        /// <summary>
        /// Returns at once and parses on a pool thread. Each call queues its own work item, so two
        /// calls can be parsed at the same time or in either order.
        /// </summary>
        public void OnEnthNetDataReceived(String sDataReceived)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(SetMesageE), sDataReceived);
        }

        /// <summary>
        /// Only lines containing none of AS(, AT( or AM( reach the terminal, each with a timestamp,
        /// in one EventLog call per chunk; AM( lines containing EMPTY are dropped completely. AS(
        /// is tested before AT(. An exception stops the chunk and is logged, and the lines gathered
        /// before it are not written.
        /// </summary>
        private void SetMesageE(Object sMessage)
        {
            #region [SetMessageE]

            String sText = "";
            String sInformation = null;
            String[] lines = sMessage.ToString().Split(sSeparator, StringSplitOptions.RemoveEmptyEntries);
            int size = lines.Length;
            try
            {
                for (int i = 0; i < size; i++)
                {
                    sText = lines[i];
                    int AS_Index = sText.IndexOf("AS(");
                    int AT_Index = sText.IndexOf("AT(");

                    // AS( and AT( lines without ")R(" open a row, and those with it close one. AM(
                    // lines without EMPTY are channel detail, parsed here in order, so the log that
                    // STARTTASK opens exists when the AS( line comes (a queued item could come late:
                    // the boards' receive threads hold pool threads).
                    if (AS_Index != -1)
                    {
                        int Result_Index = sText.IndexOf(")R(");
                        if (Result_Index == -1)         // Append Summary
                        {
                            AppendSummaryE(sText);
                        }
                        else
                        {
                            UpdateSummaryE(sText);
                        }
                    }
                    else if (AT_Index != -1)
                    {
                        int Result_Index = sText.IndexOf(")R(");
                        if (Result_Index == -1)         // Append Summary
                        {
                            AppendSummaryE(sText);
                        }
                        else
                        {
                            UpdateSummaryE(sText);
                        }
                    }
                    else
                    {
                        int AM_Index = sText.IndexOf("AM(");
                        if (AM_Index != -1)
                        {
                            int Empty_Index = sText.IndexOf("EMPTY");
                            if (Empty_Index == -1)  // Update Detail
                            {
                                ParserDetail(sText);
                            }
                        }
                        else
                        {
                            sInformation += DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + sText + Environment.NewLine;
                        }
                    }
                }
                if (sInformation != null)
                {
                    this.EventLog(LogMsgType.Incoming, sInformation);
                }
            }
            catch (Exception exp)
            {
                EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + "[PARSER ERROR]" + exp.Message + Environment.NewLine);
            }
            #endregion
        }

        /// <summary>
        /// Adds no grid row itself; the row was added by AppendSummaryE1, which stored the grid
        /// index in the host row's SummaryIndex cell. From a line with exactly nine groups and the
        /// slot in group 1, it sets that row's LogPathFile to the slot's channel log and appends
        /// the line to the log. Nothing happens when the slot has no channel log yet.
        /// </summary>
        private void AppendSummaryE(String sText)
        {
            #region [AppendSummaryE]
            this.dgSummary.Invoke(new EventHandler(delegate
            {

                #region [BI:00)AS(01,UNKNOWN,ST3500412AS,P5356AR8,500107862016,512)]

                MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
                if (sParser.Count == 9)
                {
                    String sTemp;
                    bool bFound = false;
                    int nPort = 0;
                    for (int i = 0; i < 9; i++)
                    {
                        sTemp = sParser[i].Value.Replace("(", "");
                        sTemp = sTemp.Replace(")", "");
                        sTemp = sTemp.Trim();
                        switch (i)
                        {
                            case 0:
                                break;
                            case 1:
                                bFound = int.TryParse(sTemp, out nPort);
                                break;
                            case 2:
                                break;
                            case 3:
                                break;
                            case 4:
                                break;
                            case 5:
                                break;
                            case 6:
                                break;
                            case 7:
                                break;
                        }
                    }
                    if (bFound && IsChannelIndex(nPort) && m_ChannelLog[nPort] != null)
                    {
                        // The host grid needs a SummaryIndex column holding a boxed int; the cast
                        // fails for any other type.
                        if (IsDeviceIndex(nPort) && m_DeviceRows[nPort].Cells["SummaryIndex"].Value != null)
                        {
                            int nIndex = (int)m_DeviceRows[nPort].Cells["SummaryIndex"].Value;
                            dgSummary.Rows[nIndex].Cells["LogPathFile"].Value = this.m_ChannelLog[nPort].PathFileName;
                        }

                        #region [Write Detail Log]

                        // A failed write to the channel log is reported on the terminal, and the
                        // row keeps its new path.
                        try
                        {
                            this.m_ChannelLog[nPort].AddLog(sText);
                        }
                        catch (Exception ioexp)
                        {
                            this.EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + "[PARSER ERROR]" + ioexp.Message + Environment.NewLine);
                        }
                        #endregion
                    }
                }
                #endregion
            }));

            #endregion
        }

        /// <summary>
        /// Adds a grid row copied from a host device row and links the two by writing the new index
        /// into the host row's SummaryIndex cell, which AppendSummaryE, UpdateSummaryE,
        /// UpdateSummaryE1 and UpdateSummaryE2 read later. The index stays valid only while the
        /// grid rows keep their positions. Result, ElapsedTime and EndTime start empty, so the row
        /// counts as open. Always returns true.
        /// </summary>
        public bool AppendSummaryE1(DataGridViewRow pRow)
        {
            #region [AppendSummaryE1]

            this.dgSummary.Invoke(new EventHandler(delegate
            {
                int idx = dgSummary.Rows.Add();
                pRow.Cells["SummaryIndex"].Value = idx;
                DataGridViewRow tRow = dgSummary.Rows[idx];
                tRow.Cells["SN"].Value = (idx + 1);
                tRow.Cells["Machine"].Value = pRow.Cells["Machine"].Value;
                tRow.Cells["Port"].Value = pRow.Cells["Port"].Value;
                tRow.Cells["EraseMode"].Value = pRow.Cells["EraseMode"].Value;
                tRow.Cells["Interface"].Value = pRow.Cells["Interface"].Value;
                tRow.Cells["Model"].Value = pRow.Cells["Model"].Value;
                tRow.Cells["SerialNumber"].Value = pRow.Cells["SerialNumber"].Value;
                tRow.Cells["Firmware"].Value = pRow.Cells["Firmware"].Value;
                tRow.Cells["Capacity"].Value = pRow.Cells["Capacity"].Value;
                tRow.Cells["Sectors"].Value = pRow.Cells["Sectors"].Value;
                tRow.Cells["StartTime"].Value = pRow.Cells["StartTime"].Value;
                tRow.Cells["ElapsedTime"].Value = "";
                tRow.Cells["Result"].Value = "";
                tRow.Cells["EndTime"].Value = "";
            }));

            #endregion

            return true;
        }

        /// <summary>
        /// The slot is bounded by 120, the size of m_ChannelLog. The summary CSV is rewritten only
        /// when the linked row already has a log path. Off the UI thread it re-enters itself
        /// through the form's Invoke, as the grid is read there (the grid has no window handle
        /// of its own until its tab is first shown).
        /// </summary>
        private void UpdateSummaryE(String sText)
        {
            #region [UpdateSummaryE]
            if (this.FindForm().InvokeRequired)
            {
                // Invoke waits for the UI thread to finish the call, so this caller's lines are
                // still handled in order.
                this.FindForm().Invoke(new Action<String>(UpdateSummaryE), sText);
                return;
            }

            # region [BI:00)AT(01,15:41:34,15:41:40,Unavailable,Unavailable,Fail)]
            // Only group 1, the slot, is read from the six groups. The result text in the line is
            // not applied to the grid; the linked row's cells come from the host through
            // UpdateSummaryE1, so the CSV written here shows whatever that method last copied.
            MatchCollection sParser = Regex.Matches(sText, @"\(.+?\)", RegexOptions.IgnoreCase);
            if (sParser.Count == 6)
            {
                // 解析命令
                String sTemp;                
                int nPort = -1;
                bool bResponse = false;
                for (int i = 0; i < 6; i++)
                {
                    sTemp = sParser[i].Value.Replace("(", "");
                    sTemp = sTemp.Replace(")", "");
                    sTemp = sTemp.Trim();
                    switch (i)
                    {
                        case 0:
                            break;
                        case 1:
                            bResponse = int.TryParse(sTemp, out nPort);
                            break;                        
                    }
                }

                // 搜尋Summary和Channe Log
                if (bResponse && nPort >= 0 && nPort < 120)
                {
                    if (m_ChannelLog[nPort] != null)
                    {
                        m_ChannelLog[nPort].AddLog(sText);
                    }
                    if (IsDeviceIndex(nPort) && m_DeviceRows[nPort].Cells["SummaryIndex"].Value != null)
                    {
                        int nIndex = (int)m_DeviceRows[nPort].Cells["SummaryIndex"].Value;
                        // For a row added by AppendSummaryE1, this path is set only by
                        // AppendSummaryE, so a slot without a channel log never triggers the write
                        // here.
                        if (dgSummary.Rows[nIndex].Cells["LogPathFile"].Value != null)
                        {
                            if (dgSummary.Rows[nIndex].Cells["LogPathFile"].Value.ToString().Length > 0)
                            {                                
                                try
                                {
                                    ToCsV(dgSummary, m_SummaryPath + "\\" + this.m_SummaryFileName);
                                }
                                catch (Exception exp)
                                {
                                    this.EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [SAVECSV ERROR]" + exp.Message + Environment.NewLine);
                                }
                            }
                        }
                    }
                }
            }
            #endregion            
            #endregion
        }

        /// <summary>
        /// Copies every shown field, Result, ElapsedTime and EndTime included, from the host row
        /// into its linked grid row, and colours Result by case-sensitive substring: text
        /// containing "Fail" turns red first, so "Empty or Fail" turns red through that test;
        /// "Pass" turns green; anything else stays black. A null Result leaves the colour as it
        /// was. Returns false with no change when the host row has no link; it writes the grid
        /// directly, without Invoke.
        /// </summary>
        public bool UpdateSummaryE1(DataGridViewRow pRow)
        {
            #region [UpdateSummaryE1]

            if (pRow.Cells["SummaryIndex"].Value == null)
            {
                return false;
            }

            int nSummaryIndex = (int)pRow.Cells["SummaryIndex"].Value;
            DataGridViewRow tRow = dgSummary.Rows[nSummaryIndex];
            tRow.Cells["Machine"].Value = pRow.Cells["Machine"].Value;
            tRow.Cells["Port"].Value = pRow.Cells["Port"].Value;
            tRow.Cells["EraseMode"].Value = pRow.Cells["EraseMode"].Value;
            tRow.Cells["Interface"].Value = pRow.Cells["Interface"].Value;
            tRow.Cells["Model"].Value = pRow.Cells["Model"].Value;
            tRow.Cells["SerialNumber"].Value = pRow.Cells["SerialNumber"].Value;
            tRow.Cells["Firmware"].Value = pRow.Cells["Firmware"].Value;
            tRow.Cells["Capacity"].Value = pRow.Cells["Capacity"].Value;
            tRow.Cells["Sectors"].Value = pRow.Cells["Sectors"].Value;
            tRow.Cells["StartTime"].Value = pRow.Cells["StartTime"].Value;
            tRow.Cells["ElapsedTime"].Value = pRow.Cells["ElapsedTime"].Value;
            tRow.Cells["Result"].Value = pRow.Cells["Result"].Value;
            tRow.Cells["EndTime"].Value = pRow.Cells["EndTime"].Value;
            if (pRow.Cells["Result"].Value != null)
            {
                String sResult = pRow.Cells["Result"].Value.ToString();
                tRow.Cells["Result"].Style.ForeColor = Color.Black;
                if (sResult.IndexOf("Fail") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
                else if (sResult.IndexOf("Pass") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Green;
                }
                else if (sResult.IndexOf("Cancel by User") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
                else if (sResult.IndexOf("Empty or Fail") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
            }

            #endregion
            return true;
        }

        /// <summary>
        /// Performs the same copy as UpdateSummaryE1 but sets ElapsedTime, Result and EndTime to
        /// empty. That makes the linked row open again for the search-based updaters such as
        /// UpdateSummary2, while its colour is still set from the host row's result.
        /// </summary>
        public bool UpdateSummaryE2(DataGridViewRow pRow)
        {
            #region [UpdateSummaryE2]

            if (pRow.Cells["SummaryIndex"].Value == null)
            {
                return false;
            }

            int nSummaryIndex = (int)pRow.Cells["SummaryIndex"].Value;
            DataGridViewRow tRow = dgSummary.Rows[nSummaryIndex];
            tRow.Cells["Machine"].Value = pRow.Cells["Machine"].Value;
            tRow.Cells["Port"].Value = pRow.Cells["Port"].Value;
            tRow.Cells["EraseMode"].Value = pRow.Cells["EraseMode"].Value;
            tRow.Cells["Interface"].Value = pRow.Cells["Interface"].Value;
            tRow.Cells["Model"].Value = pRow.Cells["Model"].Value;
            tRow.Cells["SerialNumber"].Value = pRow.Cells["SerialNumber"].Value;
            tRow.Cells["Firmware"].Value = pRow.Cells["Firmware"].Value;
            tRow.Cells["Capacity"].Value = pRow.Cells["Capacity"].Value;
            tRow.Cells["Sectors"].Value = pRow.Cells["Sectors"].Value;
            tRow.Cells["StartTime"].Value = pRow.Cells["StartTime"].Value;
            tRow.Cells["ElapsedTime"].Value = "";
            tRow.Cells["Result"].Value = "";
            tRow.Cells["EndTime"].Value = "";
            if (pRow.Cells["Result"].Value != null)
            {
                String sResult = pRow.Cells["Result"].Value.ToString();
                tRow.Cells["Result"].Style.ForeColor = Color.Black;
                if (sResult.IndexOf("Fail") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
                else if (sResult.IndexOf("Pass") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Green;
                }
                else if (sResult.IndexOf("Cancel by User") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
                else if (sResult.IndexOf("Empty or Fail") != -1)
                {
                    tRow.Cells["Result"].Style.ForeColor = Color.Red;
                }
            }

            #endregion
            return true;
        }

        #endregion

        #region [EventLog]

        delegate void EventLogCallback(LogMsgType msgtype, string text);
        /// <summary>
        /// Appends text to the terminal on the UI thread. From another thread it calls itself again
        /// through the control's Invoke and waits until the append is done, so the lines from one
        /// caller keep their order. On the UI thread it first pumps pending messages with
        /// Application.DoEvents, then appends and scrolls to the caret.
        /// </summary>
        private void EventLog(LogMsgType msgtype, string msg)
        {
            #region [EventLog]
            if (this.rtfTerminal.InvokeRequired)
            {
                EventLogCallback d = new EventLogCallback(EventLog);                
                this.Invoke(d, new object[] {msgtype, msg });
            }
            else
            {
                Application.DoEvents();
                this.rtfTerminal.AppendText(msg);
                this.rtfTerminal.ScrollToCaret();
            }
            #endregion
        }
        
        #endregion
        
        /// <summary>
        /// Writes the whole grid to filename as comma-separated text, replacing the file. The
        /// header lists the header text of each visible column, plus the column whose header text
        /// is "LogPathFile" even when it is hidden; each row lists the same cells. Values are
        /// written as they are, without quoting, so a comma inside a value adds a field.
        /// </summary>
        private void ToCsV(DataGridView dGV, string filename)
        {
            # region [ToCSV]
            String strLine = "";
            String sField = "";
            for (int i = 0; i < dGV.Columns.Count; i++)
            {
                // DoEvents pumps pending window messages for every column and cell while the
                // export runs on the UI thread.
                Application.DoEvents();
                if (dGV.Columns[i].Visible)
                {
                    sField = Convert.ToString(dGV.Columns[i].HeaderText) + ",";                                        
                    strLine = strLine + sField;
                }
                else if (dGV.Columns[i].HeaderText == "LogPathFile")
                {
                    sField = Convert.ToString(dGV.Columns[i].HeaderText) + ",";                    
                    strLine = strLine + sField;
                }
            }
            if (strLine.Length > 0)
            {
                // The trailing comma is removed; an empty header still ends with a line break.
                strLine = strLine.Remove(strLine.Length - 1);
            }

            strLine = strLine + "\r\n";

            // The detail path is read once, so every row without a log path gets the same value.
            string sDetailFile = this.m_DetailPath + "\\" + this.m_DetailFileName;
            string sItemValue = "";
            for (int i = 0; i < dGV.RowCount; i++)
            {
                sItemValue = "";
                for (int j = 0; j < dGV.Rows[i].Cells.Count; j++)
                {
                    Application.DoEvents();
                    if (dGV.Rows[i].Cells[j].Visible)
                    {
                        sField = Convert.ToString(dGV.Rows[i].Cells[j].Value) + ",";                        
                        sItemValue = sItemValue + sField;
                    }
                    else if(dGV.Columns[dGV.Rows[i].Cells[j].ColumnIndex].HeaderText == "LogPathFile")
                    {
                        if (dGV.Rows[i].Cells["LogPathFile"].Value == null)
                        {
                            sItemValue = sItemValue + sDetailFile + ",";
                        }
                        else
                        {
                            sField = Convert.ToString(dGV.Rows[i].Cells["LogPathFile"].Value) + ",";
                            sItemValue = sItemValue + sField;
                        }                        
                    }
                }
                // Only one trailing comma is removed from each row.
                if (sItemValue.Length > 0 && sItemValue[sItemValue.Length - 1] == ',')
                {
                    sItemValue = sItemValue.Remove(sItemValue.Length - 1);
                }
                strLine = strLine + sItemValue + "\r\n";
            }

            // The encoding follows the UI language: UTF-8 for zh-CHS, ASCII otherwise, and ASCII
            // writes every non-ASCII character as "?".
            String language = ControlManager.ChangeLanguage.Language.CurrentLanguage;
            System.Text.Encoding defaultEncoding = System.Text.Encoding.ASCII;
            if (language == "en-US")
            {
                defaultEncoding = System.Text.Encoding.ASCII;
            }
            else if (language == "zh-CHS")
            {
                defaultEncoding = System.Text.Encoding.UTF8;
            }

            byte[] buffer = defaultEncoding.GetBytes(strLine);
            System.IO.BinaryWriter bw = null;
            System.IO.FileStream fs = null;
            try
            {
                // FileMode.Create empties an existing file, so each call rewrites the full
                // summary. A file that another program holds without sharing makes this fail, and
                // the failure is reported as a [TOCSV ERROR] line.
                fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                bw = new BinaryWriter(fs);
                bw.Write(buffer, 0, buffer.Length);
                bw.Flush();
                bw.Close();
                fs.Close();
            }
            catch (Exception exp)
            {
                EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [TOCSV ERROR]" + exp.Message + Environment.NewLine);
            }
            finally
            {
                if (bw != null)
                {
                    bw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            #endregion
        }

        #region [LOG Information]

        /// <summary>
        /// Clears the terminal on the UI thread; because Invoke waits, the clear is finished before
        /// ShowInformation appends the ###STARTTASK line.
        /// </summary>
        private void ClearLogInformation()
        {
            this.rtfTerminal.Invoke(new EventHandler(delegate
            {
                this.rtfTerminal.Clear();
            }));            
        }

        /// <summary>
        /// Saves the full terminal text to the current detail file on the UI thread, replacing the
        /// file. An empty detail folder or file name is reported on the terminal instead. Each "\n"
        /// is written as "\r\n", because RichTextBox text uses bare line feeds.
        /// </summary>
        private void SaveLogInformation()
        {
            this.rtfTerminal.Invoke(new EventHandler(delegate
            {
                if (String.IsNullOrEmpty(this.m_DetailPath) || String.IsNullOrEmpty(this.m_DetailFileName))
                {
                    EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [SAVELOG ERROR] Detail Path and Detail Filename can not be empty!" + Environment.NewLine);
                    return; 
                }
                System.IO.StreamWriter sw = null;
                try
                {
                    sw = new System.IO.StreamWriter(this.m_DetailPath + "\\" + this.m_DetailFileName, false, System.Text.Encoding.GetEncoding("UTF-8"));
                    sw.Write(this.rtfTerminal.Text.Replace("\n", "\r\n"));
                    sw.Close();
                }
                catch (Exception exp)
                {
                    EventLog(LogMsgType.Incoming, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [SAVELOG ERROR]" + exp.Message + Environment.NewLine);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }));
        }

        #endregion 

        #region [Detail LogFile]
        /// <summary>
        /// Picks the first detail log name that does not yet exist in m_DetailPath. The name is
        /// [prefix_][yyyyMMdd_][HH-mm-ss_]index.txt, with the date and time parts controlled by
        /// m_bRecordWithDate and m_bRecordWithTime; with prefix "P1" and both off, the candidates
        /// are "P1_0000.txt", "P1_0001.txt" and so on. If every name is taken, the last candidate
        /// is used anyway.
        /// </summary>
        public void CreateDetailLogFileName()
        {
            String sPrefix = "";
            String sIndex = "";
            string sFileName = "";
            String strYear = String.Format("{0:0000}", DateTime.Now.Year);
            String strMonth = String.Format("{0:00}", DateTime.Now.Month);
            String strDay = String.Format("{0:00}", DateTime.Now.Day);
            String strHour = String.Format("{0:00}", DateTime.Now.Hour);
            String strMinute = String.Format("{0:00}", DateTime.Now.Minute);
            String strSecond = String.Format("{0:00}", DateTime.Now.Second);
            bool bFound = false;
            // The date and time parts are read once before the loops, so all candidates share them
            // and only the index changes.
            for (int i = 0; !bFound && i < 10000; i++)
            {
                sIndex = String.Format("{0:0000}", i);
                if (m_sPrefix.Length > 0)
                {
                    sPrefix = m_sPrefix + "_";
                }
                if (m_bRecordWithDate)
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + sIndex + ".txt";
                    }
                }
                else
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + sIndex + ".txt";
                    }
                }
                bFound = !System.IO.File.Exists(this.m_DetailPath + "\\" + sFileName);
            }
            // Five-digit indexes from 10000 to 99999 are tried only when all 10000 four-digit
            // names are taken.
            for (int i = 10000; !bFound && i < 100000; i++)
            {
                sIndex = String.Format("{0:00000}", i);
                if (m_sPrefix.Length > 0)
                {
                    sPrefix = m_sPrefix + "_";
                }
                if (m_bRecordWithDate)
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + sIndex + ".txt";
                    }
                }
                else
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + sIndex + ".txt";
                    }
                }
                bFound = !System.IO.File.Exists(this.m_DetailPath + "\\" + sFileName);
            }
            this.m_DetailFileName = sFileName;
        }
        #endregion

        #region [Channel LogFile]

        /// <summary>
        /// Picks a free channel log name in m_DetailPath with the same prefix, date and time parts
        /// as CreateDetailLogFileName and an index of the form
        /// M&lt;Machine+1&gt;C&lt;Channel+1&gt;_&lt;counter&gt;: for Machine 0 and Channel 4 the
        /// first candidate index is "M01C05_0000". The millisecond string computed above is
        /// replaced by the counter. The chosen name is stored in the log and in m_DetailFileName,
        /// and is returned.
        /// </summary>
        public String CreateChannelLogFileName(ChannelLog pChannelLog)
        {
            String sPrefix = "";
            String sIndex = "";
            String sChannel = "";
            string sFileName = "";
            String strYear = String.Format("{0:0000}", DateTime.Now.Year);
            String strMonth = String.Format("{0:00}", DateTime.Now.Month);
            String strDay = String.Format("{0:00}", DateTime.Now.Day);
            String strHour = String.Format("{0:00}", DateTime.Now.Hour);
            String strMinute = String.Format("{0:00}", DateTime.Now.Minute);
            String strSecond = String.Format("{0:00}", DateTime.Now.Second);
            String strMilliSecond = String.Format("{0:000}", DateTime.Now.Millisecond);


            String sMachine = String.Format("{0:00}", pChannelLog.Machine + 1);
            sChannel = String.Format("{0:00}", pChannelLog.Channel + 1);

            bool bFound = false;
            for (int i = 0; !bFound && i < 10000; i++)
            {
                strMilliSecond = String.Format("{0:0000}", i);
                sIndex = "M" + sMachine + "C" + sChannel + "_" + strMilliSecond;
                if (m_sPrefix.Length > 0)
                {
                    sPrefix = m_sPrefix + "_";
                }
                if (m_bRecordWithDate)
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + sIndex + ".txt";
                    }
                }
                else
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + sIndex + ".txt";
                    }
                }
                bFound = !System.IO.File.Exists(this.m_DetailPath + "\\" + sFileName);                
            }
            for (int i = 10000; !bFound && i < 100000; i++)
            {
                strMilliSecond = String.Format("{0:00000}", i);
                sIndex = "M" + sMachine + "C" + sChannel + "_" + strMilliSecond;
                if (m_sPrefix.Length > 0)
                {
                    sPrefix = m_sPrefix + "_";
                }
                if (m_bRecordWithDate)
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + strYear + strMonth + strDay + "_" + sIndex + ".txt";
                    }
                }
                else
                {
                    if (m_bRecordWithTime)
                    {
                        sFileName = sPrefix + strHour + "-" + strMinute + "-" + strSecond + "_" + sIndex + ".txt";
                    }
                    else
                    {
                        sFileName = sPrefix + sIndex + ".txt";
                    }
                }
                bFound = !System.IO.File.Exists(this.m_DetailPath + "\\" + sFileName); 
            }
            this.m_DetailFileName = sFileName;
            pChannelLog.PathName = this.m_DetailPath;
            pChannelLog.FileName = sFileName;
            return sFileName;
        }
        #endregion
        #region 跳出連結事件
        /// <summary>
        /// Clicking a row's Log button opens its LogPathFile in Notepad when that file exists;
        /// header clicks (row index -1) and clicks in other columns do nothing.
        /// </summary>
        private void dgSummary_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            else if (e.ColumnIndex == dgSummary.Columns["LogButton"].Index)
            {
                DataGridViewButtonCell cell = dgSummary.Rows[e.RowIndex].Cells["LogButton"] as DataGridViewButtonCell;
                if (cell != null)
                {
                    if (dgSummary.Rows[e.RowIndex].Cells["LogPathFile"].Value != null)
                    {
                        string sLogPathFile = dgSummary.Rows[e.RowIndex].Cells["LogPathFile"].Value.ToString();
                        if (sLogPathFile.Length > 0 && File.Exists(sLogPathFile))
                        {
                            System.Diagnostics.Process.Start("notepad.exe", sLogPathFile);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the closed page from the tab control, and hides the second pane once no page is
        /// left.
        /// </summary>
        private void tabCtlEx1_OnClose(object sender, CloseEventArgs e)
        {
            ((TabCtlEx)sender).TabPages[e.TabIndex].Parent = null;

            if (tabCtlEx1.TabPages.Count == 0)
            {
                this.splitContainer2.Panel2Collapsed = true;
            }
        }

        #endregion 

        #region [Class Icp]

        /// <summary>
        /// Orders parameter entries by key with the culture-aware String.CompareTo. Values are not
        /// compared, and List.Sort is not stable, so entries with equal keys can come out in either
        /// order.
        /// </summary>
        private class Icp : IComparer<String[]>
        {
            public int Compare(String[] x, String[] y)
            {
                return x[0].CompareTo(y[0]);
            }
        }

        #endregion
        #region 允許拷貝

        /// <summary>
        /// Together with KeyUp and KeyPress, this stops typing in the terminal: Ctrl+C and Ctrl+A
        /// pass, and every other key is suppressed.
        /// </summary>
        private void rtfTerminal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.A)
                {
                    e.SuppressKeyPress = false;
                    return;
                }
            }
            e.SuppressKeyPress = true;
        }

        private void rtfTerminal_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.A)
                {
                    e.SuppressKeyPress = false;
                    return;
                }
            }
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Character 1 is Ctrl+A and character 3 is Ctrl+C; all other characters, including Ctrl+V,
        /// are swallowed.
        /// </summary>
        private void rtfTerminal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 1 || e.KeyChar == 3)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }
        #endregion 

        #region [ContextMenuStrip]

        /// <summary>
        /// Sets each menu item's visibility and translated text as the menu opens. Folder items
        /// show only when their folder exists, file items only when the current summary or detail
        /// file exists, and "Save as File" only when the terminal has text.
        /// </summary>
        public void ContextMenuStrip_Opening(Object sender, CancelEventArgs e)
        {
            System.Windows.Forms.ContextMenuStrip target = (System.Windows.Forms.ContextMenuStrip)sender;
            string pathFileName;
            String sLogPath = null;
            if (String.IsNullOrEmpty(m_sPrefix))
            {
                sLogPath = m_sLogPath;
            }
            else
            {
                sLogPath = m_sLogPath + m_sPrefix;
            }

            bool bLogPathVisible = true;
            bool bSummaryPath = true;
            bool bSummaryFile = true;
            bool bDetailPath = true;
            bool bDetailFile = true;
            bool bSaveFile = false;
            if (this.rtfTerminal.Text.Length > 0)
            {
                bSaveFile = true;
            }
            // With no log path set, the opening is cancelled, so no menu appears at all.
            if (String.IsNullOrEmpty(sLogPath))
            {
                bLogPathVisible = false;
                bSummaryPath = false;
                bSummaryFile = false;
                bDetailPath = false;
                bDetailFile = false;
                bSaveFile = false;
                e.Cancel = true;
                return;
            }

            // SummaryPath, Summary File
            if (String.IsNullOrEmpty(this.m_SummaryPath))
            {
                bSummaryPath = false;
                bSummaryFile = false;
            }
            else
            {
                bSummaryPath = Directory.Exists(this.m_SummaryPath);
                if (bSummaryPath)
                {
                    pathFileName = this.m_SummaryPath + "\\" + this.m_SummaryFileName;
                    bSummaryFile = System.IO.File.Exists(pathFileName);
                }
                else
                {
                    bSummaryPath = false;
                    bSummaryFile = false;
                }
            }
            
            // DetailPath, Detail File
            if (String.IsNullOrEmpty(this.m_DetailPath))
            {
                bDetailPath = false;
                bDetailFile = false;
            }
            else
            {
                bDetailPath = Directory.Exists(this.m_DetailPath);
                if (bDetailPath)
                {
                    pathFileName = this.m_DetailPath + "\\" + this.m_DetailFileName;
                    bDetailFile = System.IO.File.Exists(pathFileName);
                }
                else
                {
                    bDetailPath = false;
                    bDetailFile = false;
                }
            }

            String sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText31");
            // The captions come from language keys VarText31 to VarText36 and replace the English
            // captions set in the constructor each time the menu opens.
            target.Items[0].Text = sText;
            target.Items[0].Visible = bLogPathVisible;

            sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText32");
            target.Items[1].Text = sText;
            target.Items[1].Visible = bSummaryPath;

            sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText33");
            target.Items[2].Text = sText;
            target.Items[2].Visible = bDetailPath;

            sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText34");
            target.Items[3].Text = sText;
            target.Items[3].Visible = bSummaryFile;

            sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText35");
            target.Items[4].Text = sText;
            target.Items[4].Visible = bDetailFile;

            sText = ControlManager.ChangeLanguage.Language.ApplyLanguage("VarText36");
            target.Items[5].Text = sText;
            target.Items[5].Visible = bSaveFile;

        }

        /// <summary>
        /// Opens the log folder (log path plus prefix) in Explorer, creating it first if it is
        /// missing; any failure, including a failed create, shows a warning box.
        /// </summary>
        public void OpenLogFolder_Event(Object sender, EventArgs e)
        {
            String pathFileName = null;
            if (m_sPrefix.Length == 0)
            {
                pathFileName = m_sLogPath;
            }
            else
            {
                pathFileName = m_sLogPath + m_sPrefix;
            }
            try
            {
                #region [Open Folder]

                if (!Directory.Exists(pathFileName))
                {
                    Directory.CreateDirectory(pathFileName);
                }
                // Explorer is started from the WINDIR folder, with the folder path as its
                // argument.
                String winExplorer = Environment.GetEnvironmentVariable("WINDIR");

                System.Diagnostics.Process ProcessToStart = new System.Diagnostics.Process();
                ProcessToStart.StartInfo.FileName = winExplorer + @"\explorer.exe";
                ProcessToStart.StartInfo.Arguments = pathFileName;
                ProcessToStart.Start();

                #endregion
            }
            catch (Exception exp)
            {
                MessageBox.Show("Folder does not exists!!", "Warring", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return;
        }

        /// <summary>
        /// Works like OpenLogFolder_Event but opens the summary folder.
        /// </summary>
        public void OpenSummaryFolder_Event(Object sender, EventArgs e)
        {
            try
            {
                #region [Open Folder]

                if (!Directory.Exists(this.m_SummaryPath))
                {
                    Directory.CreateDirectory(this.m_SummaryPath);
                }
                String winExplorer = Environment.GetEnvironmentVariable("WINDIR");

                System.Diagnostics.Process ProcessToStart = new System.Diagnostics.Process();
                ProcessToStart.StartInfo.FileName = winExplorer + @"\explorer.exe";
                ProcessToStart.StartInfo.Arguments = this.m_SummaryPath;
                ProcessToStart.Start();

                #endregion
            }
            catch (Exception exp)
            {
                MessageBox.Show("Folder does not exists!!", "Warring", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return;
        }

        public void OpenDetailFolder_Event(Object sender, EventArgs e)
        {
            try
            {
                #region [Open Folder]

                if (!Directory.Exists(this.m_DetailPath))
                {
                    Directory.CreateDirectory(this.m_DetailPath);
                }
                String winExplorer = Environment.GetEnvironmentVariable("WINDIR");

                System.Diagnostics.Process ProcessToStart = new System.Diagnostics.Process();
                ProcessToStart.StartInfo.FileName = winExplorer + @"\explorer.exe";
                ProcessToStart.StartInfo.Arguments = this.m_DetailPath;
                ProcessToStart.Start();

                #endregion
            }
            catch (Exception exp)
            {
                MessageBox.Show("Folder does not exists!!", "Warring", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return;
        }

        /// <summary>
        /// Opens the current summary CSV in Notepad; nothing happens if the file does not exist.
        /// </summary>
        public void OpenSummaryFile_Event(Object sender, EventArgs e)
        {
            #region [Open File]

            String pathFileName = this.m_SummaryPath + "\\" + this.m_SummaryFileName;
            // check the file is exists
            if (System.IO.File.Exists(pathFileName))
            {
                System.Diagnostics.Process.Start("notepad.exe", pathFileName);
            }
            return;

            #endregion
        }

        public void OpenDetailFile_Event(Object sender, EventArgs e)
        {
            #region [Open File]

            String pathFileName = this.m_DetailPath + "\\" + this.m_DetailFileName;
            // check the file is exists
            if (System.IO.File.Exists(pathFileName))
            {
                System.Diagnostics.Process.Start("notepad.exe", pathFileName);
            }
            return;

            #endregion
        }

        /// <summary>
        /// Saves the terminal as plain text to a file the user picks; cancelling the dialog does
        /// nothing.
        /// </summary>
        public void SaveDetailFile_Event(Object sender, EventArgs e)
        {
            #region [Save File]
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName.Length > 0)
            {
                this.rtfTerminal.SaveFile(dlg.FileName, RichTextBoxStreamType.PlainText);
            }
            return;
            #endregion
        }
        #endregion 

        public Milatix.CommandServer.TSOCKET_MESSAGE_UHAAPP_PARA_INF UhaParaInfo
        {
            get
            {
                return this.m_UhaParaInfo;
            }
            set
            {
                this.m_UhaParaInfo = value;
            }
        }

        #region [Clear]

        /// <summary>
        /// Forgets the machine details, parameters and current function, so the next values can
        /// come only from new ##BOOTSTART, ##MENUCHANGE, ##PARA_END or Select Function lines.
        /// </summary>
        public void ClearMachineInformation()
        {
            this.m_MachineProductName = String.Empty;
            this.m_MachineTotalPorts = String.Empty;
            this.m_MachineHardware = String.Empty;
            this.m_MachineFirmware = String.Empty;
            this.m_MachineLanguage = String.Empty;
            this.m_Parameter = String.Empty;
            this.m_EcbParameter = String.Empty;
            this.m_sExcuteFunction = String.Empty;
        }
        #endregion

        #region [PortSetting]

        /// <summary>
        /// Connects or disconnects the COM port and returns a code: 0 for success or disconnect, 1
        /// empty prefix, 2 empty path, 3 missing path, 4 port already open, 5 folders could not be
        /// created, 6 summary file (9999) already exists for today, 7 Open failed, 8 port not open
        /// after Open. Machine details are cleared first in every case.
        /// </summary>
        public byte PortSetting(Milatix.CommandServer.ComportSetting pComportSetting)
        {
            #region [PortSetting]

            this.ClearMachineInformation();
            // A disconnect request discards pending bytes and closes the port, ignoring close
            // errors; the port object is kept until the next connect replaces it.
            if (!pComportSetting.ClickConnect)
            {
                if (this.m_Comport != null)
                {
                    if (this.m_Comport.Comport.IsOpen)
                    {
                        this.m_Comport.Comport.DiscardInBuffer();
                        this.m_Comport.Comport.DiscardOutBuffer();
                    }
                    try
                    {
                        this.m_Comport.Comport.Close();
                    }
                    catch (Exception exp)
                    {
                    }
                }
                return 0;
            }

            #region [led旗標及錯誤判斷]

            if (String.IsNullOrEmpty(pComportSetting.sPrefix))
            {
                return 1;
            }
            if (String.IsNullOrEmpty(pComportSetting.sPath))
            {
                return 2;
            }
            if (!Directory.Exists(pComportSetting.sPath))
            {
                return 3;
            }
            if (m_Comport != null && m_Comport.Comport.IsOpen)
            {
                return 4;
            }
            #endregion

            if (this.m_Comport == null || (this.m_Comport != null && !this.m_Comport.Comport.IsOpen))
            {
                String sPortName = pComportSetting.sPortName;
                this.m_sAliasName = "FAKE";
                this.m_sPrefix = pComportSetting.sPrefix;
                this.m_sLogPath = pComportSetting.sPath;
                this.m_bRecordWithDate = pComportSetting.bUseDate;
                this.m_bRecordWithTime = pComportSetting.bUseTime;
                // The path is joined to the prefix without adding a separator, so sPath must end
                // with a backslash: "D:\Logs\" and "P1" give "D:\Logs\P1\Summary".
                this.m_SummaryPath = this.m_sLogPath + this.m_sPrefix + "\\Summary";
                this.m_DetailPath = this.m_sLogPath + this.m_sPrefix + "\\Detail";
                
                try
                {
                    if (!Directory.Exists(this.m_SummaryPath))
                    {
                        Directory.CreateDirectory(this.m_SummaryPath);
                    }
                    if (!Directory.Exists(this.m_DetailPath))
                    {
                        Directory.CreateDirectory(this.m_DetailPath);
                    }
                }
                catch (Exception exp)
                {
                    return 5;
                }

                bool bFound = false;
                DateTime dCurrent = DateTime.Now;
                var strYear = dCurrent.Year.ToString("D4");
                var strMonth = dCurrent.Month.ToString("D2");
                var strDay = dCurrent.Day.ToString("D2");
                // Summary names look like "P1_yyyyMMdd_Summary(0004).csv" with today's date. The
                // search runs down from 9998 and takes the highest existing index plus one, so
                // with (0001) and (0003) present the new file is (0004); with none present the
                // loop ends on (0001). Gaps below the highest index are not reused, and an
                // existing (9999) stops the connect with code 6.
                string sDate = m_sPrefix + "_" + strYear + strMonth + strDay + "_";
                string sIndex = "Summary(9999).csv";
                if (System.IO.File.Exists(this.m_SummaryPath + "\\" + sDate + sIndex))
                {
                    return 6;
                }
                
                for (int i = 9998; !bFound && i >= 1; i--)
                {
                    sIndex = "Summary(" + i.ToString("D4") + ").csv";
                    bFound = System.IO.File.Exists(this.m_SummaryPath + "\\" + sDate + sIndex);
                    if (bFound)
                    {
                        i = i + 1;
                        sIndex = "Summary(" + i.ToString("D4") + ").csv";
                        bFound = true;
                    }
                }
                this.m_SummaryFileName = sDate + sIndex;
                this.m_Comport = new Comports(sPortName, pComportSetting.sBaudRate);
                this.m_Comport.Comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(OnPortDataReceived);
                try
                {
                    this.m_Comport.Comport.Open();
                }
                catch (Exception exp)
                {
                    return 7;
                }

                // After opening, stale bytes are discarded, and the machine is sent the host clock
                // and then a SYSTEM INF request, each followed by SendData's 250 ms pause.
                if (this.m_Comport.Comport.IsOpen)
                {
                    this.m_Comport.Comport.DiscardInBuffer();
                    this.m_Comport.Comport.DiscardOutBuffer();

                    SendData("@@SDT@@=\"" + String.Format("{0:yyyyMMdd-HHmmss}", DateTime.Now) + "\"\n", true);                    
                    SendData("@@CMD@@=\"SYSTEM INF\"\n", true);
                }
                else
                {
                    this.m_Comport.Comport.Close();
                    return 8;
                }
            }
            
            return 0;

            #endregion
        }

        #endregion

        #region [LogSetting]

        /// <summary>
        /// Sets up logging without opening a port; problems are reported in message boxes and the
        /// method returns false. It creates the Summary and Detail folders and picks the summary
        /// file name by the same rules as PortSetting.
        /// </summary>
        public bool LogSetting(Milatix.CommandServer.ComportSetting pComportSetting)
        {
            #region [LogSetting]
            if (pComportSetting.sPrefix.Length == 0 || pComportSetting.sPath.Length == 0)
            {
                MessageBox.Show(this, "Prefix and save path can not be empty", "LOG setting failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // LastIndexOf("\\") + 1 equals the length only when the path already ends with a
            // backslash, so "D:\Logs" becomes "D:\Logs\".
            if (pComportSetting.sPath.LastIndexOf("\\") + 1 != pComportSetting.sPath.Length)
            {
                pComportSetting.sPath = pComportSetting.sPath + "\\";
            }
            if (!Directory.Exists(pComportSetting.sPath))
            {
                MessageBox.Show(this, "Selected save path not exist!", "LOG setting failed", MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return false;
            }            
            // Answering No when the prefix folder already exists cancels the whole setting before
            // any field has changed.
            if (Directory.Exists(pComportSetting.sPath + pComportSetting.sPrefix))
            {
                DialogResult Result = MessageBox.Show("Directory \"" + pComportSetting.sPath + pComportSetting.sPrefix + "\"already exists.\r\nClick Yes and ignore this information!", "Directory Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (Result == DialogResult.No)
                {
                    return false;
                }
            }

            // From here on the new prefix, path and name options replace the old ones, even if
            // creating the folders below then fails.
            this.m_sAliasName = "FAKE";
            this.m_sPrefix = pComportSetting.sPrefix;
            this.m_sLogPath = pComportSetting.sPath;
            this.m_bRecordWithDate = pComportSetting.bUseDate;
            this.m_bRecordWithTime = pComportSetting.bUseTime;
            try
            {
                if (m_sPrefix.Length == 0)
                {
                    this.m_SummaryPath = this.m_sLogPath + "Summary";
                    this.m_DetailPath = this.m_sLogPath + "Detail";
                    if (!Directory.Exists(this.m_sLogPath + "Summary"))
                    {
                        Directory.CreateDirectory(this.m_sLogPath + "Summary");
                    }
                    if (!Directory.Exists(this.m_sLogPath + "Detail"))
                    {
                        Directory.CreateDirectory(this.m_sLogPath + "Detail");
                    }
                }
                else
                {
                    this.m_SummaryPath = this.m_sLogPath + this.m_sPrefix + "\\Summary";
                    this.m_DetailPath = this.m_sLogPath + this.m_sPrefix + "\\Detail";
                    if (!Directory.Exists(this.m_sLogPath + this.m_sPrefix + "\\Summary"))
                    {
                        Directory.CreateDirectory(this.m_sLogPath + this.m_sPrefix + "\\Summary");
                    }
                    if (!Directory.Exists(this.m_sLogPath + this.m_sPrefix + "\\Detail"))
                    {
                        Directory.CreateDirectory(this.m_sLogPath + this.m_sPrefix + "\\Detail");
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Driver or path does not exists!!", "Create directory error",MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return false;
            }

            bool bFound = false;
            DateTime dCurrent = DateTime.Now;
            var strYear = dCurrent.Year.ToString("D4");
            var strMonth = dCurrent.Month.ToString("D2");
            var strDay = dCurrent.Day.ToString("D2");
            string sDate = m_sPrefix + "_" + strYear + strMonth + strDay + "_";
            string sIndex = "Summary(9999).csv";
            if (System.IO.File.Exists(this.m_SummaryPath + "\\" + sDate + sIndex))
            {
                MessageBox.Show(this, "Summary file with prefix(" + this.m_sPrefix + ") too much, please change another prefix or directory for summary file.", "Summary setting failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            for (int i = 9998; !bFound && i >= 1; i--)
            {
                sIndex = "Summary(" + i.ToString("D4") + ").csv";
                bFound = System.IO.File.Exists(this.m_SummaryPath + "\\" + sDate + sIndex);
                if (bFound)
                {
                    i = i + 1;
                    sIndex = "Summary(" + i.ToString("D4") + ").csv";
                    bFound = true;
                }
            }
            this.m_SummaryFileName = sDate + sIndex;
            
            return true;
            #endregion
        }

        #endregion

        #region [Property]

        public byte ProcessType
        {
            get
            {
                return this.m_ProcessType;
            }
            set
            {
                this.m_ProcessType = value;
            }
        }
        
        public Milatix.CommandServer.RemoteMetaCmd ProcessMode
        {
            get
            {
                return this.m_ProcessMode;
            }
            set
            {
                this.m_ProcessMode = value;
            }
        }

        public UInt64 UsedCapacity
        {
            get
            {
                return m_nUsedCapacity;
            }
            set
            {
                m_nUsedCapacity = value;
            }
        }

        public UInt64 SourceTotalRead
        {
            get
            {
                return nSourceTotalRead;
            }
            set
            {
                nSourceTotalRead = value;
            }
        }

        public UInt64 TargetTotalWrite
        {
            get
            {
                return nTargetTotalWrite;
            }
            set
            {
                nTargetTotalWrite = value;
            }
        }

        /// <summary>
        /// Setting the total also sets the source and target totals returned by
        /// GetSourceTotalSecond and GetTargetTotalSecond, which are -1 until then.
        /// </summary>
        public UInt32 TotalSecond
        {
            get
            {
                return nTotalSecond;
            }
            set
            {
                nTotalSecond = value;
                nSourceTotalSecond = value;
                nTargetTotalSecond = value;
            }
        }

        public UInt32 TransferAvgXsec
        {
            get
            {
                return nTransferAvgXsec;
            }
            set
            {
                nTransferAvgXsec = value;
            }
        }

        public bool IsEndTask()
        {
            return this.bEndTask;
        }

        public bool IsStartTask()
        {
            return this.bStartTask;
        }

        public char GetStyle()
        {
            return this.m_cModel;
        }

        public int GetModel()
        {
            return this.m_Model;
        }

        /// <summary>
        /// Returns null while sDeviceMessage is empty or no summary object exists; otherwise the
        /// item comes from that object.
        /// </summary>
        public SummaryItem GetSummaryItem(int nIdx)
        {
            #region [GetSummaryItem]

            if (sDeviceMessage == "")
            {
                return null;
            }
            if (this.mSummary == null)
            {
                return null;
            }
            return this.mSummary.GetSummaryItem(nIdx);

            #endregion
        }

        public String GetDeviceState()
        {
            return this.sDeviceMessage;
        }

        public Int64 GetSourceTotalSecond()
        {
            return this.nSourceTotalSecond;
        }

        public Int64 GetTargetTotalSecond()
        {
            return this.nTargetTotalSecond;
        }

        /// <summary>
        /// Percentage of target bytes written relative to the used capacity, rounded to two
        /// decimals: 500 of 2000 gives 25.00. Returns 0 while the capacity is 0, so there is no
        /// division by zero.
        /// </summary>
        public decimal GetProcess()
        {
            if (m_nUsedCapacity == 0)
            {
                return 0;
            }
            else
            {
                return Math.Round(((decimal)nTargetTotalWrite / (decimal)m_nUsedCapacity) * 100, 2);
            }
        }

        /// <summary>
        /// Parses sSourceTotalRead on every call and stores the result in nSourceTotalRead,
        /// replacing any value set through SourceTotalRead; text that does not parse gives 0 and
        /// leaves the field at 0.
        /// </summary>
        public UInt64 GetSourceTotalRead()
        {
            if (UInt64.TryParse(this.sSourceTotalRead, out nSourceTotalRead))
            {
                return nSourceTotalRead;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Parses sTargetTotalWrite the same way, overwriting nTargetTotalWrite, which GetProcess
        /// also reads.
        /// </summary>
        public UInt64 GetTargetTotalWrite()
        {
            if (UInt64.TryParse(this.sTargetTotalWrite, out nTargetTotalWrite))
            {
                return nTargetTotalWrite;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns -1 only when the list has been set to null, otherwise the number of entries.
        /// </summary>
        public int GetUhaSmartInfoCount()
        {
            if (this.pUhaSmartInfos == null)
            {
                return -1;
            }
            return this.pUhaSmartInfos.Count;
        }

        public String GetMachineProductName()
        {
            return this.m_MachineProductName;
        }

        public String GetMachineTotalPorts()
        {
            return this.m_MachineTotalPorts;
        }

        public String GetMachineHardware()
        {
            return this.m_MachineHardware;
        }

        public String GetMachineFirmware()
        {
            return this.m_MachineFirmware;
        }

        public String GetMachineLanguage()
        {
            return this.m_MachineLanguage;
        }

        public String GetMachineParameter()
        {
            return this.m_Parameter;
        }

        public String GetMachineEcbParameter()
        {
            return this.m_EcbParameter;
        }

        public String GetExcuteFunction()
        {
            return this.m_sExcuteFunction;
        }

        public ContextMenuStrip LogContextMenuStrip()
        {
            return this.rtfTerminal.ContextMenuStrip;
        }

        public int GetImageNumber()
        {            
            return this.m_RestoreImageNumber;
        }
        #endregion

        #region [Event]
        
        /// <summary>
        /// Subscribing and unsubscribing use a lock-free loop: read the current delegate, build the
        /// combined or reduced one, and swap it in with Interlocked.CompareExchange only if the
        /// field still holds what was read. If another thread changed the field in between, the
        /// loop retries, so concurrent subscriptions are not lost. Every event below uses the same
        /// pattern.
        /// </summary>
        public event EventHandler OnClearStateMonitorForm
        {
            add
            {
                EventHandler notificationDelegate;
                EventHandler prevHandler;
                EventHandler newHandler;
                do
                {
                    prevHandler = this.OnEventClearStateMonitorForm;
                    newHandler = (EventHandler)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<EventHandler>(ref this.OnEventClearStateMonitorForm, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                EventHandler notificationDelegate;
                EventHandler prevHandler;
                EventHandler removedHandler;
                do
                {
                    prevHandler = this.OnEventClearStateMonitorForm;
                    removedHandler = (EventHandler)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<EventHandler>(ref this.OnEventClearStateMonitorForm, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raises OnClearStateMonitorForm with the caller's own sender and arguments.
        /// </summary>
        public void ClearStateMonitorForm(Object sender, EventArgs e)
        {
            if (this.OnEventClearStateMonitorForm != null)
            {
                this.OnEventClearStateMonitorForm(sender, e);
            }
        }
        
        /// <summary>
        /// Raised with the new summary grid row from AppendSummary and AppendSummary1, on the UI
        /// thread inside their Invoke.
        /// </summary>
        public event DeviceInfoBegin OnDeviceInfoBegin
        {
            add
            {
                DeviceInfoBegin notificationDelegate;
                DeviceInfoBegin prevHandler;
                DeviceInfoBegin newHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoBegin;
                    newHandler = (DeviceInfoBegin)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoBegin>(ref this.OnEventDeviceInfoBegin, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                DeviceInfoBegin notificationDelegate;
                DeviceInfoBegin prevHandler;
                DeviceInfoBegin removedHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoBegin;
                    removedHandler = (DeviceInfoBegin)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoBegin>(ref this.OnEventDeviceInfoBegin, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised with the closed row from UpdateSummary and UpdateSummary1 after Result and
        /// EndTime are set and before the CSV is rewritten.
        /// </summary>
        public event DeviceInfoEnd OnDeviceInfoEnd
        {
            add
            {
                DeviceInfoEnd notificationDelegate;
                DeviceInfoEnd prevHandler;
                DeviceInfoEnd newHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoEnd;
                    newHandler = (DeviceInfoEnd)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoEnd>(ref this.OnEventDeviceInfoEnd, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                DeviceInfoEnd notificationDelegate;
                DeviceInfoEnd prevHandler;
                DeviceInfoEnd removedHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoEnd;
                    removedHandler = (DeviceInfoEnd)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoEnd>(ref this.OnEventDeviceInfoEnd, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        public event DeviceInfoUpdate OnDeviceInfoUpdate
        {
            add
            {
                DeviceInfoUpdate notificationDelegate;
                DeviceInfoUpdate prevHandler;
                DeviceInfoUpdate newHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoUpdate;
                    newHandler = (DeviceInfoUpdate)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoUpdate>(ref this.OnEventDeviceInfoUpdate, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                DeviceInfoUpdate notificationDelegate;
                DeviceInfoUpdate prevHandler;
                DeviceInfoUpdate removedHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoUpdate;
                    removedHandler = (DeviceInfoUpdate)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoUpdate>(ref this.OnEventDeviceInfoUpdate, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised by EmptySummary with machine and port text, and by EmptySummary1 with two nulls
        /// at ###STARTTASK.
        /// </summary>
        public event DeviceInfoEmpty OnDeviceInfoEmpty
        {
            add
            {
                DeviceInfoEmpty notificationDelegate;
                DeviceInfoEmpty prevHandler;
                DeviceInfoEmpty newHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoEmpty;
                    newHandler = (DeviceInfoEmpty)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoEmpty>(ref this.OnEventDeviceInfoEmpty, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                DeviceInfoEmpty notificationDelegate;
                DeviceInfoEmpty prevHandler;
                DeviceInfoEmpty removedHandler;
                do
                {
                    prevHandler = this.OnEventDeviceInfoEmpty;
                    removedHandler = (DeviceInfoEmpty)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceInfoEmpty>(ref this.OnEventDeviceInfoEmpty, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised with the formatted table at ##PARTITION INFO END, and with an empty string at
        /// ###STARTTASK.
        /// </summary>
        public event PartitionInformation OnPartitionInformation
        {
            add
            {
                PartitionInformation notificationDelegate;
                PartitionInformation prevHandler;
                PartitionInformation newHandler;
                do
                {
                    prevHandler = this.OnEventPartitionInformation;
                    newHandler = (PartitionInformation)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<PartitionInformation>(ref this.OnEventPartitionInformation, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                PartitionInformation notificationDelegate;
                PartitionInformation prevHandler;
                PartitionInformation removedHandler;
                do
                {
                    prevHandler = this.OnEventPartitionInformation;
                    removedHandler = (PartitionInformation)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<PartitionInformation>(ref this.OnEventPartitionInformation, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised directly on the parsing thread, not through Invoke, so a handler that updates
        /// controls has to marshal to the UI thread itself.
        /// </summary>
        public event RestoreImageNumberWait OnRestoreImageNumberWait
        {
            add
            {
                RestoreImageNumberWait notificationDelegate;
                RestoreImageNumberWait prevHandler;
                RestoreImageNumberWait newHandler;
                do
                {
                    prevHandler = this.OnEventRestoreImageNumberWait;
                    newHandler = (RestoreImageNumberWait)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<RestoreImageNumberWait>(ref this.OnEventRestoreImageNumberWait, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                RestoreImageNumberWait notificationDelegate;
                RestoreImageNumberWait prevHandler;
                RestoreImageNumberWait removedHandler;
                do
                {
                    prevHandler = this.OnEventRestoreImageNumberWait;
                    removedHandler = (RestoreImageNumberWait)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<RestoreImageNumberWait>(ref this.OnEventRestoreImageNumberWait, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Also raised directly on the parsing thread; the image number passed is the one held at
        /// that moment, possibly 0 or -1.
        /// </summary>
        public event RestoreImageNumberStatus OnRestoreImageNumberStatus
        {
            add
            {
                RestoreImageNumberStatus notificationDelegate;
                RestoreImageNumberStatus prevHandler;
                RestoreImageNumberStatus newHandler;
                do
                {
                    prevHandler = this.OnEventRestoreImageNumberStatus;
                    newHandler = (RestoreImageNumberStatus)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<RestoreImageNumberStatus>(ref this.OnEventRestoreImageNumberStatus, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                RestoreImageNumberStatus notificationDelegate;
                RestoreImageNumberStatus prevHandler;
                RestoreImageNumberStatus removedHandler;
                do
                {
                    prevHandler = this.OnEventRestoreImageNumberStatus;
                    removedHandler = (RestoreImageNumberStatus)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<RestoreImageNumberStatus>(ref this.OnEventRestoreImageNumberStatus, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised from SetMesage on the parsing thread for each SATA CH status line, except when
        /// slot 0 turns Active while a positive image number is set.
        /// </summary>
        public event DeviceEvent OnDeviceEvent
        {
            add
            {
                DeviceEvent notificationDelegate;
                DeviceEvent prevHandler;
                DeviceEvent newHandler;
                do
                {
                    prevHandler = this.OnEventDeviceEvent;
                    newHandler = (DeviceEvent)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceEvent>(ref this.OnEventDeviceEvent, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                DeviceEvent notificationDelegate;
                DeviceEvent prevHandler;
                DeviceEvent removedHandler;
                do
                {
                    prevHandler = this.OnEventDeviceEvent;
                    removedHandler = (DeviceEvent)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<DeviceEvent>(ref this.OnEventDeviceEvent, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        /// <summary>
        /// Raised at ##BOOTSTART and again at ##PARA_END, on the parsing thread, with the machine
        /// values held at that moment.
        /// </summary>
        public event SystemInfo OnSystemInfo
        {
            add
            {
                SystemInfo notificationDelegate;
                SystemInfo prevHandler;
                SystemInfo newHandler;
                do
                {
                    prevHandler = this.OnEventSystemInfo;
                    newHandler = (SystemInfo)Delegate.Combine(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<SystemInfo>(ref this.OnEventSystemInfo, newHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
            remove
            {
                SystemInfo notificationDelegate;
                SystemInfo prevHandler;
                SystemInfo removedHandler;
                do
                {
                    prevHandler = this.OnEventSystemInfo;
                    removedHandler = (SystemInfo)Delegate.Remove(prevHandler, value);
                    notificationDelegate = Interlocked.CompareExchange<SystemInfo>(ref this.OnEventSystemInfo, removedHandler, prevHandler);
                }
                while (notificationDelegate != prevHandler);
            }
        }

        #endregion
    }
}

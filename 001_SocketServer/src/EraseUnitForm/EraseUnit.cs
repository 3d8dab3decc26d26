/*
 * A Windows Forms panel shows one erase unit: the erase mode, interface, model, serial, capacity
 * and firmware, plus a bottom row that holds a status label or a progress bar. Outside code fills
 * it from a bound grid row through DeviceInfoBegin, DeviceInfoUpdate and DeviceInfoEnd. It also
 * sets the PowerOn and Progress flags and the counts that a background worker polls to drive the
 * bar. StopProcess and SetLabelMessage turn result codes 0 to 3 into Fail, Pass, Cancel by User
 * and Empty or Fail. Start, Stop and Clear clicks call listener delegates, and a one-second timer
 * writes countdown figures into the row.
 */
namespace EraseUnitForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// There is one instance per unit slot. Each instance owns its own worker, countdown timer and
    /// bottom-row control, and passes itself as the argument to every listener delegate it raises.
    /// </summary>
    public class EraseUnit : UserControl
    {
        private const int PFM_SPACEBEFORE = 0x40;
        /// <summary>
        /// Mask bit that tells the RichEdit control to apply only the dySpaceAfter member of the
        /// PARAFORMAT it receives, and to ignore the other members.
        /// </summary>
        private const int PFM_SPACEAFTER = 0x80;
        private const int PFM_LINESPACING = 0x100;
        private const int SCF_SELECTION = 1;
        /// <summary>
        /// RichEdit paragraph-format message, sent through SendMessage by setLineFormat with a
        /// PARAFORMAT passed by reference.
        /// </summary>
        private const int EM_SETPARAFORMAT = 0x447;
        private Button btClear;
        private Button btStart;
        private Button btStop;
        private IContainer components = null;
        private ComboBox comboBoxEraseMode;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label labelProgress;
        private Label labelTransferType;
        private Label lbUnitNumber;
        private Panel panelHidden;
        private TableLayoutPanel tableLayoutPanelUnit;
        private RichTextBox textBoxCapacity;
        private RichTextBox textBoxFirmware;
        private RichTextBox textBoxModel;
        private RichTextBox textBoxSerial;
        private ToolTip toolTipSrcFileSysInfo;
        /// <summary>
        /// Listener lists behind the four public events below. Each is raised with this unit as its
        /// only argument, and ExcuteBegin and StopBegin return whether the listener accepted the
        /// request.
        /// </summary>
        private GetDeviceInfoBegin m_GetDeviceInfoBegin;
        private ExcuteBegin m_ExcuteBegin;
        private StopBegin m_StopBegin;
        private ClearBegin m_ClearBegin;
        /// <summary>
        /// Number assigned by the owner. The label shows it offset by one, and shows 1 as S.
        /// </summary>
        private int m_UnitNumber;
        /// <summary>
        /// Capacity counted in 512-byte sectors. The capacity text is derived from it by
        /// multiplying by 512 and formatting the bytes according to m_CapacityUnit.
        /// </summary>
        private ulong m_CapacitySectors;
        private bool m_DeviceInfo;
        /// <summary>
        /// PowerOn, Progress, Cancel, Success and Failed are polled by StartWorker_DoWork in that
        /// order of precedence. PowerOn wins over Progress, and Cancel, Success and Failed only end
        /// the loop while both of those are false.
        /// </summary>
        private bool m_PowerOn;
        private bool m_Progress;
        private bool m_Cancel;
        private bool m_Success;
        private bool m_Failed;
        private bool m_EmptyFail;
        private bool m_WaitingForDetection;
        /// <summary>
        /// Result code stored by StopProcess and SetLabelMessage(int): 0 is Fail, 1 Pass, 2 Cancel
        /// by User and 3 Empty or Fail. It is -1 after construction and after StartProcess.
        /// </summary>
        private int m_Result;
        /// <summary>
        /// Capacity display unit: 0 is a decimal prefix string, 1 a binary prefix string and 2 the
        /// raw sector count. Any other value leaves the shown text unconverted.
        /// </summary>
        private int m_CapacityUnit;
        private string m_Model;
        private string m_Serial;
        private string m_Capacity;
        private string m_Firmware;
        private string m_TransferType;
        /// <summary>
        /// Total amount of work. DeviceInfoBegin loads it with the sector count from the row, and
        /// SecurityCountDown_Start replaces it with a number of seconds.
        /// </summary>
        private ulong m_ProgressNumber;
        /// <summary>
        /// Units done so far. The worker reads it to compute progress, and each countdown tick adds
        /// one.
        /// </summary>
        private ulong m_ProgressedNumber;
        /// <summary>
        /// Set only when the ExcuteBegin listener accepts a Start click. Start, Stop and Clear
        /// clicks all clear it, together with m_StartByMachine, before deciding anything.
        /// </summary>
        private bool m_StartByPc;
        private bool m_StartByMachine;
        /// <summary>
        /// Grid row that DeviceInfoBegin reads and that the countdown writes Step and Progress
        /// into. It must be set before either of them runs.
        /// </summary>
        private DataGridViewRow m_Row;
        /// <summary>
        /// One-second timer for the security countdown. It is created stopped in the constructor
        /// and disposed in Dispose.
        /// </summary>
        private System.Timers.Timer m_CountDown;
        private StartWorkerRunWorkerCompletedDelegate StartWorkerRunWorkerCompletedHandler;
        private StartWorkerProgressChangedDelegate StartWorkerProgressChangedHandler;
        /// <summary>
        /// Polls the status flags on a worker thread and reports progress to the bar. It is created
        /// in the constructor and disposed and nulled by KillMe.
        /// </summary>
        private BackgroundWorker StartWorker;
        /// <summary>
        /// Created lazily on the first progress report and placed in the message label's cell.
        /// Adding the bar removes the label first.
        /// </summary>
        private ProgressBar m_ProgressBar;
        private Label m_LabelMessage;
        private Milatix.CommandServer.Command m_Command;
        /// <summary>
        /// Public delegate bound to DeviceInfoBegin in Load, for callers that want to run it
        /// through Invoke or as a callback.
        /// </summary>
        public DeviceInfoBeginDelegate mDeviceInfoBeginDelegate;
        /// <summary>
        /// Index of the bottom table row, the fixed 20-pixel one. The message label and the
        /// progress bar both go here, at column 1 spanning three columns.
        /// </summary>
        private int m_LabelMessageRowIndex = 5;
        /// <summary>
        /// Starts as IPAddress.None. This class only stores and returns it through ClientIP.
        /// </summary>
        private IPAddress m_ClientIP = IPAddress.None;

        /// <summary>
        /// Win32 SendMessage overload that takes PARAFORMAT by reference, so the struct is
        /// marshalled into the RichEdit paragraph message.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, ref PARAFORMAT lParam);

        /// <summary>
        /// Add and remove are lock-free. Each reads the field, builds the combined or reduced
        /// delegate and swaps it in with CompareExchange. If another thread changed the field in
        /// between, the loop retries with the newer value, so no concurrent subscription is lost.
        /// </summary>
        public event GetDeviceInfoBegin OnGetDeviceInfoBegin
        {
            add
            {
                GetDeviceInfoBegin current = this.m_GetDeviceInfoBegin;
                while (true)
                {
                    GetDeviceInfoBegin snapshot = current;
                    GetDeviceInfoBegin handler = (GetDeviceInfoBegin) Delegate.Combine(snapshot, value);
                    // CompareExchange returns the value that was in the field. If it equals the
                    // snapshot, the swap happened; otherwise the next pass combines against that
                    // newer value.
                    current = Interlocked.CompareExchange<GetDeviceInfoBegin>(ref this.m_GetDeviceInfoBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
            remove
            {
                GetDeviceInfoBegin current = this.m_GetDeviceInfoBegin;
                while (true)
                {
                    GetDeviceInfoBegin snapshot = current;
                    GetDeviceInfoBegin handler = (GetDeviceInfoBegin) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<GetDeviceInfoBegin>(ref this.m_GetDeviceInfoBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised by a Start click once a mode is chosen. A listener result of true marks the run
        /// as started from the PC, and false shows the server error and offers Start again.
        /// </summary>
        public event ExcuteBegin OnExcuteBegin
        {
            add
            {
                ExcuteBegin current = this.m_ExcuteBegin;
                while (true)
                {
                    ExcuteBegin snapshot = current;
                    ExcuteBegin handler = (ExcuteBegin) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<ExcuteBegin>(ref this.m_ExcuteBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
            remove
            {
                ExcuteBegin current = this.m_ExcuteBegin;
                while (true)
                {
                    ExcuteBegin snapshot = current;
                    ExcuteBegin handler = (ExcuteBegin) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<ExcuteBegin>(ref this.m_ExcuteBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised by a Stop click. A listener result of false keeps Stop enabled and shows the
        /// server error, and true cancels the worker.
        /// </summary>
        public event StopBegin OnStopBegin
        {
            add
            {
                StopBegin current = this.m_StopBegin;
                while (true)
                {
                    StopBegin snapshot = current;
                    StopBegin handler = (StopBegin) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<StopBegin>(ref this.m_StopBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
            remove
            {
                StopBegin current = this.m_StopBegin;
                while (true)
                {
                    StopBegin snapshot = current;
                    StopBegin handler = (StopBegin) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<StopBegin>(ref this.m_StopBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised at the end of every Clear click, after all fields are blank and the counts are
        /// zero.
        /// </summary>
        public event ClearBegin OnClearBegin
        {
            add
            {
                ClearBegin current = this.m_ClearBegin;
                while (true)
                {
                    ClearBegin snapshot = current;
                    ClearBegin handler = (ClearBegin) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<ClearBegin>(ref this.m_ClearBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
            remove
            {
                ClearBegin current = this.m_ClearBegin;
                while (true)
                {
                    ClearBegin snapshot = current;
                    ClearBegin handler = (ClearBegin) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<ClearBegin>(ref this.m_ClearBegin, handler, snapshot);
                    if (ReferenceEquals(current, snapshot))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Created in the constructor as an Unknown command with IPAddress.None. It is exposed
        /// read-only and never replaced in this class.
        /// </summary>
        public Milatix.CommandServer.Command Command
        {
            get
            {
                return this.m_Command;
            }
        }

        public IPAddress ClientIP
        {
            get
            {
                return this.m_ClientIP;
            }
            set
            {
                this.m_ClientIP = value;
            }
        }

        /// <summary>
        /// The setter runs on the capacity box's UI thread and reformats the stored sector count at
        /// once. Switching the unit therefore redisplays the capacity without new data from the
        /// row.
        /// </summary>
        public int CapacityUnit
        {
            get
            {
                return this.m_CapacityUnit;
            }
            set
            {
                this.textBoxCapacity.Invoke(new EventHandler((a, e) =>
                {
                    this.m_CapacityUnit = value;
                    // With no sector count the box is blanked and the method returns. m_Capacity
                    // keeps whatever text it held before.
                    if (this.m_CapacitySectors == 0)
                    {
                        this.textBoxCapacity.Text = "";
                        return;
                    }
                    if (this.m_CapacityUnit == 0)
                    {
                        // Sectors times 512 gives bytes. For example, 1,000,000 sectors become
                        // 512,000,000 bytes before prefix formatting.
                        this.m_Capacity = DigitalForensics.Tools.ToDecimalPrefixString(this.m_CapacitySectors * 512);
                    }
                    // This test is not chained to the unit-0 test above, but the values 0, 1 and 2
                    // still select exactly one branch each.
                    if (this.m_CapacityUnit == 1)
                    {
                        this.m_Capacity = DigitalForensics.Tools.ToBinaryPrefixString(this.m_CapacitySectors * 512);
                    }
                    else if (this.m_CapacityUnit == 2)
                    {
                        // Unit 2 shows the sector count itself, with no multiplication by 512.
                        this.m_Capacity = this.m_CapacitySectors.ToString();
                    }
                    this.textBoxCapacity.Text = this.m_Capacity;
                }));
            }
        }

        public string TransferType
        {
            get
            {
                return this.m_TransferType;
            }
            set
            {
                this.labelTransferType.Invoke(new EventHandler((a, e) =>
                {
                    this.m_TransferType = value;
                    this.labelTransferType.Text = this.m_TransferType;
                }));
            }
        }

        /// <summary>
        /// The getter casts SelectedIndex to uint, so no selection (-1) reads as uint.MaxValue.
        /// btStart_Click tests for exactly that value.
        /// </summary>
        public uint EraseType
        {
            get
            {
                return (uint)this.comboBoxEraseMode.SelectedIndex;
            }
            set
            {
                this.comboBoxEraseMode.Invoke(new EventHandler((a, e) =>
                {
                    // The value 99 means clear the selection. Any other value goes straight to
                    // SelectedIndex, which throws ArgumentOutOfRangeException for anything outside
                    // the seven items, 0 to 6.
                    if (value == 99)
                    {
                        this.comboBoxEraseMode.SelectedIndex = -1;
                        return;
                    }
                    this.comboBoxEraseMode.SelectedIndex = (int)value;
                }));
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected. Otherwise it returns the combo's shown
        /// text for the selected item.
        /// </summary>
        public string EraseTypeText
        {
            get
            {
                if (this.comboBoxEraseMode.SelectedIndex == -1)
                {
                    return "";
                }
                return this.comboBoxEraseMode.Text;
            }
        }

        /// <summary>
        /// Unlike most setters here, this one does not use Invoke, so it must be set from the UI
        /// thread.
        /// </summary>
        public int UnitNumber
        {
            get
            {
                return this.m_UnitNumber;
            }
            set
            {
                this.m_UnitNumber = value;
                // Unit 1 is shown as S. Every other number is shown one lower; for example, 5
                // shows 4 and 12 shows 11.
                if (this.m_UnitNumber == 1)
                {
                    this.lbUnitNumber.Text = "S";
                    return;
                }
                // From 100 upward the label text has at least two digits (100 shows 99), so the
                // font drops from 12 to 10 point to fit the 34-pixel label.
                if (this.m_UnitNumber > 99)
                {
                    this.lbUnitNumber.Font = new Font("MS UI Gothic", 10f, FontStyle.Bold);
                }
                this.lbUnitNumber.Text = (this.m_UnitNumber - 1).ToString();
            }
        }

        public bool DeviceInfo
        {
            get
            {
                return this.m_DeviceInfo;
            }
            set
            {
                this.m_DeviceInfo = value;
            }
        }

        public string Model
        {
            get
            {
                return this.m_Model;
            }
            set
            {
                this.textBoxModel.Invoke(new EventHandler((a, e) =>
                {
                    // Trimmed before being stored and shown; for example, "  ABC  " becomes "ABC".
                    // Serial and Firmware follow the same pattern.
                    this.m_Model = value.Trim();
                    this.textBoxModel.Text = this.m_Model;
                }));
            }
        }

        public string Serial
        {
            get
            {
                return this.m_Serial;
            }
            set
            {
                this.textBoxSerial.Invoke(new EventHandler((a, e) =>
                {
                    this.m_Serial = value.Trim();
                    this.textBoxSerial.Text = this.m_Serial;
                }));
            }
        }

        /// <summary>
        /// Stores the number only. The shown capacity changes when Capacity or CapacityUnit is set
        /// next.
        /// </summary>
        public ulong CapacitySectors
        {
            get
            {
                return this.m_CapacitySectors;
            }
            set
            {
                this.m_CapacitySectors = value;
            }
        }

        /// <summary>
        /// Text that parses as an unsigned integer is taken as a sector count. It is stored in
        /// m_CapacitySectors and reformatted by the current unit.
        /// </summary>
        public string Capacity
        {
            get
            {
                return this.m_Capacity;
            }
            set
            {
                this.textBoxCapacity.Invoke(new EventHandler((a, e) =>
                {
                    this.m_Capacity = value.Trim();
                    // On a failed parse, such as "2 TB", TryParse sets m_CapacitySectors to 0 and
                    // the trimmed text is shown exactly as given.
                    if (ulong.TryParse(this.m_Capacity, out this.m_CapacitySectors))
                    {
                        if (this.m_CapacityUnit == 0)
                        {
                            this.m_Capacity = DigitalForensics.Tools.ToDecimalPrefixString(this.m_CapacitySectors * 512);
                        }
                        if (this.m_CapacityUnit == 1)
                        {
                            this.m_Capacity = DigitalForensics.Tools.ToBinaryPrefixString(this.m_CapacitySectors * 512);
                        }
                        else if (this.m_CapacityUnit == 2)
                        {
                            this.m_Capacity = this.m_CapacitySectors.ToString();
                        }
                    }
                    this.textBoxCapacity.Text = this.m_Capacity;
                }));
            }
        }

        public string Firmware
        {
            get
            {
                return this.m_Firmware;
            }
            set
            {
                this.textBoxFirmware.Invoke(new EventHandler((a, e) =>
                {
                    this.m_Firmware = value.Trim();
                    this.textBoxFirmware.Text = this.m_Firmware;
                }));
            }
        }

        public bool PowerOn
        {
            get
            {
                return this.m_PowerOn;
            }
            set
            {
                this.m_PowerOn = value;
            }
        }

        public ulong ProgressNumber
        {
            get
            {
                return this.m_ProgressNumber;
            }
            set
            {
                this.m_ProgressNumber = value;
            }
        }

        public ulong ProgressedNumber
        {
            get
            {
                return this.m_ProgressedNumber;
            }
            set
            {
                this.m_ProgressedNumber = value;
            }
        }

        public bool Progress
        {
            get
            {
                return this.m_Progress;
            }
            set
            {
                this.m_Progress = value;
            }
        }

        public bool Cancel
        {
            get
            {
                return this.m_Cancel;
            }
            set
            {
                this.m_Cancel = value;
            }
        }

        public bool Success
        {
            get
            {
                return this.m_Success;
            }
            set
            {
                this.m_Success = value;
            }
        }

        public bool Failed
        {
            get
            {
                return this.m_Failed;
            }
            set
            {
                this.m_Failed = value;
            }
        }

        public bool StartByPc
        {
            get
            {
                return this.m_StartByPc;
            }
            set
            {
                this.m_StartByPc = value;
            }
        }

        public bool StartByMachine
        {
            get
            {
                return this.m_StartByMachine;
            }
            set
            {
                this.m_StartByMachine = value;
            }
        }

        public DataGridViewRow Row
        {
            get
            {
                return this.m_Row;
            }
            set
            {
                this.m_Row = value;
            }
        }

        public int Result
        {
            get
            {
                return this.m_Result;
            }
            set
            {
                this.m_Result = value;
            }
        }

        /// <summary>
        /// Puts every count and flag in its idle state, with Result set to -1. It then wires the
        /// worker's three events, enables progress reports and cancellation, and creates the
        /// stopped countdown timer.
        /// </summary>
        public EraseUnit()
        {
            this.InitializeComponent();
            this.m_UnitNumber = 0;
            this.m_ProgressNumber = 0;
            this.ProgressedNumber = 0;
            this.CapacitySectors = 0;
            this.m_CapacityUnit = 0;
            this.Result = -1;
            this.Cancel = false;
            this.Success = false;
            this.Failed = false;
            this.m_EmptyFail = false;
            this.StartByPc = false;
            this.StartByMachine = false;
            this.m_Command = new Milatix.CommandServer.Command(Milatix.CommandServer.CommandType.Unknown, IPAddress.None);
            this.StartWorker = new BackgroundWorker();
            this.StartWorker.DoWork += new DoWorkEventHandler(this.StartWorker_DoWork);
            this.StartWorker.ProgressChanged += new ProgressChangedEventHandler(this.StartWorker_ProgressChanged);
            this.StartWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.StartWorker_RunWorkerCompleted);
            this.StartWorker.WorkerReportsProgress = true;
            this.StartWorker.WorkerSupportsCancellation = true;
            // The marshalling delegates are kept in fields so the worker callbacks can pass them
            // to Invoke when they are raised off the UI thread.
            this.StartWorkerProgressChangedHandler = new StartWorkerProgressChangedDelegate(this.StartWorkerProgressChanged);
            this.StartWorkerRunWorkerCompletedHandler = new StartWorkerRunWorkerCompletedDelegate(this.StartWorkerRunWorkerCompleted);
            // Interval of 1000 milliseconds. Each Elapsed event runs SecurityCountDown_Tick once
            // the timer is started.
            this.m_CountDown = new System.Timers.Timer(1000.0);
            this.m_CountDown.Elapsed += new System.Timers.ElapsedEventHandler(this.SecurityCountDown_Tick);
            if (this.m_GetDeviceInfoBegin != null)
            {
                this.m_GetDeviceInfoBegin(this);
            }
        }

        /// <summary>
        /// InitializeComponent always creates components, so on the managed path the timer is
        /// disposed along with the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
                this.m_CountDown.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 4-column, 6-row table. Labels sit in column 0, the mode combo and the four text
        /// boxes start at column 1, and the interface label is at the top right. The hidden button
        /// panel is in the bottom-right cell. The combo items are indexed 0 to 6, from NORMAL to
        /// SSD_SPECIAL, and EraseType maps onto those indices directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTipSrcFileSysInfo = new ToolTip(this.components);
            this.label1 = new Label();
            this.comboBoxEraseMode = new ComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.labelProgress = new Label();
            this.lbUnitNumber = new Label();
            this.btStart = new Button();
            this.btStop = new Button();
            this.btClear = new Button();
            this.tableLayoutPanelUnit = new TableLayoutPanel();
            this.label2 = new Label();
            this.labelTransferType = new Label();
            this.panelHidden = new Panel();
            this.textBoxModel = new RichTextBox();
            this.textBoxSerial = new RichTextBox();
            this.textBoxCapacity = new RichTextBox();
            this.textBoxFirmware = new RichTextBox();
            this.tableLayoutPanelUnit.SuspendLayout();
            this.panelHidden.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTipSrcFileSysInfo
            // 
            this.toolTipSrcFileSysInfo.AutoPopDelay = 15000;
            this.toolTipSrcFileSysInfo.InitialDelay = 500;
            this.toolTipSrcFileSysInfo.OwnerDraw = true;
            this.toolTipSrcFileSysInfo.ReshowDelay = 100;
            this.toolTipSrcFileSysInfo.ToolTipTitle = "Partition Information";
            this.toolTipSrcFileSysInfo.Draw += new DrawToolTipEventHandler(this.toolTipSrcFileSysInfo_Draw);
            this.toolTipSrcFileSysInfo.Popup += new PopupEventHandler(this.toolTipSrcFileSysInfo_Popup);
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("MS UI Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(0, 0);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(34, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mode";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxEraseMode
            // 
            this.tableLayoutPanelUnit.SetColumnSpan(this.comboBoxEraseMode, 2);
            this.comboBoxEraseMode.Dock = DockStyle.Fill;
            this.comboBoxEraseMode.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxEraseMode.DropDownHeight = 1;
            this.comboBoxEraseMode.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxEraseMode.Font = new Font("Courier New", 10F);
            this.comboBoxEraseMode.FormattingEnabled = true;
            this.comboBoxEraseMode.IntegralHeight = false;
            this.comboBoxEraseMode.ItemHeight = 20;
            this.comboBoxEraseMode.Items.AddRange(new object[] {
            "NORMAL",
            "NSA",
            "DOD",
            "SECURITY",
            "ENH_SECURITY",
            "SECURITY_COMBO",
            "SSD_SPECIAL"});
            this.comboBoxEraseMode.Location = new Point(37, 3);
            this.comboBoxEraseMode.Name = "comboBoxEraseMode";
            this.comboBoxEraseMode.Size = new Size(93, 20);
            this.comboBoxEraseMode.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Dock = DockStyle.Fill;
            this.label3.Font = new Font("MS UI Gothic", 8.25F);
            this.label3.Location = new Point(0, 26);
            this.label3.Margin = new Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(34, 24);
            this.label3.TabIndex = 6;
            this.label3.Text = "Model";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Dock = DockStyle.Fill;
            this.label4.Font = new Font("MS UI Gothic", 8.25F);
            this.label4.Location = new Point(0, 50);
            this.label4.Margin = new Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(34, 24);
            this.label4.TabIndex = 7;
            this.label4.Text = "Serial";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Dock = DockStyle.Fill;
            this.label5.Font = new Font("MS UI Gothic", 8.25F);
            this.label5.Location = new Point(0, 74);
            this.label5.Margin = new Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(34, 24);
            this.label5.TabIndex = 8;
            this.label5.Text = "Cap.";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelProgress
            // 
            this.labelProgress.Font = new Font("MS UI Gothic", 8.25F);
            this.labelProgress.Location = new Point(0, 4);
            this.labelProgress.Margin = new Padding(0);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new Size(8, 8);
            this.labelProgress.TabIndex = 13;
            this.labelProgress.Text = "00.0%";
            this.labelProgress.TextAlign = ContentAlignment.MiddleLeft;
            this.labelProgress.Visible = false;
            // 
            // lbUnitNumber
            // 
            this.lbUnitNumber.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold);
            this.lbUnitNumber.ForeColor = Color.Navy;
            this.lbUnitNumber.Location = new Point(0, 122);
            this.lbUnitNumber.Margin = new Padding(0);
            this.lbUnitNumber.Name = "lbUnitNumber";
            this.lbUnitNumber.Size = new Size(34, 16);
            this.lbUnitNumber.TabIndex = 14;
            this.lbUnitNumber.Text = "01";
            this.lbUnitNumber.TextAlign = ContentAlignment.TopCenter;
            // 
            // btStart
            // 
            this.btStart.Font = new Font("MS UI Gothic", 8.25F);
            this.btStart.Location = new Point(12, 3);
            this.btStart.Name = "btStart";
            this.btStart.Size = new Size(10, 10);
            this.btStart.TabIndex = 15;
            this.btStart.Text = "Start";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Visible = false;
            this.btStart.Click += new EventHandler(this.btStart_Click);
            // 
            // btStop
            // 
            this.btStop.Font = new Font("MS UI Gothic", 8.25F);
            this.btStop.Location = new Point(28, 2);
            this.btStop.Name = "btStop";
            this.btStop.Size = new Size(10, 10);
            this.btStop.TabIndex = 16;
            this.btStop.Text = "Stop";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Visible = false;
            this.btStop.Click += new EventHandler(this.btStop_Click);
            // 
            // btClear
            // 
            this.btClear.Font = new Font("MS UI Gothic", 8.25F);
            this.btClear.Location = new Point(20, 7);
            this.btClear.Name = "btClear";
            this.btClear.Size = new Size(10, 10);
            this.btClear.TabIndex = 17;
            this.btClear.Text = "Clear";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Visible = false;
            this.btClear.Click += new EventHandler(this.btClear_Click);
            // 
            // tableLayoutPanelUnit
            // 
            this.tableLayoutPanelUnit.ColumnCount = 4;
            this.tableLayoutPanelUnit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 19.2F));
            this.tableLayoutPanelUnit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.06001F));
            this.tableLayoutPanelUnit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.65999F));
            this.tableLayoutPanelUnit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.08F));
            this.tableLayoutPanelUnit.Controls.Add(this.label2, 0, 4);
            this.tableLayoutPanelUnit.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelUnit.Controls.Add(this.comboBoxEraseMode, 1, 0);
            this.tableLayoutPanelUnit.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanelUnit.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanelUnit.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanelUnit.Controls.Add(this.labelTransferType, 3, 0);
            this.tableLayoutPanelUnit.Controls.Add(this.panelHidden, 3, 5);
            this.tableLayoutPanelUnit.Controls.Add(this.lbUnitNumber, 0, 5);
            this.tableLayoutPanelUnit.Controls.Add(this.textBoxModel, 1, 1);
            this.tableLayoutPanelUnit.Controls.Add(this.textBoxSerial, 1, 2);
            this.tableLayoutPanelUnit.Controls.Add(this.textBoxCapacity, 1, 3);
            this.tableLayoutPanelUnit.Controls.Add(this.textBoxFirmware, 1, 4);
            this.tableLayoutPanelUnit.Font = new Font("MS UI Gothic", 8.25F);
            this.tableLayoutPanelUnit.Location = new Point(0, 0);
            this.tableLayoutPanelUnit.Name = "tableLayoutPanelUnit";
            this.tableLayoutPanelUnit.RowCount = 6;
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelUnit.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelUnit.Size = new Size(178, 152);
            this.tableLayoutPanelUnit.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Fill;
            this.label2.Font = new Font("MS UI Gothic", 8.25F);
            this.label2.Location = new Point(0, 98);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 24);
            this.label2.TabIndex = 8;
            this.label2.Text = "FW.";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTransferType
            // 
            this.labelTransferType.Dock = DockStyle.Fill;
            this.labelTransferType.Font = new Font("MS UI Gothic", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTransferType.ForeColor = Color.Red;
            this.labelTransferType.Location = new Point(136, 0);
            this.labelTransferType.Name = "labelTransferType";
            this.labelTransferType.Size = new Size(39, 26);
            this.labelTransferType.TabIndex = 18;
            this.labelTransferType.Text = "SATA";
            this.labelTransferType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelHidden
            // 
            this.panelHidden.Controls.Add(this.labelProgress);
            this.panelHidden.Controls.Add(this.btClear);
            this.panelHidden.Controls.Add(this.btStart);
            this.panelHidden.Controls.Add(this.btStop);
            this.panelHidden.Location = new Point(136, 125);
            this.panelHidden.Name = "panelHidden";
            this.panelHidden.Size = new Size(39, 18);
            this.panelHidden.TabIndex = 22;
            this.panelHidden.Visible = false;
            // 
            // textBoxModel
            // 
            this.textBoxModel.BorderStyle = BorderStyle.None;
            this.tableLayoutPanelUnit.SetColumnSpan(this.textBoxModel, 3);
            this.textBoxModel.Dock = DockStyle.Fill;
            this.textBoxModel.Font = new Font("Courier New", 10F);
            this.textBoxModel.Location = new Point(37, 29);
            this.textBoxModel.Multiline = false;
            this.textBoxModel.Name = "textBoxModel";
            this.textBoxModel.ScrollBars = RichTextBoxScrollBars.None;
            this.textBoxModel.Size = new Size(138, 18);
            this.textBoxModel.TabIndex = 24;
            this.textBoxModel.Text = "";
            this.textBoxModel.WordWrap = false;
            // 
            // textBoxSerial
            // 
            this.textBoxSerial.BorderStyle = BorderStyle.None;
            this.tableLayoutPanelUnit.SetColumnSpan(this.textBoxSerial, 3);
            this.textBoxSerial.Dock = DockStyle.Fill;
            this.textBoxSerial.Font = new Font("Courier New", 10F);
            this.textBoxSerial.Location = new Point(37, 53);
            this.textBoxSerial.Multiline = false;
            this.textBoxSerial.Name = "textBoxSerial";
            this.textBoxSerial.ScrollBars = RichTextBoxScrollBars.None;
            this.textBoxSerial.Size = new Size(138, 18);
            this.textBoxSerial.TabIndex = 25;
            this.textBoxSerial.Text = "";
            this.textBoxSerial.WordWrap = false;
            // 
            // textBoxCapacity
            // 
            this.textBoxCapacity.BorderStyle = BorderStyle.None;
            this.tableLayoutPanelUnit.SetColumnSpan(this.textBoxCapacity, 3);
            this.textBoxCapacity.Dock = DockStyle.Fill;
            this.textBoxCapacity.Font = new Font("Courier New", 10F);
            this.textBoxCapacity.Location = new Point(37, 77);
            this.textBoxCapacity.Multiline = false;
            this.textBoxCapacity.Name = "textBoxCapacity";
            this.textBoxCapacity.ScrollBars = RichTextBoxScrollBars.None;
            this.textBoxCapacity.Size = new Size(138, 18);
            this.textBoxCapacity.TabIndex = 26;
            this.textBoxCapacity.Text = "";
            this.textBoxCapacity.WordWrap = false;
            // 
            // textBoxFirmware
            // 
            this.textBoxFirmware.BorderStyle = BorderStyle.None;
            this.tableLayoutPanelUnit.SetColumnSpan(this.textBoxFirmware, 3);
            this.textBoxFirmware.Font = new Font("Courier New", 10F);
            this.textBoxFirmware.Location = new Point(37, 101);
            this.textBoxFirmware.Multiline = false;
            this.textBoxFirmware.Name = "textBoxFirmware";
            this.textBoxFirmware.ScrollBars = RichTextBoxScrollBars.None;
            this.textBoxFirmware.Size = new Size(138, 18);
            this.textBoxFirmware.TabIndex = 27;
            this.textBoxFirmware.Text = "";
            this.textBoxFirmware.WordWrap = false;
            // 
            // EraseUnit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            // Not scaled to the font: Form1 gives every panel a fixed 178x152 cell.
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanelUnit);
            this.Margin = new Padding(0);
            this.Name = "EraseUnit";
            this.Size = new Size(181, 155);
            this.Load += new EventHandler(this.EraseUnit_Load);
            this.tableLayoutPanelUnit.ResumeLayout(false);
            this.panelHidden.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets 5 twips of space after each paragraph through EM_SETPARAFORMAT. cbSize carries the
        /// marshalled struct size so the control knows which PARAFORMAT version it received.
        /// Reading Handle creates the window handle if needed, so this runs from Load.
        /// </summary>
        private void setLineFormat(byte rule, int space)
        {
            PARAFORMAT format = new PARAFORMAT();
            format.cbSize = Marshal.SizeOf(format);
            format.dwMask = PFM_SPACEAFTER;
            format.dySpaceAfter = 5;
            // Paragraph formatting applies to the selected paragraphs, so the text is selected
            // before the message is sent.
            this.textBoxModel.SelectAll();
            SendMessage(new HandleRef(this.textBoxModel, this.textBoxModel.Handle), EM_SETPARAFORMAT, SCF_SELECTION, ref format);
            this.textBoxModel.SelectAll();
            SendMessage(new HandleRef(this.textBoxSerial, this.textBoxSerial.Handle), EM_SETPARAFORMAT, SCF_SELECTION, ref format);
        }

        /// <summary>
        /// Returns the unit to idle on the UI thread. It clears the flags and counts, disposes the
        /// bottom-row bar and label, blanks every field, enables Start and then raises ClearBegin.
        /// Load calls it directly, so listeners attached before Load receive it too.
        /// </summary>
        private void btClear_Click(object sender, EventArgs e)
        {
            this.m_DeviceInfo = false;
            this.m_PowerOn = false;
            this.m_Progress = false;
            this.m_Cancel = false;
            this.m_Success = false;
            this.m_Failed = false;
            this.btStart.Enabled = false;
            this.btStop.Enabled = false;
            this.btClear.Enabled = false;
            this.m_StartByPc = false;
            this.m_StartByMachine = false;
            // Both bottom-row controls are disposed here, which leaves the cell empty. Load then
            // adds a fresh message label.
            if (this.m_ProgressBar != null)
            {
                this.tableLayoutPanelUnit.Controls.Remove(this.m_ProgressBar);
                this.m_ProgressBar.Dispose();
                this.m_ProgressBar = null;
            }
            if (this.m_LabelMessage != null)
            {
                this.tableLayoutPanelUnit.Controls.Remove(this.m_LabelMessage);
                this.m_LabelMessage.Dispose();
                this.m_LabelMessage = null;
            }
            // SelectedIndex is set to -1 and then the text is blanked, so EraseType reads
            // uint.MaxValue until a mode is set again.
            this.comboBoxEraseMode.SelectedIndex = -1;
            this.comboBoxEraseMode.Text = "";
            this.labelTransferType.Text = "";
            this.labelProgress.Text = "00.0%";
            this.textBoxModel.Text = "";
            this.textBoxSerial.Text = "";
            this.textBoxCapacity.Text = "";
            this.textBoxFirmware.Text = "";
            this.CapacitySectors = 0;
            this.ProgressNumber = 0;
            this.ProgressedNumber = 0;
            this.btStart.Enabled = true;
            this.btStop.Enabled = false;
            this.btClear.Enabled = false;
            this.btStart.Focus();
            if (this.m_ClearBegin != null)
            {
                this.m_ClearBegin(this);
            }
        }

        /// <summary>
        /// All three buttons are disabled while the request is being decided, so a second click
        /// cannot start the unit twice.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            this.btStart.Enabled = false;
            this.btStop.Enabled = false;
            this.btClear.Enabled = false;
            this.m_StartByPc = false;
            this.m_StartByMachine = false;
            // uint.MaxValue is SelectedIndex -1 after the uint cast in EraseType, which means no
            // mode has been chosen.
            if (this.EraseType == uint.MaxValue)
            {
                MessageBox.Show("Select erase mode first!", "Setting Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                this.comboBoxEraseMode.Focus();
                this.btStart.Enabled = true;
                this.btStop.Enabled = false;
                this.btClear.Enabled = false;
            }
            else
            {
                // Removes the previous result message before asking listeners to start, so an old
                // Pass or Fail is not left on screen.
                if (this.m_LabelMessage != null)
                {
                    this.tableLayoutPanelUnit.Controls.Remove(this.m_LabelMessage);
                    this.m_LabelMessage.Dispose();
                    this.m_LabelMessage = null;
                }
                // The listener's bool result picks the outcome. False restores Start, and true
                // marks the run as started from the PC and leaves only Stop enabled.
                if (!this.m_ExcuteBegin(this))
                {
                    MessageBox.Show("Server initial failed!\r\nClick Configure and make sure the socket already starting!", "Server failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    this.btStart.Enabled = true;
                    this.btStop.Enabled = false;
                    this.btClear.Enabled = false;
                    this.btStart.Focus();
                }
                else
                {
                    this.m_StartByPc = true;
                    this.m_StartByMachine = false;
                    this.btStart.Enabled = false;
                    this.btStop.Enabled = true;
                    this.btClear.Enabled = false;
                    this.btStop.Focus();
                }
            }
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            this.btStart.Enabled = false;
            this.btStop.Enabled = false;
            this.btClear.Enabled = false;
            this.m_StartByPc = false;
            this.m_StartByMachine = false;
            if (!this.m_StopBegin(this))
            {
                MessageBox.Show("Server initial failed!\r\nClick Configure and make sure the socket already starting!", "Server failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                this.btStart.Enabled = false;
                this.btStop.Enabled = true;
                this.btClear.Enabled = false;
                this.btStop.Focus();
            }
            else
            {
                // The constructor sets WorkerSupportsCancellation to true, so this branch runs on
                // every accepted Stop.
                if (this.StartWorker.WorkerSupportsCancellation)
                {
                    this.StartWorker.CancelAsync();
                    // IsBusy clears only when the worker's completion callback runs on the UI
                    // thread. Application.DoEvents pumps messages so that callback can run while
                    // this loop waits on the UI thread.
                    while (this.StartWorker.IsBusy)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
                // If m_Progress is still set, work had begun, so the unit waits for Clear.
                // Otherwise it goes back to offering Start.
                if (this.m_Progress)
                {
                    this.btStart.Enabled = false;
                    this.btStop.Enabled = false;
                    this.btClear.Enabled = true;
                    this.btClear.Focus();
                }
                else
                {
                    this.btStart.Enabled = true;
                    this.btStop.Enabled = false;
                    this.btClear.Enabled = false;
                    this.btStart.Focus();
                }
            }
        }

        /// <summary>
        /// A reset callable from any thread, because every step goes through an Invoke helper.
        /// Unlike a Clear click, it keeps CapacitySectors and the StartBy flags and raises no
        /// ClearBegin. bEnabled true offers Start, and false offers Stop.
        /// </summary>
        public void Clear(bool bEnabled)
        {
            this.m_DeviceInfo = false;
            this.m_PowerOn = false;
            this.m_Progress = false;
            this.m_Cancel = false;
            this.m_Success = false;
            this.m_Failed = false;
            try
            {
                if (this.m_ProgressBar != null)
                {
                    this.tableLayoutPanelUnit.Controls.Remove(this.m_ProgressBar);
                    this.m_ProgressBar.Dispose();
                    this.m_ProgressBar = null;
                }
                if (this.m_LabelMessage != null)
                {
                    this.tableLayoutPanelUnit.Controls.Remove(this.m_LabelMessage);
                    this.m_LabelMessage.Dispose();
                    this.m_LabelMessage = null;
                }
                this.Update_TransferType("");
                this.Update_Progress("00.0%");
                this.Update_Model("");
                this.Update_Serial("");
                this.Update_Capacity("");
                this.Update_Firmware("");
                this.Update_EraseMode("");
                this.ProgressNumber = 0;
                this.ProgressedNumber = 0;
                if (bEnabled)
                {
                    this.Update_StartButton(true);
                    this.Update_StopButton(false);
                    this.Update_ClearButton(false);
                }
                else
                {
                    this.Update_StartButton(false);
                    this.Update_StopButton(true);
                    this.Update_ClearButton(false);
                }
            }
            catch (Exception exception)
            {
                // Any failure while resetting, such as a control already disposed, is reported in
                // a message box and is not rethrown.
                MessageBox.Show("Catch Error : CLEAR UI ERROR!!" + exception.Message);
            }
        }

        public void ThreadFun_GetDeviceInfo(object oThreadVar)
        {
        }

        /// <summary>
        /// Swaps the progress bar for the message label and shows the text in the given colour. The
        /// null check covers the case where the label could not be created.
        /// </summary>
        public void DeviceEvent(string sEventMessage, Color pColor)
        {
            this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
            this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            if (this.m_LabelMessage != null)
            {
                this.Update_LabelMessage(sEventMessage, pColor);
            }
        }

        /// <summary>
        /// Fills the fields from the bound row and decides whether the device info is complete. It
        /// goes through the Invoke helpers, so it can run off the UI thread, but m_Row must already
        /// be set.
        /// </summary>
        public void DeviceInfoBegin()
        {
            DataGridViewRow row = this.m_Row;
            this.Update_StartButton(false);
            this.Update_StopButton(true);
            this.Update_ClearButton(false);
            // A Tag of 1 blanks every field first, so values missing from the new row do not
            // survive from the previous device.
            if ((row.Tag != null) && (((int)row.Tag) == 1))
            {
                this.Update_TransferType("");
                this.Update_Progress("00.0%");
                this.Update_Model("");
                this.Update_Serial("");
                this.Update_Capacity("");
                this.Update_Firmware("");
                this.Update_EraseMode("");
            }
            string sEraseMode = "";
            // Null cells are skipped, so their fields keep what they showed before unless the Tag
            // reset above cleared them.
            if (row.Cells["EraseMode"].Value != null)
            {
                sEraseMode = row.Cells["EraseMode"].Value.ToString();
                this.Update_EraseMode(sEraseMode);
            }
            if (row.Cells["Interface"].Value != null)
            {
                this.Update_TransferType(row.Cells["Interface"].Value.ToString());
            }
            if (row.Cells["Model"].Value != null)
            {
                this.Update_Model(row.Cells["Model"].Value.ToString());
            }
            if (row.Cells["SerialNumber"].Value != null)
            {
                this.Update_Serial(row.Cells["SerialNumber"].Value.ToString());
            }
            if (row.Cells["Capacity"].Value != null)
            {
                this.Update_Capacity(row.Cells["Capacity"].Value.ToString());
            }
            if (row.Cells["Firmware"].Value != null)
            {
                this.Update_Firmware(row.Cells["Firmware"].Value.ToString());
            }
            // TryParse writes straight into m_ProgressNumber, which becomes 0 for text such as
            // "abc". While it is 0, the worker sends no progress reports.
            bool bSectorsParsed = ulong.TryParse(row.Cells["Sectors"].Value.ToString(), out this.m_ProgressNumber);
            // Device info counts as complete only when mode, model, serial, capacity and firmware
            // are all non-empty and Sectors parsed. Otherwise Start is offered again. The Update
            // helpers run synchronously through Invoke, so the text boxes already hold the new row
            // values.
            if (!(string.IsNullOrEmpty(sEraseMode) || string.IsNullOrEmpty(this.textBoxModel.Text)
                || string.IsNullOrEmpty(this.textBoxSerial.Text) || string.IsNullOrEmpty(this.textBoxCapacity.Text)
                || string.IsNullOrEmpty(this.textBoxFirmware.Text) || !bSectorsParsed))
            {
                this.m_DeviceInfo = true;
                // The parsed total also becomes CapacitySectors, so a later CapacityUnit change
                // reformats the capacity from it.
                this.CapacitySectors = this.m_ProgressNumber;
                if ((row.Tag != null) && (((int)row.Tag) == 1))
                {
                    return;
                }
            }
            else
            {
                this.Update_StartButton(true);
                this.Update_StopButton(false);
                this.Update_ClearButton(false);
            }
        }

        /// <summary>
        /// The whole body runs inside this.Invoke, so it can be called from any thread. The buttons
        /// pass through all-disabled before only Start is enabled again.
        /// </summary>
        public void DeviceInfoEmpty()
        {
            this.Invoke(new EventHandler((a, e) =>
            {
                this.Update_TableLayoutPanelUnit_LabelMessage_Add();
                this.m_EmptyFail = true;
                this.Update_LabelMessage("Empty or Fail", Color.Red);
                this.Update_StartButton(false);
                this.Update_StopButton(false);
                this.Update_ClearButton(false);
                this.Update_TransferType("");
                this.Update_Progress("00.0%");
                this.Update_Model("");
                this.Update_Serial("");
                this.Update_Capacity("");
                this.Update_Firmware("");
                this.Update_EraseMode("");
                this.Update_StartButton(true);
                this.Update_StopButton(false);
                this.Update_ClearButton(false);
            }));
        }

        /// <summary>
        /// Performs the same reset as DeviceInfoEmpty, but the message is blank and black. The body
        /// is not wrapped in one Invoke; each helper marshals on its own.
        /// </summary>
        public void DeviceInfoEmptyAll()
        {
            this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            this.m_EmptyFail = true;
            this.Update_LabelMessage("", Color.Black);
            this.Update_StartButton(false);
            this.Update_StopButton(false);
            this.Update_ClearButton(false);
            this.Update_TransferType("");
            this.Update_Progress("00.0%");
            this.Update_Model("");
            this.Update_Serial("");
            this.Update_Capacity("");
            this.Update_Firmware("");
            this.Update_EraseMode("");
            this.Update_StartButton(true);
            this.Update_StopButton(false);
            this.Update_ClearButton(false);
        }

        /// <summary>
        /// Ends a run from the result row. It waits for the worker, offers only Clear, and maps the
        /// Result text to a flag and a colour.
        /// </summary>
        public void DeviceInfoEnd(DataGridViewRow pRow)
        {
            this.Invoke(new EventHandler((a, e) =>
            {
                // This waits while holding the UI thread inside Invoke. DoEvents is what lets the
                // worker's completion callback run so that IsBusy can clear.
                this.StartWorker.CancelAsync();
                while (this.StartWorker.IsBusy)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                this.Update_StartButton(false);
                this.Update_StopButton(false);
                this.Update_ClearButton(true);
                if (pRow.Cells["Result"].Value != null)
                {
                    this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
                    this.Update_TableLayoutPanelUnit_LabelMessage_Add();
                    string sResult = pRow.Cells["Result"].Value.ToString();
                    // Fail is matched case-sensitively, while the other three ignore case, so
                    // "pass" also counts as Pass. Any other text is shown in red without setting a
                    // flag.
                    if (string.Compare(sResult, "Fail", false) == 0)
                    {
                        this.Failed = true;
                        this.Update_LabelMessage(sResult, Color.Red);
                    }
                    else if (string.Compare(sResult, "Pass", true) == 0)
                    {
                        this.Success = true;
                        this.Update_LabelMessage(sResult, Color.Green);
                    }
                    else if (string.Compare(sResult, "Cancel by User", true) == 0)
                    {
                        this.Cancel = true;
                        this.Update_LabelMessage(sResult, Color.Red);
                    }
                    else if (string.Compare(sResult, "Empty or Fail", true) == 0)
                    {
                        this.m_EmptyFail = true;
                        this.Update_LabelMessage(sResult, Color.Red);
                    }
                    else
                    {
                        this.Update_LabelMessage(sResult, Color.Red);
                    }
                }
            }));
        }

        /// <summary>
        /// Nothing changes unless the Progress cell has a value. When it does, the non-null fields
        /// refresh and the Progress text goes into the message label in black.
        /// </summary>
        public void DeviceInfoUpdate(DataGridViewRow pRow)
        {
            this.Invoke(new EventHandler((a, e) =>
            {
                if (pRow.Cells["Progress"].Value != null)
                {
                    if (pRow.Cells["EraseMode"].Value != null)
                    {
                        this.Update_EraseMode(pRow.Cells["EraseMode"].Value.ToString());
                    }
                    if (pRow.Cells["Interface"].Value != null)
                    {
                        this.Update_TransferType(pRow.Cells["Interface"].Value.ToString());
                    }
                    if (pRow.Cells["Model"].Value != null)
                    {
                        this.Update_Model(pRow.Cells["Model"].Value.ToString());
                    }
                    if (pRow.Cells["SerialNumber"].Value != null)
                    {
                        this.Update_Serial(pRow.Cells["SerialNumber"].Value.ToString());
                    }
                    if (pRow.Cells["Capacity"].Value != null)
                    {
                        this.Update_Capacity(pRow.Cells["Capacity"].Value.ToString());
                    }
                    if (pRow.Cells["Firmware"].Value != null)
                    {
                        this.Update_Firmware(pRow.Cells["Firmware"].Value.ToString());
                    }
                    // Update_LabelMessage invokes on m_LabelMessage itself, so the label must
                    // exist when a progress row arrives.
                    this.Update_LabelMessage(pRow.Cells["Progress"].Value.ToString(), Color.Black);
                }
            }));
        }

        /// <summary>
        /// Runs once when the control first loads. It resets the unit, builds the message label in
        /// the bottom row, formats the text boxes and detaches the hidden panel.
        /// </summary>
        private void EraseUnit_Load(object sender, EventArgs e)
        {

            // DoubleBuffered is protected on TableLayoutPanel, so reflection sets it. This reduces
            // flicker while the bottom cell switches between label and bar.
            tableLayoutPanelUnit.GetType().GetProperty("DoubleBuffered",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tableLayoutPanelUnit, true, null);

            // Calls the Clear click handler directly to reach the idle state, which also raises
            // ClearBegin if a listener is attached.
            this.btClear_Click(this, System.EventArgs.Empty);
            // Bound here so callers can run DeviceInfoBegin through this delegate once the control
            // exists.
            this.mDeviceInfoBeginDelegate = new DeviceInfoBeginDelegate(this.DeviceInfoBegin);
            // The Clear call above has just disposed any earlier label, so a new one is built here
            // with the same settings the Add helper uses.
            this.m_LabelMessage = new Label();
            this.m_LabelMessage.Name = "labelMessage" + this.m_UnitNumber;
            this.m_LabelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LabelMessage.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Bold);
            this.m_LabelMessage.Margin = new Padding(0);
            this.m_LabelMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.tableLayoutPanelUnit.Controls.Add(this.m_LabelMessage, 1, this.m_LabelMessageRowIndex);
            this.tableLayoutPanelUnit.SetColumnSpan(this.m_LabelMessage, 3);
            // Runs after the handles exist, because setLineFormat sends a message to the text
            // boxes' window handles.
            this.setLineFormat(0, 3);
            // Takes the panel with the progress label and the three buttons out of the control
            // tree. They stay invisible, so the helpers that check Visible skip them.
            this.panelHidden.Parent = null;
        }

        /// <summary>
        /// Owner-draws the partition tooltip in 16-point bold blue Courier, aligned top-left with
        /// no wrapping and no hotkey underlines.
        /// </summary>
        private void toolTipSrcFileSysInfo_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                format.FormatFlags = StringFormatFlags.NoWrap;
                using (Font font = new Font("Courier New", 16, FontStyle.Bold))
                {
                    e.Graphics.DrawString(e.ToolTipText, font, Brushes.Blue, e.Bounds, format);
                }
            }
        }

        /// <summary>
        /// Every popup gets a fixed 800 by 200 size, whatever the length of its text.
        /// </summary>
        private void toolTipSrcFileSysInfo_Popup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = new Size(800, 200);
        }

        /// <summary>
        /// Attaches the partition text to the unit-number label on the UI thread. An empty string
        /// deactivates the tooltip, and any other text activates it.
        /// </summary>
        public void PartitionInformation(string sPartitionsInformation)
        {
            this.lbUnitNumber.Invoke(new EventHandler((a, e) =>
            {
                this.toolTipSrcFileSysInfo.SetToolTip(this.lbUnitNumber, sPartitionsInformation);
                if (!string.IsNullOrEmpty(sPartitionsInformation))
                {
                    this.toolTipSrcFileSysInfo.Active = true;
                }
                else
                {
                    this.toolTipSrcFileSysInfo.Active = false;
                }
            }));
        }

        /// <summary>
        /// Shows the given text in blue in the bottom row, in place of the bar, but only when a
        /// grid row is bound.
        /// </summary>
        public void RestoreImageNumberEnd(string sRestoreImageNumber)
        {
            if (this.m_Row != null)
            {
                this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
                this.Update_TableLayoutPanelUnit_LabelMessage_Add();
                if (this.m_LabelMessage != null)
                {
                    this.Update_LabelMessage(sRestoreImageNumber, Color.Blue);
                }
            }
        }

        /// <summary>
        /// The total seconds replace m_ProgressNumber, the same field used as the sector total.
        /// ProgressedNumber is not reset here, so the count continues from its current value.
        /// The ticks come on the UI thread of the form that holds Row's grid.
        /// </summary>
        public void SecurityCountDown_Start(ulong nTotalSeconds)
        {
            this.m_ProgressNumber = nTotalSeconds;
            // Row.DataGridView must be non-null here. The form found from the grid becomes the
            // timer's SynchronizingObject.
            this.m_CountDown.SynchronizingObject = this.Row.DataGridView.FindForm();
            this.m_CountDown.Enabled = true;
            this.m_CountDown.Start();
        }

        /// <summary>
        /// Stops further ticks. ProgressNumber and ProgressedNumber keep the countdown values they
        /// had.
        /// </summary>
        public void SecurityCountDown_Stop()
        {
            this.m_CountDown.Enabled = false;
            this.m_CountDown.Stop();
        }

        /// <summary>
        /// Runs once per second while the countdown is on, on the UI thread. Each tick writes Step
        /// and Progress into the bound row, then counts one more second. Row must be set before
        /// the countdown starts.
        /// </summary>
        public void SecurityCountDown_Tick(object source,
                                  System.Timers.ElapsedEventArgs e)
        {
            // A zero total skips the tick entirely, which avoids division by zero, and the count
            // does not advance.
            if (this.ProgressNumber != 0)
            {
                decimal dProgress;
                // Whole passes plus a fraction. For example, with 600 total and 900 done, dProgress
                // is 1.5. The integer part is 1 and the remainder of 300 raises Step to 2. Progress
                // becomes (150 mod 100), shown as "50.00%". At exactly 600 done, Step is 1 and
                // Progress is "00.00%".
                dProgress = (decimal)this.ProgressedNumber / this.ProgressNumber;
                ulong nStep = (ulong)dProgress;
                if ((this.ProgressedNumber % this.ProgressNumber) > 0)
                {
                    nStep += 1;
                }
                dProgress = (dProgress * 100) % 100;
                this.Row.Cells["Step"].Value = nStep;
                this.Row.Cells["Progress"].Value = dProgress.ToString("00.00") + "%";
                // The count advances after the row is written, so each tick shows the state from
                // before that second.
                this.ProgressedNumber += 1;
                
            }
        }

        /// <summary>
        /// Sets the three buttons in one call. Each helper acts only while its button is visible.
        /// </summary>
        public void SetButton(bool bStartBtn, bool bStopBtn, bool bClearBtn)
        {
            this.Update_StartButton(bStartBtn);
            this.Update_StopButton(bStopBtn);
            this.Update_ClearButton(bClearBtn);
        }

        /// <summary>
        /// Called from the worker thread on every loop pass while PowerOn is set. It builds the
        /// label only when it is missing, removing any bar first, then writes the text in black.
        /// </summary>
        private void SetLabelMessage(string sMsg)
        {
            if (this.m_LabelMessage == null)
            {
                this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
                this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            }
            if (this.m_LabelMessage != null)
            {
                this.Update_LabelMessage(sMsg, Color.Black);
            }
        }

        /// <summary>
        /// Stores the code and maps it to a flag and a message, like the end of StopProcess. It
        /// neither waits for the worker nor changes the buttons.
        /// </summary>
        public void SetLabelMessage(int nResult)
        {
            this.Result = nResult;
            this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
            this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            if (this.m_LabelMessage != null)
            {
              // A code outside 0 to 3 is still stored in Result, but no flag is set and no message
              // is shown.
              switch (nResult)
                {
                    case 0:
                        {
                            this.Failed = true;
                            this.Update_LabelMessage("Fail", Color.Red);
                            return;
                        }
                    case 1:
                        {
                            this.Success = true;
                            this.Update_LabelMessage("Pass", Color.Green);
                            this.Update_Progress("100%");
                            return;
                        }
                    case 2:
                        {
                            this.Cancel = true;
                            this.Update_LabelMessage("Cancel by User", Color.Red);
                            return;
                        }
                    case 3:
                        {
                            this.m_EmptyFail = true;
                            this.Update_LabelMessage("Empty or Fail", Color.Red);
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Clears every result flag and Result, marks device info as present, puts up the message
        /// label and launches the polling worker.
        /// </summary>
        public void StartProcess()
        {
            this.Result = -1;
            this.Failed = false;
            this.Success = false;
            this.Cancel = false;
            this.m_EmptyFail = false;
            this.DeviceInfo = true;
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy from an
            // earlier run, so a run must finish before the next StartProcess.
            this.StartWorkerBegin();
        }

        /// <summary>
        /// Ends a run with a result code. It sets the matching flag, cancels and waits for the
        /// worker, shows the result in the bottom row and offers only Clear.
        /// </summary>
        public void StopProcess(int nResult)
        {
            this.Result = nResult;
            this.DeviceInfo = true;
            // The flag is set before cancelling, so the worker loop can also see the end state on
            // its next pass.
            if (nResult == 0)
            {
                this.Failed = true;
            }
            if (nResult == 1)
            {
                this.Success = true;
            }
            if (nResult == 2)
            {
                this.Cancel = true;
            }
            if (nResult == 3)
            {
                this.m_EmptyFail = true;
            }
            if (this.StartWorker.IsBusy)
            {
                this.StartWorker.CancelAsync();
            }
            // Waits in 50-millisecond steps and pumps messages so the worker's completion callback
            // can run on this thread.
            while (this.StartWorker.IsBusy)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            this.Update_TableLayoutPanelUnit_ProgressBar_Remove();
            this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            if (this.m_LabelMessage != null)
            {
                if (nResult == 0)
                {
                    this.Failed = true;
                    this.Update_LabelMessage("Fail", Color.Red);
                }
                else if (nResult == 1)
                {
                    this.Success = true;
                    this.Update_LabelMessage("Pass", Color.Green);
                    this.Update_Progress("100%");
                }
                else if (nResult == 2)
                {
                    this.Cancel = true;
                    this.Update_LabelMessage("Cancel by User", Color.Red);
                }
                else if (nResult == 3)
                {
                    this.m_EmptyFail = true;
                    this.Update_LabelMessage("Empty or Fail", Color.Red);
                }
            }
            this.Update_StartButton(false);
            this.Update_StopButton(false);
            this.Update_ClearButton(true);
        }

        /// <summary>
        /// Cancels the worker, waits for it, disposes it and sets the field to null, then forces a
        /// garbage collection. StartProcess, StopProcess and DeviceInfoEnd use StartWorker, so this
        /// is for a unit that will not run again.
        /// </summary>
        public void KillMe()
        {
            if (this.StartWorker != null)
            {
                this.StartWorker.CancelAsync();
                while (this.StartWorker.IsBusy)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                this.StartWorker.Dispose();
                this.StartWorker = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// Idempotent: it creates and places the label only when none exists. It does not remove a
        /// progress bar, so callers that need the cell clear remove the bar first.
        /// </summary>
        private void Update_TableLayoutPanelUnit_LabelMessage_Add()
        {
            this.tableLayoutPanelUnit.Invoke(new EventHandler((a, e) =>
            {
                if (this.m_LabelMessage == null)
                {
                    this.m_LabelMessage = new Label();
                    this.m_LabelMessage.Name = "labelMessage" + this.m_UnitNumber;
                    this.m_LabelMessage.Dock = DockStyle.Fill;
                    this.m_LabelMessage.Font = new Font("Arial", 9f, FontStyle.Bold);
                    this.m_LabelMessage.Margin = new Padding(0);
                    this.m_LabelMessage.TextAlign = ContentAlignment.MiddleCenter;
                    this.tableLayoutPanelUnit.Controls.Add(this.m_LabelMessage, 1, this.m_LabelMessageRowIndex);
                    this.tableLayoutPanelUnit.SetColumnSpan(this.m_LabelMessage, 3);
                }
            }));
        }

        private void Update_TableLayoutPanelUnit_LabelMessage_Remove()
        {
            this.tableLayoutPanelUnit.Invoke(new EventHandler((a, e) =>
            {
                if (this.m_LabelMessage != null)
                {
                    this.tableLayoutPanelUnit.Controls.Remove(this.m_LabelMessage);
                    this.m_LabelMessage.Dispose();
                    this.m_LabelMessage = null;
                }
            }));
        }

        /// <summary>
        /// Builds the bar only once. The nested label removal runs directly, because it is already
        /// on the UI thread inside this Invoke.
        /// </summary>
        private void Update_TableLayoutPanelUnit_ProgressBar_Add()
        {
            this.tableLayoutPanelUnit.Invoke(new EventHandler((a, e) =>
            {
                if (this.m_ProgressBar == null)
                {
                    this.Update_TableLayoutPanelUnit_LabelMessage_Remove();
                    this.m_ProgressBar = new ProgressBar();
                    this.m_ProgressBar.Dock = DockStyle.Fill;
                    this.m_ProgressBar.Name = "progressBar" + this.m_UnitNumber;
                    this.m_ProgressBar.Style = ProgressBarStyle.Continuous;
                    this.m_ProgressBar.Margin = new Padding(3, 0, 3, 0);
                    this.m_ProgressBar.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    // The range 0 to 10000 holds hundredths of a percent; for example, 5000 is
                    // half done and 10000 is complete.
                    this.m_ProgressBar.Maximum = 10000;
                    this.m_ProgressBar.Minimum = 0;
                    this.m_ProgressBar.Step = 1;
                    this.tableLayoutPanelUnit.Controls.Add(this.m_ProgressBar, 1, this.m_LabelMessageRowIndex);
                    this.tableLayoutPanelUnit.SetColumnSpan(this.m_ProgressBar, 3);
                }
            }));
        }

        private void Update_TableLayoutPanelUnit_ProgressBar_Remove()
        {
            this.tableLayoutPanelUnit.Invoke(new EventHandler((a, e) =>
            {
                if (this.m_ProgressBar != null)
                {
                    this.tableLayoutPanelUnit.Controls.Remove(this.m_ProgressBar);
                    this.m_ProgressBar.Dispose();
                    this.m_ProgressBar = null;
                }
            }));
        }

        /// <summary>
        /// Unlike the public Model, Serial, Capacity and Firmware setters, these helpers neither
        /// trim nor store into the m_ fields. They change only the shown text, which
        /// DeviceInfoBegin then checks.
        /// </summary>
        private void Update_Model(string sText)
        {
            this.textBoxModel.Invoke(new EventHandler((a, e) =>
            {
                this.textBoxModel.Text = sText;
            }));
        }

        private void Update_Serial(string sText)
        {
            this.textBoxSerial.Invoke(new EventHandler((a, e) =>
            {
                this.textBoxSerial.Text = sText;
            }));
        }

        private void Update_Capacity(string sText)
        {
            this.textBoxCapacity.Invoke(new EventHandler((a, e) =>
            {
                this.textBoxCapacity.Text = sText;
            }));
        }

        private void Update_Firmware(string sText)
        {
            this.textBoxFirmware.Invoke(new EventHandler((a, e) =>
            {
                this.textBoxFirmware.Text = sText;
            }));
        }

        private void Update_TransferType(string sText)
        {
            this.labelTransferType.Invoke(new EventHandler((a, e) =>
            {
                this.labelTransferType.Text = sText;
            }));
        }

        private void Update_Progress(string sText)
        {
            // The label sits in the detached hidden panel and is not visible, so this check skips
            // the Invoke.
            if (this.labelProgress.Visible)
            {
                this.labelProgress.Invoke(new EventHandler((a, e) =>
                {
                    this.labelProgress.Text = sText;
                }));
            }
        }

        /// <summary>
        /// An empty value also clears SelectedIndex to -1, so EraseType reads as no mode; any other
        /// value sets the shown text.
        /// </summary>
        private void Update_EraseMode(string sText)
        {
            this.comboBoxEraseMode.Invoke(new EventHandler((a, e) =>
            {
                if (string.IsNullOrEmpty(sText))
                {
                    this.comboBoxEraseMode.SelectedIndex = -1;
                }
                this.comboBoxEraseMode.Text = sText;
            }));
        }

        /// <summary>
        /// Invokes on the label itself, so callers check that m_LabelMessage exists before calling.
        /// </summary>
        private void Update_LabelMessage(string sText, Color fColor)
        {
            this.m_LabelMessage.Invoke(new EventHandler((a, e) =>
            {
                this.m_LabelMessage.ForeColor = fColor;
                this.m_LabelMessage.Text = sText;
            }));
        }

        private void Update_StartButton(bool bValue)
        {
            // The buttons are created invisible and live in the detached panel, so these helpers
            // change nothing while they stay hidden.
            if (this.btStart.Visible)
            {
                this.btStart.Invoke(new EventHandler((a, e) =>
                {
                    this.btStart.Enabled = bValue;
                }));
            }
        }

        private void Update_StopButton(bool bValue)
        {
            if (this.btStop.Visible)
            {
                this.btStop.Invoke(new EventHandler((a, e) =>
                {
                    this.btStop.Enabled = bValue;
                }));
            }
        }

        private void Update_ClearButton(bool bValue)
        {
            if (this.btClear.Visible)
            {
                this.btClear.Invoke(new EventHandler((a, e) =>
                {
                    this.btClear.Enabled = bValue;
                }));
            }
        }

        /// <summary>
        /// Puts up the message label before starting, so the worker's first PowerOn message has
        /// somewhere to go.
        /// </summary>
        private void StartWorkerBegin()
        {
            this.Update_TableLayoutPanelUnit_LabelMessage_Add();
            this.StartWorker.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker normally raises this on the thread that started it. The InvokeRequired
        /// branch marshals the percentage when that was not the UI thread.
        /// </summary>
        private void StartWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(this.StartWorkerProgressChangedHandler, new object[] { e.ProgressPercentage });
                return;
            }
            this.StartWorkerProgressChangedHandler(e.ProgressPercentage);
        }

        /// <summary>
        /// Any exception from the completion handler, such as Invoke on a control already disposed,
        /// is caught and dropped here.
        /// </summary>
        private void StartWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(this.StartWorkerRunWorkerCompletedHandler);
                }
                else
                {
                    this.StartWorkerRunWorkerCompletedHandler();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Polls the shared flags in a loop until cancellation, Cancel, Success or Failed ends it.
        /// Only the Progress branch sleeps between passes.
        /// </summary>
        private void StartWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool running = true;
            while (running)
            {
                // PowerOn takes precedence over everything else. It rewrites the message on each
                // pass, and Progress is not reported meanwhile.
                if (this.m_PowerOn)
                {
                    this.SetLabelMessage("Power on and wait...");
                }
                else if (this.m_Progress)
                {
                    if (this.m_ProgressNumber != 0)
                    {
                        // Only the fraction of the current pass is reported. For example, with a
                        // total of 600 and 900 done, the remainder is 300 and the report is
                        // 300/600*10000 = 5000.
                        float remainder = this.m_ProgressedNumber % this.m_ProgressNumber;
                        Thread.Sleep(10);
                        this.StartWorker.ReportProgress((int)(remainder / this.m_ProgressNumber * 10000f));
                    }
                }
                else
                {
                    // Cancel is checked only when neither PowerOn nor Progress is set. It returns
                    // at once without setting e.Cancel.
                    if (this.m_Cancel)
                    {
                        if (this.StartWorker.WorkerSupportsCancellation)
                        {
                            this.StartWorker.CancelAsync();
                        }
                        running = false;
                        return;
                    }
                    if (this.m_Success)
                    {
                        running = false;
                    }
                    else if (this.m_Failed)
                    {
                        running = false;
                    }
                }
                // Checked after every pass, so a CancelAsync from Stop, StopProcess or
                // DeviceInfoEnd ends the loop even while PowerOn or Progress is still set.
                if (this.StartWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the done-to-total ratio as a percentage; for example, 250 of 1000 shows 25.0%. A
        /// zero total leaves the label unchanged.
        /// </summary>
        private void SetLabelProgress()
        {
            this.labelProgress.Invoke(new EventHandler((a, e) =>
            {
                if (this.m_ProgressNumber != 0)
                {
                    decimal percent = (decimal)this.m_ProgressedNumber / this.m_ProgressNumber;
                    percent *= 100;
                    this.labelProgress.Text = percent.ToString("00.0") + "%";
                }
            }));
        }

        /// <summary>
        /// Appends a percent sign to the given text, so "45" shows as 45%.
        /// </summary>
        private void SetLabelProgress(string sMsg)
        {
            this.labelProgress.Invoke(new EventHandler((a, e) =>
            {
                this.labelProgress.Text = sMsg + "%";
            }));
        }

        private void SetLabelProgress(int nProgress)
        {
            // As in Update_Progress: the hidden label has no window handle to invoke on.
            if (!this.labelProgress.Visible)
            {
                return;
            }
            this.labelProgress.Invoke(new EventHandler((a, e) =>
            {
                // Converts hundredths to a percentage, so 4567 becomes 45.67 and shows as 45.7%.
                decimal percent = nProgress / 100m;
                this.labelProgress.Text = percent.ToString("00.0") + "%";
            }));
        }

        /// <summary>
        /// Paints the bar's value as a percentage, Value/100, near the centre of the bar, using the
        /// bar's own Graphics.
        /// </summary>
        private void UpdateProgressBar()
        {
            this.m_ProgressBar.Invoke(new EventHandler((a, e) =>
            {
                decimal percent = this.m_ProgressBar.Value;
                percent /= 100;
                this.m_ProgressBar.CreateGraphics().DrawString(percent.ToString("00.0") + "%", new Font("Arial", 10.25f, FontStyle.Bold), Brushes.Red, new PointF(this.m_ProgressBar.Width / 2 - 15, this.m_ProgressBar.Height / 2 - 7));
            }));
        }

        /// <summary>
        /// Once the worker ends, only Clear is offered. When done equals total, the progress label
        /// is set to 100.
        /// </summary>
        private void StartWorkerRunWorkerCompleted()
        {
            this.Update_StartButton(false);
            this.Update_StopButton(false);
            this.Update_ClearButton(true);
            if (this.m_ProgressedNumber == this.m_ProgressNumber)
            {
                this.Update_Progress("100");
            }
        }

        /// <summary>
        /// When the bar is missing, this report only creates it and is dropped. Later reports set
        /// Value directly, and that value must lie within 0 to 10000.
        /// </summary>
        private void StartWorkerProgressChanged(int nProgress)
        {
            if (this.m_ProgressBar == null)
            {
                this.Update_TableLayoutPanelUnit_ProgressBar_Add();
                return;
            }
            this.m_ProgressBar.Value = nProgress;
            this.SetLabelProgress(nProgress);
        }

        /// <summary>
        /// Listener for a Clear click. It is given the unit that was cleared.
        /// </summary>
        public delegate void ClearBegin(EraseUnit pEraseUnit);

        private delegate void Clear_Callback(bool bEnabled);

        public delegate void DeviceInfoBeginDelegate();

        /// <summary>
        /// Listener for a Start click. It returns true when the start was accepted.
        /// </summary>
        public delegate bool ExcuteBegin(EraseUnit pEraseUnit);

        /// <summary>
        /// Listener type for the device-info request event.
        /// </summary>
        public delegate void GetDeviceInfoBegin(EraseUnit pEraseUnit);

        /// <summary>
        /// Field layout of the RichEdit PARAFORMAT2 structure, passed by reference to SendMessage.
        /// rgxTabs must marshal as exactly 32 ints so the sizes and offsets of the later fields
        /// match.
        /// </summary>
        public struct PARAFORMAT
        {
            public int cbSize;
            public uint dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;
            public int dySpaceBefore;
            public int dySpaceAfter;
            public int dyLineSpacing;
            public short sStyle;
            public byte bLineSpacingRule;
            public byte bOutlineLevel;
            public short wShadingWeight;
            public short wShadingStyle;
            public short wNumberingStart;
            public short wNumberingStyle;
            public short wNumberingTab;
            public short wBorderSpace;
            public short wBorderWidth;
            public short wBorders;
        }

        /// <summary>
        /// Matches StartWorkerProgressChanged so that the percentage can be passed through Invoke.
        /// </summary>
        private delegate void StartWorkerProgressChangedDelegate(int percent);

        private delegate void StartWorkerRunWorkerCompletedDelegate();

        /// <summary>
        /// Listener for a Stop click. It returns true when the stop was accepted.
        /// </summary>
        public delegate bool StopBegin(EraseUnit pEraseUnit);
    }
}

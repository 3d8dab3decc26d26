/*
 * Shows a grid of erase units, one row per machine and port, and keeps it current as units start,
 * report progress and finish. Init must run once after construction: it builds the rows and the
 * filter lists. After that, the Set... and Clear methods take an EraseUnit that carries its own
 * grid row, while the DeviceInfo... methods take a row or machine/port strings and find the
 * matching row here by comparing its Machine and Port cells. Each row owns a Stopwatch in its Tag,
 * restarted when a unit starts and stopped when a result arrives, and a one-second timer per row
 * copies the running time into ElapsedTime. The five combo boxes hide every row that fails any
 * chosen filter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;

using EraseUnitForm;

namespace DeviceListForm
{
    public class DeviceListForm : UserControl
    {
        /// <summary>
        /// Stays null until Init creates the container that owns the per-row timers. Dispose
        /// disposes only what has been added here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The Name of each column is the string key used by every Cells["..."] lookup in this
        /// class. Each row's Tag holds that row's Stopwatch once Init has run.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewDevice;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ComboBox comboBoxMachine;
        private System.Windows.Forms.ComboBox comboBoxChannel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxExecuteModeFilter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.ComboBox comboBoxResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn Machine;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn EraseMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Interface;
        private System.Windows.Forms.DataGridViewTextBoxColumn Model;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Capacity;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sectors;
        private System.Windows.Forms.DataGridViewTextBoxColumn Firmware;
        private System.Windows.Forms.DataGridViewTextBoxColumn Step;
        private System.Windows.Forms.DataGridViewTextBoxColumn Progress;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ElapsedTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn SummaryIndex;

        /// <summary>
        /// These are static, so they are shared by every instance, and each Init call overwrites
        /// them for all of them. The defaults give 120 / 1 = 120 ports for one machine.
        /// </summary>
        private static int m_TotalDeviceMax = 120;
        private static int m_MachineMax = 1;
        /// <summary>
        /// Integer division: ports per machine. For example, Init(2, 120) gives 60, and Init(7,
        /// 120) gives 17, so it builds 7 × 17 = 119 rows.
        /// </summary>
        private static int m_PortsMax = m_TotalDeviceMax / m_MachineMax;

        #region 公開函數
        public void ReceiveStart()
        {

        }

        public void ReceiveStop()
        {

        }

        public void ReceiveClear()
        {

        }

        /// <summary>
        /// Blanks every data cell of the unit's row and stops and zeroes its Stopwatch. The per-row
        /// timer then writes nothing, because it skips a zero elapsed time. The guard requires
        /// UnitNumber of at least 1, and the computed index is not used for the lookup, since the
        /// unit supplies the row itself. The Result cell's colour is left as it was.
        /// </summary>
        public void Clear(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                if (pEraseUnit.Row.Tag != null)
                {
                    Stopwatch pStopwatch = (Stopwatch)pEraseUnit.Row.Tag;
                    pStopwatch.Stop();
                    pStopwatch.Reset();
                }
                pEraseUnit.Row.Cells["EraseMode"].Value = string.Empty;
                pEraseUnit.Row.Cells["Interface"].Value = string.Empty;
                pEraseUnit.Row.Cells["Model"].Value = string.Empty;
                pEraseUnit.Row.Cells["SerialNumber"].Value = string.Empty;
                pEraseUnit.Row.Cells["Firmware"].Value = string.Empty;
                pEraseUnit.Row.Cells["Capacity"].Value = string.Empty;
                pEraseUnit.Row.Cells["Sectors"].Value = string.Empty;
                pEraseUnit.Row.Cells["Step"].Value = string.Empty;
                pEraseUnit.Row.Cells["Progress"].Value = string.Empty;
                pEraseUnit.Row.Cells["Result"].Value = string.Empty;
                pEraseUnit.Row.Cells["StartTime"].Value = string.Empty;
                pEraseUnit.Row.Cells["ElapsedTime"].Value = string.Empty;
                pEraseUnit.Row.Cells["EndTime"].Value = string.Empty;
            }
        }

        /// <summary>
        /// Copies the unit's identity fields into its row. A sector count of 0 shows as an empty
        /// Sectors cell rather than "0", while Capacity is written either way.
        /// </summary>
        public void SetDeviceInfo(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                pEraseUnit.Row.Cells["EraseMode"].Value = pEraseUnit.EraseTypeText;
                pEraseUnit.Row.Cells["Interface"].Value = pEraseUnit.TransferType;
                pEraseUnit.Row.Cells["Model"].Value = pEraseUnit.Model;
                pEraseUnit.Row.Cells["SerialNumber"].Value = pEraseUnit.Serial;
                pEraseUnit.Row.Cells["Firmware"].Value = pEraseUnit.Firmware;
                pEraseUnit.Row.Cells["Capacity"].Value = pEraseUnit.Capacity;
                if (pEraseUnit.CapacitySectors == 0)
                {
                    pEraseUnit.Row.Cells["Sectors"].Value = "";
                }
                else
                {
                    pEraseUnit.Row.Cells["Sectors"].Value = pEraseUnit.CapacitySectors.ToString();
                }
            }
        }

        /// <summary>
        /// Capacity and Sectors are shown only together. When the sector count is 0, both cells are
        /// blanked, so a capacity value never appears without its sector count.
        /// </summary>
        public void SetCapacityInfo(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                if (pEraseUnit.CapacitySectors == 0)
                {
                    pEraseUnit.Row.Cells["Sectors"].Value = "";
                    pEraseUnit.Row.Cells["Capacity"].Value = "";
                }
                else
                {
                    pEraseUnit.Row.Cells["Sectors"].Value = pEraseUnit.CapacitySectors.ToString();
                    pEraseUnit.Row.Cells["Capacity"].Value = pEraseUnit.Capacity;
                }
            }
        }

        /// <summary>
        /// Maps the numeric result to text and colour: 0 gives Fail (red), 1 gives Pass (green) and
        /// also forces Progress to "100%", 2 gives Cancel by User (red), and 3 gives Empty or Fail
        /// (red). Any other code resets the colour to black but keeps the old text. Unlike
        /// SetDeviceStatus, this sets neither EndTime nor ElapsedTime and doesn't stop the
        /// Stopwatch.
        /// </summary>
        public void SetDeviceResult(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Black;
                if (pEraseUnit.Result == 0)
                {
                    pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                    pEraseUnit.Row.Cells["Result"].Value = "Fail";
                }
                else if (pEraseUnit.Result == 1)
                {
                    pEraseUnit.Row.Cells["Progress"].Value = "100%";
                    pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Green;
                    pEraseUnit.Row.Cells["Result"].Value = "Pass";
                }
                else if (pEraseUnit.Result == 2)
                {
                    pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                    pEraseUnit.Row.Cells["Result"].Value = "Cancel by User";
                }
                else if (pEraseUnit.Result == 3)
                {
                    pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                    pEraseUnit.Row.Cells["Result"].Value = "Empty or Fail";
                }
            }
        }

        /// <summary>
        /// Stamps the start time and restarts the row's Stopwatch from zero. The per-row timer then
        /// begins showing a running ElapsedTime on its next tick.
        /// </summary>
        public void SetDeviceStart(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                // In a .NET custom format, "/" is replaced by the current culture's date
                // separator, so the text can vary between machines.
                pEraseUnit.Row.Cells["StartTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                if (pEraseUnit.Row.Tag != null)
                {
                    Stopwatch pStopwatch = (Stopwatch)pEraseUnit.Row.Tag;
                    pStopwatch.Stop();
                    pStopwatch.Reset();
                    pStopwatch.Start();
                }
            }
        }

        /// <summary>
        /// Updates Step and Progress from the unit's counters. When Result is no longer -1, it also
        /// finishes the row: it sets EndTime, freezes ElapsedTime and shows the result the same way
        /// SetDeviceResult does.
        /// </summary>
        public void SetDeviceStatus(EraseUnit pEraseUnit)
        {
            int nIndex = pEraseUnit.UnitNumber - 1;
            if (nIndex >= 0)
            {
                // A zero ProgressNumber skips the progress update entirely, which also avoids
                // dividing by zero.
                if (pEraseUnit.ProgressNumber != 0)
                {
                    // Step is the 1-based step in progress, and Progress is how far through that
                    // step the unit is. For example, 250 of 100 per step gives dStep 2.5. Its
                    // whole part is 2, and the remainder of 50 bumps it to 3. The percentage is
                    // 250 % 100 = 50, shown as "50.00%". An exact 300 gives step 3 and "00.00%".
                    decimal dStep = (decimal)pEraseUnit.ProgressedNumber / pEraseUnit.ProgressNumber;
                    ulong nStep = (ulong)dStep;
                    if (pEraseUnit.ProgressedNumber % pEraseUnit.ProgressNumber > 0)
                    {
                        nStep++;
                    }
                    decimal dProgress = (((dStep * 100) % 100));
                    pEraseUnit.Row.Cells["Step"].Value = nStep;
                    pEraseUnit.Row.Cells["Progress"].Value = dProgress.ToString("00.00") + "%";
                }
                // While Result is -1, the unit counts as still running, so only progress changes.
                if (pEraseUnit.Result != -1)
                {
                    // A unit that never got a StartTime gets no EndTime or ElapsedTime here. This
                    // keeps end stamps only on units that actually started.
                    if (pEraseUnit.Row.Cells["StartTime"].Value != null && pEraseUnit.Row.Cells["StartTime"].Value.ToString().Length > 0)
                    {
                        pEraseUnit.Row.Cells["EndTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        if (pEraseUnit.Row.Tag != null)
                        {
                            Stopwatch pStopwatch = (Stopwatch)pEraseUnit.Row.Tag;
                            // Stopping without resetting freezes Elapsed. Later timer ticks
                            // therefore keep rewriting this same final value instead of counting
                            // on.
                            pStopwatch.Stop();
                            TimeSpan ts = pStopwatch.Elapsed;
                            // The format is days:hours:minutes:seconds.hundredths. For example, 1
                            // h 2 min 3.456 s gives "00:01:02:03.45".
                            string text = String.Format("{0:00}:{1:00}:{2:00}:{3:00}.{4:00}",
                            ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
                            pEraseUnit.Row.Cells["ElapsedTime"].Value = text;
                        }
                    }
                    pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Black;
                    if (pEraseUnit.Result == 0)
                    {
                        pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                        pEraseUnit.Row.Cells["Result"].Value = "Fail";
                    }
                    else if (pEraseUnit.Result == 1)
                    {
                        // This runs after the computed percentage above, so a Pass always ends
                        // showing "100%" whatever the counters said.
                        pEraseUnit.Row.Cells["Progress"].Value = "100%";
                        pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Green;
                        pEraseUnit.Row.Cells["Result"].Value = "Pass";
                    }
                    else if (pEraseUnit.Result == 2)
                    {
                        pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                        pEraseUnit.Row.Cells["Result"].Value = "Cancel by User";
                    }
                    else if (pEraseUnit.Result == 3)
                    {
                        pEraseUnit.Row.Cells["Result"].Style.ForeColor = Color.Red;
                        pEraseUnit.Row.Cells["Result"].Value = "Empty or Fail";
                    }
                }
            }
        }
        #endregion
        #region 公開函數#2
        /// <summary>
        /// Centres each column header. The per-column header style takes precedence over the
        /// grid-wide MiddleRight header default set in InitializeComponent.
        /// </summary>
        public DeviceListForm()
        {
            InitializeComponent();
            foreach (DataGridViewColumn dgvColumn in this.dataGridViewDevice.Columns)
            {
                dgvColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// Builds the filter lists and the machine/port rows. It adds items and rows without
        /// clearing them, so it is meant to be called once. nMachineMax must be non-zero, because
        /// it divides the total. The Machine list offers 1 to 5 and the Channel list offers "S" and
        /// 1 to 59, whatever the counts passed in.
        /// </summary>
        public void Init(int nMachineMax, int nTotalDeviceMax)
        {
            m_TotalDeviceMax = nTotalDeviceMax;
            m_MachineMax = nMachineMax;
            m_PortsMax = m_TotalDeviceMax / m_MachineMax;
            this.comboBoxMachine.Items.Add("ALL");
            for (int i = 1; i <= 5; i++)
            {
                this.comboBoxMachine.Items.Add(i);
            }

            this.comboBoxChannel.Items.Add("ALL");
            this.comboBoxChannel.Items.Add("S");
            for (int i = 1; i <= 59; i++)
            {
                this.comboBoxChannel.Items.Add(i);
            }

            this.comboBoxType.Items.Add("ALL");
            this.comboBoxType.Items.Add("SATA I");
            this.comboBoxType.Items.Add("SATA II");
            this.comboBoxType.Items.Add("IDE I");
            this.comboBoxType.Items.Add("IDE II");

            this.comboBoxResult.Items.Add("ALL");
            this.comboBoxResult.Items.Add("Pass");
            this.comboBoxResult.Items.Add("Fail");

            DataGridViewRow row;
            string strPort;
            string strInterface = "";
            string strEraseMode = "";
            // The new container owns every timer created below, so Dispose stops and releases them
            // with the control.
            this.components = new System.ComponentModel.Container();
            for (int i = 1; i <= m_MachineMax; i++)
            {
                for (int j = 1; j <= m_PortsMax; j++)
                {
                    row = new DataGridViewRow();
                    // Port labels: machine 1 starts with "S", and its later ports are numbered
                    // from 1 (j = 2 gives "1"). Other machines number their ports from 1 straight
                    // away. With 60 ports per machine, machine 1 shows S, 1 to 59 and machine 2
                    // shows 1 to 60.
                    if (i == 1)
                    {
                        if (j == 1)
                        {
                            strPort = "S";
                        }
                        else
                        {
                            strPort = (j - 1).ToString();
                        }
                    }
                    else
                    {
                        strPort = j.ToString();
                    }

                    // Cells are filled in column order: Machine gets the int i, then Port,
                    // EraseMode and Interface, with the later cells starting as empty strings.
                    // Because Machine holds an int, the filters compare it through ToString.
                    // Starting with "" rather than null lets DeviceInfoEnd call ToString on Result
                    // and EndTime safely.
                    row.CreateCells(
                        this.dataGridViewDevice,
                        i,
                        strPort,
                        strEraseMode,
                        strInterface,
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "");

                    // Each row gets a Stopwatch in Tag and a 1-second UI timer that points back at
                    // the row. The timers are added to components, so Dispose stops them.
                    if (row.Tag == null)
                    {
                        System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer(this.components);
                        pTimer.Tag = row;
                        pTimer.Interval = 1000;
                        pTimer.Tick += new EventHandler(ElapsedTime_Tick);
                        pTimer.Start();

                        Stopwatch pStopwatch = new Stopwatch();
                        row.Tag = pStopwatch;
                    }
                    this.dataGridViewDevice.Rows.Add(row);
                }

            }
            // Setting these indexes raises SelectedIndexChanged, so the filter runs once the rows
            // exist. With each combo on its first entry, all rows stay visible whenever that entry
            // is "ALL".
            this.comboBoxMachine.SelectedIndex = 0;
            this.comboBoxChannel.SelectedIndex = 0;
            this.comboBoxType.SelectedIndex = 0;
            this.cbxExecuteModeFilter.SelectedIndex = 0;
            this.comboBoxResult.SelectedIndex = 0;


        }

        /// <summary>
        /// Returns null for an index outside the grid instead of throwing, so callers must check
        /// for null.
        /// </summary>
        public DataGridViewRow Row(int nRowIndex)
        {
            if (nRowIndex >= 0 && nRowIndex < this.dataGridViewDevice.Rows.Count)
            {
                return this.dataGridViewDevice.Rows[nRowIndex];
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty collection, while the grid has no rows, for example before
        /// Init.
        /// </summary>
        public DataGridViewRowCollection Rows()
        {
            if (this.dataGridViewDevice.Rows.Count > 0)
            {
                return this.dataGridViewDevice.Rows;
            }
            return null;
        }

        /// <summary>
        /// Shared handler for all five combo boxes. It recomputes the Visible flag of every row, so
        /// a row shows only when all five criteria match.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strMachine = this.comboBoxMachine.Text;
            string strChannel = this.comboBoxChannel.Text;
            string strType = this.comboBoxType.Text;
            string strMode = this.cbxExecuteModeFilter.Text;
            string strResult = this.comboBoxResult.Text;

            bool blMachine = false;
            bool blChannel = false;
            bool blType = false;
            bool blMode = false;
            bool blResult = false;
            // "ALL" matches every row for that criterion. Any other choice must equal the cell's
            // ToString() exactly, the Result without regard to case ("Fail" matches the machine's
            // "FAIL"). Because of this, a Result filter of "Fail" does not match "Cancel by User"
            // or "Empty or Fail".
            if (strMachine == "ALL")
            {
                blMachine = true;
            }
            if (strChannel == "ALL")
            {
                blChannel = true;
            }
            if (strType == "ALL")
            {
                blType = true;
            }
            if (strMode == "ALL")
            {
                blMode = true;
            }
            if (strResult == "ALL")
            {
                blResult = true;
            }

            // A row whose cell Value is null can never match a criterion other than "ALL".
            foreach (DataGridViewRow row in this.dataGridViewDevice.Rows)
            {
                bool blEqMachine = blMachine, blEqChannel = blChannel,
                    blEqType = blType, blEqMode = blMode, blEqResult = blResult;
                if (!blEqMachine && row.Cells["Machine"].Value != null
                    && row.Cells["Machine"].Value.ToString() == strMachine)
                {
                    blEqMachine = true;
                }
                if (!blEqChannel && row.Cells["Port"].Value != null
                    && row.Cells["Port"].Value.ToString() == strChannel)
                {
                    blEqChannel = true;
                }
                if (!blEqType && row.Cells["Interface"].Value != null
                    && row.Cells["Interface"].Value.ToString() == strType)
                {
                    blEqType = true;
                }
                if (!blEqMode && row.Cells["EraseMode"].Value != null
                    && row.Cells["EraseMode"].Value.ToString() == strMode)
                {
                    blEqMode = true;
                }
                if (!blEqResult && row.Cells["Result"].Value != null
                    && String.Compare(row.Cells["Result"].Value.ToString(), strResult, true) == 0)
                {
                    blEqResult = true;
                }
                if (blEqMachine == true
                    && blEqChannel != false
                    && blEqType != false
                    && blEqMode != false
                    && blEqResult != false)
                {
                    row.Visible = true;
                }
                else
                {
                    row.Visible = false;
                }
            }
        }

        /// <summary>
        /// One handler serves every row's timer. The timer's Tag leads to the row, and the row's
        /// Tag leads to its Stopwatch. It is static because it needs no instance state.
        /// </summary>
        private static void ElapsedTime_Tick(object Object, EventArgs EventArgs)
        {
            System.Windows.Forms.Timer pTimer = (System.Windows.Forms.Timer)Object;
            DataGridViewRow dgvRow = (DataGridViewRow)pTimer.Tag;
            Stopwatch pStopwatch = (Stopwatch)dgvRow.Tag;
            TimeSpan ts = pStopwatch.Elapsed;
            // A zero elapsed time, meaning a Stopwatch that was reset and not restarted, writes
            // nothing. This way a cleared row keeps its blank ElapsedTime instead of showing
            // "00:00:00:00.00" every second.
            if (ts.Ticks != 0)
            {
                String text = String.Format("{0:00}:{1:00}:{2:00}:{3:00}.{4:00}",
                    ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
                dgvRow.Cells["ElapsedTime"].Value = text;
            }
        }

        /// <summary>
        /// Finds the row with the same Machine and Port text as pRow and copies the device fields
        /// and StartTime from it. It clears ElapsedTime, Result and EndTime and leaves Step and
        /// Progress alone. It then reruns the filter and restarts that row's Stopwatch. pRow's
        /// Machine and Port values must be non-null, or ToString throws. If no row matches, nothing
        /// else happens.
        /// </summary>
        public void DeviceInfoBegin(DataGridViewRow pRow)
        {
            DataGridViewRow rowPtr = null;
            string sMachineA = pRow.Cells["Machine"].Value.ToString();
            string sPortA = pRow.Cells["Port"].Value.ToString();
            int i;
            string sMachineB;
            string sPortB;
            for (i = 0; i < this.dataGridViewDevice.Rows.Count; i++)
            {
                sMachineB = this.dataGridViewDevice.Rows[i].Cells["Machine"].Value.ToString();
                sPortB = this.dataGridViewDevice.Rows[i].Cells["Port"].Value.ToString();
                // Only the first matching row is updated, because of the break below.
                if (sMachineA == sMachineB && sPortA == sPortB)
                {
                    this.dataGridViewDevice.Rows[i].Cells["EraseMode"].Value = pRow.Cells["EraseMode"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["Interface"].Value = pRow.Cells["Interface"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["Model"].Value = pRow.Cells["Model"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["SerialNumber"].Value = pRow.Cells["SerialNumber"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["Firmware"].Value = pRow.Cells["Firmware"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["Capacity"].Value = pRow.Cells["Capacity"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["Sectors"].Value = pRow.Cells["Sectors"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["StartTime"].Value = pRow.Cells["StartTime"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["ElapsedTime"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Result"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["EndTime"].Value = "";
                    rowPtr = this.dataGridViewDevice.Rows[i];
                    break;
                }
            }
            if (rowPtr == null)
            {
                return;
            }

            // The copied values may change whether the row passes the filters. Setting
            // SelectedIndex to a different value raises SelectedIndexChanged, so briefly moving
            // one combo away and back reruns the filter twice and leaves the selection unchanged.
            int nMachineIndex = this.comboBoxMachine.SelectedIndex;
            int nChannelIndex = this.comboBoxChannel.SelectedIndex;
            int nTypeIndex = this.comboBoxType.SelectedIndex;
            int nModeIndex = this.cbxExecuteModeFilter.SelectedIndex;
            int nResultIndex = this.comboBoxResult.SelectedIndex;

            // The checks run in order, and only the first one that applies is used. A combo on its
            // last item is bounced through index 0; otherwise a combo on index 0 is bounced
            // through index 1. If every combo sits strictly between its first and last items, no
            // bounce happens and the filter is not rerun here.
            if (nMachineIndex == this.comboBoxMachine.Items.Count - 1)
            {
                this.comboBoxMachine.SelectedIndex = 0;
                this.comboBoxMachine.SelectedIndex = nMachineIndex;
            }
            else if (nChannelIndex == this.comboBoxChannel.Items.Count - 1)
            {
                this.comboBoxChannel.SelectedIndex = 0;
                this.comboBoxChannel.SelectedIndex = nChannelIndex;
            }
            else if (nTypeIndex == this.comboBoxType.Items.Count - 1)
            {
                this.comboBoxType.SelectedIndex = 0;
                this.comboBoxType.SelectedIndex = nTypeIndex;
            }
            else if (nModeIndex == this.cbxExecuteModeFilter.Items.Count - 1)
            {
                this.cbxExecuteModeFilter.SelectedIndex = 0;
                this.cbxExecuteModeFilter.SelectedIndex = nModeIndex;
            }
            else if (nResultIndex == this.comboBoxResult.Items.Count - 1)
            {
                this.comboBoxResult.SelectedIndex = 0;
                this.comboBoxResult.SelectedIndex = nResultIndex;
            }
            else if (nMachineIndex == 0)
            {
                this.comboBoxMachine.SelectedIndex = 1;
                this.comboBoxMachine.SelectedIndex = 0;
            }
            else if (nChannelIndex == 0)
            {
                this.comboBoxChannel.SelectedIndex = 1;
                this.comboBoxChannel.SelectedIndex = 0;
            }
            else if (nTypeIndex == 0)
            {
                this.comboBoxType.SelectedIndex = 1;
                this.comboBoxType.SelectedIndex = 0;
            }
            else if (nModeIndex == 0)
            {
                this.cbxExecuteModeFilter.SelectedIndex = 1;
                this.cbxExecuteModeFilter.SelectedIndex = 0;
            }
            else if (nResultIndex == 0)
            {
                this.comboBoxResult.SelectedIndex = 1;
                this.comboBoxResult.SelectedIndex = 0;
            }

            // Rows built by Init already have a Stopwatch, so this branch only creates a timer and
            // Stopwatch for a row that lacks one.
            if (rowPtr.Tag == null)
            {
                System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer();
                pTimer.Tag = rowPtr;
                pTimer.Interval = 1000;
                pTimer.Tick += new EventHandler(ElapsedTime_Tick);
                pTimer.Start();

                Stopwatch pStopwatch = new Stopwatch();
                rowPtr.Tag = pStopwatch;
            }

            Stopwatch stopwatch = (Stopwatch)rowPtr.Tag;
            stopwatch.Stop();
            stopwatch.Reset();
            stopwatch.Start();
        }

        /// <summary>
        /// Finishes the row that matches pRow's Machine and Port. It stops the Stopwatch and writes
        /// the final ElapsedTime into both this row and pRow. It then fills Result and EndTime from
        /// pRow only where this row's cells are still empty, so values already set through
        /// SetDeviceStatus or SetDeviceResult win. The matching row's Tag must hold a Stopwatch,
        /// and its Result and EndTime values must be non-null.
        /// </summary>
        public void DeviceInfoEnd(DataGridViewRow pRow)
        {
            string sMachineA = pRow.Cells["Machine"].Value.ToString();
            string sPortA = pRow.Cells["Port"].Value.ToString();
            for (int i = 0; i < this.dataGridViewDevice.Rows.Count; i++)
            {
                string sMachineB = this.dataGridViewDevice.Rows[i].Cells["Machine"].Value.ToString();
                string sPortB = this.dataGridViewDevice.Rows[i].Cells["Port"].Value.ToString();
                if (sMachineA == sMachineB && sPortA == sPortB)
                {
                    Stopwatch stopwatch = (Stopwatch)this.dataGridViewDevice.Rows[i].Tag;
                    stopwatch.Stop();
                    TimeSpan ts = stopwatch.Elapsed;
                    String text = String.Format("{0:00}:{1:00}:{2:00}:{3:00}.{4:00}",
                    ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
                    this.dataGridViewDevice.Rows[i].Cells["ElapsedTime"].Value = text;
                    pRow.Cells["ElapsedTime"].Value = text;

                    // An empty Result means no result has been shown yet. pRow's text is copied as
                    // is, while the colour check ignores case.
                    string sResult = this.dataGridViewDevice.Rows[i].Cells["Result"].Value.ToString();
                    if (sResult == "")
                    {
                        sResult = pRow.Cells["Result"].Value.ToString();
                        this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Black;
                        // Only a Pass ends green and forces Progress to "100%". Fail, Cancel by
                        // User, Empty or Fail and any unrecognised text all end red, so the black
                        // set above never lasts.
                        if (String.Compare(sResult, "Fail", true) == 0)
                        {
                            this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Red;
                        }
                        else if (String.Compare(sResult, "Pass", true) == 0)
                        {
                            this.dataGridViewDevice.Rows[i].Cells["Progress"].Value = "100%";
                            this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Green;
                        }
                        else if (String.Compare(sResult, "Cancel by User", true) == 0)
                        {
                            this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Red;
                        }
                        else if (String.Compare(sResult, "Empty or Fail", true) == 0)
                        {
                            this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Red;
                        }
                        else
                        {
                            this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Red;
                        }
                        this.dataGridViewDevice.Rows[i].Cells["Result"].Value = sResult;
                    }
                    if (this.dataGridViewDevice.Rows[i].Cells["EndTime"].Value.ToString() == "")
                    {
                        this.dataGridViewDevice.Rows[i].Cells["EndTime"].Value = pRow.Cells["EndTime"].Value;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the machine and port as text, as they appear in the cells, for example "1" and
        /// "S". It zeroes the Stopwatch so the timer stops updating, then blanks the device and
        /// time cells and marks the result red as "Empty or Fail". Step and Progress keep their
        /// last values. Only the first matching row is changed.
        /// </summary>
        public void DeviceInfoEmpty(string sMachineA, string sPortA)
        {
            for (int i = 0; i < this.dataGridViewDevice.Rows.Count; i++)
            {
                string sMachineB = this.dataGridViewDevice.Rows[i].Cells["Machine"].Value.ToString();
                string sPortB = this.dataGridViewDevice.Rows[i].Cells["Port"].Value.ToString();
                if (sMachineA == sMachineB && sPortA == sPortB)
                {
                    Stopwatch stopwatch = (Stopwatch)this.dataGridViewDevice.Rows[i].Tag;
                    stopwatch.Stop();
                    stopwatch.Reset();
                    this.dataGridViewDevice.Rows[i].Cells["EraseMode"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Interface"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Model"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["SerialNumber"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Firmware"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Capacity"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Sectors"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["StartTime"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["ElapsedTime"].Value = "";
                    this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Red;
                    this.dataGridViewDevice.Rows[i].Cells["Result"].Value = "Empty or Fail";
                    this.dataGridViewDevice.Rows[i].Cells["EndTime"].Value = "";
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes only Progress and EraseMode of the row with pRow's Machine and Port. The timer
        /// keeps ElapsedTime current, and Step and the other cells are left alone.
        /// </summary>
        public void DeviceInfoUpdate(DataGridViewRow pRow)
        {
            string sMachineA = pRow.Cells["Machine"].Value.ToString();
            string sPortA = pRow.Cells["Port"].Value.ToString();
            for (int i = 0; i < this.dataGridViewDevice.Rows.Count; i++)
            {
                string sMachineB = this.dataGridViewDevice.Rows[i].Cells["Machine"].Value.ToString();
                string sPortB = this.dataGridViewDevice.Rows[i].Cells["Port"].Value.ToString();
                if (sMachineA == sMachineB && sPortA == sPortB)
                {
                    this.dataGridViewDevice.Rows[i].Cells["Progress"].Value = pRow.Cells["Progress"].Value;
                    this.dataGridViewDevice.Rows[i].Cells["EraseMode"].Value = pRow.Cells["EraseMode"].Value;
                    break;
                }
            }
        }

        /// <summary>
        /// Resets every row at once: it zeroes each Stopwatch, blanks all data cells including Step
        /// and Progress, and sets the Result colour back to black. Every row's Tag must hold a
        /// Stopwatch, which Init guarantees for the rows it built.
        /// </summary>
        public void DeviceInfoEmptyAll()
        {
            for (int i = 0; i < this.dataGridViewDevice.Rows.Count; i++)
            {
                Stopwatch stopwatch = (Stopwatch)this.dataGridViewDevice.Rows[i].Tag;
                stopwatch.Stop();
                stopwatch.Reset();
                this.dataGridViewDevice.Rows[i].Cells["EraseMode"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Interface"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Model"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["SerialNumber"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Capacity"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Sectors"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Firmware"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Step"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Progress"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["StartTime"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["ElapsedTime"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Result"].Style.ForeColor = Color.Black;
                this.dataGridViewDevice.Rows[i].Cells["EndTime"].Value = "";
                this.dataGridViewDevice.Rows[i].Cells["Result"].Value = "";
            }
        }
        #endregion

        /// <summary>
        /// Disposing components also disposes the per-row timers Init added to it, which stops them
        /// ticking against rows of a disposed grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the filter labels and combos sit in a table in the fixed top panel of
        /// the split container, and the read-only grid sits in the other panel. The grid has no
        /// user-added or user-deleted rows and 16 columns in a fixed order. All five combos are
        /// wired to the filter handler, and the Mode list items come from resources. Renaming a
        /// column's Name here breaks the string lookups used by every other method.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceListForm));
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxExecuteModeFilter = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxMachine = new System.Windows.Forms.ComboBox();
            this.comboBoxChannel = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxResult = new System.Windows.Forms.ComboBox();
            this.dataGridViewDevice = new System.Windows.Forms.DataGridView();
            this.Machine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EraseMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Interface = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Model = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Capacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sectors = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Firmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Step = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ElapsedTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SummaryIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewDevice);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbxExecuteModeFilter, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxMachine, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxChannel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxType, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxResult, 5, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbxExecuteModeFilter
            // 
            resources.ApplyResources(this.cbxExecuteModeFilter, "cbxExecuteModeFilter");
            this.cbxExecuteModeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExecuteModeFilter.FormattingEnabled = true;
            this.cbxExecuteModeFilter.Items.AddRange(new object[] {
            resources.GetString("cbxExecuteModeFilter.Items"),
            resources.GetString("cbxExecuteModeFilter.Items1"),
            resources.GetString("cbxExecuteModeFilter.Items2"),
            resources.GetString("cbxExecuteModeFilter.Items3"),
            resources.GetString("cbxExecuteModeFilter.Items4"),
            resources.GetString("cbxExecuteModeFilter.Items5"),
            resources.GetString("cbxExecuteModeFilter.Items6"),
            resources.GetString("cbxExecuteModeFilter.Items7"),
            resources.GetString("cbxExecuteModeFilter.Items8"),
            resources.GetString("cbxExecuteModeFilter.Items9"),
            resources.GetString("cbxExecuteModeFilter.Items10")});
            this.cbxExecuteModeFilter.Name = "cbxExecuteModeFilter";
            this.cbxExecuteModeFilter.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBoxMachine
            // 
            resources.ApplyResources(this.comboBoxMachine, "comboBoxMachine");
            this.comboBoxMachine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMachine.FormattingEnabled = true;
            this.comboBoxMachine.Name = "comboBoxMachine";
            this.comboBoxMachine.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxChannel
            // 
            resources.ApplyResources(this.comboBoxChannel, "comboBoxChannel");
            this.comboBoxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChannel.FormattingEnabled = true;
            this.comboBoxChannel.Name = "comboBoxChannel";
            this.comboBoxChannel.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // comboBoxType
            // 
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxResult
            // 
            resources.ApplyResources(this.comboBoxResult, "comboBoxResult");
            this.comboBoxResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResult.FormattingEnabled = true;
            this.comboBoxResult.Name = "comboBoxResult";
            this.comboBoxResult.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // dataGridViewDevice
            // 
            this.dataGridViewDevice.AllowUserToAddRows = false;
            this.dataGridViewDevice.AllowUserToDeleteRows = false;
            this.dataGridViewDevice.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDevice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDevice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDevice.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Machine,
            this.Port,
            this.EraseMode,
            this.Interface,
            this.Model,
            this.SerialNumber,
            this.Capacity,
            this.Sectors,
            this.Firmware,
            this.Step,
            this.Progress,
            this.StartTime,
            this.ElapsedTime,
            this.EndTime,
            this.Result,
            this.SummaryIndex});
            resources.ApplyResources(this.dataGridViewDevice, "dataGridViewDevice");
            this.dataGridViewDevice.Name = "dataGridViewDevice";
            this.dataGridViewDevice.ReadOnly = true;
            this.dataGridViewDevice.RowHeadersVisible = false;
            this.dataGridViewDevice.RowTemplate.Height = 24;
            // 
            // Machine
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Machine.DefaultCellStyle = dataGridViewCellStyle2;
            this.Machine.FillWeight = 64F;
            resources.ApplyResources(this.Machine, "Machine");
            this.Machine.Name = "Machine";
            this.Machine.ReadOnly = true;
            // 
            // Port
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Port.DefaultCellStyle = dataGridViewCellStyle3;
            this.Port.FillWeight = 36F;
            resources.ApplyResources(this.Port, "Port");
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            // 
            // EraseMode
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.EraseMode.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.EraseMode, "EraseMode");
            this.EraseMode.Name = "EraseMode";
            this.EraseMode.ReadOnly = true;
            // 
            // Interface
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Interface.DefaultCellStyle = dataGridViewCellStyle5;
            this.Interface.FillWeight = 64F;
            resources.ApplyResources(this.Interface, "Interface");
            this.Interface.Name = "Interface";
            this.Interface.ReadOnly = true;
            // 
            // Model
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Model.DefaultCellStyle = dataGridViewCellStyle6;
            this.Model.FillWeight = 156F;
            resources.ApplyResources(this.Model, "Model");
            this.Model.Name = "Model";
            this.Model.ReadOnly = true;
            // 
            // SerialNumber
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SerialNumber.DefaultCellStyle = dataGridViewCellStyle7;
            this.SerialNumber.FillWeight = 128F;
            resources.ApplyResources(this.SerialNumber, "SerialNumber");
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.ReadOnly = true;
            // 
            // Capacity
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Capacity.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.Capacity, "Capacity");
            this.Capacity.Name = "Capacity";
            this.Capacity.ReadOnly = true;
            // 
            // Sectors
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Sectors.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.Sectors, "Sectors");
            this.Sectors.Name = "Sectors";
            this.Sectors.ReadOnly = true;
            // 
            // Firmware
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Firmware.DefaultCellStyle = dataGridViewCellStyle10;
            this.Firmware.FillWeight = 72F;
            resources.ApplyResources(this.Firmware, "Firmware");
            this.Firmware.Name = "Firmware";
            this.Firmware.ReadOnly = true;
            // 
            // Step
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Step.DefaultCellStyle = dataGridViewCellStyle11;
            this.Step.FillWeight = 36F;
            resources.ApplyResources(this.Step, "Step");
            this.Step.Name = "Step";
            this.Step.ReadOnly = true;
            // 
            // Progress
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Progress.DefaultCellStyle = dataGridViewCellStyle12;
            this.Progress.FillWeight = 64F;
            resources.ApplyResources(this.Progress, "Progress");
            this.Progress.Name = "Progress";
            this.Progress.ReadOnly = true;
            // 
            // StartTime
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle13;
            this.StartTime.FillWeight = 128F;
            resources.ApplyResources(this.StartTime, "StartTime");
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            // 
            // ElapsedTime
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ElapsedTime.DefaultCellStyle = dataGridViewCellStyle14;
            this.ElapsedTime.FillWeight = 128F;
            resources.ApplyResources(this.ElapsedTime, "ElapsedTime");
            this.ElapsedTime.Name = "ElapsedTime";
            this.ElapsedTime.ReadOnly = true;
            // 
            // EndTime
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EndTime.DefaultCellStyle = dataGridViewCellStyle15;
            this.EndTime.FillWeight = 128F;
            resources.ApplyResources(this.EndTime, "EndTime");
            this.EndTime.Name = "EndTime";
            this.EndTime.ReadOnly = true;
            // 
            // Result
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Result.DefaultCellStyle = dataGridViewCellStyle16;
            this.Result.FillWeight = 80F;
            resources.ApplyResources(this.Result, "Result");
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            // 
            // SummaryIndex
            // 
            resources.ApplyResources(this.SummaryIndex, "SummaryIndex");
            this.SummaryIndex.Name = "SummaryIndex";
            this.SummaryIndex.ReadOnly = true;
            // 
            // DeviceListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DeviceListForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

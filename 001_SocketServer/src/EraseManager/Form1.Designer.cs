namespace EraseManager
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.tmrCheckComPorts = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnSocketManager = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnMachineInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox2 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.briefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.briefcopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.briefcompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.briefcopyCompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskcopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskcompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskcopyCompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartcopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartcompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartcopycompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickeraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskeraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doderaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areaeraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratioeraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areacopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areacompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areacopyCompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratiocopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratiocompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratiocopyCompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripBtnExecute = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tabControlManager = new System.Windows.Forms.TabControl();
            this.tabPageControlCenter1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelState1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageControlCenter2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelState2 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageControlCenter3 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelState3 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageControlCenter4 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelState4 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageControlCenter5 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelState5 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageQuickView = new System.Windows.Forms.TabPage();
            this.deviceListForm = new DeviceListForm.DeviceListForm();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            this.logInfoForm1 = new LogInfoFormControls.LogInfoForm();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControlManager.SuspendLayout();
            this.tabPageControlCenter1.SuspendLayout();
            this.tabPageControlCenter2.SuspendLayout();
            this.tabPageControlCenter3.SuspendLayout();
            this.tabPageControlCenter4.SuspendLayout();
            this.tabPageControlCenter5.SuspendLayout();
            this.tabPageQuickView.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrCheckComPorts
            // 
            this.tmrCheckComPorts.Enabled = true;
            this.tmrCheckComPorts.Interval = 1000;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlManager);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnSocketManager,
            this.toolStripSeparator3,
            this.toolStripBtnMachineInfo,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.toolStripComboBox1,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this.toolStripComboBox2,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripTextBox1,
            this.toolStripBtnExecute,
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripBtnSocketManager
            // 
            this.toolStripBtnSocketManager.AutoToolTip = false;
            this.toolStripBtnSocketManager.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStripBtnSocketManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripBtnSocketManager, "toolStripBtnSocketManager");
            this.toolStripBtnSocketManager.Name = "toolStripBtnSocketManager";
            this.toolStripBtnSocketManager.Click += new System.EventHandler(this.toolStripBtnSocketManager_Click);
            this.toolStripBtnSocketManager.MouseHover += new System.EventHandler(this.toolStripBtnSocketManager_MouseHover);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripBtnMachineInfo
            // 
            this.toolStripBtnMachineInfo.AutoToolTip = false;
            this.toolStripBtnMachineInfo.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStripBtnMachineInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripBtnMachineInfo, "toolStripBtnMachineInfo");
            this.toolStripBtnMachineInfo.Name = "toolStripBtnMachineInfo";
            this.toolStripBtnMachineInfo.Click += new System.EventHandler(this.toolStripBtnMachineInfo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripLabel2
            // 
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            this.toolStripLabel2.Name = "toolStripLabel2";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.toolStripComboBox1, "toolStripComboBox1");
            this.toolStripComboBox1.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBox1.Items"),
            resources.GetString("toolStripComboBox1.Items1"),
            resources.GetString("toolStripComboBox1.Items2")});
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // toolStripComboBox2
            // 
            this.toolStripComboBox2.BackColor = System.Drawing.SystemColors.Window;
            this.toolStripComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.toolStripComboBox2, "toolStripComboBox2");
            this.toolStripComboBox2.Name = "toolStripComboBox2";
            this.toolStripComboBox2.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox2_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.AutoToolTip = false;
            this.toolStripDropDownButton1.BackColor = System.Drawing.Color.LightGreen;
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.briefToolStripMenuItem,
            this.diskToolStripMenuItem,
            this.smartToolStripMenuItem,
            this.eraseToolStripMenuItem,
            this.areaToolStripMenuItem,
            this.ratioToolStripMenuItem,
            this.resizeToolStripMenuItem,
            this.allStopToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // briefToolStripMenuItem
            // 
            this.briefToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.briefcopyToolStripMenuItem,
            this.briefcompareToolStripMenuItem,
            this.briefcopyCompareToolStripMenuItem});
            this.briefToolStripMenuItem.Name = "briefToolStripMenuItem";
            resources.ApplyResources(this.briefToolStripMenuItem, "briefToolStripMenuItem");
            this.briefToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.briefToolStripMenuItem_DropDownItemClicked);
            // 
            // briefcopyToolStripMenuItem
            // 
            this.briefcopyToolStripMenuItem.Name = "briefcopyToolStripMenuItem";
            resources.ApplyResources(this.briefcopyToolStripMenuItem, "briefcopyToolStripMenuItem");
            // 
            // briefcompareToolStripMenuItem
            // 
            this.briefcompareToolStripMenuItem.Name = "briefcompareToolStripMenuItem";
            resources.ApplyResources(this.briefcompareToolStripMenuItem, "briefcompareToolStripMenuItem");
            // 
            // briefcopyCompareToolStripMenuItem
            // 
            this.briefcopyCompareToolStripMenuItem.Name = "briefcopyCompareToolStripMenuItem";
            resources.ApplyResources(this.briefcopyCompareToolStripMenuItem, "briefcopyCompareToolStripMenuItem");
            // 
            // diskToolStripMenuItem
            // 
            this.diskToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diskcopyToolStripMenuItem,
            this.diskcompareToolStripMenuItem,
            this.diskcopyCompareToolStripMenuItem});
            this.diskToolStripMenuItem.Name = "diskToolStripMenuItem";
            resources.ApplyResources(this.diskToolStripMenuItem, "diskToolStripMenuItem");
            this.diskToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.diskToolStripMenuItem_DropDownItemClicked);
            // 
            // diskcopyToolStripMenuItem
            // 
            this.diskcopyToolStripMenuItem.Name = "diskcopyToolStripMenuItem";
            resources.ApplyResources(this.diskcopyToolStripMenuItem, "diskcopyToolStripMenuItem");
            // 
            // diskcompareToolStripMenuItem
            // 
            this.diskcompareToolStripMenuItem.Name = "diskcompareToolStripMenuItem";
            resources.ApplyResources(this.diskcompareToolStripMenuItem, "diskcompareToolStripMenuItem");
            // 
            // diskcopyCompareToolStripMenuItem
            // 
            this.diskcopyCompareToolStripMenuItem.Name = "diskcopyCompareToolStripMenuItem";
            resources.ApplyResources(this.diskcopyCompareToolStripMenuItem, "diskcopyCompareToolStripMenuItem");
            // 
            // smartToolStripMenuItem
            // 
            this.smartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smartcopyToolStripMenuItem,
            this.smartcompareToolStripMenuItem,
            this.smartcopycompareToolStripMenuItem});
            this.smartToolStripMenuItem.Name = "smartToolStripMenuItem";
            resources.ApplyResources(this.smartToolStripMenuItem, "smartToolStripMenuItem");
            this.smartToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.smartToolStripMenuItem_DropDownItemClicked);
            // 
            // smartcopyToolStripMenuItem
            // 
            this.smartcopyToolStripMenuItem.Name = "smartcopyToolStripMenuItem";
            resources.ApplyResources(this.smartcopyToolStripMenuItem, "smartcopyToolStripMenuItem");
            // 
            // smartcompareToolStripMenuItem
            // 
            this.smartcompareToolStripMenuItem.Name = "smartcompareToolStripMenuItem";
            resources.ApplyResources(this.smartcompareToolStripMenuItem, "smartcompareToolStripMenuItem");
            // 
            // smartcopycompareToolStripMenuItem
            // 
            this.smartcopycompareToolStripMenuItem.Name = "smartcopycompareToolStripMenuItem";
            resources.ApplyResources(this.smartcopycompareToolStripMenuItem, "smartcopycompareToolStripMenuItem");
            // 
            // eraseToolStripMenuItem
            // 
            this.eraseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickeraseToolStripMenuItem,
            this.diskeraseToolStripMenuItem,
            this.doderaseToolStripMenuItem,
            this.areaeraseToolStripMenuItem,
            this.ratioeraseToolStripMenuItem});
            this.eraseToolStripMenuItem.Name = "eraseToolStripMenuItem";
            resources.ApplyResources(this.eraseToolStripMenuItem, "eraseToolStripMenuItem");
            this.eraseToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.eraseToolStripMenuItem_DropDownItemClicked);
            // 
            // quickeraseToolStripMenuItem
            // 
            this.quickeraseToolStripMenuItem.Name = "quickeraseToolStripMenuItem";
            resources.ApplyResources(this.quickeraseToolStripMenuItem, "quickeraseToolStripMenuItem");
            // 
            // diskeraseToolStripMenuItem
            // 
            this.diskeraseToolStripMenuItem.Name = "diskeraseToolStripMenuItem";
            resources.ApplyResources(this.diskeraseToolStripMenuItem, "diskeraseToolStripMenuItem");
            // 
            // doderaseToolStripMenuItem
            // 
            this.doderaseToolStripMenuItem.Name = "doderaseToolStripMenuItem";
            resources.ApplyResources(this.doderaseToolStripMenuItem, "doderaseToolStripMenuItem");
            // 
            // areaeraseToolStripMenuItem
            // 
            this.areaeraseToolStripMenuItem.Name = "areaeraseToolStripMenuItem";
            resources.ApplyResources(this.areaeraseToolStripMenuItem, "areaeraseToolStripMenuItem");
            // 
            // ratioeraseToolStripMenuItem
            // 
            this.ratioeraseToolStripMenuItem.Name = "ratioeraseToolStripMenuItem";
            resources.ApplyResources(this.ratioeraseToolStripMenuItem, "ratioeraseToolStripMenuItem");
            // 
            // areaToolStripMenuItem
            // 
            this.areaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.areacopyToolStripMenuItem,
            this.areacompareToolStripMenuItem,
            this.areacopyCompareToolStripMenuItem});
            this.areaToolStripMenuItem.Name = "areaToolStripMenuItem";
            resources.ApplyResources(this.areaToolStripMenuItem, "areaToolStripMenuItem");
            this.areaToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.areaToolStripMenuItem_DropDownItemClicked);
            // 
            // areacopyToolStripMenuItem
            // 
            this.areacopyToolStripMenuItem.Name = "areacopyToolStripMenuItem";
            resources.ApplyResources(this.areacopyToolStripMenuItem, "areacopyToolStripMenuItem");
            // 
            // areacompareToolStripMenuItem
            // 
            this.areacompareToolStripMenuItem.Name = "areacompareToolStripMenuItem";
            resources.ApplyResources(this.areacompareToolStripMenuItem, "areacompareToolStripMenuItem");
            // 
            // areacopyCompareToolStripMenuItem
            // 
            this.areacopyCompareToolStripMenuItem.Name = "areacopyCompareToolStripMenuItem";
            resources.ApplyResources(this.areacopyCompareToolStripMenuItem, "areacopyCompareToolStripMenuItem");
            // 
            // ratioToolStripMenuItem
            // 
            this.ratioToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ratiocopyToolStripMenuItem,
            this.ratiocompareToolStripMenuItem,
            this.ratiocopyCompareToolStripMenuItem});
            this.ratioToolStripMenuItem.Name = "ratioToolStripMenuItem";
            resources.ApplyResources(this.ratioToolStripMenuItem, "ratioToolStripMenuItem");
            this.ratioToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ratioToolStripMenuItem_DropDownItemClicked);
            // 
            // ratiocopyToolStripMenuItem
            // 
            this.ratiocopyToolStripMenuItem.Name = "ratiocopyToolStripMenuItem";
            resources.ApplyResources(this.ratiocopyToolStripMenuItem, "ratiocopyToolStripMenuItem");
            // 
            // ratiocompareToolStripMenuItem
            // 
            this.ratiocompareToolStripMenuItem.Name = "ratiocompareToolStripMenuItem";
            resources.ApplyResources(this.ratiocompareToolStripMenuItem, "ratiocompareToolStripMenuItem");
            // 
            // ratiocopyCompareToolStripMenuItem
            // 
            this.ratiocopyCompareToolStripMenuItem.Name = "ratiocopyCompareToolStripMenuItem";
            resources.ApplyResources(this.ratiocopyCompareToolStripMenuItem, "ratiocopyCompareToolStripMenuItem");
            // 
            // resizeToolStripMenuItem
            // 
            this.resizeToolStripMenuItem.Name = "resizeToolStripMenuItem";
            resources.ApplyResources(this.resizeToolStripMenuItem, "resizeToolStripMenuItem");
            this.resizeToolStripMenuItem.Click += new System.EventHandler(this.resizeToolStripMenuItem_Click);
            // 
            // allStopToolStripMenuItem
            // 
            this.allStopToolStripMenuItem.Name = "allStopToolStripMenuItem";
            resources.ApplyResources(this.allStopToolStripMenuItem, "allStopToolStripMenuItem");
            this.allStopToolStripMenuItem.Click += new System.EventHandler(this.allStopToolStripMenuItem_Click);
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.toolStripTextBox1, "toolStripTextBox1");
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.ReadOnly = true;
            // 
            // toolStripBtnExecute
            // 
            this.toolStripBtnExecute.AutoToolTip = false;
            this.toolStripBtnExecute.BackColor = System.Drawing.Color.LightGreen;
            this.toolStripBtnExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripBtnExecute, "toolStripBtnExecute");
            this.toolStripBtnExecute.ForeColor = System.Drawing.Color.Black;
            this.toolStripBtnExecute.Name = "toolStripBtnExecute";
            this.toolStripBtnExecute.Click += new System.EventHandler(this.toolStripBtnExecute_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // tabControlManager
            // 
            this.tabControlManager.Controls.Add(this.tabPageControlCenter1);
            this.tabControlManager.Controls.Add(this.tabPageControlCenter2);
            this.tabControlManager.Controls.Add(this.tabPageControlCenter3);
            this.tabControlManager.Controls.Add(this.tabPageControlCenter4);
            this.tabControlManager.Controls.Add(this.tabPageControlCenter5);
            this.tabControlManager.Controls.Add(this.tabPageQuickView);
            this.tabControlManager.Controls.Add(this.tabPageSummary);
            resources.ApplyResources(this.tabControlManager, "tabControlManager");
            this.tabControlManager.Name = "tabControlManager";
            this.tabControlManager.SelectedIndex = 0;
            // 
            // tabPageControlCenter1
            // 
            this.tabPageControlCenter1.Controls.Add(this.tableLayoutPanelState1);
            resources.ApplyResources(this.tabPageControlCenter1, "tabPageControlCenter1");
            this.tabPageControlCenter1.Name = "tabPageControlCenter1";
            this.tabPageControlCenter1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelState1
            // 
            this.tableLayoutPanelState1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanelState1, "tableLayoutPanelState1");
            this.tableLayoutPanelState1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanelState1.Name = "tableLayoutPanelState1";
            // 
            // tabPageControlCenter2
            // 
            this.tabPageControlCenter2.Controls.Add(this.tableLayoutPanelState2);
            resources.ApplyResources(this.tabPageControlCenter2, "tabPageControlCenter2");
            this.tabPageControlCenter2.Name = "tabPageControlCenter2";
            this.tabPageControlCenter2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelState2
            // 
            this.tableLayoutPanelState2.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanelState2, "tableLayoutPanelState2");
            this.tableLayoutPanelState2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanelState2.Name = "tableLayoutPanelState2";
            // 
            // tabPageControlCenter3
            // 
            this.tabPageControlCenter3.Controls.Add(this.tableLayoutPanelState3);
            resources.ApplyResources(this.tabPageControlCenter3, "tabPageControlCenter3");
            this.tabPageControlCenter3.Name = "tabPageControlCenter3";
            this.tabPageControlCenter3.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelState3
            // 
            this.tableLayoutPanelState3.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanelState3, "tableLayoutPanelState3");
            this.tableLayoutPanelState3.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanelState3.Name = "tableLayoutPanelState3";
            // 
            // tabPageControlCenter4
            // 
            this.tabPageControlCenter4.Controls.Add(this.tableLayoutPanelState4);
            resources.ApplyResources(this.tabPageControlCenter4, "tabPageControlCenter4");
            this.tabPageControlCenter4.Name = "tabPageControlCenter4";
            this.tabPageControlCenter4.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelState4
            // 
            this.tableLayoutPanelState4.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanelState4, "tableLayoutPanelState4");
            this.tableLayoutPanelState4.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanelState4.Name = "tableLayoutPanelState4";
            // 
            // tabPageControlCenter5
            // 
            this.tabPageControlCenter5.Controls.Add(this.tableLayoutPanelState5);
            resources.ApplyResources(this.tabPageControlCenter5, "tabPageControlCenter5");
            this.tabPageControlCenter5.Name = "tabPageControlCenter5";
            this.tabPageControlCenter5.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelState5
            // 
            this.tableLayoutPanelState5.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tableLayoutPanelState5, "tableLayoutPanelState5");
            this.tableLayoutPanelState5.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tableLayoutPanelState5.Name = "tableLayoutPanelState5";
            // 
            // tabPageQuickView
            // 
            this.tabPageQuickView.Controls.Add(this.deviceListForm);
            resources.ApplyResources(this.tabPageQuickView, "tabPageQuickView");
            this.tabPageQuickView.Name = "tabPageQuickView";
            this.tabPageQuickView.UseVisualStyleBackColor = true;
            // 
            // deviceListForm
            // 
            resources.ApplyResources(this.deviceListForm, "deviceListForm");
            this.deviceListForm.Name = "deviceListForm";
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.logInfoForm1);
            resources.ApplyResources(this.tabPageSummary, "tabPageSummary");
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // logInfoForm1
            // 
            resources.ApplyResources(this.logInfoForm1, "logInfoForm1");
            this.logInfoForm1.Name = "logInfoForm1";
            this.logInfoForm1.ProcessMode = default(Milatix.CommandServer.RemoteMetaCmd);
            this.logInfoForm1.ProcessType = 0;
            this.logInfoForm1.SourceTotalRead = ((ulong)(0ul));
            this.logInfoForm1.TargetTotalWrite = ((ulong)(0ul));
            this.logInfoForm1.TotalSecond = ((uint)(0u));
            this.logInfoForm1.TransferAvgXsec = ((uint)(0u));
            this.logInfoForm1.UsedCapacity = ((ulong)(0ul));
            this.logInfoForm1.OnDeviceInfoBegin += new LogInfoFormControls.LogInfoForm.DeviceInfoBegin(this.logInfoForm1_OnDeviceInfoBegin);
            this.logInfoForm1.OnDeviceInfoEnd += new LogInfoFormControls.LogInfoForm.DeviceInfoEnd(this.logInfoForm1_OnDeviceInfoEnd);
            this.logInfoForm1.OnDeviceInfoUpdate += new LogInfoFormControls.LogInfoForm.DeviceInfoUpdate(this.logInfoForm1_OnDeviceInfoUpdate);
            this.logInfoForm1.OnDeviceInfoEmpty += new LogInfoFormControls.LogInfoForm.DeviceInfoEmpty(this.logInfoForm1_OnDeviceInfoEmpty);
            this.logInfoForm1.OnPartitionInformation += new LogInfoFormControls.LogInfoForm.PartitionInformation(this.logInfoForm1_OnPartitionInformation);
            this.logInfoForm1.OnRestoreImageNumberWait += new LogInfoFormControls.LogInfoForm.RestoreImageNumberWait(this.logInfoForm1_OnRestoreImageNumberWait);
            this.logInfoForm1.OnRestoreImageNumberStatus += new LogInfoFormControls.LogInfoForm.RestoreImageNumberStatus(this.logInfoForm1_OnRestoreImageNumberStatus);
            this.logInfoForm1.OnDeviceEvent += new LogInfoFormControls.LogInfoForm.DeviceEvent(this.logInfoForm1_OnDeviceEvent);
            this.logInfoForm1.OnSystemInfo += new LogInfoFormControls.LogInfoForm.SystemInfo(this.logInfoForm1_OnSystemInfo);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControlManager.ResumeLayout(false);
            this.tabPageControlCenter1.ResumeLayout(false);
            this.tabPageControlCenter2.ResumeLayout(false);
            this.tabPageControlCenter3.ResumeLayout(false);
            this.tabPageControlCenter4.ResumeLayout(false);
            this.tabPageControlCenter5.ResumeLayout(false);
            this.tabPageQuickView.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelState1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripButton toolStripBtnSocketManager;
        private System.Windows.Forms.Timer tmrCheckComPorts;
        private System.Windows.Forms.TabControl tabControlManager;
        private System.Windows.Forms.TabPage tabPageControlCenter1;
        private System.Windows.Forms.TabPage tabPageQuickView;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabPage tabPageSummary;
        private DeviceListForm.DeviceListForm deviceListForm;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.TabPage tabPageControlCenter2;
        private System.Windows.Forms.TabPage tabPageControlCenter3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelState2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelState3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem briefToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem briefcopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem briefcopyCompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diskcopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diskcopyCompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eraseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickeraseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diskeraseToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripButton toolStripBtnExecute;
        private System.Windows.Forms.ToolStripMenuItem briefcompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diskcompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doderaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allStopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripBtnMachineInfo;
        private LogInfoFormControls.LogInfoForm logInfoForm1;
        private System.Windows.Forms.ToolStripMenuItem smartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smartcopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smartcompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smartcopycompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areaeraseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ratioeraseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areacopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areacompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areacopyCompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ratioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ratiocopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ratiocompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ratiocopyCompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.TabPage tabPageControlCenter4;
        private System.Windows.Forms.TabPage tabPageControlCenter5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelState4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelState5;
    }
}

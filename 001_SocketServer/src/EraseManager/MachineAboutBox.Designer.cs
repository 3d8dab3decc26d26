namespace EraseManager
{
    partial class MachineAboutBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineAboutBox));
            this.tableLayoutPanelMachineInfo = new System.Windows.Forms.TableLayoutPanel();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelProductValue = new System.Windows.Forms.Label();
            this.labelHardware = new System.Windows.Forms.Label();
            this.labelHardwareValue = new System.Windows.Forms.Label();
            this.labelFirmware = new System.Windows.Forms.Label();
            this.labelFirmwareValue = new System.Windows.Forms.Label();
            this.labelTotalPorts = new System.Windows.Forms.Label();
            this.labelTotalPortsValue = new System.Windows.Forms.Label();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.labelLanguageValue = new System.Windows.Forms.Label();
            this.labelPara = new System.Windows.Forms.Label();
            this.textBoxPara = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanelMachineInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMachineInfo
            // 
            resources.ApplyResources(this.tableLayoutPanelMachineInfo, "tableLayoutPanelMachineInfo");
            this.tableLayoutPanelMachineInfo.ColumnCount = 2;
            this.tableLayoutPanelMachineInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanelMachineInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelProduct, 0, 0);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelProductValue, 1, 0);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelHardware, 0, 1);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelHardwareValue, 1, 1);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelFirmware, 0, 2);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelFirmwareValue, 1, 2);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelTotalPorts, 0, 3);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelTotalPortsValue, 1, 3);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelLanguage, 0, 4);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelLanguageValue, 1, 4);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.labelPara, 0, 5);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.textBoxPara, 1, 5);
            this.tableLayoutPanelMachineInfo.Controls.Add(this.okButton, 1, 6);
            this.tableLayoutPanelMachineInfo.Name = "tableLayoutPanelMachineInfo";
            this.tableLayoutPanelMachineInfo.RowCount = 7;
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMachineInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            // 
            // labelProduct
            // 
            resources.ApplyResources(this.labelProduct, "labelProduct");
            this.labelProduct.Name = "labelProduct";
            // 
            // labelProductValue
            // 
            resources.ApplyResources(this.labelProductValue, "labelProductValue");
            this.labelProductValue.Name = "labelProductValue";
            // 
            // labelHardware
            // 
            resources.ApplyResources(this.labelHardware, "labelHardware");
            this.labelHardware.Name = "labelHardware";
            // 
            // labelHardwareValue
            // 
            resources.ApplyResources(this.labelHardwareValue, "labelHardwareValue");
            this.labelHardwareValue.Name = "labelHardwareValue";
            // 
            // labelFirmware
            // 
            resources.ApplyResources(this.labelFirmware, "labelFirmware");
            this.labelFirmware.Name = "labelFirmware";
            // 
            // labelFirmwareValue
            // 
            resources.ApplyResources(this.labelFirmwareValue, "labelFirmwareValue");
            this.labelFirmwareValue.Name = "labelFirmwareValue";
            // 
            // labelTotalPorts
            // 
            resources.ApplyResources(this.labelTotalPorts, "labelTotalPorts");
            this.labelTotalPorts.Name = "labelTotalPorts";
            // 
            // labelTotalPortsValue
            // 
            resources.ApplyResources(this.labelTotalPortsValue, "labelTotalPortsValue");
            this.labelTotalPortsValue.Name = "labelTotalPortsValue";
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            this.labelLanguage.Name = "labelLanguage";
            // 
            // labelLanguageValue
            // 
            resources.ApplyResources(this.labelLanguageValue, "labelLanguageValue");
            this.labelLanguageValue.Name = "labelLanguageValue";
            // 
            // labelPara
            // 
            resources.ApplyResources(this.labelPara, "labelPara");
            this.labelPara.Name = "labelPara";
            // 
            // textBoxPara
            // 
            resources.ApplyResources(this.textBoxPara, "textBoxPara");
            this.textBoxPara.Name = "textBoxPara";
            this.textBoxPara.ReadOnly = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // MachineAboutBox
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMachineInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MachineAboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanelMachineInfo.ResumeLayout(false);
            this.tableLayoutPanelMachineInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMachineInfo;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelProductValue;
        private System.Windows.Forms.Label labelHardware;
        private System.Windows.Forms.Label labelHardwareValue;
        private System.Windows.Forms.Label labelFirmware;
        private System.Windows.Forms.Label labelFirmwareValue;
        private System.Windows.Forms.Label labelTotalPorts;
        private System.Windows.Forms.Label labelTotalPortsValue;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.Label labelLanguageValue;
        private System.Windows.Forms.Label labelPara;
        private System.Windows.Forms.TextBox textBoxPara;
        private System.Windows.Forms.Button okButton;
    }
}

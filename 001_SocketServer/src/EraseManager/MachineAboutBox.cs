using System;
using System.Windows.Forms;

namespace EraseManager
{
    /// <summary>
    /// 機台資訊: product, hardware, firmware, total ports, language and the parameter list of the
    /// connected machine.
    /// </summary>
    public partial class MachineAboutBox : Form
    {
        public MachineAboutBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the values as given. Form1 calls it again on an open box when new system info
        /// arrives.
        /// </summary>
        public void InitAboutBox(string sProduct, string sHardware, string sFirmware, string sTotalPorts, string sLanguage, string sPara)
        {
            this.labelProductValue.Text = sProduct;
            this.labelHardwareValue.Text = sHardware;
            this.labelFirmwareValue.Text = sFirmware;
            this.labelTotalPortsValue.Text = sTotalPorts;
            this.labelLanguageValue.Text = sLanguage;
            this.textBoxPara.Text = sPara;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

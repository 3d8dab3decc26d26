using System;
using System.Windows.Forms;

namespace LogInfoFormControls
{
    public class CloseEventArgs : EventArgs
    {
        public int TabIndex;

        public CloseEventArgs(int nTabIndex)
        {
            TabIndex = nTabIndex;
        }
    }

    /// <summary>
    /// TabControl whose page headers can be closed; OnClose tells the owner which page.
    /// </summary>
    public class TabCtlEx : TabControl
    {
        public delegate void OnHeaderCloseDelegate(object sender, CloseEventArgs e);
        public event OnHeaderCloseDelegate OnClose;
        public bool ConfirmOnClose = false;
    }
}

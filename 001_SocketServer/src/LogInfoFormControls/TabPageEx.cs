using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LogInfoFormControls
{
    /// <summary>
    /// A tab page filled with a docked RichTextBox that receives log text.
    /// </summary>
    public class TabPageEx : System.Windows.Forms.TabPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private RichTextBox rtfTextBox;
        private System.Windows.Forms.ContextMenu ctxtMenu;

        public TabPageEx(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        public TabPageEx()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rtfTextBox = new System.Windows.Forms.RichTextBox();

            this.Controls.Add(rtfTextBox);
  
            rtfTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        #endregion
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Only stored. This class never attaches it to the text box.
        /// </summary>
        public ContextMenu Menu
        {
            get
            {
                return this.ctxtMenu;
            }
            set
            {
                this.ctxtMenu = value;
            }
        }

        /// <summary>
        /// Appends to the end of the text box. It must be called on the UI thread that owns the
        /// control.
        /// </summary>
        public void AppendText(String sText)
        {
            rtfTextBox.AppendText(sText);
        }
    }


}

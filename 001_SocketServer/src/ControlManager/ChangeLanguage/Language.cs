/*
 * Switches the text of Windows Forms screens between languages at runtime. Each Apply overload
 * turns a culture name into a CultureInfo and sets it as the calling thread's UI culture. It then
 * builds a ComponentResourceManager from the form's type and passes every top-level control to the
 * recursive ApplyLanguage overloads, which reapply each control's localized resources by its Name.
 * ApplyControl does the same for a single TabPage, and the string overload of ApplyLanguage looks
 * up text in one of two resource classes. Both of those read the static CurrentLanguage, which no
 * Apply overload sets, so callers must assign it first.
 */
using ControlManager.LangResources;
using LogInfoFormControls;
using SocketManager;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Text;

namespace ControlManager.ChangeLanguage
{
    /// <summary>
    /// 中英文切换
    /// </summary>
    public class Language
    {
        //当前设置语言
        private static string m_sCurrentLanguage;
        /// <summary>
        /// Shared by ApplyControl and the string lookup; values they handle are "zh-CHS" and
        /// "en-US", and a null value makes ApplyControl throw when it builds the culture.
        /// </summary>
        public static string CurrentLanguage
        {
            get { return m_sCurrentLanguage; }
            set { m_sCurrentLanguage = value; }
        }

        /// <summary>
        /// 改变窗体上指定指定控件的语言资源
        /// </summary>
        public static void ApplyControl(Form pForm, Control Ctrl)
        {
            // Only a TabPage is localized here; any other control passed in is left unchanged
            // without error.
            if (Ctrl is TabPage)
            {
                CultureInfo Culture;

                try
                {
                    // An unknown culture name throws here, and the catch only rethrows, so the
                    // exception reaches the caller before the UI culture changes.
                    Culture = new CultureInfo(m_sCurrentLanguage);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // This must happen before ApplyResources, because ApplyResources without a culture
                // argument resolves resources for the thread's CurrentUICulture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
                //载入控件对应的语言资源,← 注意是控件对应的语言资源
                ComponentResourceManager Manager = null;

                try
                {
                    Manager = new ComponentResourceManager(pForm.GetType());
                    // Only the tab page's own properties are applied; its child controls are not
                    // visited.
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                }
                finally
                {
                    Manager = null;
                }
            }
        }
        /// <summary>
        /// 改变窗体的语言资源
        /// </summary>
        public static void Apply(Form Form, string sLanguage)
        {
            //没有选择语言
            if (string.IsNullOrEmpty(sLanguage))
            {
                // An empty or null language means nothing changes, and this return comes before
                // the null check, so a null form does not throw in that case.
                return;
            }

            if (Form == null)
                throw new ArgumentNullException("form");

            CultureInfo Culture;

            try
            {
                Culture = new CultureInfo(sLanguage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
            //载入窗体的语言资源
            ComponentResourceManager Manager = null;

            try
            {
                Manager = new ComponentResourceManager(Form.GetType());
                // Only top-level controls are listed here; nested children are reached through the
                // recursion in ApplyLanguage.
                foreach (Control Ctrl in Form.Controls)
                {
                    ApplyLanguage(Ctrl, Manager);
                }
            }
            finally
            {
                Manager = null;
            }
        }

        /// <summary>
        /// LogInfoForm窗体中文英文切换设置
        /// </summary>
        public static void Apply(LogInfoForm Form, string sLanguage)
        {
            //没有选择语言
            if (string.IsNullOrEmpty(sLanguage))
            {
                return;
            }

            if (Form == null)
                throw new ArgumentNullException("form");

            CultureInfo Culture;

            try
            {
                Culture = new CultureInfo(sLanguage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
            //载入窗体的语言资源
            ComponentResourceManager Manager = null;

            try
            {
                // Unlike the SocketManagerForm and MachineAboutBox overloads, the form's own
                // "$this" resources, such as its caption, are not applied.
                Manager = new ComponentResourceManager(Form.GetType());
                foreach (Control Ctrl in Form.Controls)
                {
                    ApplyLanguage(Ctrl, Manager);
                }
            }
            finally
            {
                Manager = null;
            }
        }

        /// <summary>
        /// DeviceListForm 窗体中文英文切换设置
        /// </summary>
        public static void Apply(DeviceListForm.DeviceListForm Form, string sLanguage)
        {
            //没有选择语言
            if (string.IsNullOrEmpty(sLanguage))
            {
                return;
            }

            if (Form == null)
                throw new ArgumentNullException("form");

            CultureInfo Culture;

            try
            {
                Culture = new CultureInfo(sLanguage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
            //载入窗体的语言资源
            ComponentResourceManager Manager = null;

            try
            {
                Manager = new ComponentResourceManager(Form.GetType());
                foreach (Control Ctrl in Form.Controls)
                {
                    ApplyLanguage(Ctrl, Manager);
                }
            }
            finally
            {
                Manager = null;
            }
        }


        /// <summary>
        /// SocketManagerForm 窗体中文英文切换设置
        /// </summary>
        public static void Apply(SocketManagerForm Form, string sLanguage)
        {
            //没有选择语言
            if (string.IsNullOrEmpty(sLanguage))
            {
                return;
            }

            if (Form == null)
                throw new ArgumentNullException("form");

            CultureInfo Culture;

            try
            {
                Culture = new CultureInfo(sLanguage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
            //载入窗体的语言资源
            ComponentResourceManager Manager = null;

            try
            {
                Manager = new ComponentResourceManager(Form.GetType());
                // "$this" is the resource key prefix for the form itself, so its title and other
                // form-level properties switch before its controls.
                Manager.ApplyResources(Form, "$this");
                foreach (Control Ctrl in Form.Controls)
                {
                    ApplyLanguage(Ctrl, Manager);
                }
            }
            finally
            {
                Manager = null;
            }
        }

        /// <summary>
        /// MachineAboutBox 窗体中文英文切换设置
        /// </summary>
        public static void Apply(EraseManager.MachineAboutBox Form, string sLanguage)
        {
            //没有选择语言
            if (string.IsNullOrEmpty(sLanguage))
            {
                return;
            }

            if (Form == null)
                throw new ArgumentNullException("form");

            CultureInfo Culture;

            try
            {
                Culture = new CultureInfo(sLanguage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
            //载入窗体的语言资源
            ComponentResourceManager Manager = null;

            try
            {
                Manager = new ComponentResourceManager(Form.GetType());
                // As with SocketManagerForm, the form-level "$this" resources are applied before
                // the child controls.
                Manager.ApplyResources(Form, "$this");
                foreach (Control Ctrl in Form.Controls)
                {
                    ApplyLanguage(Ctrl, Manager);
                }
            }
            finally
            {
                Manager = null;
            }
        }

        /// <summary>
        /// 显示控件语言
        /// </summary>
        private static void ApplyLanguage(Control Ctrl, ComponentResourceManager Manager)
        {
            // Strip items are not in the Controls collection, so each item goes through the
            // ToolStripItem overload after the strip itself is localized.
            if (Ctrl is MenuStrip)
            {
                MenuStrip mStrip = Ctrl as MenuStrip;
                Manager.ApplyResources(Ctrl, Ctrl.Name);
                foreach (ToolStripItem item in mStrip.Items)
                {
                    ApplyLanguage(item, Manager);
                }
            }
            else if (Ctrl is ToolStrip)
            {
                ToolStrip tStrip = Ctrl as ToolStrip;
                Manager.ApplyResources(Ctrl, Ctrl.Name);
                foreach (ToolStripItem item in tStrip.Items)
                {
                    ApplyLanguage(item, Manager);
                }
            }
            //DeviceListForm窗体中的ComboBox
            else if (Ctrl is ComboBox)
            {
                // Only this one ComboBox, under a manager whose BaseName equals "DeviceListForm",
                // has its items rebuilt; every other ComboBox is left entirely unchanged.
                if ((Manager.BaseName == "DeviceListForm") && (Ctrl.Name == "cbxExecuteModeFilter"))
                {
                    ComboBox combox = Ctrl as ComboBox;
                    string strSuffix = "";
                    int iSelectIndex = combox.SelectedIndex;
                    // The count and selection are saved before Clear, because Clear resets both.
                    int iItemsCount = combox.Items.Count;
                    combox.Items.Clear();
                    // Keys follow the designer's pattern: with 3 items, the lookups are
                    // "cbxExecuteModeFilter.Items", "cbxExecuteModeFilter.Items1" and
                    // "cbxExecuteModeFilter.Items2".
                    for (int i = 0; i < iItemsCount; i++)
                    {
                        if (i == 0)
                        {
                            strSuffix = "";
                        }
                        else
                        {
                            strSuffix = i.ToString();
                        }

                        string strItem = Manager.GetString(Ctrl.Name + ".Items" + strSuffix);
                        // A missing or empty string is skipped, so the list can end up shorter
                        // than the saved count.
                        if (!string.IsNullOrEmpty(strItem))
                        {
                            combox.Items.Add(strItem);
                        }
                    }
                    // Restoring the saved index relies on the rebuilt list keeping the old order
                    // of entries.
                    combox.SelectedIndex = iSelectIndex;
                }
            }
            else if (Ctrl is DataGridView)
            {
                DataGridView dgv = Ctrl as DataGridView;
                //DataGridView每一列的语言
                foreach (DataGridViewColumn dgvc in dgv.Columns)
                {
                    // Only the column headers are localized; the grid's own properties are not
                    // touched.
                    Manager.ApplyResources(dgvc, dgvc.Name);
                }
            }
            else
            {
                // Rich text boxes and EraseUnit controls are skipped entirely, including any
                // children they contain.
                if (Ctrl is RichTextBox)
                {
                    return;
                }
                else if (Ctrl is EraseUnitForm.EraseUnit)
                {
                    return;
                }
                else if (Ctrl is TableLayoutPanel)
                {
                    // Only the table layout panel with this name is localized and searched; any
                    // other TableLayoutPanel and everything inside it keeps its current text.
                    if (Ctrl.Name == "tableLayoutPanelMachineInfo")
                    {
                        Manager.ApplyResources(Ctrl, Ctrl.Name);
                        foreach (Control Child in Ctrl.Controls)
                        {
                            ApplyLanguage(Child, Manager);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // The default path covers panels, group boxes, buttons and labels: it applies
                    // the control's resources, then recurses into its children.
                    Manager.ApplyResources(Ctrl, Ctrl.Name);
                    foreach (Control Child in Ctrl.Controls)
                    {
                        ApplyLanguage(Child, Manager);
                    }
                }

            }
        }

        //ToolStripItem
        private static void ApplyLanguage(ToolStripItem Ctrl, ComponentResourceManager Manager)
        {
            // The item's own text is applied first, and the branches below then descend into
            // drop-down lists.
            Manager.ApplyResources(Ctrl, Ctrl.Name);

            // Only drop-down buttons and menu items are searched for sub-items; other item types,
            // such as split buttons, have only their own resources applied.
            if (Ctrl is ToolStripDropDownButton)
            {
                Manager.ApplyResources(Ctrl, Ctrl.Name);
                ToolStripDropDownItem tsDropDown = Ctrl as ToolStripDropDownItem;
                // Each sub-item goes back through this overload, so nested menus of any depth are
                // visited.
                foreach (ToolStripItem item in tsDropDown.DropDownItems)
                {
                    ApplyLanguage(item, Manager);
                }
            }
            else if (Ctrl is ToolStripMenuItem)
            {
                Manager.ApplyResources(Ctrl, Ctrl.Name);
                ToolStripMenuItem tsDropDown = Ctrl as ToolStripMenuItem;
                foreach (ToolStripItem item in tsDropDown.DropDownItems)
                {
                    ApplyLanguage(item, Manager);
                }
            }
        }

        //ToolStripMenuItem
        private static void ApplyLanguage(ToolStripMenuItem Ctrl, ComponentResourceManager Manager)
        {
            // The item's own resources are applied first, and then each drop-down entry goes
            // through the ToolStripItem overload.
            Manager.ApplyResources(Ctrl, Ctrl.Name);
            ToolStripMenuItem tsDropDown = Ctrl as ToolStripMenuItem;
            foreach (ToolStripItem item in tsDropDown.DropDownItems)
            {
                ApplyLanguage(item, Manager);
            }
        }

        /// <summary>
        /// Form1窗体文字
        /// </summary>
        public static string ApplyLanguage(string sName)
        {
            ResourceManager Manager;

            // The comparison is exact and case-sensitive, so "zh-chs" or "zh-CN" falls through to
            // the empty-string result.
            if (m_sCurrentLanguage == "zh-CHS")
            {
                Manager = Form1Strings_zhCHS.ResourceManager;
            }
            else if (m_sCurrentLanguage == "en-US")
            {
                Manager = Form1Strings_enUS.ResourceManager;
            }
            else
            {
                // With any other language, including null, callers get an empty string rather than
                // null.
                return "";
            }

            // GetString here uses the thread's CurrentUICulture, and it yields null when the name
            // is not a key in the chosen resource class.
            return Manager.GetString(sName);
        }
    }
}

/*
 * Supplies the shared harness for the window tests and checks the main window's layout, its saved
 * layout choice, capacity units and device-list filters. Field reads private instance fields by
 * reflection. Start builds Form1 with no arguments, shows it and pumps messages once so Load has
 * run. Close closes and disposes the window. The other test classes reuse these helpers. Each test
 * here owns one window, made in the field initializer and closed in Dispose.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EraseManager;
using Xunit;

namespace EraseManager.Tests
{
    /// <summary>
    /// The main window as Program.Main starts it: Form1 shown, its Load run.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Looks up a non-public instance field by its exact name on the object's runtime type. A
        /// wrong name makes GetField return null, so the call throws NullReferenceException; a
        /// wrong T throws InvalidCastException.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static Form1 Start()
        {
            Form1 form = new Form1(new string[0]);
            form.Show();
            // One pump of the message queue, so the Load handler triggered by Show has finished
            // before callers inspect controls.
            Application.DoEvents();
            return form;
        }

        internal static void Close(Form1 form)
        {
            form.Close();
            // Disposed explicitly after Close, so each test leaves no live window behind.
            form.Dispose();
        }

        Form1 form = Start();

        public void Dispose()
        {
            Close(form);
        }

        /// <summary>
        /// Returns the texts of the slot pages only, picked by the tabPageControlCenter name
        /// prefix, which leaves out Quick View and Summary.
        /// </summary>
        string[] SlotPages()
        {
            return Field<TabControl>(form, "tabControlManager").TabPages.Cast<TabPage>()
                .Where(p => p.Name.StartsWith("tabPageControlCenter")).Select(p => p.Text).ToArray();
        }

        [Fact]
        public void StartShowsToolbarOneSlotPageQuickViewAndSummary()
        {
            Assert.True(Field<ToolStrip>(form, "toolStrip1").Items.Count > 5);
            TabControl tabs = Field<TabControl>(form, "tabControlManager");
            Assert.Equal(new[] { "Page 1", "Quick View", "Summary" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            // 25 child controls fill one 5x5 grid on the single page.
            Assert.Equal(25, Field<TableLayoutPanel>(form, "tableLayoutPanelState1").Controls.Count);
        }

        [Fact]
        public void LayoutChoiceRebuildsPagesAndIsRestoredAtNextStart()
        {
            ToolStripComboBox layout = Field<ToolStripComboBox>(form, "toolStripComboBox2");
            // The leading spaces are part of the item text and must be matched exactly.
            layout.SelectedItem = "  5x5 3 Pages";
            Assert.Equal(new[] { "Page 1", "Page 2", "Page 3" }, SlotPages());
            Assert.Equal(25, Field<TableLayoutPanel>(form, "tableLayoutPanelState3").Controls.Count);

            // Reopening the window shows that the choice was saved and is applied again at start.
            Close(form);
            form = Start();
            Assert.Equal("  5x5 3 Pages", Field<ToolStripComboBox>(form, "toolStripComboBox2").SelectedItem);
            Assert.Equal(3, SlotPages().Length);
            // Restores the one-page layout so the saved choice does not carry into the next test's
            // Start.
            Field<ToolStripComboBox>(form, "toolStripComboBox2").SelectedItem = "  5x5 1 Page";
        }

        [Fact]
        public void CapacityUnitReformatsPanelsAndDeviceListRows()
        {
            EraseUnitForm.EraseUnit unit = Field<EraseUnitForm.EraseUnit[]>(form, "pEraseUnits")[4];
            ToolStripComboBox unitCombo = Field<ToolStripComboBox>(form, "toolStripComboBox1");
            // The expected texts match 1953525168 × 512 = 1,000,204,886,016 bytes. Divided by
            // 10^12 that is 1.00 TB under index 0; divided by 2^30 it is 931.51 GiB under index 1.
            unitCombo.SelectedIndex = 0;
            unit.Capacity = "1953525168";
            Assert.Equal("1.00 TB", unit.Capacity);

            unitCombo.SelectedIndex = 2;
            // Index 2 shows the raw number. The setter kept that raw value, so switching units
            // reformats both the panel and its device-list row.
            Assert.Equal("1953525168", unit.Capacity);
            Assert.Equal("1953525168", unit.Row.Cells["Capacity"].Value);
            unitCombo.SelectedIndex = 1;
            Assert.Equal("931.51 GiB", unit.Row.Cells["Capacity"].Value);
            // Leaves the unit combo at the same index it was set to at the start of the test.
            unitCombo.SelectedIndex = 0;
        }

        [Fact]
        public void DeviceListFiltersShowOnlyMatchingRows()
        {
            DeviceListForm.DeviceListForm list = Field<DeviceListForm.DeviceListForm>(form, "deviceListForm");
            list.Row(3).Cells["Result"].Value = "Pass";
            list.Row(5).Cells["Result"].Value = "Fail";
            list.Row(7).Cells["Result"].Value = "FAIL";   // as the serial machine reports it
            ComboBox result = Field<ComboBox>(list, "comboBoxResult");
            DataGridView grid = Field<DataGridView>(list, "dataGridViewDevice");

            result.SelectedItem = "Fail";
            // Matching ignores case, so the machine's FAIL on row 7 counts as Fail.
            Assert.Equal(new[] { 5, 7 }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Index));
            Field<ComboBox>(list, "comboBoxChannel").SelectedItem = 4;   // port 4 is row 4, not row 5
            // The channel and result filters apply together. Row 4 has no Fail result, so every
            // row is hidden.
            Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => r.Visible);
            Field<ComboBox>(list, "comboBoxChannel").SelectedItem = "ALL";
            result.SelectedItem = "ALL";
            // With both filters on ALL, every one of the 120 device rows shows again.
            Assert.Equal(120, grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
        }
    }
}

/*
 * Checks the main form against fresh databases, reaching its private controls and handlers by
 * reflection. Rows put in with Sql before or after Start must show up in the grids, files,
 * settings and registry. The tests cover the lists loaded at start, deleting a scale by number,
 * the Ip.xml export, adding and deleting a matching rule, the faulty-lines tab, a saved check box,
 * hiding to the tray, Button1's list, and a start with the sent flag at 0.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class MainFormTests : FormTest
    {
        [Fact]
        public void StartFillsTheListsFromTheDatabases()
        {
            // Puts one row in each table the form lists at start. The preset's 3 is expected back
            // in TxtBoxImportLine, and its file name in the third cell of the preset grid.
            Sql("GARLETOR", "INSERT INTO PLU (PLUID, Name, Price) VALUES (7, 'Elma', '12.50')");
            Sql("Convert", "INSERT INTO ConverterSuffix VALUES (1, '21', '22', '1', '2')");
            Sql("Convert", "INSERT INTO ScaleList (IP, Port) VALUES ('127.0.0.1', 5001)");
            Sql("Convert", "INSERT INTO PLULine VALUES (1, 'Layout', 'plu.txt', 3, 'C:\\PLU')");
            Start();

            var plu = Get<DataGridView>("PLUGridView");
            Assert.Equal("Elma", plu.Rows[0].Cells["Name"].Value);
            Assert.Equal("Ürün İsmi", plu.Columns["Name"].HeaderText);
            // Besides loading the data, the start sets header texts and hides some columns, found
            // here by index as well as by name.
            Assert.False(plu.Columns[5].Visible);
            Assert.True(plu.Columns["IMGID"].Visible);
            var suffix = Get<DataGridView>("ConverterSuffixGridView");
            Assert.Equal("21", suffix.Rows[0].Cells[1].Value);
            Assert.Equal("Ağırlıklı Ürün Flag", suffix.Columns[1].HeaderText);
            var scales = Get<DataGridView>("m_ScaleIPGridView");
            Assert.Equal("127.0.0.1", scales.Rows[0].Cells["IP"].Value);
            Assert.False(scales.Columns["SıraNo"].Visible);
            Assert.Equal("3", Get<TextBox>("TxtBoxImportLine").Text);
            Assert.Equal("plu.txt", Get<DataGridView>("DataGridViewPresetPLU").Rows[0].Cells[2].Value);
            Assert.Contains("Name", Get<ComboBox>("CmbBoxPLUType").Items.Cast<string>());
        }

        [Fact]
        public void ScaleIsDeletedBySiraNoAndBadInputDeletesNothing()
        {
            Sql("Convert", "INSERT INTO ScaleList (IP, Port) VALUES ('10.0.0.1', 5001), ('10.0.0.2', 5001)");
            Start();
            var rowNumber = Get<TextBox>("txtScaleIPRowNumber");
            var scales = Get<DataGridView>("m_ScaleIPGridView");

            // An empty and a non-numeric row number each delete nothing. Then "1" deletes the
            // scale inserted first, and after the grid is reloaded the SıraNo column is still
            // hidden.
            foreach (string text in new[] { "", "abc" })
            {
                rowNumber.Text = text;
                Click("BtnDeleteScaleIP");
                Assert.Equal(2L, Sql("Convert", "SELECT COUNT(*) FROM ScaleList"));
            }
            rowNumber.Text = "1";
            Click("BtnDeleteScaleIP");
            Assert.Equal(1L, Sql("Convert", "SELECT COUNT(*) FROM ScaleList"));
            Assert.Equal("10.0.0.2", scales.Rows[0].Cells["IP"].Value);
            Assert.False(scales.Columns["SıraNo"].Visible);
        }

        [Fact]
        public void IPXMLWritesOneNetMachinePerScale()
        {
            Start();
            // The scales are inserted after Start, so Ip.xml has to be built from the table at the
            // time of the call, not from the grid loaded at start. The machines keep the table's
            // order.
            Sql("Convert", "INSERT INTO ScaleList (IP, Port) VALUES ('10.0.0.1', 5001), ('10.0.0.2', 5002)");
            Form.IPXML();
            var machines = XDocument.Load("Ip.xml").Root.Elements("NetMachine").ToList();
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, machines.Select(m => m.Element("IpAddress").Value));
            Assert.Equal("5002", machines[1].Element("IpPort").Value);
        }

        [Fact]
        public void RuleIsAddedListedAndDeletedWithSil()
        {
            Start();
            Get<ComboBox>("CmbBoxPLUType").Text = "UnitID";
            Get<TextBox>("TxtBoxSourceText").Text = "KG";
            Get<TextBox>("TxtBoxDataValue").Text = "1";
            Click("BtnSave");

            var rules = Get<DataGridView>("MatchRulesGridView");
            Assert.Equal("KG", rules.Rows[0].Cells["TextValue"].Value);
            // Setting the current cell selects the rule's row for both calls. The handler is then
            // called directly with a row index, where -1 is the header.
            int sil = rules.Columns["Sil"].Index;
            rules.CurrentCell = rules.Rows[0].Cells[sil];
            // A click on the column's header, with the rule's row selected, deletes nothing.
            Call("MatchRulesGridView_CellClick", rules, new DataGridViewCellEventArgs(sil, -1));
            Assert.Equal(1L, Sql("Convert", "SELECT COUNT(*) FROM MatchingRules"));
            Call("MatchRulesGridView_CellClick", rules, new DataGridViewCellEventArgs(sil, 0));
            Assert.Equal(0L, Sql("Convert", "SELECT COUNT(*) FROM MatchingRules"));
            // Only the new-row placeholder is left, which shows the grid was reloaded after the
            // delete.
            Assert.DoesNotContain(rules.Rows.Cast<DataGridViewRow>(), row => !row.IsNewRow);
        }

        [Fact]
        public void FaultyTabShowsOnlyWhenTheFileHasLines()
        {
            File.WriteAllText("hataliplular.txt", "0001 kısa\n");
            Start();
            var pages = Get<TabControl>("PageControl");
            var faulty = Get<TabPage>("tabPageFaulty");
            Assert.Contains(faulty, pages.TabPages.Cast<TabPage>());
            pages.SelectedTab = faulty;
            Application.DoEvents();
            Assert.Equal("0001 kısa\n", Get<TextBox>("m_txtBoxFaultyScreen").Text);

            File.WriteAllText("hataliplular.txt", "");
            // Once the file is emptied, the check removes the page from TabPages rather than
            // merely hiding it.
            Call("CheckFileAndSetTabVisibility");
            Assert.DoesNotContain(faulty, pages.TabPages.Cast<TabPage>());
        }

        [Fact]
        public void CheckBoxIsSavedInTheSettings()
        {
            Start();
            Get<CheckBox>("ChkBoxAutoSend").CheckState = CheckState.Checked;
            // Reload reads the stored settings back, so the assert passes only if the change was
            // saved, not just set in memory.
            DalroZa.Properties.Settings.Default.Reload();
            Assert.True(DalroZa.Properties.Settings.Default.IsOtoSendScale);
        }

        [Fact]
        public void MinimisingHidesTheWindowInTheTray()
        {
            Start();
            Form.WindowState = FormWindowState.Minimized;
            // Hiding can happen on a later message, so messages are pumped until the form is no
            // longer visible, for at most two seconds.
            Pump(2000, () => !Form.Visible);
            Assert.False(Form.Visible);
            Assert.True(Get<NotifyIcon>("TrayIcon").Visible);
        }

        [Fact]
        public void Button1ShowsTheCipherTextAndTheOriginal()
        {
            Start();
            Click("Button1");
            var items = Get<ListBox>("Listbox1").Items;
            Assert.Equal(2, items.Count);
            // The first item is not the fixed text but Base64 that decodes to 32 bytes; the second
            // item is the fixed text unchanged.
            Assert.NotEqual("BFEBFBFF000306A98CA5D435", items[0]);
            Assert.Equal(32, Convert.FromBase64String((string)items[0]).Length);
            Assert.Equal("BFEBFBFF000306A98CA5D435", items[1]);
        }

        [Fact]
        public void UnsentMailLeavesTheFlagAtZeroAndTheWindowOpen()
        {
            // Overrides the constructor's flags before Start. With Gonderildi at 0, the form stays
            // shown and the value is left at 0.
            SetFlags(1, 0);
            Start();
            Assert.True(Form.Visible);
            Assert.Equal(0, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ElroVo\DalroZaScale").GetValue("Gonderildi"));
        }
    }
}

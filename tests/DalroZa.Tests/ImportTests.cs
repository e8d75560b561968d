/*
 * Drives the form's automatic import from start to finish. Each test registers an import preset
 * and a fixed-width layout, turns auto import on, writes text files into the import folder, then
 * waits until the background worker has filled the PLU table. The first test covers matching
 * rules, character conversion, an existing PLU being replaced and the faulty-line file. The second
 * covers a file that arrives while an import is still running.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class ImportTests : FormTest
    {
        readonly string importFolder;
        readonly string[] layouts = { "ImportTestLayout", "ImportTestNewLayout" };

        public ImportTests()
        {
            importFolder = Path.Combine(Folder, "import");
            Directory.CreateDirectory(importFolder);
            // Columns are cut by 1-based start and length: PLUID from 1 for 4, Name from 5 for 9,
            // UnitID from 14 for 4, so "0001Şeker    KG  " gives "0001", "Şeker    " and "KG  ".
            new XElement("DocumentElement",
                Row(1, "PLUID", 1, 4), Row(2, "Name", 5, 9), Row(3, "UnitID", 14, 4))
                .Save(LayoutFile(layouts[0]));
            DalroZa.Properties.Settings.Default.importdirectory = importFolder;
            // The preset ties the first layout to plu.txt in the import folder. Its 2 is the first
            // line read, which skips the header line of the first test and the empty first line of
            // the second.
            Sql("Convert", $"INSERT INTO PLULine VALUES (1, '{layouts[0]}', 'plu.txt', 2, '{importFolder}')");
        }

        static XElement Row(int id, string column, int start, int length) =>
            new XElement("Row", new XElement("ID", id), new XElement("ColumnName", column), new XElement("StartValue", start), new XElement("DataLength", length));

        /// <summary>
        /// Layout files sit beside the test binaries, outside the per-test folder, so Dispose has
        /// to delete them itself.
        /// </summary>
        static string LayoutFile(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".xml");

        void StartWithAutoImport()
        {
            Start();
            Get<CheckBox>("ChkBoxAutoImport").CheckState = CheckState.Checked;
        }

        long WaitForPLUs(int count)
        {
            // Waits until the count matches and the worker is idle, then pumps a little longer so
            // the form's handlers for the finished import run before the asserts. The count is
            // returned so that a timeout fails with the actual number.
            Pump(15000, () => (long)Sql("GARLETOR", "SELECT COUNT(*) FROM PLU") == count && !Get<BackgroundWorker>("BgWorker").IsBusy);
            Pump(200);
            return (long)Sql("GARLETOR", "SELECT COUNT(*) FROM PLU");
        }

        [Fact]
        public void DroppedFileIsImportedWithRulesAndFaultyLinesKept()
        {
            Sql("Convert", "INSERT INTO MatchingRules (DataArea, TextValue, TableValue) VALUES ('UnitID', 'KG', '1')");
            Sql("GARLETOR", "INSERT INTO PLU (PLUID, Name) VALUES (2, 'Eski')");
            StartWithAutoImport();
            Get<CheckBox>("ChkBoxTrEngchar").Checked = true;

            File.WriteAllText(Path.Combine(importFolder, "plu.txt"), "PLU LISTESI\n0001Şeker    KG  \n0002Çay      AD  \n0003\n");

            Assert.Equal(2, WaitForPLUs(2));
            Assert.Equal("Seker|1", Sql("GARLETOR", "SELECT Name || '|' || UnitID FROM PLU WHERE PLUID = 1"));
            Assert.Equal("Cay|AD", Sql("GARLETOR", "SELECT Name || '|' || UnitID FROM PLU WHERE PLUID = 2"));
            Assert.Equal("0003\n", File.ReadAllText("hataliplular.txt"));
            Assert.Contains(Get<TabPage>("tabPageFaulty"), Get<TabControl>("PageControl").TabPages.Cast<TabPage>());
            Assert.Equal(2, Get<DataGridView>("PLUGridView").Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow));
        }

        [Fact]
        public void FileArrivingDuringAnImportIsImportedAfterItAndGetsItsLayoutWritten()
        {
            Sql("Convert", $"INSERT INTO PLULine VALUES (2, '{layouts[1]}', 'plu2.txt', 1, '{importFolder}')");
            StartWithAutoImport();

            File.WriteAllText(Path.Combine(importFolder, "plu.txt"), "\n" + string.Concat(Enumerable.Range(1, 50).Select(i => $"{i:0000}Elma     KG  \n")));
            // Waiting until the worker is busy makes plu2.txt arrive while plu.txt is still being
            // imported.
            Pump(2000, () => Get<BackgroundWorker>("BgWorker").IsBusy);
            File.WriteAllText(Path.Combine(importFolder, "plu2.txt"), "0051Armut    KG  \n");

            Assert.Equal(51, WaitForPLUs(51));
            Assert.Equal("Armut", Sql("GARLETOR", "SELECT Name FROM PLU WHERE PLUID = 51"));
            // The second preset had no layout file: the layout in use was written under its name.
            Assert.Equal(new[] { "PLUID", "Name", "UnitID" }, XElement.Load(LayoutFile(layouts[1])).Elements("Row").Select(row => row.Element("ColumnName").Value));
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (string layout in layouts)
                File.Delete(LayoutFile(layout));
        }
    }
}

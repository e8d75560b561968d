/*
 * Handles the main form's events: editing the scale IP list and the text-to-table matching rules,
 * saving checkbox settings, and importing PLU text files from a watched folder. The import moves
 * as a chain: the folder watcher queues a known file name, ProcessNextFile loads that file's
 * settings and field layout into the form, the background worker runs ImportTextFile, and the
 * completion handler releases the name and starts the next queued file. _fileQueue,
 * _processingFiles, _lastChangedTimes and _isProcessing are shared between these handlers and a
 * timer callback, and every access to them here happens under _lockObj. IPXML separately rebuilds
 * Ip.xml from the ScaleList table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Ude;
using Timer = System.Threading.Timer;

namespace DalroZa
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region BUTTON_EVENTS
        /// <summary>
        /// Deletes the ScaleList row whose SıraNo is typed in the box, then reloads the grid from
        /// the table. Every outcome is reported through the console, not through a message box.
        /// </summary>
        private void BtnDeleteScaleIP_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtScaleIPRowNumber.Text))
            {
                Console.WriteLine("Lütfen silmek istediğiniz kaydın SıraNo değerini girin.");
                return;
            }
            using (OleDbConnection connect = new OleDbConnection(connectionString))
            {
                try
                {
                    connect.Open();
                    string deleteQry = "DELETE FROM ScaleList WHERE " +
                                       "SıraNo = @SıraNo";

                    using (OleDbCommand deleteCommand = new OleDbCommand(deleteQry, connect))
                    {
                        // Convert.ToInt32 throws on non-numeric text; the exception is caught
                        // below and the method returns before the grid reload.
                        deleteCommand.Parameters.AddWithValue("@SıraNo", Convert.ToInt32(txtScaleIPRowNumber.Text.Trim()));
                        int rowsAffected = deleteCommand.ExecuteNonQuery();
                        if (rowsAffected == 0)
                        {
                            Console.WriteLine("Hiçbir kayıt silinmedi. Girilen 'SıraNo' değeri bulunamadı.");
                        }
                        else
                        {
                            Console.WriteLine("Kayıt başarıyla silindi.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Tablo güncelleme sırasında bir hata oluştu: " + ex.Message);
                    return;
                }
            }
            // The reload runs even when no row matched, so the grid always reflects the table as
            // it is now, sorted by IP.
            string selectQry = "SELECT * FROM ScaleList ORDER BY IP";
            using (OleDbConnection conn1 = new OleDbConnection(connectionString))
            {
                try
                {
                    conn1.Open();
                    using (OleDbCommand command1 = new OleDbCommand(selectQry, conn1))
                    {
                        using (OleDbDataReader reader = command1.ExecuteReader())
                        {
                            DataTable dataTable = new DataTable();
                            dataTable.Load(reader);
                            m_ScaleIPGridView.DataSource = dataTable.DefaultView;
                            // SıraNo stays in the bound table, so it can still be read from rows,
                            // but it is hidden from the user.
                            if (m_ScaleIPGridView.Columns.Contains("SıraNo"))
                            {
                                m_ScaleIPGridView.Columns["SıraNo"].Visible = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Tablo güncelleme sırasında bir hata oluştu: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread; ImportTextFile gets its input from the form's controls, not
        /// from the argument.
        /// </summary>
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string filePath = e.Argument as string;
            try
            {
                ImportTextFile();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Import Dosyası işlemi sırasında hata oluştu: " + ex.Message);
            }
            // The file name is returned even when the import failed, so the completion handler can
            // still release it and move on to the next file.
            e.Result = filePath;
        }
        /// <summary>
        /// The value passed in is a line number, not a percentage, because ImportTextFile sets the
        /// bar's Maximum to the file's line count.
        /// </summary>
        private void BgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;

            int progressPercentage = (int)((double)(progressBar1.Value - progressBar1.Minimum) / (progressBar1.Maximum - progressBar1.Minimum) * 100);
            using (Graphics g = progressBar1.CreateGraphics())
            {
                g.DrawString(progressPercentage + "%", SystemFonts.DefaultFont, Brushes.Black, new PointF(
                    progressBar1.Width / 2 - (g.MeasureString(progressPercentage + "%", SystemFonts.DefaultFont).Width / 2.0F),
                    progressBar1.Height / 2 - (g.MeasureString(progressPercentage + "%", SystemFonts.DefaultFont).Height / 2.0F)));
            }
        }
        /// <summary>
        /// Runs after each import, whether it succeeded or failed: it clears the bar, shows how
        /// many files are still waiting, frees the finished name, and starts the next queued file.
        /// </summary>
        private void BgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            #region ProgressbarAlanResetle
            // All bounds go back to zero, so the next import's Maximum, which comes from its own
            // line count, starts from a clean bar.
            progressBar1.Value = 0;
            progressBar1.Maximum = 0;
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
            #endregion
            // This count no longer includes the finished file, because it was dequeued before its
            // import started.
            lblCount.Text = _fileQueue.Count.ToString();
            #region LOCKALANI
            // Clearing _isProcessing inside the lock keeps ProcessNextFile from seeing a
            // half-updated state when it is called from the watcher at the same moment.
            lock (_lockObj)
            {
                _processingFiles.Remove((string)e.Result);
                StartProcessingTimeout((string)e.Result);
                _isProcessing = false;
            }
            #endregion
            // The next file must be started here, because a watcher event that arrived during the
            // import returned early while _isProcessing was set.
            ProcessNextFile();
        }
        /// <summary>
        /// Schedules one more removal of the name from _processingFiles after _processingTimeout
        /// milliseconds.
        /// </summary>
        private void StartProcessingTimeout(string filePath)
        {
            // A due time of _processingTimeout with an infinite period makes the callback fire
            // exactly once, on a thread-pool thread, which is why it takes the lock.
            Timer timer = new Timer(_ =>
            {
                lock (_lockObj)
                {
                    _ = _processingFiles.Remove(filePath);
                }
            }, null, _processingTimeout, Timeout.Infinite);
        }
        /// <summary>
        /// Shows the faulty-lines tab only while hataliplular.txt exists and is not empty, and
        /// hides it otherwise.
        /// </summary>
        private void CheckFileAndSetTabVisibility()
        {
            string filePath = "hataliplular.txt";

            // The relative name resolves against the working directory, the same place where
            // ImportTextFile writes the file.
            if (File.Exists(filePath) && new FileInfo(filePath).Length > 0)
            {
                if (!PageControl.TabPages.Contains(tabPageFaulty))
                {
                    PageControl.TabPages.Add(tabPageFaulty);
                }
            }
            else
            {
                if (PageControl.TabPages.Contains(tabPageFaulty))
                {
                    PageControl.TabPages.Remove(tabPageFaulty);
                }
            }
            PageControl.Invalidate();
        }
        /// <summary>
        /// Adds a matching rule: when a value read from the DataArea column equals TextValue,
        /// ImportTextFile stores TableValue instead.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            ConvertConnection.Open();
            string cQuery = "INSERT INTO MatchingRules (DataArea, TextValue, TableValue) " +
                            "values (@DataArea, @TextValue, @TableValue)";
            OleDbCommand cDbCommand = new OleDbCommand(cQuery, ConvertConnection);
            // OleDb binds parameters by position, so these AddWithValue calls must stay in the
            // same order as the placeholders in the query.
            cDbCommand.Parameters.AddWithValue("@DataArea", CmbBoxPLUType.Text);
            cDbCommand.Parameters.AddWithValue("@TextValue", TxtBoxSourceText.Text);
            cDbCommand.Parameters.AddWithValue("@TableValue", TxtBoxDataValue.Text);
            try
            {
                cDbCommand.ExecuteNonQuery();
                ConvertConnection.Close();
                // The rule list is reloaded only after a successful insert; on failure the
                // connection is closed and the exception is shown.
                ListMatchRules();
            }
            catch (Exception ex)
            {
                ConvertConnection.Close();
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Clicking a cell in the "Sil" column deletes that rule from MatchingRules and then
        /// removes its row from the grid.
        /// </summary>
        private void MatchRulesGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A ColumnIndex of -1 means the row header was clicked, a RowIndex of -1 the column header.
            if (e.ColumnIndex != -1 && e.RowIndex != -1)
            {
                if (MatchRulesGridView.Columns[e.ColumnIndex].HeaderText == "Sil")
                {
                    // The row is taken from the current selection, not from e.RowIndex, so it
                    // depends on the click having selected the clicked cell.
                    int selectedrowindex = MatchRulesGridView.SelectedCells[0].RowIndex;

                    DataGridViewRow selectedRow = MatchRulesGridView.Rows[selectedrowindex];
                    // SıraNo is the rule's key; here it is passed to the query as a string.
                    string selectedValue = Convert.ToString(selectedRow.Cells["SıraNo"].Value);


                    string deletequery = "DELETE FROM MatchingRules WHERE SıraNo=@SıraNo";

                    try
                    {
                        using (OleDbCommand deletecommand = new OleDbCommand(deletequery, ConvertConnection))
                        {

                            // The finally block closes the shared connection even when the delete
                            // fails. The exception still propagates, so the grid row is removed
                            // only when the delete succeeded.
                            ConvertConnection.Open();
                            deletecommand.Parameters.AddWithValue("@SıraNo", selectedValue);

                            deletecommand.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        ConvertConnection.Close();
                    }
                    // The grid row is removed in place, through its bound row, instead of reloading
                    // the table from the database (Mono's Rows.RemoveAt leaves a bound row behind).
                    ((DataRowView)selectedRow.DataBoundItem).Delete();
                }
            }
        }
        #endregion
        #region CHECKBOX_EVENTS
        /// <summary>
        /// Each settings checkbox saves its value as soon as it changes, so the choice survives a
        /// crash or a forced exit.
        /// </summary>
        private void ChkBoxAutoSend_CheckStateChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.IsOtoSendScale = ChkBoxAutoSend.Checked;
            Properties.Settings.Default.Save();
        }
        private void ChkBoxTrEngchar_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.IsChkBoxTrEngchar = ChkBoxTrEngchar.Checked;
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Writes all four checkbox states in one save; the close button calls it before asking for
        /// confirmation.
        /// </summary>
        private void SetSettings()
        {
            Properties.Settings.Default.IsOtoSendScale = ChkBoxAutoSend.Checked;
            Properties.Settings.Default.IsChkBoxTrEngchar = ChkBoxTrEngchar.Checked;
            Properties.Settings.Default.IsOpeningFirstRun = ChkBoxAcilistaCalistir.Checked;
            Properties.Settings.Default.IsOto = ChkBoxAutoImport.Checked;
            Properties.Settings.Default.Save();
        }

        
        #endregion


        #region TAB_NAVIGATE
        /// <summary>
        /// Reloads the faulty-line list every time its tab is opened, so it shows the result of the
        /// latest import.
        /// </summary>
        private void PageControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PageControl.SelectedTab == tabPageFaulty)
            {
                string filePath = "hataliplular.txt";
                if (File.Exists(filePath))
                {
                    m_txtBoxFaultyScreen.Text = File.ReadAllText(filePath);
                }
                else
                {
                    m_txtBoxFaultyScreen.Text = "Dosya bulunamadı.";
                }
            }
        }
        #endregion 
        #region CHECKBOX
        /// <summary>
        /// Saves the run-at-startup choice immediately.
        /// </summary>
        private void ChkBoxAcilistaCalistir_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.IsOpeningFirstRun=ChkBoxAcilistaCalistir.Checked;
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Turns folder watching on or off; it can only be turned on when an import folder has been
        /// chosen.
        /// </summary>
        private void ChkBoxAutoImport_CheckStateChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.IsOto = ChkBoxAutoImport.Checked;
            Properties.Settings.Default.Save();

            if (ChkBoxAutoImport.Checked)
            {
                // With no saved folder, the watcher is left off and the user is pointed to the
                // browse button.
                if(Properties.Settings.Default.importdirectory != "")
                {
                    FileSystemWatcher.Path = Properties.Settings.Default.importdirectory;
                    FileSystemWatcher.EnableRaisingEvents = true;
                }
                else
                {


                    // Setting CheckState raises this handler again with the box cleared, which
                    // disables the watcher and saves IsOto as false.
                    ChkBoxAutoImport.CheckState = CheckState.Unchecked;
                    BtnBrowsePLUPath.Focus();
                    BtnBrowsePLUPath.BackColor = System.Drawing.Color.Aqua;

                    System.Windows.Forms.MessageBox.Show("Import Ayarlarından Dosya Yolunu  Seçiniz !!!");
                }
            }
            else
            {
                FileSystemWatcher.EnableRaisingEvents = false;
            }
        }
        #endregion


        #region DOSYA_İŞLEMLERİ
        /// <summary>
        /// Handles a change in the watched folder and queues the file only if it passes three
        /// checks: the event is not a repeat, the name is not already queued or in progress, and
        /// the name is a known PLU file.
        /// </summary>
        private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // The known names are reloaded from PLULine on every event, before the lock is taken,
            // so newly added PLU lines are recognized without restarting.
            LoadPLUFileNames();
            lock (_lockObj)
            {
                // Events for the same name less than 500 ms apart are dropped, and each dropped
                // event moves the timestamp forward. With events at 0, 300 and 600 ms, only the
                // first is handled, because each later one is within 500 ms of the one before it.
                if (_lastChangedTimes.TryGetValue(e.Name, out DateTime lastTime))
                {
                    if ((DateTime.Now - lastTime).TotalMilliseconds < 500) // 500 ms içindeki tekrarı önle
                    {
                        _lastChangedTimes[e.Name] = DateTime.Now;
                        return;
                    }
                }
                _lastChangedTimes[e.Name] = DateTime.Now;

                // This keeps a file from being queued twice while it waits or while it is being
                // imported.
                if (_processingFiles.Contains(e.Name) || _fileQueue.Contains(e.Name))
                    return;

                // Dosya adını ekleme koşuluna bakarak tekrarı önlemek için burası da geçiş koşuluna tabi tutuluyor
                if (importFileNames.Contains(Path.GetFileName(e.Name)))
                {
                    // The name goes into both collections, so later events for it are ignored
                    // until the completion handler or the timeout removes it.
                    _fileQueue.Enqueue(e.Name);
                    _processingFiles.Add(e.Name);
                }
            }

            ProcessNextFile();
        }
        /// <summary>
        /// Starts importing the next queued file unless an import is already running; it is called
        /// both from the watcher and from the completion handler.
        /// </summary>
        private void ProcessNextFile()
        {
            string filePath;
            lock (_lockObj)
            {
                // Only one file is imported at a time; _isProcessing stays set until
                // RunWorkerCompleted clears it.
                if (_fileQueue.Count == 0 || _isProcessing)
                    return;

                filePath = _fileQueue.Dequeue();
                _isProcessing = true;
            }

            // String formatlamayı yapıp selectedFile üzerine atama yap
            lblFileName.Text = "İşlenen dosya: " + Path.GetFileName(filePath);

            // This fills the path, import line and field layout that ImportTextFile reads from the
            // controls, so it must run before the worker starts.
            UpdateFieldsForFile(filePath);

            if (!BgWorker.IsBusy)
            {
                // The name has already been dequeued at this point, so the worker only starts when
                // it is idle.
                BgWorker.RunWorkerAsync(filePath);
                // Writes the layout just loaded into the grid back to its XML file while the
                // worker runs.
                CreateXMLFile();
            }
        }
        /// <summary>
        /// Adds every non-null PLU file name from PLULine to importFileNames. Names build up across
        /// calls, because nothing here clears the collection.
        /// </summary>
        private void LoadPLUFileNames()
        {
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();
                    string query = "SELECT [PLU Dosyası] FROM PLULine";
                    using (OleDbCommand command = new OleDbCommand(query, connection))
                    {
                        using (OleDbDataReader reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Null entries are skipped, so an empty PLU Dosyası field
                                    // never matches a file name.
                                    if (reader["PLU Dosyası"] != DBNull.Value)
                                    {
                                        _ = importFileNames.Add(reader["PLU Dosyası"].ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                Console.WriteLine("PLU Dosyası bilgileri başarıyla yüklendi.");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hata: " + ex.Message, "Veritabanı Hatası");
            }
        }
        /// <summary>
        /// Finds the preset row for the file and loads its settings into the import controls. Cell
        /// 1 holds the layout XML name, cell 2 the file name, cell 3 the first import line and cell
        /// 4 the folder.
        /// </summary>
        private void UpdateFieldsForFile(string fileName)
        {
            try
            {
                bool fileIsFound = false;
                foreach (DataGridViewRow row in DataGridViewPresetPLU.Rows)
                {
                    // Both sides are trimmed before they are compared, and only the first matching
                    // row is used.
                    if (row.Cells[2].Value != null && row.Cells[2].Value.ToString().Trim() == fileName.Trim())
                    {
                        fileIsFound = true;

                        //PLUImport Yeri
                        TxtBoxImportLine.Text = row.Cells[3]?.Value?.ToString() ?? string.Empty;
                        m_txtBoxPLUpath.Text = row.Cells[4]?.Value?.ToString() ?? string.Empty;
                        string pluFileName = row.Cells[2]?.Value?.ToString() ?? string.Empty;
                        // For example, folder Import and file plu.txt give Import\plu.txt as the
                        // path ImportTextFile reads.
                        m_txtBoxPLUpath.Text = m_txtBoxPLUpath.Text + "\\" + pluFileName;


                        //CommonFileName
                        txtBoxCommon.Text = row.Cells[1]?.Value?.ToString() ?? string.Empty;
                        // Without a layout name, the import controls keep the path and line just
                        // set but keep their old field layout.
                        if (string.IsNullOrWhiteSpace(txtBoxCommon.Text))
                        {
                            Console.WriteLine("Geçerli bir XML dosya adı seçin.");
                            return;
                        }


                        // Layout files are looked up beside the executable as <layout name>.xml,
                        // where CreateXMLFile also writes them.
                        string xmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"{txtBoxCommon.Text}.xml");
                        if (!File.Exists(xmlFilePath))
                        {
                            Console.WriteLine($"XML dosyası bulunamadı:\n{xmlFilePath}");
                            return;
                        }

                        // XML dosyasını yükle
                        XElement xml = XElement.Load(xmlFilePath);

                        // DataGridViewImport'u temizle
                        DataGridViewImport.Rows.Clear();

                        // XML'deki veriyi DataGridView'a ekle
                        foreach (XElement xmlRow in xml.Elements("Row"))
                        {
                            // Missing elements become empty strings, so a partial row still loads,
                            // but ImportTextFile later skips any row whose start or length is not
                            // a number.
                            string columnName = xmlRow.Element("ColumnName")?.Value ?? string.Empty;
                            string startValue = xmlRow.Element("StartValue")?.Value ?? string.Empty;
                            string dataLength = xmlRow.Element("DataLength")?.Value ?? string.Empty;

                            // "ID" sütununu atla
                            if (columnName != "ID")
                            {
                                // DataGridView'e veriyi ekle
                                DataGridViewImport.Rows.Add(new object[] { columnName, startValue, dataLength });
                            }
                        }

                        Console.WriteLine("XML verileri başarıyla yüklendi.");
                        // The method returns after the first matching row, so the not-found
                        // message below appears only when no row matched.
                        return;
                    }
                }
                if (!fileIsFound) { Console.WriteLine("Eşleşen dosya adı bulunamadı."); }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Hata: " + ex.Message);
            }
        }
        /// <summary>
        /// Saves the chosen folder as the import directory; the watcher only uses it the next time
        /// auto import is switched on.
        /// </summary>
        private void BtnBrowsePLUPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = Properties.Settings.Default.importdirectory;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Properties.Settings.Default.importdirectory = dialog.SelectedPath;
                    Properties.Settings.Default.Save();
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread. The import line counts lines from 1, and each field's start
        /// counts characters from 1; a line that can't be imported goes to hataliplular.txt.
        /// </summary>
        private void ImportTextFile()
        {
            string path = null, importLine = null;
            var fields = new List<(string Column, int Start, int Length)>();
            // The worker thread must not touch controls, so their values are copied into locals
            // through Invoke before any file work starts.
            Invoke((MethodInvoker)(() =>
            {
                path = m_txtBoxPLUpath.Text;
                importLine = TxtBoxImportLine.Text;
                foreach (DataGridViewRow row in DataGridViewImport.Rows)
                {
                    // Rows whose start or length is not a valid number are left out of the field
                    // list, so later indexes follow this list, not the grid rows.
                    if (!row.IsNewRow && int.TryParse(row.Cells[1].Value?.ToString(), out int start) && int.TryParse(row.Cells[2].Value?.ToString(), out int length))
                    {
                        fields.Add((row.Cells[0].Value?.ToString(), start, length));
                    }
                }
            }));

            // The file is read whole as bytes, so the Ude detector can pick the charset before any
            // text is decoded.
            byte[] bytes = File.ReadAllBytes(path);
            CharsetDetector detector = new CharsetDetector();
            detector.Feed(bytes, 0, bytes.Length);
            detector.DataEnd();
            // When no charset is detected, UTF-8 is used; a leading byte-order mark is then
            // removed, so it does not end up in the first field.
            string content = Encoding.GetEncoding(detector.Charset ?? "utf-8").GetString(bytes).TrimStart('\uFEFF');
            // CRLF is turned into LF before splitting; a trailing newline leaves an empty last
            // entry, which the loop skips as blank.
            string[] lines = content.Replace("\r\n", "\n").Split('\n');
            // An import line of 3 gives index 2, so the first two lines are skipped; 1, 0 or text
            // that is not a number all start at index 0.
            int firstLine = int.TryParse(importLine, out int n) && n > 1 ? n - 1 : 0;
            Invoke((MethodInvoker)(() => progressBar1.Maximum = lines.Length));

            // The rules are loaded once per file; Fill opens and closes the connection itself.
            DataTable rules = new DataTable();
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM MatchingRules", connection)))
            {
                adapter.Fill(rules);
            }
            bool trEngchar = Properties.Settings.Default.IsChkBoxTrEngchar;
            // If no field is named PLUID, this is -1 and every non-blank line is written to the
            // faulty file.
            int pluidField = fields.FindIndex(f => f.Column == "PLUID");
            // Column names are bracketed so names with spaces still work, and parameter @pN lines
            // up with column N because OleDb binds parameters by position.
            string columns = string.Join(", ", fields.Select(f => "[" + f.Column + "]"));
            string parameters = string.Join(", ", fields.Select((f, index) => "@p" + index));

            // The faulty-line file is recreated for each import, so it only ever holds lines from
            // the latest file.
            using (StreamWriter faulty = File.CreateText("hataliplular.txt"))
            using (OleDbConnection connection = new OleDbConnection(GARLETORConnection.ConnectionString))
            {
                connection.Open();
                for (int i = firstLine; i < lines.Length; i++)
                {
                    // Reports i + 1, so the last line reports lines.Length and fills the bar
                    // exactly.
                    BgWorker.ReportProgress(i + 1);
                    string line = lines[i];
                    if (string.IsNullOrWhiteSpace(line))
                        continue;
                    // A field whose start lies past the end of the line makes the line too short.
                    if (fields.Any(f => f.Start < 1 || f.Start > line.Length) || pluidField < 0)
                    {
                        // Lines with a field starting before 1 or past their end are not imported
                        // at all; a field can still run past the end, as below.
                        faulty.WriteLine(line);
                        continue;
                    }
                    var values = new List<string>();
                    foreach (var field in fields)
                    {
                        // The length is cut at the end of the line. For a 10-character line, start
                        // 8 and length 5 give Min(5, 10 - 8 + 1) = 3, so characters 8 to 10 are
                        // taken.
                        string text = line.Substring(field.Start - 1, Math.Min(field.Length, line.Length - field.Start + 1)).Trim();
                        // The first rule for this column whose TextValue equals the trimmed text
                        // replaces the text with its TableValue.
                        DataRow rule = rules.Rows.Cast<DataRow>().FirstOrDefault(r => r["DataArea"].ToString() == field.Column && r["TextValue"].ToString() == text);
                        if (rule != null)
                            text = rule["TableValue"].ToString();
                        // The Turkish letters are replaced after the rule mapping, so a
                        // replacement value from a rule is converted too.
                        if (trEngchar)
                            text = text.Replace('ç', 'c').Replace('ğ', 'g').Replace('ı', 'i').Replace('ö', 'o').Replace('ş', 's').Replace('ü', 'u')
                                       .Replace('Ç', 'C').Replace('Ğ', 'G').Replace('İ', 'I').Replace('Ö', 'O').Replace('Ş', 'S').Replace('Ü', 'U');
                        values.Add(text);
                    }
                    // values follows the order of fields, so the PLUID field's index also gives
                    // its value here.
                    string pluid = values[pluidField];
                    try
                    {
                        // An empty PLUID is sent to the catch block, so the line goes to the
                        // faulty file like any other failed line.
                        if (pluid.Length == 0)
                            throw new FormatException("PLUID yok");
                        // The existing record is deleted before the insert, so importing a PLUID
                        // again replaces the old row.
                        using (OleDbCommand delete = new OleDbCommand("DELETE FROM PLU WHERE PLUID = @PLUID", connection))
                        {
                            delete.Parameters.AddWithValue("@PLUID", pluid);
                            delete.ExecuteNonQuery();
                        }
                        using (OleDbCommand insert = new OleDbCommand($"INSERT INTO PLU ({columns}) VALUES ({parameters})", connection))
                        {
                            for (int index = 0; index < values.Count; index++)
                                insert.Parameters.AddWithValue("@p" + index, values[index]);
                            insert.ExecuteNonQuery();
                        }
                    }
                    catch (Exception)
                    {
                        // Any database or format error affects only this line; the loop goes on
                        // with the next one.
                        faulty.WriteLine(line);
                    }
                }
            }

            // Runs on the UI thread after the import, so the PLU list and the faulty-lines tab
            // show the new state.
            Invoke((MethodInvoker)(() =>
            {
                PLUListing();
                CheckFileAndSetTabVisibility();
            }));
        }
        /// <summary>
        /// Writes the layout in DataGridViewImport to the layout XML named in txtBoxCommon, beside
        /// the program, in the form UpdateFieldsForFile reads.
        /// </summary>
        private void CreateXMLFile()
        {
            // Without a layout name, nothing is written.
            if (string.IsNullOrWhiteSpace(txtBoxCommon.Text))
                return;
            XElement xml = new XElement("DocumentElement");
            int id = 0;
            foreach (DataGridViewRow row in DataGridViewImport.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // Rows are numbered from 1 in the ID element; UpdateFieldsForFile only reads
                // ColumnName, StartValue and DataLength.
                xml.Add(new XElement("Row",
                    new XElement("ID", ++id),
                    new XElement("ColumnName", row.Cells[0].Value),
                    new XElement("StartValue", row.Cells[1].Value),
                    new XElement("DataLength", row.Cells[2].Value)));
            }
            // Overwrites any existing layout file with the same name.
            xml.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"{txtBoxCommon.Text}.xml"));
        }
        #endregion
        /// <summary>
        /// Restores the form from the tray icon: the form is shown and brought to the front, and
        /// the icon is hidden.
        /// </summary>
        private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            this.Activate();
            this.BringToFront();
            TrayIcon.Visible = false;
            WindowState = FormWindowState.Normal;
        }
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Settings are saved before the question, so they are kept even if the user chooses
            // not to exit.
            SetSettings();
            DialogResult result = System.Windows.Forms.MessageBox.Show("Programdan çıkılsın mı?", "ÇIKIŞ", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                Close();
            }
            
        }
        /// <summary>
        /// Encrypts a fixed string, decrypts the result again and adds both strings to the list
        /// box, so the round trip can be checked by eye.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            // Şifrelenecek metin
            string plainText = "BFEBFBFF000306A98CA5D435";

            // Şifreleme ve çözme anahtarı
            string key = "<encryption-key>";

            // Anahtarı türetiyoruz
            SHA256 sha256 = SHA256.Create();
            // SHA-256 of the key text always gives 32 bytes, the key size the encrypt and decrypt
            // calls receive.
            byte[] ederivedKey = sha256.ComputeHash(Encoding.ASCII.GetBytes(key));

            // Şifreleme ve çözme için sabit bir IV değerini kullanıyoruz
            byte[] ederiv = new byte[16]; // 128-bit IV, tüm sıfırlar

            // Şifreleme işlemi
            string ecryptedString = ServerListenerScale.GlobalOperations.EncryptString(plainText, ederivedKey, ederiv);

            // Çözme işlemi
            string decryptedString = ServerListenerScale.GlobalOperations.DecryptString(ecryptedString, ederivedKey, ederiv);

            // If the round trip works, the second entry matches the original text.
            Listbox1.Items.Add(ecryptedString);
            Listbox1.Items.Add(decryptedString);
        }
        /// <summary>
        /// Shows the message modally, so the caller waits until the form closes; the form is
        /// disposed right after.
        /// </summary>
        private void ShowTimedMessage(string message, int duration)
        {
            // MessageForm'u başlatıyoruz
            using (MessageForm messageForm = new MessageForm(message, duration))
            {
                messageForm.ShowDialog();
            }
        }
        /// <summary>
        /// Rebuilds Ip.xml with one NetMachine element per ScaleList row, each holding the row's IP
        /// and port and starting with state and ProcStat set to 0.
        /// </summary>
        public void IPXML()
        {
            string filePath = @"Ip.xml";

            if (File.Exists(filePath))
            {
                try
                {
                    // A failed delete is ignored, because the writer below overwrites the file
                    // anyway.
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                }
            }
            #region SQLDENOKUDUĞUNDAXML
            //XML dosya adı ve oluşturma modu tanımlanıyor
            XmlTextWriter writer = new XmlTextWriter("Ip.xml", System.Text.Encoding.UTF8);
            //Dökümanın başlangıcı tanımlanıyor.
            writer.WriteStartDocument();
            //Kök Element tanımlanıyor
            writer.WriteStartElement("DocumentElement");
            //Dökuman tanımlanma işlemi tamamlanıyor
            writer.WriteEndDocument();
            //Writer nesnesi kapatılıyor ve bellekten siliniyor
            writer.Close();
            //XML dökümanın ilk düzenlemesi yapılıyor.
            XmlDocument doc = new XmlDocument();
            // The file written just above holds only the empty root, so loading it gives a
            // document to which elements can be added.
            doc.Load("Ip.xml");

            // After the loop, IP and Port hold the last row's values, or stay empty if ScaleList
            // has no rows.
            IP = String.Empty;
            Port = String.Empty;

            #region ACCESSSQLLİTE
            using (OleDbConnection myConnection = new OleDbConnection())
            {
                // This connection uses its own fixed Jet provider and relative Convert.mdb, not
                // connectionString.
                myConnection.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=Convert.mdb";
                myConnection.Open();
                string myQuery = "SELECT * FROM ScaleList";
                using (OleDbCommand myCommand = new OleDbCommand(myQuery, myConnection))
                using (OleDbDataReader dr = myCommand.ExecuteReader())
                {

                    try
                    {
                        while (dr.Read())
                        {
                            IP = dr["IP"].ToString();
                            Port = dr["Port"].ToString();

                            XmlElement leaf = doc.CreateElement("NetMachine");
                            leaf.SetAttribute("State", "0");

                            XmlElement el = doc.CreateElement(@"IpAddress");
                            el.InnerText = IP;
                            leaf.AppendChild(el);

                            el = doc.CreateElement(@"IpPort");
                            el.InnerText = Port;
                            leaf.AppendChild(el);

                            el = doc.CreateElement(@"ProcStat");
                            el.InnerText = "0";
                            leaf.AppendChild(el);

                            // Each machine element is added under DocumentElement in the order the
                            // reader returns the rows.
                            doc.DocumentElement.AppendChild(leaf);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A read error stops the loop; the rows already added are still saved
                        // below.
                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                    }
                }
            }
            #endregion
            #region DÖKÜMANINOLUŞTURULMASIYALIN
            //Tanımlanmış olan dökümanın nasıl oluşturulacağı düzenleniyor.
            using (XmlTextWriter writer1 = new XmlTextWriter("Ip.xml", null))
            {
                writer1.Formatting = Formatting.Indented;
                // WriteContentTo writes the whole document, declaration included, with
                // indentation, over the file made at the start.
                doc.WriteContentTo(writer1);
            }
            #endregion
            #endregion
        }
        /// <summary>
        /// Disposes the designer's components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}

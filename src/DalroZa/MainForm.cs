/*
 * The main window: at load it checks for internet access, mails a license notice once, fills its
 * grids from two Access databases through Jet OLE DB, and restores checkbox states from saved
 * settings. The connectivity and mail-sent states live in two values under one HKCU registry key.
 * The static helpers write those values and InternetAndEmailProcedure reads them back, so a
 * check's result travels through the registry rather than a return value. Each grid loader opens
 * its connection, fills a DataTable, closes the connection and only then relabels or hides
 * columns. A loader therefore expects its connection closed on entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using Ude;
using Microsoft.Win32;
using ServerListenerScale;
using System.Net.Mail;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace DalroZa
{
    public partial class MainForm : Form
    {
        private readonly string connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=Convert.mdb";
        /// <summary>
        /// Built in the constructor from connectionString and shared by every Convert.mdb loader.
        /// Each loader calls Open itself, and Open throws on a connection that is already open.
        /// </summary>
        private readonly OleDbConnection ConvertConnection;
        private readonly OleDbConnection GARLETORConnection = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=GARLETOR.mdb");
        private readonly DataTable ConverterSuffixTablo = new DataTable();

        private readonly Queue<string> _fileQueue = new Queue<string>();
        private readonly HashSet<string> _processingFiles = new HashSet<string>();
        private readonly HashSet<string> importFileNames = new HashSet<string>();
        private readonly object _lockObj = new object();
        private readonly Dictionary<string, DateTime> _lastChangedTimes = new Dictionary<string, DateTime>();
        private bool _isProcessing;
        private readonly int _processingTimeout = 5000;

        /// <summary>
        /// IP, Port and the mail fields below are set at load. Only InternetAndEmailProcedure fills
        /// the mail fields shown here.
        /// </summary>
        private string IP;
        private string Port;
        /// <summary>
        /// Holds the stored "Gonderildi" flag; the license mail is sent only while it is false.
        /// </summary>
        private bool sendEmail;
        private string LicenseDemandID;
        private string LicenseNumber;
        private string MailAccount;
        private string MailAccountPassword;
        private string ToEmail;
        private string MailSubject;
        private string MailBody;
        /// <summary>
        /// Feeds the subject of the license mail.
        /// </summary>
        private readonly string ProgramVersion = Application.ProductVersion;

        public MainForm()
        {
            InitializeComponent();
            // Created after InitializeComponent so the connection exists before MainForm_Load runs
            // the loaders.
            ConvertConnection = new OleDbConnection(connectionString);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Runs at every start; it ends the program when there is no internet.
            InternetAndEmailProcedure();
            // Must run before the loop below: the grid has its bound columns only once PLUListing
            // has set DataSource.
            PLUListing();
            // The columns a layout can fill, for the DataArea of a matching rule.
            foreach (DataGridViewColumn column in PLUGridView.Columns)
            {
                CmbBoxPLUType.Items.Add(column.DataPropertyName);
            }
            ConverterSuffixList();
            ImportPLULine();
            ScaleList();
            ListMatchRules();

            IPXML();
            CheckFileAndSetTabVisibility();

            // CheckState rather than Checked for the boxes handled on CheckStateChanged: Mono raises
            // that event only when CheckState is set. Auto import resumes here when it was on.
            ChkBoxAutoSend.CheckState = Properties.Settings.Default.IsOtoSendScale ? CheckState.Checked : CheckState.Unchecked;
            // These boxes are not handled on CheckStateChanged, so Checked is enough.
            ChkBoxTrEngchar.Checked = Properties.Settings.Default.IsChkBoxTrEngchar;
            ChkBoxAcilistaCalistir.Checked = Properties.Settings.Default.IsOpeningFirstRun;
            ChkBoxAutoImport.CheckState = Properties.Settings.Default.IsOto ? CheckState.Checked : CheckState.Unchecked;
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // A minimised window goes to the tray; NotifyIcon_MouseDoubleClick brings it back.
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
                TrayIcon.Visible = true;
            }
        }

        private void InternetAndEmailProcedure()
        {
            // Read before any mail goes out, so a notice already sent at an earlier start is not
            // repeated.
            sendEmail = ReadMailRegistryValue();
            LicenseDemandID = GlobalOperations.GetLicenseDemandID();
            LicenseNumber = Properties.Settings.Default.LicenseNumber;
            MailAccount = "license@sender.example";
            // The password is whatever the m_txtpass box holds when the form loads.
            MailAccountPassword = m_txtpass.Text;
            ToEmail = "activation@recipient.example";
            MailSubject = "DalroZaScale&Sending " + ProgramVersion + " Kurulumu Yapıldı!!!!!!...... ";
            MailBody = $"DalroZaScale&Sending Lisans \nLisans Talep Kodu : {LicenseDemandID}\nLisans Kodu : {LicenseNumber}\n{DateTime.Now.ToString()} Tarihinde  Yeni bir Lisanslama yapıldı......!!!!!";

            // A stored 1 skips the online check entirely. Otherwise HasInternetConnection records
            // its result in the registry and the value is read again, because that method returns
            // nothing.
            if (!ReadInternetRegisteryValue())
            {
                HasInternetConnection();

                if (!ReadInternetRegisteryValue())
                {
                    MessageBox.Show("Internet Bağlantısını kontrol ediniz!!\n Bağlantı sağlanmadan devam edilemez...");
                    // Ends the whole process with exit code 0, before any grid is loaded.
                    System.Environment.Exit(0);
                }
                else
                {
                    if (!sendEmail)
                    {
                        SendMail(MailAccount, MailAccountPassword, ToEmail, MailSubject, MailBody);
                    }
                }

            }
            else
            {
                if (!sendEmail)
                {
                    SendMail(MailAccount, MailAccountPassword, ToEmail, MailSubject, MailBody);
                }
            }
        }

        public bool SendMail(string mailaccount, string mailaccountpassword, string email, string mailsubject, string mailbody)
        {
            // Connects to a fixed SMTP server on port 587 with SSL enabled, using the given
            // account as both login and sender.
            using (var client = new SmtpClient("smtp.yandex.com", 587))
            {
                client.EnableSsl = true;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(mailaccount, mailaccountpassword);

                using (MailMessage ms = new MailMessage())
                {
                    ms.From = new MailAddress(mailaccount);
                    ms.To.Add(email);
                    ms.Subject = mailsubject;
                    ms.Body = mailbody;
                    ms.IsBodyHtml = false;

                    // Any failure, whether a network, authentication or address error, lands in
                    // the catch. There it stores 0, so the next start tries the mail again.
                    try
                    {
                        client.Send(ms);
                        // Blocks the calling thread, here the UI thread during load, for 2.5
                        // seconds before the success flag is stored.
                        System.Threading.Thread.Sleep(2500);
                        // Storing 1 makes ReadMailRegistryValue return true, so later starts skip
                        // the mail. The bool return is not used by InternetAndEmailProcedure.
                        WriteMailRegistryValue(true);
                        return true;
                    }
                    catch (Exception)
                    {

                        WriteMailRegistryValue(false);
                        return false;
                    }

                }
            }
        }

        static void HasInternetConnection()
        {

            try
            {
                // Success means only that the page could be opened. The stream is disposed at once
                // without being read.
                using (var client = new System.Net.WebClient())
                using (var stream = client.OpenRead("https://www.google.com.tr"))                   
                {
                    WriteInternetRegisteryValue(true);
                }
            }
            catch
            {
                // Any exception counts as no connection and stores 0.
                WriteInternetRegisteryValue(false);
            }
        }
        static Boolean ReadMailRegistryValue()
        {
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ElroVo\DalroZaScale"))
            {
                if (r != null)
                {
                    // Only a DWORD equal to 1 counts as sent. A missing key, a missing value, a
                    // value of another type or any other number yields false.
                    object registryvalue = r.GetValue("Gonderildi");
                    if (registryvalue != null && registryvalue is int)
                    {
                        int value = (int)registryvalue;
                        return value == 1;
                    }
                }
            }
            return false;
        }
        static void WriteMailRegistryValue(bool value)
        {
            // CreateSubKey opens the key or creates it first, so the write works on a first run
            // too. The value is stored as an int, the form the readers test for.
            using (RegistryKey r = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ElroVo\DalroZaScale"))
            {
                r?.SetValue("Gonderildi", value ? 1 : 0);
            }
        }
        static void WriteInternetRegisteryValue(bool value)
        {

            using (RegistryKey r = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ElroVo\DalroZaScale"))
            {
                r?.SetValue("Internet", value ? 1 : 0);
            }
        }
        /// <summary>
        /// Follows the same rule as ReadMailRegistryValue: only an int 1 under "Internet" gives
        /// true.
        /// </summary>
        static bool ReadInternetRegisteryValue()
        {
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ElroVo\DalroZaScale"))
            {
                if (r != null)
                {
                    object registryvalue = r.GetValue("Internet");
                    if (registryvalue != null && registryvalue is int)
                    {
                        int value = (int)registryvalue;
                        return value == 1;
                    }
                }
            }
            return false;
        }
        
        private void PLUListing()
        {        
            // The grid is unbound and hidden while it is refilled, then shown again at the end.
            PLUGridView.DataSource = null;
            PLUGridView.Hide();

            try
            {          
                if (GARLETORConnection.State == ConnectionState.Closed)
                {
                    // A failed Open only shows its message; the query below still runs on the
                    // connection as it stands.
                    GARLETORConnection.Open();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            const string sql = "SELECT * from PLU ORDER BY PLUID";
            OleDbCommand myOleDbCommand = new OleDbCommand(sql, GARLETORConnection);
            OleDbDataAdapter mydataadapter = new OleDbDataAdapter(myOleDbCommand);
            DataTable PLUtable = new DataTable();
            // Fill works on the shared connection; it is closed explicitly right after.
            mydataadapter.Fill(PLUtable);
            PLUGridView.DataSource = PLUtable;
            mydataadapter.Dispose();
            GARLETORConnection.Close();          
            // Relabels columns by name, so the PLU table must have each of these columns or the
            // indexer returns null.
            PLUGridView.Columns["PLUID"].HeaderText = "PLU ID";
            PLUGridView.Columns["Name"].HeaderText = "Ürün İsmi";
            PLUGridView.Columns["Remark"].HeaderText = "Barkod";
            PLUGridView.Columns["Index"].HeaderText = "İndeks";
            PLUGridView.Columns["UnitID"].HeaderText = "Birim";
            PLUGridView.Columns["Price"].HeaderText = "Birim Fiyat";
            PLUGridView.Columns["Tare"].HeaderText = "Dara";
            PLUGridView.Columns["BARF1"].HeaderText = "Etiket Flag";
            PLUGridView.Columns["BARF2"].HeaderText = "Fiş Flag";
            PLUGridView.Columns["BART1"].HeaderText = "Etiket Barkod Formatı";
            PLUGridView.Columns["BART2"].HeaderText = "Fiş Barkod Formatı";
            PLUGridView.Columns["LabelID1"].HeaderText = "Etiket Baskı Formatı";
            PLUGridView.Columns["LabelID2"].HeaderText = "Fiş Baskı Formatı";
            PLUGridView.Columns["ClassID"].HeaderText = "Ürün Tipi";
            PLUGridView.Columns["PC_UD"].HeaderText = "Raf Ömrü";
            PLUGridView.Columns["Text1"].HeaderText = "Metin 1";
            PLUGridView.Columns["Text2"].HeaderText = "Metin 2";
            PLUGridView.Columns["Text3"].HeaderText = "Metin 3";
            PLUGridView.Columns["Text4"].HeaderText = "Metin 4";
            PLUGridView.Columns["Text5"].HeaderText = "Metin 5";
            PLUGridView.Columns["Text6"].HeaderText = "Metin 6";
            PLUGridView.Columns["Text7"].HeaderText = "Metin 7";
            PLUGridView.Columns["Text8"].HeaderText = "Metin 8";
            PLUGridView.Columns["Text9"].HeaderText = "Metin 9";
            PLUGridView.Columns["IMGID"].HeaderText = "Resim No";
            // Hides columns by position: 5, 14–22, 24–71, 80–89 and 91–92, which is 1 + 9 + 48 +
            // 10 + 2 = 70 columns. The table therefore needs at least 93 columns, or Columns[i]
            // throws.
            for (int i = 5; i < 6; i++)
            {
                PLUGridView.Columns[i].Visible = false;
            }
            for (int i = 14; i < 23; i++)
            {
                PLUGridView.Columns[i].Visible = false;
            }
            for (int i = 24; i < 72; i++)
            {
                PLUGridView.Columns[i].Visible = false;
            }
            for (int i = 80; i < 90; i++)
            {
                PLUGridView.Columns[i].Visible = false;
            }
            for (int i = 91; i < 93; i++)
            {
                PLUGridView.Columns[i].Visible = false;
            }
            PLUGridView.Show();
        }

        private void ConverterSuffixList()
        {

            // Open sits outside the try, so a failed Open leaves nothing to close. The same
            // pattern holds in the loaders below.
            ConvertConnection.Open();
            const string sql = "SELECT * FROM ConverterSuffix";
            OleDbCommand myOleDbCommand = new OleDbCommand(sql, ConvertConnection);
            OleDbDataAdapter mydataadapter = new OleDbDataAdapter(myOleDbCommand);
      
            try
            {
                // ConverterSuffixTablo is a field kept after the method returns, and Fill adds
                // rows to whatever it already holds.
                mydataadapter.Fill(ConverterSuffixTablo);
                ConverterSuffixGridView.DataSource = ConverterSuffixTablo;
            }
            finally
            {
                ConvertConnection.Close();
            }
            
            // ID is locked against editing. The next four columns are taken by position, so the
            // table's column order matters.
            ConverterSuffixGridView.Columns["ID"].ReadOnly = true;
            ConverterSuffixGridView.Columns[1].HeaderText = "Ağırlıklı Ürün Flag";//"Weighted Product Flag";
            ConverterSuffixGridView.Columns[2].HeaderText = "Adetli Ürün Flag"; //"Piece Product Flag";
            ConverterSuffixGridView.Columns[3].HeaderText = "Ağırlıklı Etiket Formatı";//"Weighted Product Label Format";
            ConverterSuffixGridView.Columns[4].HeaderText = "Adetli Etiket Formatı";//"Piece Product Label Format";
        }

        private void ImportPLULine()
        {

            ConvertConnection.Open();
            const string sql = "SELECT * FROM PLULine";

            OleDbCommand myOleDbCommand = new OleDbCommand(sql, ConvertConnection);
            OleDbDataAdapter mydataadapter = new OleDbDataAdapter(myOleDbCommand);
            DataTable PLULine = new DataTable();
            try
            {
                mydataadapter.Fill(PLULine);
            }
            finally
            {
                ConvertConnection.Close();
            }
            // The same rows are the presets UpdateFieldsForFile looks the PLU files up in.
            DataGridViewPresetPLU.DataSource = PLULine;

            if (PLULine.Rows.Count > 0)
            {
                // Only the first row's "PLU Satırı" value is shown; with no rows the box keeps its
                // current text.
                TxtBoxImportLine.Text = PLULine.Rows[0]["PLU Satırı"].ToString();
            }
        }

        private void ScaleList()
        {
            ConvertConnection.Open();
            const string sql = "SELECT* FROM ScaleList ORDER BY IP";
            OleDbCommand myOleDbCommand = new OleDbCommand(sql, ConvertConnection);
            OleDbDataAdapter mydataadapter = new OleDbDataAdapter(myOleDbCommand);
            DataTable ScaleTable = new DataTable();
            try
            {
                mydataadapter.Fill(ScaleTable);
                m_ScaleIPGridView.DataSource = ScaleTable;
            }
            finally
            {
                ConvertConnection.Close();
            }
            // SıraNo is loaded but kept out of view.
            m_ScaleIPGridView.Columns["SıraNo"].Visible = false;
        }

        private void ListMatchRules()
        {
            ConvertConnection.Open();
            const string sql = "SELECT * FROM MatchingRules";
            OleDbCommand myOleDbCommand = new OleDbCommand(sql, ConvertConnection);
            OleDbDataAdapter mydataadapter = new OleDbDataAdapter(myOleDbCommand);
            DataTable MatchRulesTable = new DataTable();
            try
            {
                mydataadapter.Fill(MatchRulesTable);
                MatchRulesGridView.DataSource = MatchRulesTable;
            }
            finally
            {
                ConvertConnection.Close();
            }

            // MatchRulesGridView_CellClick deletes the clicked row's rule from this column.
            if (!MatchRulesGridView.Columns.Contains("Sil"))
            {
                // UseColumnTextForButtonValue makes every cell show "Sil" instead of a bound
                // value. Without the Contains guard, each reload would add another button column.
                MatchRulesGridView.Columns.Add(new DataGridViewButtonColumn { Name = "Sil", HeaderText = "Sil", Text = "Sil", UseColumnTextForButtonValue = true });
            }
        }
    }
}

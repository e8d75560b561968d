namespace DalroZa
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PageControl = new System.Windows.Forms.TabControl();
            this.tabPagePLU = new System.Windows.Forms.TabPage();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.tabPageScale = new System.Windows.Forms.TabPage();
            this.tabPageRules = new System.Windows.Forms.TabPage();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.tabPageFaulty = new System.Windows.Forms.TabPage();
            this.PLUGridView = new System.Windows.Forms.DataGridView();
            this.lblImportLine = new System.Windows.Forms.Label();
            this.TxtBoxImportLine = new System.Windows.Forms.TextBox();
            this.lblPLUpath = new System.Windows.Forms.Label();
            this.m_txtBoxPLUpath = new System.Windows.Forms.TextBox();
            this.lblCommon = new System.Windows.Forms.Label();
            this.txtBoxCommon = new System.Windows.Forms.TextBox();
            this.BtnBrowsePLUPath = new System.Windows.Forms.Button();
            this.ChkBoxAutoImport = new System.Windows.Forms.CheckBox();
            this.ChkBoxTrEngchar = new System.Windows.Forms.CheckBox();
            this.DataGridViewImport = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewPresetPLU = new System.Windows.Forms.DataGridView();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.m_ScaleIPGridView = new System.Windows.Forms.DataGridView();
            this.lblScaleIPRowNumber = new System.Windows.Forms.Label();
            this.txtScaleIPRowNumber = new System.Windows.Forms.TextBox();
            this.BtnDeleteScaleIP = new System.Windows.Forms.Button();
            this.CmbBoxPLUType = new System.Windows.Forms.ComboBox();
            this.TxtBoxSourceText = new System.Windows.Forms.TextBox();
            this.TxtBoxDataValue = new System.Windows.Forms.TextBox();
            this.BtnSave = new System.Windows.Forms.Button();
            this.MatchRulesGridView = new System.Windows.Forms.DataGridView();
            this.ConverterSuffixGridView = new System.Windows.Forms.DataGridView();
            this.ChkBoxAutoSend = new System.Windows.Forms.CheckBox();
            this.ChkBoxAcilistaCalistir = new System.Windows.Forms.CheckBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.m_txtpass = new System.Windows.Forms.TextBox();
            this.Button1 = new System.Windows.Forms.Button();
            this.Listbox1 = new System.Windows.Forms.ListBox();
            this.m_txtBoxFaultyScreen = new System.Windows.Forms.TextBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.BgWorker = new System.ComponentModel.BackgroundWorker();
            this.FileSystemWatcher = new System.IO.FileSystemWatcher();
            ((System.ComponentModel.ISupportInitialize)(this.PLUGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewPresetPLU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ScaleIPGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MatchRulesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConverterSuffixGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileSystemWatcher)).BeginInit();
            this.PageControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // PageControl
            // 
            this.PageControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PageControl.Controls.Add(this.tabPagePLU);
            this.PageControl.Controls.Add(this.tabPageImport);
            this.PageControl.Controls.Add(this.tabPageScale);
            this.PageControl.Controls.Add(this.tabPageRules);
            this.PageControl.Controls.Add(this.tabPageSettings);
            this.PageControl.Controls.Add(this.tabPageFaulty);
            this.PageControl.Location = new System.Drawing.Point(8, 8);
            this.PageControl.Name = "PageControl";
            this.PageControl.SelectedIndex = 0;
            this.PageControl.Size = new System.Drawing.Size(884, 520);
            this.PageControl.SelectedIndexChanged += new System.EventHandler(this.PageControl_SelectedIndexChanged);
            // 
            // tabPagePLU
            // 
            this.tabPagePLU.Controls.Add(this.PLUGridView);
            this.tabPagePLU.Name = "tabPagePLU";
            this.tabPagePLU.Text = "PLU Listesi";
            // 
            // PLUGridView
            // 
            this.PLUGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PLUGridView.Name = "PLUGridView";
            this.PLUGridView.ReadOnly = true;
            // 
            // tabPageImport
            // 
            this.tabPageImport.Controls.Add(this.lblImportLine);
            this.tabPageImport.Controls.Add(this.TxtBoxImportLine);
            this.tabPageImport.Controls.Add(this.lblPLUpath);
            this.tabPageImport.Controls.Add(this.m_txtBoxPLUpath);
            this.tabPageImport.Controls.Add(this.lblCommon);
            this.tabPageImport.Controls.Add(this.txtBoxCommon);
            this.tabPageImport.Controls.Add(this.BtnBrowsePLUPath);
            this.tabPageImport.Controls.Add(this.ChkBoxAutoImport);
            this.tabPageImport.Controls.Add(this.ChkBoxTrEngchar);
            this.tabPageImport.Controls.Add(this.DataGridViewImport);
            this.tabPageImport.Controls.Add(this.DataGridViewPresetPLU);
            this.tabPageImport.Controls.Add(this.progressBar1);
            this.tabPageImport.Controls.Add(this.lblFileName);
            this.tabPageImport.Controls.Add(this.lblCount);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Text = "Import";
            // 
            // lblImportLine
            // 
            this.lblImportLine.Location = new System.Drawing.Point(8, 12);
            this.lblImportLine.Name = "lblImportLine";
            this.lblImportLine.Size = new System.Drawing.Size(100, 20);
            this.lblImportLine.Text = "PLU Satırı";
            // 
            // TxtBoxImportLine
            // 
            this.TxtBoxImportLine.Location = new System.Drawing.Point(110, 10);
            this.TxtBoxImportLine.Name = "TxtBoxImportLine";
            this.TxtBoxImportLine.Size = new System.Drawing.Size(60, 20);
            // 
            // lblPLUpath
            // 
            this.lblPLUpath.Location = new System.Drawing.Point(8, 40);
            this.lblPLUpath.Name = "lblPLUpath";
            this.lblPLUpath.Size = new System.Drawing.Size(100, 20);
            this.lblPLUpath.Text = "PLU Dosyası";
            // 
            // m_txtBoxPLUpath
            // 
            this.m_txtBoxPLUpath.Location = new System.Drawing.Point(110, 38);
            this.m_txtBoxPLUpath.Name = "m_txtBoxPLUpath";
            this.m_txtBoxPLUpath.Size = new System.Drawing.Size(300, 20);
            // 
            // lblCommon
            // 
            this.lblCommon.Location = new System.Drawing.Point(8, 68);
            this.lblCommon.Name = "lblCommon";
            this.lblCommon.Size = new System.Drawing.Size(100, 20);
            this.lblCommon.Text = "Şablon";
            // 
            // txtBoxCommon
            // 
            this.txtBoxCommon.Location = new System.Drawing.Point(110, 66);
            this.txtBoxCommon.Name = "txtBoxCommon";
            this.txtBoxCommon.Size = new System.Drawing.Size(150, 20);
            // 
            // BtnBrowsePLUPath
            // 
            this.BtnBrowsePLUPath.Location = new System.Drawing.Point(420, 36);
            this.BtnBrowsePLUPath.Name = "BtnBrowsePLUPath";
            this.BtnBrowsePLUPath.Size = new System.Drawing.Size(140, 24);
            this.BtnBrowsePLUPath.Text = "Import Klasörü Seç";
            this.BtnBrowsePLUPath.Click += new System.EventHandler(this.BtnBrowsePLUPath_Click);
            // 
            // ChkBoxAutoImport
            // 
            this.ChkBoxAutoImport.Location = new System.Drawing.Point(580, 10);
            this.ChkBoxAutoImport.Name = "ChkBoxAutoImport";
            this.ChkBoxAutoImport.Size = new System.Drawing.Size(200, 24);
            this.ChkBoxAutoImport.Text = "Otomatik Import";
            this.ChkBoxAutoImport.CheckStateChanged += new System.EventHandler(this.ChkBoxAutoImport_CheckStateChanged);
            // 
            // ChkBoxTrEngchar
            // 
            this.ChkBoxTrEngchar.Location = new System.Drawing.Point(580, 38);
            this.ChkBoxTrEngchar.Name = "ChkBoxTrEngchar";
            this.ChkBoxTrEngchar.Size = new System.Drawing.Size(260, 24);
            this.ChkBoxTrEngchar.Text = "Türkçe Karakterleri Çevir";
            this.ChkBoxTrEngchar.CheckedChanged += new System.EventHandler(this.ChkBoxTrEngchar_CheckedChanged);
            // 
            // DataGridViewImport
            // 
            this.DataGridViewImport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.StartValue,
            this.DataLength});
            this.DataGridViewImport.Location = new System.Drawing.Point(8, 100);
            this.DataGridViewImport.Name = "DataGridViewImport";
            this.DataGridViewImport.Size = new System.Drawing.Size(360, 300);
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "Sütun";
            this.ColumnName.Name = "ColumnName";
            // 
            // StartValue
            // 
            this.StartValue.HeaderText = "Başlangıç";
            this.StartValue.Name = "StartValue";
            // 
            // DataLength
            // 
            this.DataLength.HeaderText = "Uzunluk";
            this.DataLength.Name = "DataLength";
            // 
            // DataGridViewPresetPLU
            // 
            this.DataGridViewPresetPLU.Location = new System.Drawing.Point(380, 100);
            this.DataGridViewPresetPLU.Name = "DataGridViewPresetPLU";
            this.DataGridViewPresetPLU.Size = new System.Drawing.Size(490, 300);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 420);
            this.progressBar1.Maximum = 0;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(600, 24);
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(8, 450);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(500, 20);
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(620, 424);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(60, 20);
            this.lblCount.Text = "0";
            // 
            // tabPageScale
            // 
            this.tabPageScale.Controls.Add(this.m_ScaleIPGridView);
            this.tabPageScale.Controls.Add(this.lblScaleIPRowNumber);
            this.tabPageScale.Controls.Add(this.txtScaleIPRowNumber);
            this.tabPageScale.Controls.Add(this.BtnDeleteScaleIP);
            this.tabPageScale.Name = "tabPageScale";
            this.tabPageScale.Text = "Teraziler";
            // 
            // m_ScaleIPGridView
            // 
            this.m_ScaleIPGridView.Location = new System.Drawing.Point(8, 44);
            this.m_ScaleIPGridView.Name = "m_ScaleIPGridView";
            this.m_ScaleIPGridView.Size = new System.Drawing.Size(500, 400);
            // 
            // lblScaleIPRowNumber
            // 
            this.lblScaleIPRowNumber.Location = new System.Drawing.Point(8, 12);
            this.lblScaleIPRowNumber.Name = "lblScaleIPRowNumber";
            this.lblScaleIPRowNumber.Size = new System.Drawing.Size(60, 20);
            this.lblScaleIPRowNumber.Text = "SıraNo";
            // 
            // txtScaleIPRowNumber
            // 
            this.txtScaleIPRowNumber.Location = new System.Drawing.Point(70, 10);
            this.txtScaleIPRowNumber.Name = "txtScaleIPRowNumber";
            this.txtScaleIPRowNumber.Size = new System.Drawing.Size(60, 20);
            // 
            // BtnDeleteScaleIP
            // 
            this.BtnDeleteScaleIP.Location = new System.Drawing.Point(140, 8);
            this.BtnDeleteScaleIP.Name = "BtnDeleteScaleIP";
            this.BtnDeleteScaleIP.Size = new System.Drawing.Size(100, 24);
            this.BtnDeleteScaleIP.Text = "Teraziyi Sil";
            this.BtnDeleteScaleIP.Click += new System.EventHandler(this.BtnDeleteScaleIP_Click);
            // 
            // tabPageRules
            // 
            this.tabPageRules.Controls.Add(this.CmbBoxPLUType);
            this.tabPageRules.Controls.Add(this.TxtBoxSourceText);
            this.tabPageRules.Controls.Add(this.TxtBoxDataValue);
            this.tabPageRules.Controls.Add(this.BtnSave);
            this.tabPageRules.Controls.Add(this.MatchRulesGridView);
            this.tabPageRules.Name = "tabPageRules";
            this.tabPageRules.Text = "Eşleştirme Kuralları";
            // 
            // CmbBoxPLUType
            // 
            this.CmbBoxPLUType.Location = new System.Drawing.Point(8, 10);
            this.CmbBoxPLUType.Name = "CmbBoxPLUType";
            this.CmbBoxPLUType.Size = new System.Drawing.Size(150, 21);
            // 
            // TxtBoxSourceText
            // 
            this.TxtBoxSourceText.Location = new System.Drawing.Point(168, 10);
            this.TxtBoxSourceText.Name = "TxtBoxSourceText";
            this.TxtBoxSourceText.Size = new System.Drawing.Size(150, 20);
            // 
            // TxtBoxDataValue
            // 
            this.TxtBoxDataValue.Location = new System.Drawing.Point(328, 10);
            this.TxtBoxDataValue.Name = "TxtBoxDataValue";
            this.TxtBoxDataValue.Size = new System.Drawing.Size(150, 20);
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(488, 8);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(100, 24);
            this.BtnSave.Text = "Kaydet";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // MatchRulesGridView
            // 
            this.MatchRulesGridView.Location = new System.Drawing.Point(8, 44);
            this.MatchRulesGridView.Name = "MatchRulesGridView";
            this.MatchRulesGridView.Size = new System.Drawing.Size(700, 400);
            this.MatchRulesGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MatchRulesGridView_CellClick);
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.ConverterSuffixGridView);
            this.tabPageSettings.Controls.Add(this.ChkBoxAutoSend);
            this.tabPageSettings.Controls.Add(this.ChkBoxAcilistaCalistir);
            this.tabPageSettings.Controls.Add(this.lblPass);
            this.tabPageSettings.Controls.Add(this.m_txtpass);
            this.tabPageSettings.Controls.Add(this.Button1);
            this.tabPageSettings.Controls.Add(this.Listbox1);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Text = "Ayarlar";
            // 
            // ConverterSuffixGridView
            // 
            this.ConverterSuffixGridView.Location = new System.Drawing.Point(8, 10);
            this.ConverterSuffixGridView.Name = "ConverterSuffixGridView";
            this.ConverterSuffixGridView.Size = new System.Drawing.Size(860, 200);
            // 
            // ChkBoxAutoSend
            // 
            this.ChkBoxAutoSend.Location = new System.Drawing.Point(8, 220);
            this.ChkBoxAutoSend.Name = "ChkBoxAutoSend";
            this.ChkBoxAutoSend.Size = new System.Drawing.Size(260, 24);
            this.ChkBoxAutoSend.Text = "Teraziye Otomatik Gönder";
            this.ChkBoxAutoSend.CheckStateChanged += new System.EventHandler(this.ChkBoxAutoSend_CheckStateChanged);
            // 
            // ChkBoxAcilistaCalistir
            // 
            this.ChkBoxAcilistaCalistir.Location = new System.Drawing.Point(8, 248);
            this.ChkBoxAcilistaCalistir.Name = "ChkBoxAcilistaCalistir";
            this.ChkBoxAcilistaCalistir.Size = new System.Drawing.Size(260, 24);
            this.ChkBoxAcilistaCalistir.Text = "Açılışta Çalıştır";
            this.ChkBoxAcilistaCalistir.CheckedChanged += new System.EventHandler(this.ChkBoxAcilistaCalistir_CheckedChanged);
            // 
            // lblPass
            // 
            this.lblPass.Location = new System.Drawing.Point(8, 282);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(100, 20);
            this.lblPass.Text = "Mail Şifresi";
            // 
            // m_txtpass
            // 
            this.m_txtpass.Location = new System.Drawing.Point(110, 280);
            this.m_txtpass.Name = "m_txtpass";
            this.m_txtpass.Size = new System.Drawing.Size(160, 20);
            this.m_txtpass.UseSystemPasswordChar = true;
            // 
            // Button1
            // 
            this.Button1.Location = new System.Drawing.Point(8, 312);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(160, 24);
            this.Button1.Text = "Şifreleme Testi";
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // Listbox1
            // 
            this.Listbox1.Location = new System.Drawing.Point(8, 344);
            this.Listbox1.Name = "Listbox1";
            this.Listbox1.Size = new System.Drawing.Size(500, 100);
            // 
            // tabPageFaulty
            // 
            this.tabPageFaulty.Controls.Add(this.m_txtBoxFaultyScreen);
            this.tabPageFaulty.Name = "tabPageFaulty";
            this.tabPageFaulty.Text = "Hatalı PLU'lar";
            // 
            // m_txtBoxFaultyScreen
            // 
            this.m_txtBoxFaultyScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtBoxFaultyScreen.Multiline = true;
            this.m_txtBoxFaultyScreen.Name = "m_txtBoxFaultyScreen";
            this.m_txtBoxFaultyScreen.ReadOnly = true;
            this.m_txtBoxFaultyScreen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(792, 536);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(100, 26);
            this.BtnClose.Text = "Çıkış";
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // TrayIcon
            // 
            this.TrayIcon.Icon = System.Drawing.SystemIcons.Application;
            this.TrayIcon.Text = "DalroZa";
            this.TrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
            // 
            // BgWorker
            // 
            this.BgWorker.WorkerReportsProgress = true;
            this.BgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorker_DoWork);
            this.BgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgWorker_ProgressChanged);
            this.BgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgWorker_RunWorkerCompleted);
            // 
            // FileSystemWatcher
            // 
            this.FileSystemWatcher.SynchronizingObject = this;
            this.FileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.FileSystemWatcher_Changed);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 570);
            this.Controls.Add(this.PageControl);
            this.Controls.Add(this.BtnClose);
            this.Name = "MainForm";
            this.Text = "DalroZa";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.PLUGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewPresetPLU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ScaleIPGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MatchRulesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConverterSuffixGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileSystemWatcher)).EndInit();
            this.PageControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl PageControl;
        private System.Windows.Forms.TabPage tabPagePLU;
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.TabPage tabPageScale;
        private System.Windows.Forms.TabPage tabPageRules;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.TabPage tabPageFaulty;
        private System.Windows.Forms.DataGridView PLUGridView;
        private System.Windows.Forms.Label lblImportLine;
        private System.Windows.Forms.TextBox TxtBoxImportLine;
        private System.Windows.Forms.Label lblPLUpath;
        private System.Windows.Forms.TextBox m_txtBoxPLUpath;
        private System.Windows.Forms.Label lblCommon;
        private System.Windows.Forms.TextBox txtBoxCommon;
        private System.Windows.Forms.Button BtnBrowsePLUPath;
        private System.Windows.Forms.CheckBox ChkBoxAutoImport;
        private System.Windows.Forms.CheckBox ChkBoxTrEngchar;
        private System.Windows.Forms.DataGridView DataGridViewImport;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataLength;
        private System.Windows.Forms.DataGridView DataGridViewPresetPLU;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.DataGridView m_ScaleIPGridView;
        private System.Windows.Forms.Label lblScaleIPRowNumber;
        private System.Windows.Forms.TextBox txtScaleIPRowNumber;
        private System.Windows.Forms.Button BtnDeleteScaleIP;
        private System.Windows.Forms.ComboBox CmbBoxPLUType;
        private System.Windows.Forms.TextBox TxtBoxSourceText;
        private System.Windows.Forms.TextBox TxtBoxDataValue;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.DataGridView MatchRulesGridView;
        private System.Windows.Forms.DataGridView ConverterSuffixGridView;
        private System.Windows.Forms.CheckBox ChkBoxAutoSend;
        private System.Windows.Forms.CheckBox ChkBoxAcilistaCalistir;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox m_txtpass;
        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.ListBox Listbox1;
        private System.Windows.Forms.TextBox m_txtBoxFaultyScreen;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.NotifyIcon TrayIcon;
        private System.ComponentModel.BackgroundWorker BgWorker;
        private System.IO.FileSystemWatcher FileSystemWatcher;
    }
}

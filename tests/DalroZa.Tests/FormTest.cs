using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalroZa;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs in a folder of its own with new databases made from DalroZa's schema, the
    /// settings at their defaults and both registry flags at 1, so no start reaches the network;
    /// the user's flags are put back as the test found them.
    /// </summary>
    [Collection("MainForm")]
    public abstract class FormTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected MainForm Form;

        const string FlagsKey = @"SOFTWARE\ElroVo\DalroZaScale";
        static readonly string[] FlagNames = { "Internet", "Gonderildi" };

        /// <summary>
        /// The user's flags before the test: the first key of their path that was absent, or else
        /// each value (null where absent).
        /// </summary>
        private readonly string absentKey = new[] { @"SOFTWARE\ElroVo", FlagsKey }.FirstOrDefault(name => { using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name)) return key == null; });
        private readonly object[] userFlags = FlagNames.Select(name => Registry.GetValue(@"HKEY_CURRENT_USER\" + FlagsKey, name, null)).ToArray();

        protected FormTest()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            foreach (string database in new[] { "Convert", "GARLETOR" })
                Sql(database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", database + ".sql")));
            DalroZa.Properties.Settings.Default.Reset();
            SetFlags(1, 1);
        }

        protected static void SetFlags(int internet, int gonderildi)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FlagsKey))
            {
                key.SetValue("Internet", internet);
                key.SetValue("Gonderildi", gonderildi);
            }
        }

        protected static object Sql(string database, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + database + ".mdb"))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        protected MainForm Start()
        {
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        /// <summary>
        /// Pumps the form's messages for the given time, or until the condition holds.
        /// </summary>
        protected static void Pump(int milliseconds, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end && !(until?.Invoke() ?? false))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Clicks a button as a user does: its tab is shown first.
        /// </summary>
        protected void Click(string button)
        {
            var control = Get<Button>(button);
            if (control.Parent is TabPage page)
                Get<TabControl>("PageControl").SelectedTab = page;
            Application.DoEvents();
            control.PerformClick();
        }

        protected T Get<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        protected void Call(string name, params object[] args) => typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);

        public virtual void Dispose()
        {
            Form?.Dispose();
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(Folder, true);
            if (absentKey != null)
                Registry.CurrentUser.DeleteSubKeyTree(absentKey, false);
            else
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FlagsKey))
                    for (int i = 0; i < FlagNames.Length; i++)
                        if (userFlags[i] == null)
                            key.DeleteValue(FlagNames[i], false);
                        else
                            key.SetValue(FlagNames[i], userFlags[i]);
        }
    }
}

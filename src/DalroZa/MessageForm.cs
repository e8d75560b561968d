/*
 * Shows a fixed-size, centered window with the message in a full-size label, and closes it when a
 * WinForms timer first fires after `duration` milliseconds. The timer is owned by the form and
 * released in `Dispose`.
 */
using System.Windows.Forms;

namespace DalroZa
{
    /// <summary>
    /// Shows a message and closes itself after the given number of milliseconds.
    /// </summary>
    public class MessageForm : Form
    {
        private readonly Timer closeTimer = new Timer();

        public MessageForm(string message, int duration)
        {
            Text = "DalroZa";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 80);
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            // `Timer.Interval` rejects values below 1 with an exception, so a `duration` of zero
            // or less fails here in the constructor.
            closeTimer.Interval = duration;
            closeTimer.Tick += (sender, e) => Close();
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is disposed only on the managed path, before the base form releases
                // its own resources.
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

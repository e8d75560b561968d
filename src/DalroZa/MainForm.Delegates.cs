/*
 * Declares the delegate type MainForm uses to pass one log string.
 */
using System.Windows.Forms;

namespace DalroZa
{
    public partial class MainForm : Form
    {
        private delegate void AddLogHandler(string log);
    }
}

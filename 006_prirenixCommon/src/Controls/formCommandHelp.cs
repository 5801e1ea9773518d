using System.Text;
using System.Windows.Forms;

namespace prirenix.Utilities.Controls
{
    /// <summary>
    /// Shows the command-line help.
    /// </summary>
    public partial class formCommandHelp : Form
    {
        public formCommandHelp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The help text shown in the window.
        /// </summary>
        public StringBuilder HelpContents
        {
            get { return new StringBuilder(textBoxHelp.Text); }
            set { textBoxHelp.Text = value?.ToString(); }
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;

namespace MCVideoRedoer
{
    // ##############################################
    /// <summary>
    /// Advanced MCVideoRedoer Processing settings: the options that no control on formMain edits.
    /// Each change goes straight into Program.Options and marks the configuration as changed, so
    /// formMain offers to save it as the new defaults.
    /// </summary>
    public partial class formVrdSettings : Form
    {
        // ###############################
        #region Constructors

        public formVrdSettings()
        {
            InitializeComponent();

            this.Text = Program.AppName + " - Advanced Settings";
            this.checkBoxAdScanAutoCut.Checked = Program.Options.AdScanAutoCut;
            this.comboAutoProfileH264Type.Items.AddRange( Enum.GetValues( typeof( VRDnet.VRD.AutoProfileH264Types ) ).Cast<object>().ToArray() );
            this.comboAutoProfileH264Type.SelectedItem = Program.Options.AutoProfileH264Type;

            // Hooked after the values are shown, so showing them changes nothing.
            this.checkBoxAdScanAutoCut.CheckedChanged += checkBoxAdScanAutoCut_CheckedChanged;
            this.comboAutoProfileH264Type.SelectedIndexChanged += comboAutoProfileH264Type_SelectedIndexChanged;
        }

        #endregion Constructors


        // ###############################
        #region Event Handlers

        private void checkBoxAdScanAutoCut_CheckedChanged( object sender, EventArgs e )
        {
            Program.Options.AdScanAutoCut = this.checkBoxAdScanAutoCut.Checked;
            Program.Options.ConfigChanged = true;
        }

        private void comboAutoProfileH264Type_SelectedIndexChanged( object sender, EventArgs e )
        {
            Program.Options.AutoProfileH264Type = ( VRDnet.VRD.AutoProfileH264Types )this.comboAutoProfileH264Type.SelectedItem;
            Program.Options.ConfigChanged = true;
        }

        private void buttonClose_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        #endregion Event Handlers
    }
}

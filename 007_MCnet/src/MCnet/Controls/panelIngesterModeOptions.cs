using System;
using System.ComponentModel;
using System.Windows.Forms;
using MCnet.Legacy;

namespace MCnet
{
    /// <summary>
    /// Shows and edits the Ingester settings a program keeps: the ingest type (Clone, Stack or Replace),
    /// StackClone, CloneOnlyStats, AddAsStackTop and DeleteSource. It follows the changes the Ingester makes
    /// from code, and enables itself once it has an Ingester.
    /// </summary>
    public partial class panelIngesterModeOptions : UserControl
    {
        private Ingester _ingester;

        public panelIngesterModeOptions()
        {
            InitializeComponent();
            comboBoxIngestType.Items.AddRange(new object[] { IngestFile.IngestTypes.Clone, IngestFile.IngestTypes.Stack, IngestFile.IngestTypes.Replace });
        }

        /// <summary>
        /// The Ingester whose settings are shown; each edit is written to it at once.
        /// </summary>
        [Browsable(false)]
        public Ingester Ingester
        {
            get { return _ingester; }
            set
            {
                if (_ingester != null)
                {
                    _ingester.PropertyChanged -= Ingester_PropertyChanged;
                }
                _ingester = value;
                if (_ingester != null)
                {
                    _ingester.PropertyChanged += Ingester_PropertyChanged;
                    ShowSettings();
                }
                this.Enabled = _ingester != null;
            }
        }

        /// <summary>
        /// The title shown on the panel's frame.
        /// </summary>
        public string PanelTitleText
        {
            get { return groupBoxIngester.Text; }
            set { groupBoxIngester.Text = value; }
        }

        /// <summary>
        /// Each control's handler writes back only its own setting, and the Ingester ignores a value it already
        /// holds, so showing the settings changes none of them.
        /// </summary>
        private void ShowSettings()
        {
            comboBoxIngestType.SelectedItem = _ingester.IngestType;
            checkBoxStackClone.Checked = _ingester.StackClone;
            checkBoxCloneOnlyStats.Checked = _ingester.CloneOnlyStats;
            checkBoxAddAsStackTop.Checked = _ingester.AddAsStackTop;
            checkBoxDeleteSource.Checked = _ingester.DeleteSource;
        }

        private void Ingester_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IngestType":
                case "StackClone":
                case "CloneOnlyStats":
                case "AddAsStackTop":
                case "DeleteSource":
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new Action(ShowSettings));
                    }
                    else
                    {
                        ShowSettings();
                    }
                    break;
            }
        }

        private void comboBoxIngestType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ingester != null && comboBoxIngestType.SelectedItem != null)
            {
                _ingester.IngestType = (IngestFile.IngestTypes)comboBoxIngestType.SelectedItem;
            }
        }

        private void checkBoxStackClone_CheckedChanged(object sender, EventArgs e)
        {
            if (_ingester != null)
            {
                _ingester.StackClone = checkBoxStackClone.Checked;
            }
        }

        private void checkBoxCloneOnlyStats_CheckedChanged(object sender, EventArgs e)
        {
            if (_ingester != null)
            {
                _ingester.CloneOnlyStats = checkBoxCloneOnlyStats.Checked;
            }
        }

        private void checkBoxAddAsStackTop_CheckedChanged(object sender, EventArgs e)
        {
            if (_ingester != null)
            {
                _ingester.AddAsStackTop = checkBoxAddAsStackTop.Checked;
            }
        }

        private void checkBoxDeleteSource_CheckedChanged(object sender, EventArgs e)
        {
            if (_ingester != null)
            {
                _ingester.DeleteSource = checkBoxDeleteSource.Checked;
            }
        }
    }
}

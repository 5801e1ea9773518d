using System;
using System.Linq;
using System.Windows.Forms;

namespace MCAutoQueue
{
    public partial class formSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formSettings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxProcessors = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.dataGridViewProcessors = new System.Windows.Forms.DataGridView();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonShowInMC = new System.Windows.Forms.Button();
            this.comboBoxPlaylist = new System.Windows.Forms.ComboBox();
            this.textBoxFieldToProcess = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelPlaylist = new System.Windows.Forms.Label();
            this.groupBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericDefaultTimeout = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.panelLoggerOptionsControl = new prirenix.Common.Controls.panelLoggerOptions();
            this.checkBoxMinProcessors = new System.Windows.Forms.CheckBox();
            this.checkBoxNoTimeout = new System.Windows.Forms.CheckBox();
            this.groupBoxSave = new System.Windows.Forms.GroupBox();
            this.checkBoxAutoSaveConfig = new System.Windows.Forms.CheckBox();
            this.buttonLoadSettings = new System.Windows.Forms.Button();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProviderMain = new System.Windows.Forms.ErrorProvider(this.components);
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxProcessors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcessors)).BeginInit();
            this.groupBoxGeneral.SuspendLayout();
            this.groupBoxAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDefaultTimeout)).BeginInit();
            this.groupBoxSave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMain)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxProcessors, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxGeneral, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxAdvanced, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSave, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(934, 637);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBoxProcessors
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxProcessors, 2);
            this.groupBoxProcessors.Controls.Add(this.buttonRemove);
            this.groupBoxProcessors.Controls.Add(this.buttonAdd);
            this.groupBoxProcessors.Controls.Add(this.dataGridViewProcessors);
            this.groupBoxProcessors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxProcessors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBoxProcessors.Location = new System.Drawing.Point(3, 103);
            this.groupBoxProcessors.Name = "groupBoxProcessors";
            this.groupBoxProcessors.Size = new System.Drawing.Size(928, 366);
            this.groupBoxProcessors.TabIndex = 1;
            this.groupBoxProcessors.TabStop = false;
            this.groupBoxProcessors.Text = "Processors";
            // 
            // buttonRemove
            // 
            this.buttonRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRemove.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemove.Image")));
            this.buttonRemove.Location = new System.Drawing.Point(36, 19);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(24, 28);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
            this.buttonAdd.Location = new System.Drawing.Point(6, 19);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(24, 28);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // dataGridViewProcessors
            // 
            this.dataGridViewProcessors.AllowDrop = true;
            this.dataGridViewProcessors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                         | System.Windows.Forms.AnchorStyles.Left)
                                                                                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewProcessors.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewProcessors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewProcessors.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewProcessors.Location = new System.Drawing.Point(6, 53);
            this.dataGridViewProcessors.MinimumSize = new System.Drawing.Size(0, 22);
            this.dataGridViewProcessors.Name = "dataGridViewProcessors";
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridViewProcessors.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewProcessors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewProcessors.Size = new System.Drawing.Size(913, 311);
            this.dataGridViewProcessors.TabIndex = 1;
            this.dataGridViewProcessors.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProcessors_CellClick);
            this.dataGridViewProcessors.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProcessors_CellEndEdit);
            this.dataGridViewProcessors.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewProcessors_CellFormatting);
            this.dataGridViewProcessors.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewProcessors_CellValidating);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                 | System.Windows.Forms.AnchorStyles.Left)
                                                                                | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxGeneral, 2);
            this.groupBoxGeneral.Controls.Add(this.buttonHelp);
            this.groupBoxGeneral.Controls.Add(this.buttonShowInMC);
            this.groupBoxGeneral.Controls.Add(this.comboBoxPlaylist);
            this.groupBoxGeneral.Controls.Add(this.textBoxFieldToProcess);
            this.groupBoxGeneral.Controls.Add(this.label4);
            this.groupBoxGeneral.Controls.Add(this.labelPlaylist);
            this.groupBoxGeneral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBoxGeneral.Location = new System.Drawing.Point(3, 3);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(928, 94);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonHelp.Image = global::MCAutoQueue.Properties.Resources.help;
            this.buttonHelp.Location = new System.Drawing.Point(895, 54);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(24, 28);
            this.buttonHelp.TabIndex = 19;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonShowInMC
            // 
            this.buttonShowInMC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowInMC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonShowInMC.Image = ((System.Drawing.Image)(resources.GetObject("buttonShowInMC.Image")));
            this.buttonShowInMC.Location = new System.Drawing.Point(895, 18);
            this.buttonShowInMC.Name = "buttonShowInMC";
            this.buttonShowInMC.Size = new System.Drawing.Size(24, 28);
            this.buttonShowInMC.TabIndex = 1;
            this.buttonShowInMC.UseVisualStyleBackColor = true;
            this.buttonShowInMC.Click += new System.EventHandler(this.buttonShowInMC_Click);
            // 
            // comboBoxPlaylist
            // 
            this.comboBoxPlaylist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                   | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.comboBoxPlaylist.FormattingEnabled = true;
            this.comboBoxPlaylist.Location = new System.Drawing.Point(69, 22);
            this.comboBoxPlaylist.Name = "comboBoxPlaylist";
            this.comboBoxPlaylist.Size = new System.Drawing.Size(820, 24);
            this.comboBoxPlaylist.TabIndex = 0;
            this.comboBoxPlaylist.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxPlaylist_Validating);
            // 
            // textBoxFieldToProcess
            // 
            this.textBoxFieldToProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                       | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFieldToProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.textBoxFieldToProcess.Location = new System.Drawing.Point(180, 58);
            this.textBoxFieldToProcess.Name = "textBoxFieldToProcess";
            this.textBoxFieldToProcess.Size = new System.Drawing.Size(709, 22);
            this.textBoxFieldToProcess.TabIndex = 2;
            this.textBoxFieldToProcess.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxFieldToProcess_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(9, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(165, 16);
            this.label4.TabIndex = 17;
            this.label4.Text = "Field to Process From MC:";
            // 
            // labelPlaylist
            // 
            this.labelPlaylist.AutoSize = true;
            this.labelPlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.labelPlaylist.Location = new System.Drawing.Point(9, 25);
            this.labelPlaylist.Name = "labelPlaylist";
            this.labelPlaylist.Size = new System.Drawing.Size(54, 16);
            this.labelPlaylist.TabIndex = 18;
            this.labelPlaylist.Text = "Playlist:";
            // 
            // groupBoxAdvanced
            // 
            this.groupBoxAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                  | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAdvanced.Controls.Add(this.label2);
            this.groupBoxAdvanced.Controls.Add(this.numericDefaultTimeout);
            this.groupBoxAdvanced.Controls.Add(this.label1);
            this.groupBoxAdvanced.Controls.Add(this.panelLoggerOptionsControl);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMinProcessors);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxNoTimeout);
            this.groupBoxAdvanced.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.groupBoxAdvanced.Location = new System.Drawing.Point(3, 475);
            this.groupBoxAdvanced.Name = "groupBoxAdvanced";
            this.groupBoxAdvanced.Size = new System.Drawing.Size(728, 117);
            this.groupBoxAdvanced.TabIndex = 2;
            this.groupBoxAdvanced.TabStop = false;
            this.groupBoxAdvanced.Text = "Advanced:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(202, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 16);
            this.label2.TabIndex = 25;
            this.label2.Text = "minutes";
            // 
            // numericDefaultTimeout
            // 
            this.numericDefaultTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericDefaultTimeout.Location = new System.Drawing.Point(121, 50);
            this.numericDefaultTimeout.Maximum = new decimal(new int[]
                    {
                        35790,
                        0,
                        0,
                        0
                    });
            this.numericDefaultTimeout.Minimum = new decimal(new int[]
                    {
                        1,
                        0,
                        0,
                        0
                    });
            this.numericDefaultTimeout.Name = "numericDefaultTimeout";
            this.numericDefaultTimeout.Size = new System.Drawing.Size(75, 22);
            this.numericDefaultTimeout.TabIndex = 24;
            this.numericDefaultTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericDefaultTimeout.Value = new decimal(new int[]
                    {
                        1,
                        0,
                        0,
                        0
                    });
            this.numericDefaultTimeout.ValueChanged += new System.EventHandler(this.numericDefaultTimeout_ValueChanged);
            this.numericDefaultTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.numericDefaultTimeout_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "Default Timeout";
            // 
            // panelLoggerOptionsControl
            // 
            this.panelLoggerOptionsControl.Enabled = false;
            this.panelLoggerOptionsControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.panelLoggerOptionsControl.Location = new System.Drawing.Point(439, 20);
            this.panelLoggerOptionsControl.Name = "panelLoggerOptionsControl";
            this.panelLoggerOptionsControl.Options = null;
            this.panelLoggerOptionsControl.Size = new System.Drawing.Size(225, 90);
            this.panelLoggerOptionsControl.TabIndex = 22;
            // 
            // checkBoxMinProcessors
            // 
            this.checkBoxMinProcessors.AutoSize = true;
            this.checkBoxMinProcessors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.checkBoxMinProcessors.Location = new System.Drawing.Point(16, 20);
            this.checkBoxMinProcessors.Name = "checkBoxMinProcessors";
            this.checkBoxMinProcessors.Size = new System.Drawing.Size(151, 20);
            this.checkBoxMinProcessors.TabIndex = 19;
            this.checkBoxMinProcessors.Text = "Minimize Processors";
            this.checkBoxMinProcessors.UseVisualStyleBackColor = true;
            this.checkBoxMinProcessors.CheckedChanged += new System.EventHandler(this.checkBoxMinProcessors_CheckedChanged);
            // 
            // checkBoxNoTimeout
            // 
            this.checkBoxNoTimeout.AutoSize = true;
            this.checkBoxNoTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.checkBoxNoTimeout.Location = new System.Drawing.Point(16, 80);
            this.checkBoxNoTimeout.Name = "checkBoxNoTimeout";
            this.checkBoxNoTimeout.Size = new System.Drawing.Size(327, 20);
            this.checkBoxNoTimeout.TabIndex = 1;
            this.checkBoxNoTimeout.Text = "Disable Processor Timeouts (Not Recommended)";
            this.checkBoxNoTimeout.UseVisualStyleBackColor = true;
            this.checkBoxNoTimeout.CheckedChanged += new System.EventHandler(this.checkBoxNoTimeout_CheckedChanged);
            // 
            // groupBoxSave
            // 
            this.groupBoxSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSave.Controls.Add(this.checkBoxAutoSaveConfig);
            this.groupBoxSave.Controls.Add(this.buttonLoadSettings);
            this.groupBoxSave.Controls.Add(this.buttonSaveSettings);
            this.groupBoxSave.Location = new System.Drawing.Point(737, 475);
            this.groupBoxSave.Name = "groupBoxSave";
            this.groupBoxSave.Size = new System.Drawing.Size(194, 117);
            this.groupBoxSave.TabIndex = 3;
            this.groupBoxSave.TabStop = false;
            this.groupBoxSave.Text = "Save Settings";
            // 
            // checkBoxAutoSaveConfig
            // 
            this.checkBoxAutoSaveConfig.AutoSize = true;
            this.checkBoxAutoSaveConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.checkBoxAutoSaveConfig.Location = new System.Drawing.Point(27, 91);
            this.checkBoxAutoSaveConfig.Name = "checkBoxAutoSaveConfig";
            this.checkBoxAutoSaveConfig.Size = new System.Drawing.Size(146, 19);
            this.checkBoxAutoSaveConfig.TabIndex = 20;
            this.checkBoxAutoSaveConfig.Text = "Make Default Settings";
            this.checkBoxAutoSaveConfig.UseVisualStyleBackColor = true;
            this.checkBoxAutoSaveConfig.CheckedChanged += new System.EventHandler(this.checkBoxAutoSaveConfig_CheckedChanged);
            // 
            // buttonLoadSettings
            // 
            this.buttonLoadSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.buttonLoadSettings.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoadSettings.Image")));
            this.buttonLoadSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLoadSettings.Location = new System.Drawing.Point(13, 55);
            this.buttonLoadSettings.Name = "buttonLoadSettings";
            this.buttonLoadSettings.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.buttonLoadSettings.Size = new System.Drawing.Size(172, 30);
            this.buttonLoadSettings.TabIndex = 1;
            this.buttonLoadSettings.Text = "Load Settings from Disk";
            this.buttonLoadSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLoadSettings.UseVisualStyleBackColor = true;
            this.buttonLoadSettings.Click += new System.EventHandler(this.buttonLoadSettings_Click);
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.buttonSaveSettings.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveSettings.Image")));
            this.buttonSaveSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSaveSettings.Location = new System.Drawing.Point(13, 19);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.buttonSaveSettings.Size = new System.Drawing.Size(172, 30);
            this.buttonSaveSettings.TabIndex = 0;
            this.buttonSaveSettings.Text = "Save Settings to Disk";
            this.buttonSaveSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSaveSettings.UseVisualStyleBackColor = true;
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // errorProviderMain
            // 
            this.errorProviderMain.ContainerControl = this;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(757, 602);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(838, 602);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // formSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(934, 637);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 675);
            this.Name = "formSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.formSettings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxProcessors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcessors)).EndInit();
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            this.groupBoxAdvanced.ResumeLayout(false);
            this.groupBoxAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDefaultTimeout)).EndInit();
            this.groupBoxSave.ResumeLayout(false);
            this.groupBoxSave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMain)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxGeneral;
        private TextBox textBoxFieldToProcess;
        private Label label4;
        private Label labelPlaylist;
        private ComboBox comboBoxPlaylist;
        private GroupBox groupBoxProcessors;
        private DataGridView dataGridViewProcessors;
        private Button buttonRemove;
        private Button buttonAdd;
        private Button buttonShowInMC;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ErrorProvider errorProviderMain;
        private Button buttonHelp;
        private GroupBox groupBoxAdvanced;
        private CheckBox checkBoxMinProcessors;
        private CheckBox checkBoxNoTimeout;
        private GroupBox groupBoxSave;
        private Button buttonLoadSettings;
        private Button buttonSaveSettings;
        private Button buttonOK;
        private Button buttonCancel;
        private prirenix.Common.Controls.panelLoggerOptions panelLoggerOptionsControl;
        private NumericUpDown numericDefaultTimeout;
        private Label label1;
        private Label label2;
        private CheckBox checkBoxAutoSaveConfig;
    }
}

namespace MCVideoRedoer
{
    partial class formMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( formMain ) );
            this.groupBoxSources = new System.Windows.Forms.GroupBox();
            this.checkBoxQsfPassFirst = new System.Windows.Forms.CheckBox();
            this.checkBoxAdScanMode = new System.Windows.Forms.CheckBox();
            this.buttonVrdSettings = new System.Windows.Forms.Button();
            this.textBoxProfileExtension = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboProfiles = new System.Windows.Forms.ComboBox();
            this.buttonSourceBrowse = new System.Windows.Forms.Button();
            this.labelSourceBox = new System.Windows.Forms.Label();
            this.comboSource = new System.Windows.Forms.ComboBox();
            this.groupBoxGlobalOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxRunIngester = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoExit = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBarProcess = new System.Windows.Forms.ProgressBar();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonProcess = new System.Windows.Forms.Button();
            this.errorProviderMain = new System.Windows.Forms.ErrorProvider( this.components );
            this.notifyIconMain = new System.Windows.Forms.NotifyIcon( this.components );
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTipMain = new System.Windows.Forms.ToolTip( this.components );
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.textBoxTemp = new System.Windows.Forms.TextBox();
            this.ingesterOptionsPanel = new global::MCnet.panelIngesterModeOptions();
            this.panelLoggerOptionsControl = new global::prirenix.Common.Controls.panelLoggerOptions();
            this.groupBoxSources.SuspendLayout();
            this.groupBoxGlobalOptions.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.errorProviderMain ) ).BeginInit();
            this.contextMenuStripTray.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.pictureBoxLogo ) ).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSources
            // 
            this.groupBoxSources.Controls.Add( this.checkBoxQsfPassFirst );
            this.groupBoxSources.Controls.Add( this.checkBoxAdScanMode );
            this.groupBoxSources.Controls.Add( this.buttonVrdSettings );
            this.groupBoxSources.Controls.Add( this.textBoxProfileExtension );
            this.groupBoxSources.Controls.Add( this.label1 );
            this.groupBoxSources.Controls.Add( this.comboProfiles );
            this.groupBoxSources.Controls.Add( this.buttonSourceBrowse );
            this.groupBoxSources.Controls.Add( this.labelSourceBox );
            this.groupBoxSources.Controls.Add( this.comboSource );
            this.groupBoxSources.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.groupBoxSources.Location = new System.Drawing.Point( 12, 12 );
            this.groupBoxSources.Name = "groupBoxSources";
            this.groupBoxSources.Size = new System.Drawing.Size( 730, 100 );
            this.groupBoxSources.TabIndex = 0;
            this.groupBoxSources.TabStop = false;
            this.groupBoxSources.Text = "VideoReDo Settings:";
            // 
            // checkBoxQsfPassFirst
            // 
            this.checkBoxQsfPassFirst.AutoSize = true;
            this.checkBoxQsfPassFirst.Enabled = false;
            this.checkBoxQsfPassFirst.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.checkBoxQsfPassFirst.Location = new System.Drawing.Point( 426, 62 );
            this.checkBoxQsfPassFirst.Name = "checkBoxQsfPassFirst";
            this.checkBoxQsfPassFirst.Size = new System.Drawing.Size( 116, 20 );
            this.checkBoxQsfPassFirst.TabIndex = 8;
            this.checkBoxQsfPassFirst.Text = "QSF Pass First";
            this.checkBoxQsfPassFirst.UseVisualStyleBackColor = true;
            this.checkBoxQsfPassFirst.CheckStateChanged += new System.EventHandler( this.checkBoxQsfPassFirst_CheckedChanged );
            // 
            // checkBoxAdScanMode
            // 
            this.checkBoxAdScanMode.AutoSize = true;
            this.checkBoxAdScanMode.Enabled = false;
            this.checkBoxAdScanMode.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.checkBoxAdScanMode.Location = new System.Drawing.Point( 559, 62 );
            this.checkBoxAdScanMode.Name = "checkBoxAdScanMode";
            this.checkBoxAdScanMode.Size = new System.Drawing.Size( 113, 20 );
            this.checkBoxAdScanMode.TabIndex = 7;
            this.checkBoxAdScanMode.Text = "AdScan Mode";
            this.checkBoxAdScanMode.UseVisualStyleBackColor = true;
            this.checkBoxAdScanMode.CheckedChanged += new System.EventHandler( this.checkBoxAdScanMode_CheckedChanged );
            // 
            // buttonVrdSettings
            // 
            this.buttonVrdSettings.Enabled = false;
            this.buttonVrdSettings.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonVrdSettings.Image = global::MCVideoRedoer.Properties.Resources.gear;
            this.buttonVrdSettings.Location = new System.Drawing.Point( 698, 57 );
            this.buttonVrdSettings.Name = "buttonVrdSettings";
            this.buttonVrdSettings.Size = new System.Drawing.Size( 26, 26 );
            this.buttonVrdSettings.TabIndex = 6;
            this.buttonVrdSettings.UseVisualStyleBackColor = true;
            this.buttonVrdSettings.Click += new System.EventHandler( this.buttonVrdSettings_Click );
            // 
            // textBoxProfileExtension
            // 
            this.textBoxProfileExtension.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.textBoxProfileExtension.Location = new System.Drawing.Point( 312, 61 );
            this.textBoxProfileExtension.Name = "textBoxProfileExtension";
            this.textBoxProfileExtension.ReadOnly = true;
            this.textBoxProfileExtension.Size = new System.Drawing.Size( 88, 22 );
            this.textBoxProfileExtension.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label1.Location = new System.Drawing.Point( 9, 64 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 84, 16 );
            this.label1.TabIndex = 3;
            this.label1.Text = "Save Profile:";
            // 
            // comboProfiles
            // 
            this.comboProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProfiles.Enabled = false;
            this.comboProfiles.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.comboProfiles.FormattingEnabled = true;
            this.comboProfiles.Location = new System.Drawing.Point( 99, 60 );
            this.comboProfiles.Name = "comboProfiles";
            this.comboProfiles.Size = new System.Drawing.Size( 207, 24 );
            this.comboProfiles.TabIndex = 4;
            this.comboProfiles.SelectedIndexChanged += new System.EventHandler( this.comboProfiles_SelectedIndexChanged );
            // 
            // buttonSourceBrowse
            // 
            this.buttonSourceBrowse.Enabled = false;
            this.buttonSourceBrowse.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonSourceBrowse.Image = global::MCVideoRedoer.Properties.Resources.browse_button_26px;
            this.buttonSourceBrowse.Location = new System.Drawing.Point( 698, 18 );
            this.buttonSourceBrowse.Name = "buttonSourceBrowse";
            this.buttonSourceBrowse.Size = new System.Drawing.Size( 26, 26 );
            this.buttonSourceBrowse.TabIndex = 2;
            this.buttonSourceBrowse.UseVisualStyleBackColor = true;
            this.buttonSourceBrowse.Click += new System.EventHandler( this.buttonSourceBrowse_Click );
            // 
            // labelSourceBox
            // 
            this.labelSourceBox.AutoSize = true;
            this.labelSourceBox.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.labelSourceBox.Location = new System.Drawing.Point( 9, 23 );
            this.labelSourceBox.Name = "labelSourceBox";
            this.labelSourceBox.Size = new System.Drawing.Size( 79, 16 );
            this.labelSourceBox.TabIndex = 0;
            this.labelSourceBox.Text = "Source File:";
            // 
            // comboSource
            // 
            this.comboSource.Enabled = false;
            this.comboSource.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.comboSource.FormattingEnabled = true;
            this.comboSource.Location = new System.Drawing.Point( 99, 20 );
            this.comboSource.Name = "comboSource";
            this.comboSource.Size = new System.Drawing.Size( 594, 24 );
            this.comboSource.TabIndex = 1;
            this.comboSource.Validating += new System.ComponentModel.CancelEventHandler( this.comboSource_Validating );
            // 
            // groupBoxGlobalOptions
            // 
            this.groupBoxGlobalOptions.Controls.Add( this.panelLoggerOptionsControl );
            this.groupBoxGlobalOptions.Controls.Add( this.checkBoxRunIngester );
            this.groupBoxGlobalOptions.Controls.Add( this.checkBoxAutoExit );
            this.groupBoxGlobalOptions.Location = new System.Drawing.Point( 482, 122 );
            this.groupBoxGlobalOptions.Name = "groupBoxGlobalOptions";
            this.groupBoxGlobalOptions.Size = new System.Drawing.Size( 260, 279 );
            this.groupBoxGlobalOptions.TabIndex = 2;
            this.groupBoxGlobalOptions.TabStop = false;
            this.groupBoxGlobalOptions.Text = "Global Options";
            // 
            // checkBoxRunIngester
            // 
            this.checkBoxRunIngester.AutoSize = true;
            this.checkBoxRunIngester.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.checkBoxRunIngester.Location = new System.Drawing.Point( 17, 128 );
            this.checkBoxRunIngester.Name = "checkBoxRunIngester";
            this.checkBoxRunIngester.Size = new System.Drawing.Size( 102, 20 );
            this.checkBoxRunIngester.TabIndex = 6;
            this.checkBoxRunIngester.Text = "Run Ingester";
            this.checkBoxRunIngester.UseVisualStyleBackColor = true;
            this.checkBoxRunIngester.CheckedChanged += new System.EventHandler( this.checkBoxRunIngester_CheckedChanged );
            // 
            // checkBoxAutoExit
            // 
            this.checkBoxAutoExit.AutoSize = true;
            this.checkBoxAutoExit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.checkBoxAutoExit.Location = new System.Drawing.Point( 17, 156 );
            this.checkBoxAutoExit.Name = "checkBoxAutoExit";
            this.checkBoxAutoExit.Size = new System.Drawing.Size( 78, 20 );
            this.checkBoxAutoExit.TabIndex = 7;
            this.checkBoxAutoExit.Text = "Auto Exit";
            this.checkBoxAutoExit.UseVisualStyleBackColor = true;
            this.checkBoxAutoExit.CheckedChanged += new System.EventHandler( this.checkBoxAutoExit_CheckedChanged );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label4.Location = new System.Drawing.Point( 9, 549 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 34, 16 );
            this.label4.TabIndex = 9;
            this.label4.Text = "Log:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label5.Location = new System.Drawing.Point( 12, 415 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 48, 16 );
            this.label5.TabIndex = 3;
            this.label5.Text = "Status:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.labelStatus.Location = new System.Drawing.Point( 66, 415 );
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size( 65, 16 );
            this.labelStatus.TabIndex = 4;
            this.labelStatus.Text = "Initializing";
            // 
            // progressBarProcess
            // 
            this.progressBarProcess.Location = new System.Drawing.Point( 184, 412 );
            this.progressBarProcess.MarqueeAnimationSpeed = 30;
            this.progressBarProcess.Name = "progressBarProcess";
            this.progressBarProcess.Size = new System.Drawing.Size( 558, 23 );
            this.progressBarProcess.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarProcess.TabIndex = 5;
            // 
            // buttonExit
            // 
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonExit.Location = new System.Drawing.Point( 658, 441 );
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size( 84, 48 );
            this.buttonExit.TabIndex = 7;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler( this.buttonExit_Click );
            // 
            // buttonProcess
            // 
            this.buttonProcess.Enabled = false;
            this.buttonProcess.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonProcess.Location = new System.Drawing.Point( 438, 441 );
            this.buttonProcess.Name = "buttonProcess";
            this.buttonProcess.Size = new System.Drawing.Size( 160, 48 );
            this.buttonProcess.TabIndex = 8;
            this.buttonProcess.Text = "Process";
            this.buttonProcess.UseVisualStyleBackColor = true;
            this.buttonProcess.Click += new System.EventHandler( this.buttonProcess_Click );
            // 
            // errorProviderMain
            // 
            this.errorProviderMain.ContainerControl = this;
            // 
            // notifyIconMain
            // 
            this.notifyIconMain.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIconMain.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "notifyIconMain.Icon" ) ) );
            this.notifyIconMain.Text = "MCVideoRedoer";
            this.notifyIconMain.Visible = true;
            this.notifyIconMain.DoubleClick += new System.EventHandler( this.notifyIconMain_DoubleClick );
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.processQueueToolStripMenuItem,
            this.cancelQueueToolStripMenuItem,
            this.exitToolStripMenuItem} );
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            this.contextMenuStripTray.Size = new System.Drawing.Size( 171, 92 );
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size( 170, 22 );
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler( this.openToolStripMenuItem_Click );
            // 
            // processQueueToolStripMenuItem
            // 
            this.processQueueToolStripMenuItem.Name = "processQueueToolStripMenuItem";
            this.processQueueToolStripMenuItem.Size = new System.Drawing.Size( 170, 22 );
            this.processQueueToolStripMenuItem.Text = "Process";
            this.processQueueToolStripMenuItem.Click += new System.EventHandler( this.processQueueToolStripMenuItem_Click );
            // 
            // cancelQueueToolStripMenuItem
            // 
            this.cancelQueueToolStripMenuItem.Enabled = false;
            this.cancelQueueToolStripMenuItem.Name = "cancelQueueToolStripMenuItem";
            this.cancelQueueToolStripMenuItem.Size = new System.Drawing.Size( 170, 22 );
            this.cancelQueueToolStripMenuItem.Text = "Cancel Processing";
            this.cancelQueueToolStripMenuItem.Click += new System.EventHandler( this.cancelQueueToolStripMenuItem_Click );
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size( 170, 22 );
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler( this.exitToolStripMenuItem_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Enabled = false;
            this.buttonCancel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonCancel.Location = new System.Drawing.Point( 438, 441 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 160, 48 );
            this.buttonCancel.TabIndex = 46;
            this.buttonCancel.Text = "Cancel Processing";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new System.Drawing.Point( 12, 441 );
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size( 400, 48 );
            this.pictureBoxLogo.TabIndex = 45;
            this.pictureBoxLogo.TabStop = false;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonHelp.Image = ( ( System.Drawing.Image )( resources.GetObject( "buttonHelp.Image" ) ) );
            this.buttonHelp.Location = new System.Drawing.Point( 604, 441 );
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size( 48, 48 );
            this.buttonHelp.TabIndex = 6;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler( this.buttonHelp_Click );
            // 
            // textBoxTemp
            // 
            this.textBoxTemp.Location = new System.Drawing.Point( 12, 568 );
            this.textBoxTemp.Multiline = true;
            this.textBoxTemp.Name = "textBoxTemp";
            this.textBoxTemp.ReadOnly = true;
            this.textBoxTemp.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxTemp.Size = new System.Drawing.Size( 730, 102 );
            this.textBoxTemp.TabIndex = 10;
            // 
            // ingesterOptionsPanel
            // 
            this.ingesterOptionsPanel.Enabled = false;
            this.ingesterOptionsPanel.Ingester = null;
            this.ingesterOptionsPanel.Location = new System.Drawing.Point( 12, 121 );
            this.ingesterOptionsPanel.Name = "ingesterOptionsPanel";
            this.ingesterOptionsPanel.PanelTitleText = null;
            this.ingesterOptionsPanel.Size = new System.Drawing.Size( 462, 282 );
            this.ingesterOptionsPanel.TabIndex = 47;
            // 
            // panelLoggerOptionsControl
            // 
            this.panelLoggerOptionsControl.Enabled = false;
            this.panelLoggerOptionsControl.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.panelLoggerOptionsControl.Location = new System.Drawing.Point( 12, 30 );
            this.panelLoggerOptionsControl.Name = "panelLoggerOptionsControl";
            this.panelLoggerOptionsControl.Options = null;
            this.panelLoggerOptionsControl.Size = new System.Drawing.Size( 225, 90 );
            this.panelLoggerOptionsControl.TabIndex = 8;
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 750, 497 );
            this.Controls.Add( this.ingesterOptionsPanel );
            this.Controls.Add( this.pictureBoxLogo );
            this.Controls.Add( this.buttonExit );
            this.Controls.Add( this.buttonHelp );
            this.Controls.Add( this.progressBarProcess );
            this.Controls.Add( this.labelStatus );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.textBoxTemp );
            this.Controls.Add( this.groupBoxGlobalOptions );
            this.Controls.Add( this.groupBoxSources );
            this.Controls.Add( this.buttonProcess );
            this.Controls.Add( this.buttonCancel );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.Name = "formMain";
            this.Text = "formMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.formMain_FormClosing );
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.formMain_FormClosed );
            this.Shown += new System.EventHandler( this.formMain_Shown );
            this.Resize += new System.EventHandler( this.formMain_Resize );
            this.groupBoxSources.ResumeLayout( false );
            this.groupBoxSources.PerformLayout();
            this.groupBoxGlobalOptions.ResumeLayout( false );
            this.groupBoxGlobalOptions.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.errorProviderMain ) ).EndInit();
            this.contextMenuStripTray.ResumeLayout( false );
            ( ( System.ComponentModel.ISupportInitialize )( this.pictureBoxLogo ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxSources;
        private System.Windows.Forms.TextBox textBoxProfileExtension;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonSourceBrowse;
        private System.Windows.Forms.Label labelSourceBox;
        private System.Windows.Forms.ComboBox comboSource;
        private System.Windows.Forms.GroupBox groupBoxGlobalOptions;
        private System.Windows.Forms.CheckBox checkBoxAutoExit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ProgressBar progressBarProcess;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonProcess;
        private System.Windows.Forms.ErrorProvider errorProviderMain;
        private System.Windows.Forms.NotifyIcon notifyIconMain;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTray;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxRunIngester;
        private System.Windows.Forms.ToolTip toolTipMain;
        private global::MCnet.panelIngesterModeOptions ingesterOptionsPanel;
        private System.Windows.Forms.Button buttonVrdSettings;
        private System.Windows.Forms.CheckBox checkBoxAdScanMode;
        private System.Windows.Forms.ComboBox comboProfiles;
        private System.Windows.Forms.CheckBox checkBoxQsfPassFirst;
        private global::prirenix.Common.Controls.panelLoggerOptions panelLoggerOptionsControl;
        private System.Windows.Forms.TextBox textBoxTemp;
    }
}

namespace MCAutoQueue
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCAutoQueue.formMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelFilesandLog = new System.Windows.Forms.Panel();
            this.splitContainerFilesandLog = new System.Windows.Forms.SplitContainer();
            this.textBoxQueueCount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelQueueStatus = new System.Windows.Forms.Label();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewQFiles = new System.Windows.Forms.DataGridView();
            this.labelLog = new System.Windows.Forms.Label();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.progressBarQueue = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxConfig = new System.Windows.Forms.GroupBox();
            this.buttonEditConfig = new System.Windows.Forms.Button();
            this.textBoxFieldToProcess = new System.Windows.Forms.TextBox();
            this.textBoxPlaylist = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonProcess = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonComplete = new System.Windows.Forms.Button();
            this.notifyIconNormal = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerQuit = new System.Windows.Forms.Timer(this.components);
            this.errorProviderMain = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.panelFilesandLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFilesandLog)).BeginInit();
            this.splitContainerFilesandLog.Panel1.SuspendLayout();
            this.splitContainerFilesandLog.Panel2.SuspendLayout();
            this.splitContainerFilesandLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQFiles)).BeginInit();
            this.groupBoxConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.contextMenuStripTray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMain)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFilesandLog
            // 
            this.panelFilesandLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFilesandLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelFilesandLog.Controls.Add(this.splitContainerFilesandLog);
            this.panelFilesandLog.Location = new System.Drawing.Point(0, 141);
            this.panelFilesandLog.Name = "panelFilesandLog";
            this.panelFilesandLog.Size = new System.Drawing.Size(934, 521);
            this.panelFilesandLog.TabIndex = 6;
            // 
            // splitContainerFilesandLog
            // 
            this.splitContainerFilesandLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerFilesandLog.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitContainerFilesandLog.Location = new System.Drawing.Point(0, 0);
            this.splitContainerFilesandLog.Name = "splitContainerFilesandLog";
            this.splitContainerFilesandLog.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerFilesandLog.Panel1
            // 
            this.splitContainerFilesandLog.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.textBoxQueueCount);
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.label5);
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.labelQueueStatus);
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.buttonRefresh);
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.label1);
            this.splitContainerFilesandLog.Panel1.Controls.Add(this.dataGridViewQFiles);
            this.splitContainerFilesandLog.Panel1MinSize = 50;
            // 
            // splitContainerFilesandLog.Panel2
            // 
            this.splitContainerFilesandLog.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerFilesandLog.Panel2.Controls.Add(this.labelLog);
            this.splitContainerFilesandLog.Panel2.Controls.Add(this.textBoxLog);
            this.splitContainerFilesandLog.Panel2MinSize = 30;
            this.splitContainerFilesandLog.Size = new System.Drawing.Size(930, 517);
            this.splitContainerFilesandLog.SplitterDistance = 247;
            this.splitContainerFilesandLog.TabIndex = 0;
            // 
            // textBoxQueueCount
            // 
            this.textBoxQueueCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxQueueCount.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxQueueCount.Location = new System.Drawing.Point(792, 13);
            this.textBoxQueueCount.Name = "textBoxQueueCount";
            this.textBoxQueueCount.ReadOnly = true;
            this.textBoxQueueCount.Size = new System.Drawing.Size(98, 20);
            this.textBoxQueueCount.TabIndex = 21;
            this.textBoxQueueCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(698, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 20;
            this.label5.Text = "Queue Count:";
            // 
            // labelQueueStatus
            // 
            this.labelQueueStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQueueStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelQueueStatus.Location = new System.Drawing.Point(109, 14);
            this.labelQueueStatus.Name = "labelQueueStatus";
            this.labelQueueStatus.Size = new System.Drawing.Size(211, 16);
            this.labelQueueStatus.TabIndex = 19;
            this.labelQueueStatus.Text = "Unloaded";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonRefresh.Location = new System.Drawing.Point(896, 8);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(24, 28);
            this.buttonRefresh.TabIndex = 0;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Queue Status:";
            // 
            // dataGridViewQFiles
            // 
            this.dataGridViewQFiles.AllowUserToAddRows = false;
            this.dataGridViewQFiles.AllowUserToDeleteRows = false;
            this.dataGridViewQFiles.AllowUserToOrderColumns = true;
            this.dataGridViewQFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewQFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewQFiles.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.dataGridViewQFiles.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewQFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewQFiles.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewQFiles.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewQFiles.Location = new System.Drawing.Point(12, 42);
            this.dataGridViewQFiles.Name = "dataGridViewQFiles";
            this.dataGridViewQFiles.ReadOnly = true;
            this.dataGridViewQFiles.RowHeadersVisible = false;
            this.dataGridViewQFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewQFiles.Size = new System.Drawing.Size(908, 191);
            this.dataGridViewQFiles.TabIndex = 1;
            // 
            // labelLog
            // 
            this.labelLog.AutoSize = true;
            this.labelLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLog.Location = new System.Drawing.Point(12, 10);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new System.Drawing.Size(34, 16);
            this.labelLog.TabIndex = 0;
            this.labelLog.Text = "Log:";
            // 
            // textBoxLog
            // 
            this.textBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLog.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxLog.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLog.Location = new System.Drawing.Point(10, 37);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.Size = new System.Drawing.Size(910, 219);
            this.textBoxLog.TabIndex = 1;
            this.textBoxLog.WordWrap = false;
            this.textBoxLog.TextChanged += new System.EventHandler(this.textboxLog_TextChanged);
            // 
            // progressBarQueue
            // 
            this.progressBarQueue.Location = new System.Drawing.Point(84, 112);
            this.progressBarQueue.Name = "progressBarQueue";
            this.progressBarQueue.Size = new System.Drawing.Size(610, 23);
            this.progressBarQueue.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "Progress:";
            // 
            // groupBoxConfig
            // 
            this.groupBoxConfig.Controls.Add(this.buttonEditConfig);
            this.groupBoxConfig.Controls.Add(this.textBoxFieldToProcess);
            this.groupBoxConfig.Controls.Add(this.textBoxPlaylist);
            this.groupBoxConfig.Controls.Add(this.label4);
            this.groupBoxConfig.Controls.Add(this.label3);
            this.groupBoxConfig.Location = new System.Drawing.Point(12, 6);
            this.groupBoxConfig.Name = "groupBoxConfig";
            this.groupBoxConfig.Size = new System.Drawing.Size(682, 100);
            this.groupBoxConfig.TabIndex = 0;
            this.groupBoxConfig.TabStop = false;
            this.groupBoxConfig.Text = "Configuration";
            // 
            // buttonEditConfig
            // 
            this.buttonEditConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEditConfig.Location = new System.Drawing.Point(597, 29);
            this.buttonEditConfig.Name = "buttonEditConfig";
            this.buttonEditConfig.Size = new System.Drawing.Size(79, 54);
            this.buttonEditConfig.TabIndex = 2;
            this.buttonEditConfig.Text = "Settings";
            this.buttonEditConfig.UseVisualStyleBackColor = true;
            this.buttonEditConfig.Click += new System.EventHandler(this.buttonEditConfig_Click);
            // 
            // textBoxFieldToProcess
            // 
            this.textBoxFieldToProcess.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxFieldToProcess.Location = new System.Drawing.Point(125, 63);
            this.textBoxFieldToProcess.Name = "textBoxFieldToProcess";
            this.textBoxFieldToProcess.ReadOnly = true;
            this.textBoxFieldToProcess.Size = new System.Drawing.Size(466, 20);
            this.textBoxFieldToProcess.TabIndex = 1;
            // 
            // textBoxPlaylist
            // 
            this.textBoxPlaylist.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPlaylist.Location = new System.Drawing.Point(72, 29);
            this.textBoxPlaylist.Name = "textBoxPlaylist";
            this.textBoxPlaylist.ReadOnly = true;
            this.textBoxPlaylist.Size = new System.Drawing.Size(519, 20);
            this.textBoxPlaylist.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(11, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 16);
            this.label4.TabIndex = 13;
            this.label4.Text = "Field to Process:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(11, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "Playlist:";
            // 
            // buttonProcess
            // 
            this.buttonProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProcess.Enabled = false;
            this.buttonProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProcess.Image = ((System.Drawing.Image)(resources.GetObject("buttonProcess.Image")));
            this.buttonProcess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonProcess.Location = new System.Drawing.Point(703, 80);
            this.buttonProcess.Name = "buttonProcess";
            this.buttonProcess.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.buttonProcess.Size = new System.Drawing.Size(219, 55);
            this.buttonProcess.TabIndex = 1;
            this.buttonProcess.Text = "Process Queue";
            this.buttonProcess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonProcess.UseVisualStyleBackColor = true;
            this.buttonProcess.Click += new System.EventHandler(this.buttonProcess_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(703, 6);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(219, 77);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 12;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Enabled = false;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(703, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Padding = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.buttonCancel.Size = new System.Drawing.Size(219, 55);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel Queue";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonComplete
            // 
            this.buttonComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonComplete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonComplete.Image = ((System.Drawing.Image)(resources.GetObject("buttonComplete.Image")));
            this.buttonComplete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonComplete.Location = new System.Drawing.Point(703, 80);
            this.buttonComplete.Name = "buttonComplete";
            this.buttonComplete.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.buttonComplete.Size = new System.Drawing.Size(219, 55);
            this.buttonComplete.TabIndex = 20;
            this.buttonComplete.TabStop = false;
            this.buttonComplete.Text = "Queue Complete";
            this.buttonComplete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonComplete.UseVisualStyleBackColor = true;
            this.buttonComplete.Visible = false;
            this.buttonComplete.Click += new System.EventHandler(this.buttonComplete_Click);
            // 
            // notifyIconNormal
            // 
            this.notifyIconNormal.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIconNormal.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconNormal.Icon")));
            this.notifyIconNormal.Text = "MCAutoQueue";
            this.notifyIconNormal.Visible = true;
            this.notifyIconNormal.DoubleClick += new System.EventHandler(this.notifyIconNormal_DoubleClick);
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.processQueueToolStripMenuItem,
            this.cancelQueueToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            this.contextMenuStripTray.Size = new System.Drawing.Size(153, 114);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // processQueueToolStripMenuItem
            // 
            this.processQueueToolStripMenuItem.Name = "processQueueToolStripMenuItem";
            this.processQueueToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.processQueueToolStripMenuItem.Text = "Process Queue";
            this.processQueueToolStripMenuItem.Click += new System.EventHandler(this.processQueueToolStripMenuItem_Click);
            // 
            // cancelQueueToolStripMenuItem
            // 
            this.cancelQueueToolStripMenuItem.Name = "cancelQueueToolStripMenuItem";
            this.cancelQueueToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cancelQueueToolStripMenuItem.Text = "Cancel Queue";
            this.cancelQueueToolStripMenuItem.Click += new System.EventHandler(this.cancelQueueToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // timerQuit
            // 
            this.timerQuit.Interval = 5000;
            this.timerQuit.Tick += new System.EventHandler(this.timerQuit_Tick);
            // 
            // errorProviderMain
            // 
            this.errorProviderMain.ContainerControl = this;
            // 
            // toolTipMain
            // 
            this.toolTipMain.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 662);
            this.Controls.Add(this.groupBoxConfig);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBarQueue);
            this.Controls.Add(this.panelFilesandLog);
            this.Controls.Add(this.buttonProcess);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonComplete);
            this.Controls.Add(this.pictureBoxLogo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 700);
            this.Name = "formMain";
            this.Text = "formMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
            this.Shown += new System.EventHandler(this.formMain_Shown);
            this.Resize += new System.EventHandler(this.formMain_Resize);
            this.panelFilesandLog.ResumeLayout(false);
            this.splitContainerFilesandLog.Panel1.ResumeLayout(false);
            this.splitContainerFilesandLog.Panel1.PerformLayout();
            this.splitContainerFilesandLog.Panel2.ResumeLayout(false);
            this.splitContainerFilesandLog.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFilesandLog)).EndInit();
            this.splitContainerFilesandLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewQFiles)).EndInit();
            this.groupBoxConfig.ResumeLayout(false);
            this.groupBoxConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.contextMenuStripTray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelFilesandLog;
        private System.Windows.Forms.SplitContainer splitContainerFilesandLog;
        private System.Windows.Forms.Label labelLog;
        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridViewQFiles;
        private System.Windows.Forms.ProgressBar progressBarQueue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxConfig;
        private System.Windows.Forms.TextBox textBoxFieldToProcess;
        private System.Windows.Forms.TextBox textBoxPlaylist;
        private System.Windows.Forms.Label label4;        
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonEditConfig;
        private System.Windows.Forms.Button buttonProcess;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label labelQueueStatus;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonComplete;
        private System.Windows.Forms.NotifyIcon notifyIconNormal;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTray;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxQueueCount;
        private System.Windows.Forms.Timer timerQuit;
        private System.Windows.Forms.ErrorProvider errorProviderMain;
        private System.Windows.Forms.ToolTip toolTipMain;
        }
    }

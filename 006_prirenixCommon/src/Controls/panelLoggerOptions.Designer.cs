namespace prirenix.Common.Controls
{
    partial class panelLoggerOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown numericUpDownRotateLogDays;
        private System.Windows.Forms.Label labelDeleteOldLogs;
        private System.Windows.Forms.CheckBox checkBoxDeleteOldLogs;
        private System.Windows.Forms.CheckBox checkBoxRotateLog;
        private System.Windows.Forms.CheckBox checkBoxSaveLog;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDownRotateLogDays = new System.Windows.Forms.NumericUpDown();
            this.labelDeleteOldLogs = new System.Windows.Forms.Label();
            this.checkBoxDeleteOldLogs = new System.Windows.Forms.CheckBox();
            this.checkBoxRotateLog = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveLog = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotateLogDays)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownRotateLogDays
            // 
            this.numericUpDownRotateLogDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownRotateLogDays.Location = new System.Drawing.Point(128, 70);
            this.numericUpDownRotateLogDays.Maximum = new decimal(new int[] {257,
            0,
            0,
            0});
            this.numericUpDownRotateLogDays.Name = "numericUpDownRotateLogDays";
            this.numericUpDownRotateLogDays.Size = new System.Drawing.Size(44, 21);
            this.numericUpDownRotateLogDays.TabIndex = 39;
            this.numericUpDownRotateLogDays.ValueChanged += new System.EventHandler(this.numericUpDownRotateLogDays_ValueChanged);
            // 
            // labelDeleteOldLogs
            // 
            this.labelDeleteOldLogs.AutoSize = true;
            this.labelDeleteOldLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDeleteOldLogs.Location = new System.Drawing.Point(171, 71);
            this.labelDeleteOldLogs.Name = "labelDeleteOldLogs";
            this.labelDeleteOldLogs.Size = new System.Drawing.Size(41, 16);
            this.labelDeleteOldLogs.TabIndex = 36;
            this.labelDeleteOldLogs.Text = "days.";
            // 
            // checkBoxDeleteOldLogs
            // 
            this.checkBoxDeleteOldLogs.AutoSize = true;
            this.checkBoxDeleteOldLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxDeleteOldLogs.Location = new System.Drawing.Point(22, 71);
            this.checkBoxDeleteOldLogs.Name = "checkBoxDeleteOldLogs";
            this.checkBoxDeleteOldLogs.Size = new System.Drawing.Size(108, 20);
            this.checkBoxDeleteOldLogs.TabIndex = 38;
            this.checkBoxDeleteOldLogs.Text = "Remove after";
            this.checkBoxDeleteOldLogs.UseVisualStyleBackColor = true;
            this.checkBoxDeleteOldLogs.CheckedChanged += new System.EventHandler(this.checkBoxDeleteOldLogs_CheckedChanged);
            // 
            // checkBoxRotateLog
            // 
            this.checkBoxRotateLog.AutoSize = true;
            this.checkBoxRotateLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxRotateLog.Location = new System.Drawing.Point(22, 41);
            this.checkBoxRotateLog.Name = "checkBoxRotateLog";
            this.checkBoxRotateLog.Size = new System.Drawing.Size(125, 20);
            this.checkBoxRotateLog.TabIndex = 37;
            this.checkBoxRotateLog.Text = "Rotate Log daily";
            this.checkBoxRotateLog.UseVisualStyleBackColor = true;
            this.checkBoxRotateLog.CheckedChanged += new System.EventHandler(this.checkBoxRotateLog_CheckedChanged);
            // 
            // checkBoxSaveLog
            // 
            this.checkBoxSaveLog.AutoSize = true;
            this.checkBoxSaveLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSaveLog.Location = new System.Drawing.Point(3, 11);
            this.checkBoxSaveLog.Name = "checkBoxSaveLog";
            this.checkBoxSaveLog.Size = new System.Drawing.Size(110, 20);
            this.checkBoxSaveLog.TabIndex = 35;
            this.checkBoxSaveLog.Text = "Save Log File";
            this.checkBoxSaveLog.UseVisualStyleBackColor = true;
            this.checkBoxSaveLog.CheckedChanged += new System.EventHandler(this.checkBoxSaveLog_CheckedChanged);
            // 
            // panelLoggerOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDownRotateLogDays);
            this.Controls.Add(this.labelDeleteOldLogs);
            this.Controls.Add(this.checkBoxDeleteOldLogs);
            this.Controls.Add(this.checkBoxRotateLog);
            this.Controls.Add(this.checkBoxSaveLog);
            this.Name = "panelLoggerOptions";
            this.Size = new System.Drawing.Size(215, 103);
            this.Load += new System.EventHandler(this.panelLoggerOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotateLogDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

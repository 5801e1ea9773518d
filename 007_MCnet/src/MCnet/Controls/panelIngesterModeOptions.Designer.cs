namespace MCnet
{
    partial class panelIngesterModeOptions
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxIngester = new System.Windows.Forms.GroupBox();
            this.labelIngestType = new System.Windows.Forms.Label();
            this.comboBoxIngestType = new System.Windows.Forms.ComboBox();
            this.checkBoxStackClone = new System.Windows.Forms.CheckBox();
            this.checkBoxCloneOnlyStats = new System.Windows.Forms.CheckBox();
            this.checkBoxAddAsStackTop = new System.Windows.Forms.CheckBox();
            this.checkBoxDeleteSource = new System.Windows.Forms.CheckBox();
            this.groupBoxIngester.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxIngester
            // 
            this.groupBoxIngester.Controls.Add(this.labelIngestType);
            this.groupBoxIngester.Controls.Add(this.comboBoxIngestType);
            this.groupBoxIngester.Controls.Add(this.checkBoxStackClone);
            this.groupBoxIngester.Controls.Add(this.checkBoxCloneOnlyStats);
            this.groupBoxIngester.Controls.Add(this.checkBoxAddAsStackTop);
            this.groupBoxIngester.Controls.Add(this.checkBoxDeleteSource);
            this.groupBoxIngester.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxIngester.Location = new System.Drawing.Point(0, 0);
            this.groupBoxIngester.Name = "groupBoxIngester";
            this.groupBoxIngester.Size = new System.Drawing.Size(462, 282);
            this.groupBoxIngester.TabIndex = 0;
            this.groupBoxIngester.TabStop = false;
            // 
            // labelIngestType
            // 
            this.labelIngestType.AutoSize = true;
            this.labelIngestType.Location = new System.Drawing.Point(14, 33);
            this.labelIngestType.Name = "labelIngestType";
            this.labelIngestType.TabIndex = 0;
            this.labelIngestType.Text = "Ingest Type:";
            // 
            // comboBoxIngestType
            // 
            this.comboBoxIngestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIngestType.Location = new System.Drawing.Point(100, 30);
            this.comboBoxIngestType.Name = "comboBoxIngestType";
            this.comboBoxIngestType.Size = new System.Drawing.Size(150, 21);
            this.comboBoxIngestType.TabIndex = 1;
            this.comboBoxIngestType.SelectedIndexChanged += new System.EventHandler(this.comboBoxIngestType_SelectedIndexChanged);
            // 
            // checkBoxStackClone
            // 
            this.checkBoxStackClone.AutoSize = true;
            this.checkBoxStackClone.Location = new System.Drawing.Point(17, 74);
            this.checkBoxStackClone.Name = "checkBoxStackClone";
            this.checkBoxStackClone.TabIndex = 2;
            this.checkBoxStackClone.Text = "Stack Clone (clone the source's fields when stacking)";
            this.checkBoxStackClone.UseVisualStyleBackColor = true;
            this.checkBoxStackClone.CheckedChanged += new System.EventHandler(this.checkBoxStackClone_CheckedChanged);
            // 
            // checkBoxCloneOnlyStats
            // 
            this.checkBoxCloneOnlyStats.AutoSize = true;
            this.checkBoxCloneOnlyStats.Location = new System.Drawing.Point(17, 100);
            this.checkBoxCloneOnlyStats.Name = "checkBoxCloneOnlyStats";
            this.checkBoxCloneOnlyStats.TabIndex = 3;
            this.checkBoxCloneOnlyStats.Text = "Clone only stats";
            this.checkBoxCloneOnlyStats.UseVisualStyleBackColor = true;
            this.checkBoxCloneOnlyStats.CheckedChanged += new System.EventHandler(this.checkBoxCloneOnlyStats_CheckedChanged);
            // 
            // checkBoxAddAsStackTop
            // 
            this.checkBoxAddAsStackTop.AutoSize = true;
            this.checkBoxAddAsStackTop.Location = new System.Drawing.Point(17, 126);
            this.checkBoxAddAsStackTop.Name = "checkBoxAddAsStackTop";
            this.checkBoxAddAsStackTop.TabIndex = 4;
            this.checkBoxAddAsStackTop.Text = "Add the new file as stack top";
            this.checkBoxAddAsStackTop.UseVisualStyleBackColor = true;
            this.checkBoxAddAsStackTop.CheckedChanged += new System.EventHandler(this.checkBoxAddAsStackTop_CheckedChanged);
            // 
            // checkBoxDeleteSource
            // 
            this.checkBoxDeleteSource.AutoSize = true;
            this.checkBoxDeleteSource.Location = new System.Drawing.Point(17, 152);
            this.checkBoxDeleteSource.Name = "checkBoxDeleteSource";
            this.checkBoxDeleteSource.TabIndex = 5;
            this.checkBoxDeleteSource.Text = "Delete the source file when finished";
            this.checkBoxDeleteSource.UseVisualStyleBackColor = true;
            this.checkBoxDeleteSource.CheckedChanged += new System.EventHandler(this.checkBoxDeleteSource_CheckedChanged);
            // 
            // panelIngesterModeOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxIngester);
            this.Name = "panelIngesterModeOptions";
            this.Size = new System.Drawing.Size(462, 282);
            this.groupBoxIngester.ResumeLayout(false);
            this.groupBoxIngester.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxIngester;
        private System.Windows.Forms.Label labelIngestType;
        private System.Windows.Forms.ComboBox comboBoxIngestType;
        private System.Windows.Forms.CheckBox checkBoxStackClone;
        private System.Windows.Forms.CheckBox checkBoxCloneOnlyStats;
        private System.Windows.Forms.CheckBox checkBoxAddAsStackTop;
        private System.Windows.Forms.CheckBox checkBoxDeleteSource;
    }
}

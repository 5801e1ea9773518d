namespace MCVideoRedoer
{
    partial class formVrdSettings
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
            this.checkBoxAdScanAutoCut = new System.Windows.Forms.CheckBox();
            this.labelAutoProfileH264Type = new System.Windows.Forms.Label();
            this.comboAutoProfileH264Type = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxAdScanAutoCut
            // 
            this.checkBoxAdScanAutoCut.AutoSize = true;
            this.checkBoxAdScanAutoCut.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.checkBoxAdScanAutoCut.Location = new System.Drawing.Point( 12, 12 );
            this.checkBoxAdScanAutoCut.Name = "checkBoxAdScanAutoCut";
            this.checkBoxAdScanAutoCut.Size = new System.Drawing.Size( 203, 20 );
            this.checkBoxAdScanAutoCut.TabIndex = 0;
            this.checkBoxAdScanAutoCut.Text = "AdScan: cut the found ads";
            this.checkBoxAdScanAutoCut.UseVisualStyleBackColor = true;
            // 
            // labelAutoProfileH264Type
            // 
            this.labelAutoProfileH264Type.AutoSize = true;
            this.labelAutoProfileH264Type.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.labelAutoProfileH264Type.Location = new System.Drawing.Point( 9, 48 );
            this.labelAutoProfileH264Type.Name = "labelAutoProfileH264Type";
            this.labelAutoProfileH264Type.Size = new System.Drawing.Size( 161, 16 );
            this.labelAutoProfileH264Type.TabIndex = 1;
            this.labelAutoProfileH264Type.Text = "Auto Profile H.264 output:";
            // 
            // comboAutoProfileH264Type
            // 
            this.comboAutoProfileH264Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAutoProfileH264Type.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.comboAutoProfileH264Type.FormattingEnabled = true;
            this.comboAutoProfileH264Type.Location = new System.Drawing.Point( 176, 45 );
            this.comboAutoProfileH264Type.Name = "comboAutoProfileH264Type";
            this.comboAutoProfileH264Type.Size = new System.Drawing.Size( 150, 24 );
            this.comboAutoProfileH264Type.TabIndex = 2;
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.buttonClose.Location = new System.Drawing.Point( 242, 84 );
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size( 84, 30 );
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
            // 
            // formVrdSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 338, 126 );
            this.Controls.Add( this.checkBoxAdScanAutoCut );
            this.Controls.Add( this.labelAutoProfileH264Type );
            this.Controls.Add( this.comboAutoProfileH264Type );
            this.Controls.Add( this.buttonClose );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formVrdSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "formVrdSettings";
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxAdScanAutoCut;
        private System.Windows.Forms.Label labelAutoProfileH264Type;
        private System.Windows.Forms.ComboBox comboAutoProfileH264Type;
        private System.Windows.Forms.Button buttonClose;
    }
}

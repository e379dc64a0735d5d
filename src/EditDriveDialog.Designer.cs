namespace subst_FE
{
    partial class EditDriveDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDriveLetter;
        private System.Windows.Forms.ComboBox comboBoxDriveLetter;
        private System.Windows.Forms.Label labelPhysicalPath;
        private System.Windows.Forms.TextBox textBoxPhysicalPath;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent( )
        {
            this.labelDriveLetter = new System.Windows.Forms.Label();
            this.comboBoxDriveLetter = new System.Windows.Forms.ComboBox();
            this.labelPhysicalPath = new System.Windows.Forms.Label();
            this.textBoxPhysicalPath = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDriveLetter
            // 
            this.labelDriveLetter.AutoSize = true;
            this.labelDriveLetter.Location = new System.Drawing.Point(12, 15);
            this.labelDriveLetter.Name = "labelDriveLetter";
            this.labelDriveLetter.Size = new System.Drawing.Size(41, 12);
            this.labelDriveLetter.TabIndex = 0;
            this.labelDriveLetter.Text = "ドライブ";
            // 
            // comboBoxDriveLetter
            // 
            this.comboBoxDriveLetter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDriveLetter.FormattingEnabled = true;
            this.comboBoxDriveLetter.Location = new System.Drawing.Point(80, 12);
            this.comboBoxDriveLetter.Name = "comboBoxDriveLetter";
            this.comboBoxDriveLetter.Size = new System.Drawing.Size(60, 20);
            this.comboBoxDriveLetter.TabIndex = 1;
            // 
            // labelPhysicalPath
            // 
            this.labelPhysicalPath.AutoSize = true;
            this.labelPhysicalPath.Location = new System.Drawing.Point(12, 44);
            this.labelPhysicalPath.Name = "labelPhysicalPath";
            this.labelPhysicalPath.Size = new System.Drawing.Size(53, 12);
            this.labelPhysicalPath.TabIndex = 2;
            this.labelPhysicalPath.Text = "物理パス";
            // 
            // textBoxPhysicalPath
            // 
            this.textBoxPhysicalPath.Location = new System.Drawing.Point(80, 41);
            this.textBoxPhysicalPath.Name = "textBoxPhysicalPath";
            this.textBoxPhysicalPath.Size = new System.Drawing.Size(290, 19);
            this.textBoxPhysicalPath.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(214, 72);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(295, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditDriveDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(382, 107);
            this.Controls.Add(this.labelDriveLetter);
            this.Controls.Add(this.comboBoxDriveLetter);
            this.Controls.Add(this.labelPhysicalPath);
            this.Controls.Add(this.textBoxPhysicalPath);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDriveDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ドライブの設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

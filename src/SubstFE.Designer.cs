namespace subst_FE
{
    partial class SubstFE
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxDrive;
        private System.Windows.Forms.Button buttonAddDrive;
        private System.Windows.Forms.Button buttonDeleteDrive;
        private System.Windows.Forms.Button buttonEditDrive;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonHide;
        private System.Windows.Forms.Button buttonQuit;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextTaskBarMenu;
        private System.Windows.Forms.ToolStripMenuItem VersionInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseToolStripMenuItem;
        private System.Windows.Forms.Timer timerStartup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextListBoxMenu;
        private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ErrDispToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxStartUp;
        private System.Windows.Forms.CheckBox checkBoxResident;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstFE));
            this.listBoxDrive = new System.Windows.Forms.ListBox();
            this.contextListBoxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ErrDispToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAddDrive = new System.Windows.Forms.Button();
            this.buttonDeleteDrive = new System.Windows.Forms.Button();
            this.buttonEditDrive = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonHide = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextTaskBarMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VersionInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerStartup = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxStartUp = new System.Windows.Forms.CheckBox();
            this.checkBoxResident = new System.Windows.Forms.CheckBox();
            this.contextListBoxMenu.SuspendLayout();
            this.contextTaskBarMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxDrive
            // 
            this.listBoxDrive.AllowDrop = true;
            this.listBoxDrive.ContextMenuStrip = this.contextListBoxMenu;
            this.listBoxDrive.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxDrive.FormattingEnabled = true;
            this.listBoxDrive.ItemHeight = 12;
            this.listBoxDrive.Location = new System.Drawing.Point(-1, 41);
            this.listBoxDrive.Name = "listBoxDrive";
            this.listBoxDrive.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxDrive.Size = new System.Drawing.Size(398, 244);
            this.listBoxDrive.Sorted = true;
            this.listBoxDrive.TabIndex = 0;
            this.listBoxDrive.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxDrive_MouseDoubleClick);
            this.listBoxDrive.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxDrive_DrawItem);
            this.listBoxDrive.SelectedIndexChanged += new System.EventHandler(this.listBoxDrive_SelectedIndexChanged);
            this.listBoxDrive.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxDrive_DragDrop);
            this.listBoxDrive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxDrive_MouseDown);
            this.listBoxDrive.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBoxDrive_DragEnter);
            // 
            // contextListBoxMenu
            // 
            this.contextListBoxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditToolStripMenuItem,
            this.DelToolStripMenuItem,
            this.ErrDispToolStripMenuItem});
            this.contextListBoxMenu.Name = "contextListBoxMenu";
            this.contextListBoxMenu.Size = new System.Drawing.Size(165, 70);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.EditToolStripMenuItem.Text = "修正";
            this.EditToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripMenuItem_Click);
            // 
            // DelToolStripMenuItem
            // 
            this.DelToolStripMenuItem.Name = "DelToolStripMenuItem";
            this.DelToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.DelToolStripMenuItem.Text = "削除";
            this.DelToolStripMenuItem.Click += new System.EventHandler(this.DelToolStripMenuItem_Click);
            // 
            // ErrDispToolStripMenuItem
            // 
            this.ErrDispToolStripMenuItem.Name = "ErrDispToolStripMenuItem";
            this.ErrDispToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.ErrDispToolStripMenuItem.Text = "エラーの理由を表示";
            this.ErrDispToolStripMenuItem.Click += new System.EventHandler(this.ErrDispToolStripMenuItem_Click);
            // 
            // buttonAddDrive
            // 
            this.buttonAddDrive.Image = global::subst_FE.Properties.Resources.Add;
            this.buttonAddDrive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddDrive.Location = new System.Drawing.Point(12, 291);
            this.buttonAddDrive.Name = "buttonAddDrive";
            this.buttonAddDrive.Size = new System.Drawing.Size(67, 36);
            this.buttonAddDrive.TabIndex = 1;
            this.buttonAddDrive.Text = "追加";
            this.buttonAddDrive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddDrive.UseVisualStyleBackColor = true;
            this.buttonAddDrive.Click += new System.EventHandler(this.buttonAddDrive_Click);
            // 
            // buttonDeleteDrive
            // 
            this.buttonDeleteDrive.Image = global::subst_FE.Properties.Resources.del;
            this.buttonDeleteDrive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteDrive.Location = new System.Drawing.Point(85, 291);
            this.buttonDeleteDrive.Name = "buttonDeleteDrive";
            this.buttonDeleteDrive.Size = new System.Drawing.Size(64, 36);
            this.buttonDeleteDrive.TabIndex = 2;
            this.buttonDeleteDrive.Text = "削除";
            this.buttonDeleteDrive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDeleteDrive.UseVisualStyleBackColor = true;
            this.buttonDeleteDrive.Click += new System.EventHandler(this.buttonDeleteDrive_Click);
            // 
            // buttonEditDrive
            // 
            this.buttonEditDrive.Image = global::subst_FE.Properties.Resources.edit;
            this.buttonEditDrive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEditDrive.Location = new System.Drawing.Point(155, 291);
            this.buttonEditDrive.Name = "buttonEditDrive";
            this.buttonEditDrive.Size = new System.Drawing.Size(67, 36);
            this.buttonEditDrive.TabIndex = 3;
            this.buttonEditDrive.Text = "修正";
            this.buttonEditDrive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEditDrive.UseVisualStyleBackColor = true;
            this.buttonEditDrive.Click += new System.EventHandler(this.buttonEditDrive_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = global::subst_FE.Properties.Resources.reflesh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(289, 3);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(96, 32);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.Text = "再読み込み";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonHide
            // 
            this.buttonHide.Location = new System.Drawing.Point(324, 304);
            this.buttonHide.Name = "buttonHide";
            this.buttonHide.Size = new System.Drawing.Size(61, 23);
            this.buttonHide.TabIndex = 5;
            this.buttonHide.Text = "隠れろ";
            this.buttonHide.UseVisualStyleBackColor = true;
            this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonQuit.Image = global::subst_FE.Properties.Resources.exit;
            this.buttonQuit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonQuit.Location = new System.Drawing.Point(324, 339);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(61, 40);
            this.buttonQuit.TabIndex = 6;
            this.buttonQuit.Text = "終了";
            this.buttonQuit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextTaskBarMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Subst Front-end";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextTaskBarMenu
            // 
            this.contextTaskBarMenu.AccessibleRole = System.Windows.Forms.AccessibleRole.Separator;
            this.contextTaskBarMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VersionInfoToolStripMenuItem,
            this.CloseToolStripMenuItem});
            this.contextTaskBarMenu.Name = "contextTaskBarMenu";
            this.contextTaskBarMenu.Size = new System.Drawing.Size(140, 48);
            // 
            // VersionInfoToolStripMenuItem
            // 
            this.VersionInfoToolStripMenuItem.Name = "VersionInfoToolStripMenuItem";
            this.VersionInfoToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.VersionInfoToolStripMenuItem.Text = "バージョン情報";
            this.VersionInfoToolStripMenuItem.Click += new System.EventHandler(this.VersionInfoToolStripMenuItem_Click);
            // 
            // CloseToolStripMenuItem
            // 
            this.CloseToolStripMenuItem.Name = "CloseToolStripMenuItem";
            this.CloseToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.CloseToolStripMenuItem.Text = "終了する";
            this.CloseToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
            // 
            // timerStartup
            // 
            this.timerStartup.Interval = 1000;
            this.timerStartup.Tick += new System.EventHandler(this.timerStartup_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(10, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "ドライブ割り当て一覧";
            // 
            // checkBoxStartUp
            // 
            this.checkBoxStartUp.AutoSize = true;
            this.checkBoxStartUp.Location = new System.Drawing.Point(13, 339);
            this.checkBoxStartUp.Name = "checkBoxStartUp";
            this.checkBoxStartUp.Size = new System.Drawing.Size(136, 16);
            this.checkBoxStartUp.TabIndex = 8;
            this.checkBoxStartUp.Text = "スタートアップに登録する";
            this.checkBoxStartUp.UseVisualStyleBackColor = true;
            this.checkBoxStartUp.CheckedChanged += new System.EventHandler(this.checkBoxStartUp_CheckedChanged);
            // 
            // checkBoxResident
            // 
            this.checkBoxResident.AutoSize = true;
            this.checkBoxResident.Location = new System.Drawing.Point(13, 363);
            this.checkBoxResident.Name = "checkBoxResident";
            this.checkBoxResident.Size = new System.Drawing.Size(192, 16);
            this.checkBoxResident.TabIndex = 9;
            this.checkBoxResident.Text = "スタートアップでの起動時に常駐する";
            this.checkBoxResident.UseVisualStyleBackColor = true;
            // 
            // SubstFE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 391);
            this.Controls.Add(this.checkBoxStartUp);
            this.Controls.Add(this.checkBoxResident);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.listBoxDrive);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonHide);
            this.Controls.Add(this.buttonEditDrive);
            this.Controls.Add(this.buttonDeleteDrive);
            this.Controls.Add(this.buttonAddDrive);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SubstFE";
            this.Text = "Subst Front-end";
            this.Load += new System.EventHandler(this.SubstFE_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubstFE_FormClosing);
            this.contextListBoxMenu.ResumeLayout(false);
            this.contextTaskBarMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

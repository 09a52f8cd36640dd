namespace XGD.Extract
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Background = new XGD.Extract.ControlsEx.PanelEx();
            this.buttonOpenISO = new System.Windows.Forms.Button();
            this.textBoxDevice = new System.Windows.Forms.TextBox();
            this.buttonReadDrive = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.labelInfo = new System.Windows.Forms.Label();
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.checkBoxSystemUpdate = new System.Windows.Forms.CheckBox();
            this.buttonExtractLocal = new System.Windows.Forms.Button();
            this.buttonExtractFTP = new System.Windows.Forms.Button();
            this.buttonExplorer = new System.Windows.Forms.Button();
            this.Background.SuspendLayout();
            this.SuspendLayout();
            // 
            // Background
            // 
            this.Background.Controls.Add(this.buttonOpenISO);
            this.Background.Controls.Add(this.textBoxDevice);
            this.Background.Controls.Add(this.buttonReadDrive);
            this.Background.Controls.Add(this.labelProgress);
            this.Background.Controls.Add(this.labelInfo);
            this.Background.Controls.Add(this.listViewFiles);
            this.Background.Controls.Add(this.checkBoxSystemUpdate);
            this.Background.Controls.Add(this.buttonExtractLocal);
            this.Background.Controls.Add(this.buttonExtractFTP);
            this.Background.Controls.Add(this.buttonExplorer);
            this.Background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Background.Location = new System.Drawing.Point(0, 0);
            this.Background.Name = "Background";
            this.Background.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(200)))), ((int)(((byte)(104)))));
            this.Background.PageStartColor = System.Drawing.Color.White;
            this.Background.Size = new System.Drawing.Size(560, 404);
            this.Background.TabIndex = 0;
            // 
            // buttonOpenISO
            // 
            this.buttonOpenISO.Location = new System.Drawing.Point(12, 12);
            this.buttonOpenISO.Name = "buttonOpenISO";
            this.buttonOpenISO.Size = new System.Drawing.Size(110, 23);
            this.buttonOpenISO.TabIndex = 0;
            this.buttonOpenISO.Text = "Ouvrir ISO…";
            this.buttonOpenISO.UseVisualStyleBackColor = true;
            this.buttonOpenISO.Click += new System.EventHandler(this.buttonOpenISO_Click);
            // 
            // textBoxDevice
            // 
            this.textBoxDevice.Location = new System.Drawing.Point(300, 14);
            this.textBoxDevice.Name = "textBoxDevice";
            this.textBoxDevice.Size = new System.Drawing.Size(152, 20);
            this.textBoxDevice.TabIndex = 1;
            this.textBoxDevice.Text = "/dev/sr0";
            // 
            // buttonReadDrive
            // 
            this.buttonReadDrive.Location = new System.Drawing.Point(458, 12);
            this.buttonReadDrive.Name = "buttonReadDrive";
            this.buttonReadDrive.Size = new System.Drawing.Size(90, 23);
            this.buttonReadDrive.TabIndex = 2;
            this.buttonReadDrive.Text = "Lire lecteur";
            this.buttonReadDrive.UseVisualStyleBackColor = true;
            this.buttonReadDrive.Click += new System.EventHandler(this.buttonReadDrive_Click);
            // 
            // labelProgress
            // 
            this.labelProgress.BackColor = System.Drawing.Color.Transparent;
            this.labelProgress.Location = new System.Drawing.Point(12, 42);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(536, 16);
            this.labelProgress.TabIndex = 3;
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo.Location = new System.Drawing.Point(12, 60);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(536, 16);
            this.labelInfo.TabIndex = 4;
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderSize});
            this.listViewFiles.FullRowSelect = true;
            this.listViewFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewFiles.Location = new System.Drawing.Point(12, 80);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(536, 280);
            this.listViewFiles.TabIndex = 5;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Fichier";
            this.columnHeaderName.Width = 410;
            // 
            // columnHeaderSize
            // 
            this.columnHeaderSize.Text = "Taille";
            this.columnHeaderSize.Width = 100;
            // 
            // checkBoxSystemUpdate
            // 
            this.checkBoxSystemUpdate.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSystemUpdate.Checked = true;
            this.checkBoxSystemUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSystemUpdate.Location = new System.Drawing.Point(12, 370);
            this.checkBoxSystemUpdate.Name = "checkBoxSystemUpdate";
            this.checkBoxSystemUpdate.Size = new System.Drawing.Size(150, 20);
            this.checkBoxSystemUpdate.TabIndex = 6;
            this.checkBoxSystemUpdate.Text = "Extraire $SystemUpdate";
            this.checkBoxSystemUpdate.UseVisualStyleBackColor = false;
            // 
            // buttonExtractLocal
            // 
            this.buttonExtractLocal.Enabled = false;
            this.buttonExtractLocal.Location = new System.Drawing.Point(168, 368);
            this.buttonExtractLocal.Name = "buttonExtractLocal";
            this.buttonExtractLocal.Size = new System.Drawing.Size(122, 23);
            this.buttonExtractLocal.TabIndex = 7;
            this.buttonExtractLocal.Text = "Extraire en local…";
            this.buttonExtractLocal.UseVisualStyleBackColor = true;
            this.buttonExtractLocal.Click += new System.EventHandler(this.buttonExtractLocal_Click);
            // 
            // buttonExtractFTP
            // 
            this.buttonExtractFTP.Enabled = false;
            this.buttonExtractFTP.Location = new System.Drawing.Point(296, 368);
            this.buttonExtractFTP.Name = "buttonExtractFTP";
            this.buttonExtractFTP.Size = new System.Drawing.Size(122, 23);
            this.buttonExtractFTP.TabIndex = 8;
            this.buttonExtractFTP.Text = "Extraire vers FTP…";
            this.buttonExtractFTP.UseVisualStyleBackColor = true;
            this.buttonExtractFTP.Click += new System.EventHandler(this.buttonExtractFTP_Click);
            // 
            // buttonExplorer
            // 
            this.buttonExplorer.Location = new System.Drawing.Point(424, 368);
            this.buttonExplorer.Name = "buttonExplorer";
            this.buttonExplorer.Size = new System.Drawing.Size(124, 23);
            this.buttonExplorer.TabIndex = 9;
            this.buttonExplorer.Text = "Explorateur FTP…";
            this.buttonExplorer.UseVisualStyleBackColor = true;
            this.buttonExplorer.Click += new System.EventHandler(this.buttonExplorer_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 404);
            this.Controls.Add(this.Background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " XGD Extract";
            this.Background.ResumeLayout(false);
            this.Background.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private XGD.Extract.ControlsEx.PanelEx Background;
        private System.Windows.Forms.Button buttonOpenISO;
        private System.Windows.Forms.TextBox textBoxDevice;
        private System.Windows.Forms.Button buttonReadDrive;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ListView listViewFiles;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderSize;
        private System.Windows.Forms.CheckBox checkBoxSystemUpdate;
        private System.Windows.Forms.Button buttonExtractLocal;
        private System.Windows.Forms.Button buttonExtractFTP;
        private System.Windows.Forms.Button buttonExplorer;
    }
}

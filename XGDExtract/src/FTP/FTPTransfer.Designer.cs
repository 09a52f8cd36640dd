namespace XGD.Extract.FTP
{
    partial class FTPTransfer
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.labelFile = new System.Windows.Forms.Label();
            this.progressBarExFile = new XGD.Extract.ControlsEx.ProgressBarEx();
            this.labelFileNumber = new System.Windows.Forms.Label();
            this.Background.SuspendLayout();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // Background
            // 
            this.Background.Controls.Add(this.buttonCancel);
            this.Background.Controls.Add(this.groupBoxFile);
            this.Background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Background.Location = new System.Drawing.Point(0, 0);
            this.Background.Name = "Background";
            this.Background.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(200)))), ((int)(((byte)(104)))));
            this.Background.PageStartColor = System.Drawing.Color.White;
            this.Background.Size = new System.Drawing.Size(335, 126);
            this.Background.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(130, 94);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Annuler";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxFile.Controls.Add(this.labelFile);
            this.groupBoxFile.Controls.Add(this.progressBarExFile);
            this.groupBoxFile.Controls.Add(this.labelFileNumber);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(312, 76);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Copie en cours...";
            // 
            // labelFile
            // 
            this.labelFile.BackColor = System.Drawing.Color.Transparent;
            this.labelFile.Location = new System.Drawing.Point(6, 18);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(300, 16);
            this.labelFile.TabIndex = 0;
            this.labelFile.Text = "Fichier : ";
            // 
            // progressBarExFile
            // 
            this.progressBarExFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(149)))), ((int)(((byte)(23)))));
            this.progressBarExFile.Location = new System.Drawing.Point(6, 37);
            this.progressBarExFile.Name = "progressBarExFile";
            this.progressBarExFile.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBarExFile.Size = new System.Drawing.Size(300, 17);
            this.progressBarExFile.TabIndex = 1;
            // 
            // labelFileNumber
            // 
            this.labelFileNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelFileNumber.Location = new System.Drawing.Point(206, 57);
            this.labelFileNumber.Name = "labelFileNumber";
            this.labelFileNumber.Size = new System.Drawing.Size(100, 16);
            this.labelFileNumber.TabIndex = 2;
            this.labelFileNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FTPTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 126);
            this.ControlBox = false;
            this.Controls.Add(this.Background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FTPTransfer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Transfert FTP";
            this.Shown += new System.EventHandler(this.FTPTransfer_Shown);
            this.Background.ResumeLayout(false);
            this.groupBoxFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private XGD.Extract.ControlsEx.PanelEx Background;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxFile;
        private System.Windows.Forms.Label labelFile;
        private XGD.Extract.ControlsEx.ProgressBarEx progressBarExFile;
        private System.Windows.Forms.Label labelFileNumber;
    }
}

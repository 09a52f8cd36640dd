namespace XGD.Extract.FTP
{
    partial class FTPWaiting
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
            this.labelWaiting = new System.Windows.Forms.Label();
            this.progressBarExWaiting = new XGD.Extract.ControlsEx.ProgressBarEx();
            this.Background.SuspendLayout();
            this.SuspendLayout();
            // 
            // Background
            // 
            this.Background.Controls.Add(this.labelWaiting);
            this.Background.Controls.Add(this.progressBarExWaiting);
            this.Background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Background.Location = new System.Drawing.Point(0, 0);
            this.Background.Name = "Background";
            this.Background.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(200)))), ((int)(((byte)(104)))));
            this.Background.PageStartColor = System.Drawing.Color.White;
            this.Background.Size = new System.Drawing.Size(335, 62);
            this.Background.TabIndex = 0;
            // 
            // labelWaiting
            // 
            this.labelWaiting.BackColor = System.Drawing.Color.Transparent;
            this.labelWaiting.Location = new System.Drawing.Point(12, 9);
            this.labelWaiting.Name = "labelWaiting";
            this.labelWaiting.Size = new System.Drawing.Size(311, 16);
            this.labelWaiting.TabIndex = 0;
            this.labelWaiting.Text = "Lecture du dossier...";
            // 
            // progressBarExWaiting
            // 
            this.progressBarExWaiting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(149)))), ((int)(((byte)(23)))));
            this.progressBarExWaiting.Location = new System.Drawing.Point(12, 32);
            this.progressBarExWaiting.Name = "progressBarExWaiting";
            this.progressBarExWaiting.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarExWaiting.Size = new System.Drawing.Size(311, 17);
            this.progressBarExWaiting.TabIndex = 1;
            // 
            // FTPWaiting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 62);
            this.ControlBox = false;
            this.Controls.Add(this.Background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FTPWaiting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Patientez...";
            this.Background.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private XGD.Extract.ControlsEx.PanelEx Background;
        protected System.Windows.Forms.Label labelWaiting;
        private XGD.Extract.ControlsEx.ProgressBarEx progressBarExWaiting;
    }
}

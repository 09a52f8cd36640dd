using System;
using System.Windows.Forms;
using System.Drawing;

namespace XGD.Extract
{
    public partial class FormExtractFTP
    {
        #region Window Style

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        #endregion Window Style

        #region Fields

        private System.ComponentModel.IContainer components;

        private XGD.Extract.ControlsEx.PanelEx panelEx1;

        private Button buttonCancel;

        private GroupBox groupBoxTotal;

        private XGD.Extract.ControlsEx.ProgressBarEx progressBarExTotal;

        private Label labelFiles;

        private Label labelTotalSize;

        private GroupBox groupBoxSingle;

        private XGD.Extract.ControlsEx.ProgressBarEx progressBarExSingle;

        private Label labelFile;

        private Label labelSingleSize;

        private Label labelFileExtracted;

        private Label labelSpeed;

        #endregion Fields

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExtractFTP));
            this.panelEx1 = new XGD.Extract.ControlsEx.PanelEx();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxTotal = new System.Windows.Forms.GroupBox();
            this.labelFileExtracted = new System.Windows.Forms.Label();
            this.progressBarExTotal = new XGD.Extract.ControlsEx.ProgressBarEx();
            this.labelFiles = new System.Windows.Forms.Label();
            this.labelTotalSize = new System.Windows.Forms.Label();
            this.groupBoxSingle = new System.Windows.Forms.GroupBox();
            this.progressBarExSingle = new XGD.Extract.ControlsEx.ProgressBarEx();
            this.labelFile = new System.Windows.Forms.Label();
            this.labelSingleSize = new System.Windows.Forms.Label();
            this.panelEx1.SuspendLayout();
            this.groupBoxTotal.SuspendLayout();
            this.groupBoxSingle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelEx1.BackgroundImage")));
            this.panelEx1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelEx1.Controls.Add(this.labelSpeed);
            this.panelEx1.Controls.Add(this.buttonCancel);
            this.panelEx1.Controls.Add(this.groupBoxTotal);
            this.panelEx1.Controls.Add(this.groupBoxSingle);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(200)))), ((int)(((byte)(104)))));
            this.panelEx1.PageStartColor = System.Drawing.Color.White;
            this.panelEx1.Size = new System.Drawing.Size(335, 217);
            this.panelEx1.TabIndex = 0;
            // 
            // labelSpeed
            // 
            this.labelSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelSpeed.Location = new System.Drawing.Point(15, 182);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(112, 18);
            this.labelSpeed.TabIndex = 13;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(133, 185);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxTotal
            // 
            this.groupBoxTotal.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxTotal.Controls.Add(this.labelFileExtracted);
            this.groupBoxTotal.Controls.Add(this.progressBarExTotal);
            this.groupBoxTotal.Controls.Add(this.labelFiles);
            this.groupBoxTotal.Controls.Add(this.labelTotalSize);
            this.groupBoxTotal.Location = new System.Drawing.Point(12, 103);
            this.groupBoxTotal.Name = "groupBoxTotal";
            this.groupBoxTotal.Size = new System.Drawing.Size(312, 76);
            this.groupBoxTotal.TabIndex = 10;
            this.groupBoxTotal.TabStop = false;
            this.groupBoxTotal.Text = "Préparation Copie...";
            // 
            // labelFileExtracted
            // 
            this.labelFileExtracted.BackColor = System.Drawing.Color.Transparent;
            this.labelFileExtracted.Location = new System.Drawing.Point(232, 55);
            this.labelFileExtracted.Name = "labelFileExtracted";
            this.labelFileExtracted.Size = new System.Drawing.Size(74, 18);
            this.labelFileExtracted.TabIndex = 12;
            this.labelFileExtracted.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // progressBarExTotal
            // 
            this.progressBarExTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(149)))), ((int)(((byte)(23)))));
            this.progressBarExTotal.Location = new System.Drawing.Point(6, 27);
            this.progressBarExTotal.Name = "progressBarExTotal";
            this.progressBarExTotal.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBarExTotal.Size = new System.Drawing.Size(300, 17);
            this.progressBarExTotal.TabIndex = 11;
            // 
            // labelFiles
            // 
            this.labelFiles.BackColor = System.Drawing.Color.Transparent;
            this.labelFiles.Location = new System.Drawing.Point(168, 63);
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Size = new System.Drawing.Size(138, 16);
            this.labelFiles.TabIndex = 9;
            this.labelFiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotalSize
            // 
            this.labelTotalSize.BackColor = System.Drawing.Color.Transparent;
            this.labelTotalSize.Location = new System.Drawing.Point(6, 47);
            this.labelTotalSize.Name = "labelTotalSize";
            this.labelTotalSize.Size = new System.Drawing.Size(300, 16);
            this.labelTotalSize.TabIndex = 8;
            this.labelTotalSize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxSingle
            // 
            this.groupBoxSingle.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxSingle.Controls.Add(this.progressBarExSingle);
            this.groupBoxSingle.Controls.Add(this.labelFile);
            this.groupBoxSingle.Controls.Add(this.labelSingleSize);
            this.groupBoxSingle.Location = new System.Drawing.Point(12, 12);
            this.groupBoxSingle.Name = "groupBoxSingle";
            this.groupBoxSingle.Size = new System.Drawing.Size(312, 85);
            this.groupBoxSingle.TabIndex = 9;
            this.groupBoxSingle.TabStop = false;
            this.groupBoxSingle.Text = "Préparation Copie...";
            // 
            // progressBarExSingle
            // 
            this.progressBarExSingle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(149)))), ((int)(((byte)(23)))));
            this.progressBarExSingle.Location = new System.Drawing.Point(6, 40);
            this.progressBarExSingle.Name = "progressBarExSingle";
            this.progressBarExSingle.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBarExSingle.Size = new System.Drawing.Size(300, 17);
            this.progressBarExSingle.TabIndex = 10;
            // 
            // labelFile
            // 
            this.labelFile.BackColor = System.Drawing.Color.Transparent;
            this.labelFile.Location = new System.Drawing.Point(6, 21);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(300, 16);
            this.labelFile.TabIndex = 9;
            this.labelFile.Text = "File : ";
            this.labelFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSingleSize
            // 
            this.labelSingleSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSingleSize.Location = new System.Drawing.Point(6, 60);
            this.labelSingleSize.Name = "labelSingleSize";
            this.labelSingleSize.Size = new System.Drawing.Size(300, 16);
            this.labelSingleSize.TabIndex = 8;
            this.labelSingleSize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormExtractFTP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 217);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormExtractFTP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Préparation Copie...";
            this.Shown += new System.EventHandler(this.FormExtractFTP_Shown);
            this.panelEx1.ResumeLayout(false);
            this.groupBoxTotal.ResumeLayout(false);
            this.groupBoxSingle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

namespace XGD.Extract.FTP
{
    partial class FTPExplorer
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTPExplorer));
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.imageListMedium = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripNoItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.uploadFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerChnageDir = new System.ComponentModel.BackgroundWorker();
            this.Background = new XGD.Extract.ControlsEx.PanelEx();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.listViewFTP = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fTPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumIconsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripNoItem.SuspendLayout();
            this.contextMenuStripItem.SuspendLayout();
            this.Background.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListSmall
            // 
            this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSmall.Images.SetKeyName(0, "folder_16.png");
            this.imageListSmall.Images.SetKeyName(1, "doc_16.png");
            this.imageListSmall.Images.SetKeyName(2, "xex.png");
            this.imageListSmall.Images.SetKeyName(3, "ini_16.png");
            this.imageListSmall.Images.SetKeyName(4, "Archive.png");
            this.imageListSmall.Images.SetKeyName(5, "Audio.png");
            this.imageListSmall.Images.SetKeyName(6, "Image.png");
            this.imageListSmall.Images.SetKeyName(7, "Video.png");
            this.imageListSmall.Images.SetKeyName(8, "Code.png");
            this.imageListSmall.Images.SetKeyName(9, "Text.png");
            this.imageListSmall.Images.SetKeyName(10, "Iso.png");
            // 
            // imageListMedium
            // 
            this.imageListMedium.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMedium.ImageStream")));
            this.imageListMedium.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMedium.Images.SetKeyName(0, "folder.png");
            this.imageListMedium.Images.SetKeyName(1, "document.png");
            this.imageListMedium.Images.SetKeyName(2, "exe.png");
            this.imageListMedium.Images.SetKeyName(3, "Ruled Page.png");
            this.imageListMedium.Images.SetKeyName(4, "Archive.png");
            this.imageListMedium.Images.SetKeyName(5, "Audio.png");
            this.imageListMedium.Images.SetKeyName(6, "Image.png");
            this.imageListMedium.Images.SetKeyName(7, "Video.png");
            this.imageListMedium.Images.SetKeyName(8, "Code.png");
            this.imageListMedium.Images.SetKeyName(9, "Text.png");
            this.imageListMedium.Images.SetKeyName(10, "Iso.png");
            // 
            // contextMenuStripNoItem
            // 
            this.contextMenuStripNoItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createDirectoryToolStripMenuItem,
            this.toolStripMenuItemSeparator,
            this.uploadFilesToolStripMenuItem,
            this.uploadDirectoryToolStripMenuItem});
            this.contextMenuStripNoItem.Name = "contextMenuStripNoItem";
            this.contextMenuStripNoItem.Size = new System.Drawing.Size(172, 76);
            // 
            // createDirectoryToolStripMenuItem
            // 
            this.createDirectoryToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("createDirectoryToolStripMenuItem.Image")));
            this.createDirectoryToolStripMenuItem.Name = "createDirectoryToolStripMenuItem";
            this.createDirectoryToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.createDirectoryToolStripMenuItem.Text = "Créer Dossier";
            this.createDirectoryToolStripMenuItem.Click += new System.EventHandler(this.createDirectoryToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSeparator
            // 
            this.toolStripMenuItemSeparator.Name = "toolStripMenuItemSeparator";
            this.toolStripMenuItemSeparator.Size = new System.Drawing.Size(168, 6);
            // 
            // uploadFilesToolStripMenuItem
            // 
            this.uploadFilesToolStripMenuItem.Image = global::XGD.Extract.Properties.Resources.doc_upload_16;
            this.uploadFilesToolStripMenuItem.Name = "uploadFilesToolStripMenuItem";
            this.uploadFilesToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.uploadFilesToolStripMenuItem.Text = "Importer Fichier(s)";
            this.uploadFilesToolStripMenuItem.Click += new System.EventHandler(this.uploadFilesToolStripMenuItem_Click);
            // 
            // uploadDirectoryToolStripMenuItem
            // 
            this.uploadDirectoryToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("uploadDirectoryToolStripMenuItem.Image")));
            this.uploadDirectoryToolStripMenuItem.Name = "uploadDirectoryToolStripMenuItem";
            this.uploadDirectoryToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.uploadDirectoryToolStripMenuItem.Text = "Importer Dossier";
            this.uploadDirectoryToolStripMenuItem.Click += new System.EventHandler(this.uploadDirectoryToolStripMenuItem_Click);
            // 
            // contextMenuStripItem
            // 
            this.contextMenuStripItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadToolStripMenuItem,
            this.toolStripMenuItem2,
            this.deleteToolStripMenuItem});
            this.contextMenuStripItem.Name = "contextMenuStripItem";
            this.contextMenuStripItem.Size = new System.Drawing.Size(137, 54);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Image = global::XGD.Extract.Properties.Resources.download_16;
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.downloadToolStripMenuItem.Text = "Télécharger";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(133, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::XGD.Extract.Properties.Resources.delete_16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.deleteToolStripMenuItem.Text = "Effacer";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // backgroundWorkerChnageDir
            // 
            this.backgroundWorkerChnageDir.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerChnageDir_DoWork);
            // 
            // Background
            // 
            this.Background.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Background.BackgroundImage")));
            this.Background.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Background.Controls.Add(this.buttonOK);
            this.Background.Controls.Add(this.buttonUp);
            this.Background.Controls.Add(this.listViewFTP);
            this.Background.Controls.Add(this.textBoxPath);
            this.Background.Controls.Add(this.menuStrip1);
            this.Background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Background.Location = new System.Drawing.Point(0, 0);
            this.Background.Name = "Background";
            this.Background.PageEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(200)))), ((int)(((byte)(104)))));
            this.Background.PageStartColor = System.Drawing.Color.White;
            this.Background.Size = new System.Drawing.Size(491, 426);
            this.Background.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(204, 422);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Visible = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
            this.buttonUp.Location = new System.Drawing.Point(446, 31);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(32, 20);
            this.buttonUp.TabIndex = 3;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // listViewFTP
            // 
            this.listViewFTP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewFTP.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewFTP.LargeImageList = this.imageListMedium;
            this.listViewFTP.Location = new System.Drawing.Point(12, 53);
            this.listViewFTP.Name = "listViewFTP";
            this.listViewFTP.Size = new System.Drawing.Size(466, 363);
            this.listViewFTP.SmallImageList = this.imageListSmall;
            this.listViewFTP.TabIndex = 0;
            this.listViewFTP.UseCompatibleStateImageBehavior = false;
            this.listViewFTP.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewFTP_MouseClick);
            this.listViewFTP.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewFTP_MouseDoubleClick);
            this.listViewFTP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewFTP_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 306;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 126;
            // 
            // textBoxPath
            // 
            this.textBoxPath.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPath.Location = new System.Drawing.Point(12, 31);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            this.textBoxPath.Size = new System.Drawing.Size(428, 20);
            this.textBoxPath.TabIndex = 2;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fTPToolStripMenuItem,
            this.editionToolStripMenuItem,
            this.displayToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(491, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fTPToolStripMenuItem
            // 
            this.fTPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quitToolStripMenuItem});
            this.fTPToolStripMenuItem.Name = "fTPToolStripMenuItem";
            this.fTPToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.fTPToolStripMenuItem.Text = "FTP";
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("quitToolStripMenuItem.Image")));
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.quitToolStripMenuItem.Text = "Quitter";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // editionToolStripMenuItem
            // 
            this.editionToolStripMenuItem.Name = "editionToolStripMenuItem";
            this.editionToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.editionToolStripMenuItem.Text = "Edition";
            this.editionToolStripMenuItem.Click += new System.EventHandler(this.editionToolStripMenuItem_Click);
            // 
            // displayToolStripMenuItem
            // 
            this.displayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mediumIconsToolStripMenuItem1,
            this.listToolStripMenuItem,
            this.detailsToolStripMenuItem});
            this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
            this.displayToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.displayToolStripMenuItem.Text = "Affichage";
            // 
            // mediumIconsToolStripMenuItem1
            // 
            this.mediumIconsToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("mediumIconsToolStripMenuItem1.Image")));
            this.mediumIconsToolStripMenuItem1.Name = "mediumIconsToolStripMenuItem1";
            this.mediumIconsToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.mediumIconsToolStripMenuItem1.Text = "Icônes";
            this.mediumIconsToolStripMenuItem1.Click += new System.EventHandler(this.mediumIconsToolStripMenuItem1_Click);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("listToolStripMenuItem.Image")));
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.listToolStripMenuItem.Text = "Liste";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("detailsToolStripMenuItem.Image")));
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.detailsToolStripMenuItem.Text = "Détails";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // FTPExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 426);
            this.Controls.Add(this.Background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FTPExplorer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " FTP Explorer";
            this.Shown += new System.EventHandler(this.FTPExplorer_Shown);
            this.contextMenuStripNoItem.ResumeLayout(false);
            this.contextMenuStripItem.ResumeLayout(false);
            this.Background.ResumeLayout(false);
            this.Background.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewFTP;
        private System.Windows.Forms.TextBox textBoxPath;
        private XGD.Extract.ControlsEx.PanelEx Background;
        private System.Windows.Forms.ImageList imageListMedium;
        private System.Windows.Forms.ImageList imageListSmall;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fTPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumIconsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNoItem;
        private System.Windows.Forms.ToolStripMenuItem createDirectoryToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem uploadFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolStripMenuItem editionToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerChnageDir;
    }
}

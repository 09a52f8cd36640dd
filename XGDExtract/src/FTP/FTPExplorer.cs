/*
 * Shows a window for browsing an FTP server through one shared LibFTP client, and can also act as
 * a remote folder picker. Each listing runs through ChangeDirectory: it checks the connection and
 * sets the server's working directory, then starts a background worker. The worker lists and sorts
 * the entries and hands them back through Invoke to ChangeDirectoryFinish, which fills the list
 * and sets currentDir; a modal waiting dialog covers the gap. Upload, download and delete build
 * lists of ftpFiles or localFiles and pass them to their own dialogs, then list the folder again.
 * In SelectDir mode the chosen path is lastcurrentDir, which is nulled unless the window is closed
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using XGD.Extract.IO;

namespace XGD.Extract.FTP
{
	public partial class FTPExplorer : Form
    {
        #region Properties
        /// <summary>
        /// One client is shared by every operation, including the worker thread; Connect replaces
        /// it when the connection probe fails.
        /// </summary>
        private LibFTP.FtpClient Client;
        /// <summary>
        /// Accumulator filled by the recursive GetFiles; callers must give it a new or cleared list
        /// before each walk, since GetFiles only appends.
        /// </summary>
        List<ftpFiles> LFilesPath;
        List<ftpFiles> LDirsPath;
        /// <summary>
        /// Prefix shown before the remote path in textBoxPath, rebuilt on each new connection.
        /// </summary>
        string headerPath;
        /// <summary>
        /// Folder last listed. It is set only in ChangeDirectoryFinish and ends with "/", because
        /// the root is "/" and every directory path is built with a trailing slash; path
        /// concatenation elsewhere depends on that.
        /// </summary>
        string currentDir;
        /// <summary>
        /// Selection result for callers: the last listed folder or the last left-clicked entry's
        /// FullPath; OnClosing clears it unless OK was used.
        /// </summary>
        public string lastcurrentDir { get; set; }
        public bool SelectDir { get; set; }
        /// <summary>
        /// Set true only by buttonOK so that OnClosing can tell a confirmed close from any other.
        /// </summary>
        private bool CloseNormal = false;
        #endregion

        #region Methods

        // Constructor
        public FTPExplorer(bool SelectDir = false)
        {
            this.SelectDir = SelectDir;
            InitializeComponent();
            // The connection opens before the window shows; the first listing waits for the Shown
            // event.
            Connect();
            if (SelectDir)
            {
                // buttonOK sits below the client area; the window is made tall enough to show it,
                // from the controls as they are once scaled to the font.
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, buttonOK.Bottom + 4);
                // OK only exists in picker mode; in normal mode the window stays at its designer
                // height and the button stays hidden.
                buttonOK.Visible = true;
            }
            // Ticks the entry that matches the list view's default large-icon view.
            mediumIconsToolStripMenuItem1.Checked = true;
        }

        // Connection au serveur FTP
        private void Connect()
        {
            // Reading CurrentDirectory probes the connection. A null client or a throwing probe
            // falls through to a fresh connection. A failed connect is shown in a message box;
            // ChangeDirectory then lists nothing.
            try
            {
                // acces test si connecté
                if (Client.CurrentDirectory != null)
                    return;
            }
            catch { }

            // Settings are read again from Core.Options on every reconnect, so changed options
            // take effect on the next failed probe.
            Client = new LibFTP.FtpClient(Core.Options.FTPUser, Core.Options.FTPPassword, Core.Options.FTPServer, Core.Options.FTPPort);
            // Passive mode makes the client open the data connection to the server rather than
            // wait for the server to connect back.
            Client.DataChannelType = LibFTP.FtpDataChannelType.Passive;
            // Entete du path
            headerPath = " FTP://" + Core.Options.FTPUser + "@" + Core.Options.FTPServer;
            // A failed connect does not throw past here; Client keeps the new, unconnected object,
            // which callers test through Connected.
            try
            {
                //Connect
                Client.Connect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChangeDirectory(string fullPath)
        {
            // The target path is shown before connecting, so the box shows it even when the
            // listing does not happen.
            textBoxPath.Text = headerPath + fullPath;
            Connect();
            // Connect has already told why the server can't be reached; nothing is listed then.
            if (!Client.Connected)
                return;
            // Moves the server's working directory; the worker also passes fullPath to GetListing
            // explicitly.
            Client.SetWorkingDirectory(fullPath);
            // The last listing's worker stays busy until its completion has been pumped, and
            // RunWorkerAsync throws until then.
            while (backgroundWorkerChnageDir.IsBusy)
                Application.DoEvents();
            // The path is passed as the worker argument so DoWork does not read UI state from its
            // thread.
            backgroundWorkerChnageDir.RunWorkerAsync(fullPath);
            // mWaiting is assigned before ShowDialog starts pumping messages, and only then can
            // the worker's Invoke of ChangeDirectoryFinish run and close it; ShowDialog blocks
            // this method until then.
            mWaiting = new FTPWaiting();
            mWaiting.ShowDialog();
        }

        /// <summary>
        /// Waiting dialog for the listing in progress, shared between ChangeDirectory and
        /// ChangeDirectoryFinish.
        /// </summary>
        FTPWaiting mWaiting;

        // Load les explorateur
        private void backgroundWorkerChnageDir_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // récupération du the parameter.
            var fullPath = (String)e.Argument;

            // get directories listing.
            LibFTP.FtpListItem[] response = Client.GetListing(fullPath, LibFTP.FtpListType.List);

            // Folders and files are gathered apart so that folders can come first, each group
            // sorted by name.
            List<ftpFiles> lftpFiles = new List<ftpFiles>();
            List<ftpFiles> lftpDirs = new List<ftpFiles>();
            ftpFiles ftpFile;

            foreach (LibFTP.FtpListItem item in response)
            {
                ftpFile = new ftpFiles();
                ftpFile.Name = item.Name;
                if (item.Type == LibFTP.FtpObjectType.Directory)
                {
                    // A directory path gets a trailing slash so that it can be listed and prefixed
                    // directly, e.g. "/" + "games" + "/" gives "/games/".
                    ftpFile.FullPath = fullPath + item.Name + "/";
                    ftpFile.isDir = true;
                    ftpFile.Size = 2048; // taille standard en FAT32
                    lftpDirs.Add(ftpFile);
                }
                else
                {
                    // A file path has no trailing slash; download code later cuts Name off its end
                    // to find the parent.
                    ftpFile.FullPath = fullPath + item.Name;
                    ftpFile.Size = item.Size;
                    ftpFile.isDir = false;
                    lftpFiles.Add(ftpFile);
                }
            }

            // trie sur les dossiers
            lftpDirs.Sort(Compare);
            // trie sur les fichiers
            lftpFiles.Sort(Compare);
            // recompose les listes toujours trier sur les dossiers
            lftpDirs.AddRange(lftpFiles.ToArray());

            // fin du process
            this.Invoke((MethodInvoker)(() => ChangeDirectoryFinish(lftpDirs, fullPath)));

        }

        // Finalisation du backgroundWorker
        private void ChangeDirectoryFinish(List<ftpFiles>  lftp, string fullPath)
        {
            // close front waiting
            mWaiting.CloseMe();
            listViewFTP.Items.Clear();
            ListViewItem item;
            foreach (ftpFiles entry in lftp)
            {
                item = new ListViewItem(entry.Name);
                if (entry.isDir)
                {
                    // Index 0 is the folder icon in both image lists; files get an icon from their
                    // extension.
                    item.ImageIndex = 0;
                }
                else
                {
                    item.ImageIndex = GetImageIndex(entry.Name);
                }
                // The Tag carries the ftpFiles entry, which the mouse handlers and the context
                // menus read back.
                item.Tag = entry;
                // Fills the Size column; folders show the fixed 2048 set in DoWork.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, xIso.Core.Tools.FormatSizeBinary(entry.Size, 2)));
                listViewFTP.Items.Add(item);
            }
            // Both fields change only after a listing arrives, so a failed connection leaves the
            // previous folder as current.
            lastcurrentDir = currentDir = fullPath;
        }

        // Tri les données
        public int Compare(ftpFiles itemA, ftpFiles itemB)
        {
            int retVal;
            if (itemA.Name == null && itemB.Name == null)
                retVal = 0;
            else if (itemA.Name == null)
                retVal = -1;
            else if (itemB.Name == null)
                retVal = 1;
            if (itemA.Name == itemB.Name)
                retVal = 0;
            // The order comes from String.Compare on the names, which compares with the current
            // culture rather than by ordinal value.
            retVal = String.Compare(itemA.Name, itemB.Name);
            return retVal;
        }

        /// <summary>
        /// fullPath must end with "/", as currentDir does, since the new name is appended directly.
        /// </summary>
        private void CreateDirectory(string fullPath, string dirname)
        {
            Connect();
            try
            {
                Client.CreateDirectory(fullPath + dirname);
                // The list is refreshed only when creation succeeds; an error from either call is
                // shown in a message box.
                ChangeDirectory(currentDir);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteFile(string fullPath)
        {
            Connect();
            try
            {
                Client.RemoveFile(fullPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteDirectory(string fullPath)
        {
            string oldDir = currentDir;
            List<string> LDirs = new List<string>();
            LFilesPath = new List<ftpFiles>();
            LDirsPath = new List<ftpFiles>();
            GetFiles(fullPath);
            foreach (ftpFiles item in LFilesPath)
            {
                Client.RemoveFile(item.FullPath);
            }
            foreach (ftpFiles item in LDirsPath)
            {
                LDirs.Add(item.FullPath);
            }
            LDirs.Sort(CompareByPath);
            string[] arrDirs = LDirs.ToArray();
            Array.Reverse(arrDirs);

            foreach (string item in arrDirs)
            {
                Client.RemoveDirectory(item);
            }
            ChangeDirectory(oldDir);
            Client.RemoveDirectory(fullPath);
            ChangeDirectory(currentDir);
        }

        /// <summary>
        /// An empty or null DirName from the dialog means nothing is created.
        /// </summary>
        private void CreateDirectory()
        {
            DirectoryName dN = new DirectoryName();
            dN.ShowDialog();
            if (!String.IsNullOrEmpty(dN.DirName))
                this.CreateDirectory(currentDir, dN.DirName);
        }

        /// <summary>
        /// The returned index points into imageListSmall and imageListMedium, whose keys follow the
        /// same order as the designer sets them. The extension is the text after the last dot,
        /// lowercased: "Game.ISO" gives "iso" and index 10, while "README" has no dot, so the whole
        /// name is tested and falls to 1. A null name throws inside the try and also yields 1.
        /// </summary>
        private Int32 GetImageIndex(string Name)
        {
            Int32 id = 1;
            try
            {
                string[] cs = Name.Split('.');
                string lastP = cs[cs.Length - 1];
                switch (lastP.ToLower())
                {
                    case "exe":
                    case "xex":
                    case "bat":
                    case "com":
                        id = 2;
                        break;
                    case "ini":
                    case "manifest":
                        id = 3;
                        break;
                    case "zip":
                    case "rar":
                    case "7z":
                    case "tar":
                    case "gzip":
                    case "z":
                    case "cab":
                        id = 4;
                        break;
                    case "mp3":
                    case "wav":
                    case "mp2":
                    case "wma":
                        id = 5;
                        break;
                    case "jpg":
                    case "jpeg":
                    case "bmp":
                    case "png":
                    case "gif":
                        id = 6;
                        break;
                    case "avi":
                    case "mp4":
                    case "divx":
                    case "xvid":
                    case "wmv":
                    case "mpg":
                    case "mpeg":
                        id = 7;
                        break;
                    case "xml":
                        id = 8;
                        break;
                    case "txt":
                        id = 9;
                        break;
                    case "iso":
                    case "img":
                        id = 10;
                        break;
                    default:
                        id = 1;
                        break;
                }
            }
            catch { }
            return id;
        }

        /// <summary>
        /// Walks the tree depth first and appends to LFilesPath and LDirsPath; each folder is added
        /// before its contents. A failure inside a subfolder is swallowed, so that subtree may be
        /// missing or partial. The server's working directory is left at the last folder walked.
        /// </summary>
        private void GetFiles(string fullPath)
        {
            Connect();
            Client.SetWorkingDirectory(fullPath);
            LibFTP.FtpListItem[] response = Client.GetListing(fullPath, LibFTP.FtpListType.List);
            foreach (LibFTP.FtpListItem item in response)
            {
                if (item.Type == LibFTP.FtpObjectType.Directory)
                {
                    try
                    {
                        ftpFiles oF = new ftpFiles();
                        oF.FullPath = fullPath + item.Name + "/";
                        oF.Name = item.Name;
                        oF.Size = 2048; // taille standard en FAT32
                        oF.isDir = true;
                        LDirsPath.Add(oF);
                        // Recursion uses the slash-ended path, so child paths join cleanly.
                        GetFiles(oF.FullPath);
                    }
                    catch { }

                }
                else
                {
                    ftpFiles oF = new ftpFiles();
                    oF.FullPath = fullPath + item.Name;
                    oF.Name = item.Name;
                    oF.Size = item.Size;
                    oF.isDir = false;
                    LFilesPath.Add(oF);
                }

            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Orders paths by how many '/'-separated parts they have, so shallower paths sort first.
        /// "/a/" splits into 3 parts ["", "a", ""] and "/a/b/" into 4, so "/a/" comes before
        /// "/a/b/"; paths with equal counts compare as 0.
        /// </summary>
        public static int CompareByPath(string x, string y)
		{
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }

            // on récupére les directory complet
            int indexX = x.Split('/').Length;
            int indexY = y.Split('/').Length;

            int retval = indexX.CompareTo(indexY);

            if (retval != 0)
            {
                return retval;
            }
            else
            {
                return indexY.CompareTo(indexX);
            }
        }

        private void FTPExplorer_Shown(object sender, EventArgs e)
        {
			// The first listing starts at the root once the window is visible, rather than in the
			// constructor.
			ChangeDirectory("/");
        }

        private void listViewFTP_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking an entry opens the item menu only outside picker mode;
                // right-clicking empty space opens the create and upload menu, without file upload
                // in picker mode.
                ListViewItem item = listViewFTP.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    if (!SelectDir)
                    {
                        List<ftpFiles> LFiles = new List<ftpFiles>();
                        // The menu acts on every selected entry, not only the one under the
                        // cursor; the handlers read this array from the menu's Tag.
                        foreach (ListViewItem lsItem in listViewFTP.SelectedItems)
                        {
                            LFiles.Add((ftpFiles)lsItem.Tag);
                        }
                        contextMenuStripItem.Tag = LFiles.ToArray();
                        contextMenuStripItem.Show(listViewFTP, e.X, e.Y);
                    }
                }
                else
                {
                    if (SelectDir)
                        uploadFilesToolStripMenuItem.Visible = false;
                    contextMenuStripNoItem.Show(listViewFTP, e.X, e.Y);
                }
            }
        }

        // Click sur élement de la liste
        private void listViewFTP_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewItem item = listViewFTP.GetItemAt(e.X, e.Y);
                if (item == null)
                {
                    // In picker mode the upload entries and their separator are hidden, leaving
                    // only folder creation.
                    if (SelectDir)
                    {
                        uploadFilesToolStripMenuItem.Visible = false;
                        uploadDirectoryToolStripMenuItem.Visible = false;
                        toolStripMenuItemSeparator.Visible = false;
                    }
                    contextMenuStripNoItem.Show(listViewFTP, e.X, e.Y);
                }
            }

            // A left click updates the picker result: the clicked entry's FullPath, file or
            // folder, or the current folder when the click is on empty space.
            if (e.Button == MouseButtons.Left)
            {
                ListViewItem item = listViewFTP.GetItemAt(e.X, e.Y);
                if (item == null)
                {
                    lastcurrentDir = currentDir;
                }
                else
                {
                    ftpFiles oF = (ftpFiles)item.Tag;
                    lastcurrentDir = oF.FullPath;
                }
                
            }
        }

        private void listViewFTP_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewFTP.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    ftpFiles obj = (ftpFiles)item.Tag;
                    // Only folders open on double-click; double-clicking a file does nothing.
                    if (obj.isDir)
                    {
                        ChangeDirectory(obj.FullPath);
                    }
                }
            }
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Nothing is listed yet when the server could not be reached.
            if (currentDir == null || currentDir == "/")
            {
                return;
            }
            // Drops the last folder from currentDir. For "/a/b/" the split gives ["", "a", "b",
            // ""]; the loop takes the first two parts, building "/" then "//a", which the Replace
            // turns into "/a", and a slash is added to give "/a/". For "/a/" the loop builds "/",
            // which already ends in a slash.
            string result = "";
            string[] info = currentDir.Split('/');
            for (int i = 0; i < (info.Length - 2); i++)
            {
                result = result + '/' + info[i];
            }
            result = result.Replace("//", "/");
            if (result.LastIndexOf('/') != result.Length - 1)
                result += "/";
            ChangeDirectory(result);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dResult = MessageBox.Show("Voulez vous détruire les données ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dResult == DialogResult.Yes)
            {
                ftpFiles[] arrF = ((ftpFiles[])contextMenuStripItem.Tag);
                // FTPDelete receives the shared client and the selected entries; the folder is
                // listed again after its dialog closes.
                FTPDelete dP = new FTPDelete(Client, arrF);
                dP.ShowDialog();
                ChangeDirectory(currentDir);
            }
        }

        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ftpFiles[] oF = ((ftpFiles[])contextMenuStripItem.Tag);

            List<ftpFiles> lstFile = new List<ftpFiles>();

            FolderBrowserDialog dS = new FolderBrowserDialog();
            dS.Description = "Choose directory to download";
            dS.ShowNewFolderButton = true;
            if (dS.ShowDialog() == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(dS.SelectedPath))
                {
                    // controle si on a un backslash de fin
                    string DestinationPath = dS.SelectedPath;
                    if (DestinationPath.LastIndexOf('\\') != DestinationPath.Length - 1)
                    {
                        DestinationPath = DestinationPath + "\\";
                    }

                    // Folders are expanded to their files through GetFiles; only files go on to
                    // the download list.
                    foreach (ftpFiles item in oF)
                    {
                        if (item.isDir)
                        {
                            string oldDir = currentDir;
                            LFilesPath = new List<ftpFiles>();
                            LDirsPath = new List<ftpFiles>();
                            GetFiles(item.FullPath);
                            // This call restores the working directory that GetFiles moved and
                            // refreshes the list.
                            ChangeDirectory(oldDir);
                            // Only files are kept, so empty remote folders produce nothing
                            // locally.
                            lstFile.AddRange(LFilesPath.ToArray());
                            LFilesPath.Clear();
                            LDirsPath.Clear();
                        }
                        else
                        {
                            lstFile.Add(item);
                        }

                    }
                    var LocalPath = "";
                    List<localFiles> LLocalFiles = new List<localFiles>();
                    localFiles lF;
                    foreach (ftpFiles item in lstFile)
                    {
                        lF = new localFiles();
                        // Each remote path is cut relative to currentDir and joined to the chosen
                        // folder. With currentDir "/games/", a file "/games/x/a.iso" and
                        // destination "C:\dl\", LocalPath becomes "C:\dl\x/a.iso". FullPath then
                        // becomes "C:\dl\x\" and PathParent "/games/x/".
                        LocalPath = item.FullPath.Substring(currentDir.Length); 
                        LocalPath = DestinationPath + LocalPath;
                        lF.Name = item.Name;
                        lF.FullPath = LocalPath.Replace("/", "\\").Substring(0, LocalPath.Length - lF.Name.Length);
                        lF.PathParent = item.FullPath.Substring(0, item.FullPath.Length - lF.Name.Length);
                        lF.PathRemote = item.FullPath;
                        lF.Size = item.Size;
                        LLocalFiles.Add(lF);
                    }
                    // Any error while disconnecting is ignored; FTPDownload is given only the file
                    // list, not this client.
                    try
                    {
                        Client.Disconnect();
                    }
                    catch { }
                    FTPDownload loF = new FTPDownload(LLocalFiles.ToArray());
                    loF.ShowDialog();
                }
            }
        }

        private void createDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateDirectory();
        }

        private void uploadFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            localFiles lF;
            // This local list of localFiles hides the field of the same name, which holds
            // ftpFiles.
            List<localFiles> LFilesPath = new List<localFiles>();
            OpenFileDialog oF = new OpenFileDialog();
            oF.Title = "Files to upload";
            oF.Filter = "All files (*.*)|*.*";
            oF.Multiselect = true;
            if (oF.ShowDialog() == DialogResult.OK)
            {
                if ((oF.FileNames.Length > 0))
                {
                    foreach (string item in oF.FileNames)
                    {
                        FileInfo lFi = new FileInfo(item);
                        lF = new localFiles();
                        lF.Name = lFi.Name;
                        // Every chosen file goes into the folder currently listed; FullPath holds
                        // the local folder with a trailing backslash, and Name the file name.
                        lF.PathRemote = currentDir;
                        lF.Size = lFi.Length;
                        lF.FullPath = lFi.Directory.FullName;
                        if (lF.FullPath.LastIndexOf('\\') != lF.FullPath.Length - 1)
                        {
                            lF.FullPath = lF.FullPath + "\\"; // ajout du backslash final
                        }
                        LFilesPath.Add(lF);
                    }
                    // call dialog for upload
                    FTPUpload TUp = new FTPUpload(LFilesPath.ToArray());
                    TUp.ShowDialog();
                    ChangeDirectory(currentDir);
                }
            }
        }

        private void uploadDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            localFiles lF;
            List<localFiles> LFilesPath = new List<localFiles>();
            FolderBrowserDialog oF = new FolderBrowserDialog();
            oF.Description = "Choose a directory to upload";
            oF.ShowNewFolderButton = false;
            if (oF.ShowDialog() == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(oF.SelectedPath))
                {
                    // controle si on a un backslash de fin
                    string DirectoryPathRoot = oF.SelectedPath;
                    if (DirectoryPathRoot.LastIndexOf(Path.DirectorySeparatorChar) != DirectoryPathRoot.Length - 1)
                    {
                        DirectoryPathRoot = DirectoryPathRoot + Path.DirectorySeparatorChar;
                    }
                    // Chemin maitre root
                    string Maitre = new DirectoryInfo(DirectoryPathRoot).Name;
                    string RemoteRoot = currentDir + Maitre + "/";

                    // Création du dossier Maitre root
                    Connect();
                    // Any error while creating the remote root folder is ignored and the upload
                    // goes ahead.
                    try
                    {
                        Client.CreateDirectory(RemoteRoot);
                    }
                    catch { }
                    FileInfo lFi;
                    string GetPath;
                    // Only files are listed, so empty local subfolders are not part of the upload.
                    foreach (string item in Directory.GetFiles(DirectoryPathRoot, "*.*", SearchOption.AllDirectories))
                    {
                        lFi = new FileInfo(item);
                        // Gives the file's folder relative to the root, in FTP form:
                        // "C:\src\games\sub\a.txt" gives "sub/" and a PathRemote of RemoteRoot +
                        // "sub/". A file directly in the root gives "", which leaves it in
                        // RemoteRoot.
                        GetPath = lFi.Directory.FullName + Path.DirectorySeparatorChar;
                        GetPath = GetPath.Replace(DirectoryPathRoot, string.Empty);
                        GetPath = GetPath.Replace("\\", "/");
                        lF = new localFiles();
                        lF.Name = lFi.Name;
                        lF.PathRemote = RemoteRoot + GetPath;
                        lF.Size = lFi.Length;
                        lF.FullPath = lFi.Directory.FullName;
                        if (lF.FullPath.LastIndexOf('\\') != lF.FullPath.Length - 1)
                        {
                            lF.FullPath = lF.FullPath + "\\"; // ajout du backslash final
                        }
                        LFilesPath.Add(lF);
                    }
                    // call dialog for upload
                    FTPUpload TUp = new FTPUpload(LFilesPath.ToArray());
                    TUp.ShowDialog();
                    ChangeDirectory(currentDir);
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // OK is the only close that keeps lastcurrentDir as the picker's result.
            CloseNormal = true;
            this.Close();
        }

        // Close Windows 
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Quit and the window's close button both reach here with CloseNormal false, so
            // callers read a null selection.
            if(!CloseNormal)
                lastcurrentDir = null;
            base.OnClosing(e);
        }

        #region Display
        /// <summary>
        /// The three view entries act as one choice: each click ticks one entry, clears the other
        /// two and sets the matching ListView view.
        /// </summary>
        private void mediumIconsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mediumIconsToolStripMenuItem1.Checked = true;
            listToolStripMenuItem.Checked = false;
            detailsToolStripMenuItem.Checked = false;
            listViewFTP.View = View.LargeIcon;
        }

        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediumIconsToolStripMenuItem1.Checked = false;
            listToolStripMenuItem.Checked = true;
            detailsToolStripMenuItem.Checked = false;
            listViewFTP.View = View.List;
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mediumIconsToolStripMenuItem1.Checked = false;
            listToolStripMenuItem.Checked = false;
            detailsToolStripMenuItem.Checked = true;
            listViewFTP.View = View.Details;
        }
        #endregion

        // EXIT
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reset so that a close through Quit always counts as cancelled.
            CloseNormal = false;
            this.Close();
        }

        private void editionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edition has no drop-down of its own; it opens the empty-space menu just under the
            // menu bar, 6 pixels right of the FTP item's width.
            contextMenuStripNoItem.Show(menuStrip1, fTPToolStripMenuItem.Width + 6, fTPToolStripMenuItem.Height);
        }

        #endregion

    }
}

/*
 * Deletes a list of remote files and directories on a background worker and reports each removal.
 * A file is removed directly. A directory is first emptied by DeleteFiles, which removes its files
 * recursively and records its subdirectories in DirectoryList. DeleteDirectories then removes
 * those subdirectories deepest first, and the directory itself goes last. The server's working
 * directory is read before the loop and set back afterwards.
 */
using LibFTP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace XGD.Extract.FTP
{
    class AsyncDelete
    {
        public event FTPDeleteEventHandler ProgressDeleteFile;
        public event FTPDeleteEventHandler ProgressDeleteDirectory;
        /// <summary>
        /// The arguments are the worker's: Error is set when a deletion failed.
        /// </summary>
        public event EventHandler Finish;

        private void OnProgressDeleteFile(string e)
        {
            if (ProgressDeleteFile != null)
                ProgressDeleteFile(this, e);
        }
        private void OnProgressDeleteDirectory(string e)
        {
            if (ProgressDeleteDirectory != null)
                ProgressDeleteDirectory(this, e);
        }
        private void OnFinish(EventArgs e)
        {
            if (Finish != null)
                Finish(this, e);
        }


        private FtpClient Client;
        private BackgroundWorker Worker;
        private ftpFiles[] _ftpFiles;

        /// <summary>
        /// The client is kept as given; ConnectFTP replaces it with a new one built from
        /// Core.Options when it is not connected.
        /// </summary>
        public AsyncDelete(FtpClient Client, ftpFiles[] _ftpFiles)
        {
            this.Client = Client;
            this._ftpFiles = _ftpFiles;
            InitializeWorker();
        }
        private void InitializeWorker()
        {
            Worker = new BackgroundWorker();
            Worker.WorkerReportsProgress = true;
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
        }
        /// <summary>
        /// A call while a deletion is still running is ignored.
        /// </summary>
        public void Run()
        {
            if (!Worker.IsBusy)
                Worker.RunWorkerAsync();
        }

        void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnFinish(e);
        }
        void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage slot carries a kind code, not a percent: 0 means UserState is a
            // removed file's name, and 1 means it is a removed directory's path. Any other value
            // raises nothing.
            switch (e.ProgressPercentage)
            {
                case 0:
                    OnProgressDeleteFile((string)e.UserState);
                    break;
                case 1:
                    OnProgressDeleteDirectory((string)e.UserState);
                    break;
            }
        }
        void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ConnectFTP();

            // Stays null until the current directory is read, so the catch only restores a
            // directory it actually saved.
            string workingDir = null;
            try
            {
                workingDir = Client.CurrentDirectory.FullName;
                foreach (ftpFiles _ftpFile in _ftpFiles)
                {
                    if (_ftpFile.isDir == false)
                    {
                        Client.RemoveFile(_ftpFile.FullPath);
                        Worker.ReportProgress(0, _ftpFile.Name);
                        continue;
                    }

                    // A fresh list for each top-level directory, so DeleteDirectories removes only
                    // that directory's subdirectories.
                    DirectoryList = new List<string>();
                    DeleteFiles(_ftpFile.FullPath);
                    DeleteDirectories();
                    Client.RemoveDirectory(_ftpFile.FullPath);
                }
                // DeleteFiles changes the working directory as it descends, so it is set back
                // here.
                Client.SetWorkingDirectory(workingDir);
            }
            catch
            {
                // The first failure ends the deletion and reaches Finish, once the working
                // directory is put back.
                if (workingDir != null)
                    Client.SetWorkingDirectory(workingDir);
                throw;
            }
        }

        #region Delete

        List<string> DirectoryList;
        /// <summary>
        /// sFullPath needs a trailing '/', because names are appended to it directly: '/a/' plus
        /// 'x.txt' gives '/a/x.txt'. A subdirectory is recorded with a trailing '/' before its own
        /// files are removed.
        /// </summary>
        private void DeleteFiles(string sFullPath)
        {
            Client.SetWorkingDirectory(sFullPath);
            foreach (FtpListItem _listItem in Client.GetListing(sFullPath))
            {
                if (_listItem.Type == FtpObjectType.File)
                {
                    Client.RemoveFile(sFullPath + _listItem.Name);
                    Worker.ReportProgress(0, _listItem.Name);
                }
                if (_listItem.Type == FtpObjectType.Directory)
                {
                    DirectoryList.Add(sFullPath + _listItem.Name + "/");
                    DeleteFiles(sFullPath + _listItem.Name + "/");
                }
            }
        }
        private void DeleteDirectories()
        {
            // Sorted shallowest first, then reversed, so every subdirectory is removed before its
            // parent: '/a/b/' (4 segments) comes before '/a/' (3).
            DirectoryList.Sort(new Comparison<string>(CompareByPath));
            string[] _array = DirectoryList.ToArray();
            Array.Reverse(_array);
            foreach (string _dir in _array)
            {
                Client.RemoveDirectory(_dir);
                Worker.ReportProgress(1, _dir);
            }
        }
        /// <summary>
        /// Orders paths by their number of '/'-separated segments: '/a/' splits into 3 and '/a/b/'
        /// into 4. Paths of equal depth compare as 0, and a null x sorts first.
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
            else
            {
                int xi = x.Split(new char[] { '/' }).Length;
                int yi = y.Split(new char[] { '/' }).Length;
                int n = xi.CompareTo(yi);
                if (n != 0)
                    return n;
                else
                    return yi.CompareTo(xi);
            }
        }

        #endregion

        /// <summary>
        /// Returns at once if the client is connected; otherwise it builds a new client from
        /// Core.Options. Exceptions from the Connected check and from Connect are dropped here.
        /// </summary>
        void ConnectFTP()
        {
            try
            {
                if (Client.Connected)
                    return;
            }
            catch { }

            Client = new FtpClient(Core.Options.FTPUser, Core.Options.FTPPassword, Core.Options.FTPServer, Core.Options.FTPPort);
            try
            {
                Client.Connect();
                Client.DataChannelType = FtpDataChannelType.Auto;
            }
            catch { }
        }

    }
}

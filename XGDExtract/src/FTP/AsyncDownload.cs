/*
 * Downloads a list of remote files to local paths on a background worker, one file after another
 * in 128 KB blocks. Start stores the list and starts the worker, and Worker_DoWork connects and
 * then runs DownloadFile. Each block produces an FTPArgs, which Worker_ProgressChanged passes on
 * through DownloadProgress. The worker's completion arguments reach DownloadFinish.
 */
using LibFTP;
using System;
using System.ComponentModel;
using System.IO;
using XGD.Extract.IO;

namespace XGD.Extract.FTP
{
    class AsyncDownload
    {
        public event FTPEventHandler DownloadProgress;
        /// <summary>
        /// The arguments are the worker's: Error is set when the download failed.
        /// </summary>
        public event EventHandler DownloadFinish;
        private void OnDownloadProgress(FTPArgs e)
        {
            if (DownloadProgress != null)
                DownloadProgress(this, e);
        }
        private void OnDownloadFinish(EventArgs e)
        {
            if (DownloadFinish != null)
                DownloadFinish(this, e);
        }

        private localFiles[] _localFiles;


        private BackgroundWorker Worker;
        private FtpClient Client;

        public AsyncDownload()
        {
            InitializeWorker();
        }

        private void InitializeWorker()
        {
            Worker = new BackgroundWorker();
            Worker.WorkerReportsProgress = true;
            Worker.WorkerSupportsCancellation = true;
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted); 
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
        }
        void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Client starts null, so the first run always connects. Disconnecting at the end, also
            // after an error, makes every later run connect again.
            try
            {
                ConnectFTP();
                DownloadFile();
            }
            finally
            {
                Client.Disconnect();
            }
        }
        void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnDownloadProgress((FTPArgs)e.UserState);
        }
        void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnDownloadFinish(e);
        }
        /// <summary>
        /// Only sets a request; DownloadFile sees it after it writes its next block.
        /// </summary>
        public void Cancel()
        {
            if (Worker.IsBusy)
                Worker.CancelAsync();
        }
        /// <summary>
        /// A call while a download is running is ignored, and the stored list is not replaced.
        /// </summary>
        public void Start(localFiles[] localFiles)
        {
            if (!Worker.IsBusy)
            {
                _localFiles = localFiles;
                Worker.RunWorkerAsync();
            }
        }

        void ConnectFTP()
        {
            // Validate Connection
            try
            {
                // Client is null before the first run, so this throws; the catch drops that and a
                // new client is built below.
                if (Client.Connected)
                    return;
            }
            catch { }

            // Create new Connection
            Client = new FtpClient(Core.Options.FTPUser, Core.Options.FTPPassword, Core.Options.FTPServer, Core.Options.FTPPort);
            // A server that can't be reached or refuses the login ends the download with its error.
            Client.Connect();
            // 128 KB, the same size as the block buffer in DownloadFile.
            Client.ReceiveBufferSize = 131072; // 128kb
            Client.SendBufferSize = 131072;
            Client.DefaultFileSystemBufferSize = 131072;
            Client.DataChannelType = FtpDataChannelType.Auto;
        }
        void DownloadFile()
        {
            // Each report gets an FTPArgs of its own, so a handler reads the values of its block.
            FTPArgs args;
            int i = 0;
            // i counts files from 1 and l is the list length, so the third of five files reports
            // FileNumber 3 and FileTotal 5.
            int l = _localFiles.Length;
            foreach (localFiles _localFile in _localFiles)
            {
                Client.SetWorkingDirectory(_localFile.PathParent);
                // Opened before the try, so a failure here ends the download with no stream to
                // close.
                FtpDataStream _ftpStream = Client.OpenRead(_localFile.Name);

                // ckeck folder
                if (Directory.Exists(_localFile.FullPath) == false)
                    Directory.CreateDirectory(_localFile.FullPath);

                // vars
                byte[] buffer = new byte[128 * 1024];
                int len = 0;
                long total = 0;                
                long size = _localFile.Size;

                i++;
                // Null until the file opens, so the catch only closes it when it exists. The path
                // is FullPath + Name, so FullPath must end with a separator; FileMode.Create
                // overwrites an existing file.
                FileStream _localStream = null;
                try
                {
                    // download
                    _localStream = new FileStream(_localFile.FullPath + _localFile.Name, FileMode.Create, FileAccess.Write);
                    while ((len = _ftpStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        _localStream.Write(buffer, 0, len);
                        total += len;
                        // data
                        args = new FTPArgs();
                        args.FileNumber = i;
                        args.FileTotal = l;
                        args.Name = _localFile.Name;
                        // Integer percent of Size: 65536 of 262144 bytes gives 25. A Size of 0
                        // throws DivideByZeroException, and the catch reports 0 instead.
                        try { args.Percent = (int)(total * 100 / size); }
                        catch { args.Percent = 0; }

                        Worker.ReportProgress(0, args);

                        // cancel process
                        if (Worker.CancellationPending)
                        {
                            // Closes both streams and returns normally, so the partly written file
                            // stays on disk and DownloadFinish gets no Error.
                            _localStream.Close();
                            _ftpStream.Close();
                            return;
                        }
                    }
                    _localStream.Close();
                    _ftpStream.Close();
                }
                catch
                {
                    // Both streams are released; the error then ends the download and reaches
                    // DownloadFinish.
                    if (_localStream != null)
                        _localStream.Close();
                    _ftpStream.Close();
                    throw;
                }
            }
        }
    }
}

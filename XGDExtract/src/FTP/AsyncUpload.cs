/*
 * Uploads a list of local files to the server on a background worker in 128 KB blocks.
 * Worker_DoWork connects, and CreateStructDirectories creates the remote folders the files need.
 * UploadFiles then sends each file into its PathRemote directory. Block progress travels as
 * FTPArgs through Worker_ProgressChanged to UploadProgress, and the completion arguments reach
 * UploadFinish.
 */
using LibFTP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using XGD.Extract.IO;

namespace XGD.Extract.FTP
{
    class AsyncUpload
    {
        public event FTPEventHandler UploadProgress;
        /// <summary>
        /// The arguments are the worker's: Error is set when the upload failed.
        /// </summary>
        public event EventHandler UploadFinish;
        private void OnUploadProgress(FTPArgs e)
        {
            if (UploadProgress != null)
                UploadProgress(this, e);
        }
        private void OnUploadFinish(EventArgs e)
        {
            if (UploadFinish != null)
                UploadFinish(this, e);
        }

        private localFiles[] _localFiles;


        private BackgroundWorker Worker;
        private FtpClient Client;

        public AsyncUpload()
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
            // Disconnected at the end, also after an error.
            try
            {
                ConnectFTP();
                CreateStructDirectories();
                UploadFiles();
            }
            finally
            {
                Client.Disconnect();
            }
        }
        void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnUploadProgress((FTPArgs)e.UserState);
        }
        void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnUploadFinish(e);
        }
        /// <summary>
        /// A call while an upload is running is ignored, and the stored list is kept.
        /// </summary>
        public void Start(localFiles[] localFiles)
        {
            if (!Worker.IsBusy)
            {
                _localFiles = localFiles;
                Worker.RunWorkerAsync();
            }
        }
        public void Cancel()
        {
            if(Worker.IsBusy)
                Worker.CancelAsync();
        }

        void ConnectFTP()
        {
            // Validate Connection
            try
            {
                // Throws while Client is still null before the first run; the catch drops that and
                // a new client is built below.
                if (Client.Connected)
                    return;
            }
            catch { }

            // Create new Connection
            Client = new FtpClient(Core.Options.FTPUser, Core.Options.FTPPassword, Core.Options.FTPServer, Core.Options.FTPPort);
            // A server that can't be reached or refuses the login ends the upload with its error.
            Client.Connect();
            Client.ReceiveBufferSize = 131072; // 128kb
            Client.SendBufferSize = 131072;                
            Client.DefaultFileSystemBufferSize = 131072;
            Client.DataChannelType = FtpDataChannelType.Auto;
        }
        void CreateStructDirectories()
        {
            // Create directories
            List<string> _list = new List<string>();
            foreach (localFiles _localFile in _localFiles)
            {
                string _temp = "";
                // Every segment except the last is added. '/a/b/' splits into '', 'a', 'b', '' and
                // gives '/', '/a/', '/a/b/'; '/a/b' gives only '/' and '/a/'.
                string[] _folder = _localFile.PathRemote.Split(new char[] { '/' });
                for (int i = 0; i < _folder.Length - 1; i++)
                {
                    _temp += _folder[i] + "/";
                    // An empty segment, as in 'a//b/', first gives 'a//'. That becomes 'a/' again,
                    // so it is not added twice.
                    _temp = _temp.Replace("//", "/");
                    if (_list.Contains(_temp) == false)
                        _list.Add(_temp);
                }

                // Runs over the whole list after each file, so earlier folders are tried again.
                // Any failure is dropped, so a folder that already exists does not stop the
                // upload.
                foreach (string _dir in _list)
                {
                    try
                    {
                        Client.CreateDirectory(_dir);
                    }
                    catch { }
                }
            }
        }
        void UploadFiles()
        {
            // Each report gets an FTPArgs of its own, so a handler reads the values of its block.
            FTPArgs args;
            int i = 0;
            int l = _localFiles.Length;
            foreach (localFiles _localFile in _localFiles)
            {
                Client.SetWorkingDirectory(_localFile.PathRemote);
                // The local path here is FullPath, then a backslash, then Name, so FullPath has no
                // trailing separator. It is opened outside the try, so a file that can't be opened
                // ends the upload with nothing to close.
                FileStream _localStream = File.OpenRead(_localFile.FullPath + '\\' + _localFile.Name);
                // Null until OpenWrite succeeds, so the catch only closes it when it exists.
                FtpDataStream _ftpStream = null;

                // vars
                byte[] buffer = new byte[128 * 1024];
                int len = 0;
                long total = 0;

                i++;
                try
                {
                    _ftpStream = Client.OpenWrite(_localFile.Name);
                    while ((len = _localStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        _ftpStream.Write(buffer, 0, len);
                        total += len;
                        // data
                        args = new FTPArgs();
                        args.FileNumber = i;
                        args.FileTotal = l;
                        args.Name = _localFile.Name;
                        // 65536 of 262144 bytes gives 25. An empty local file never enters this
                        // loop. A Size of 0 for a file that has data throws DivideByZeroException
                        // here, which ends the upload through the catch.
                        args.Percent = (int)(total * 100 / _localFile.Size);
                        Worker.ReportProgress(0, args);

                        // cancel process
                        if (Worker.CancellationPending)
                        {
                            // Returns normally, so UploadFinish gets no Error even though the file
                            // stopped partway.
                            _ftpStream.Close();
                            _localStream.Close();
                            return;
                        }
                    }
                    _ftpStream.Close();
                    _localStream.Close();
                }
                catch
                {
                    // Both streams are released; the error then ends the upload and reaches
                    // UploadFinish.
                    if (_ftpStream != null)
                        _ftpStream.Close();
                    _localStream.Close();
                    throw;
                }
            }
        }
    }
}

/*
 * Copies the files listed from an XGD image to an FTP server on a BackgroundWorker. Start totals
 * the selected entries. The worker then recreates the folder tree on the server and opens the
 * image once. It streams each file's byte range into an FTP upload. Results return through
 * ReportProgress codes 0 to 3 (chunk progress, file count, folders ready, write speed), which
 * Worker_ProgressChanged turns into events. The FTP client, the image reader and the progress
 * object are fields shared by the worker's methods.
 */
using LibFTP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace xIso.Core
{
    /// <summary>
    /// Permet d'extraire les fichiers de l'ISO XGD
    /// </summary>
     class ExtractXGDFTPAsync
    {
        /// <summary>
        /// Chunk size for each read and upload write, 128 KiB; the speed estimate also assumes
        /// every chunk is this full size.
        /// </summary>
        private const int BUFFER_READ = 131072;

        #region Parametres
        private string FTPServer;
        private string FTPUser;
        private string FTPPassword;
        private string ISOPath;
        private string DirectoryOut;
        private int FTPPort;
        /// <summary>
        /// Byte offset added to every sector position when seeking in the image.
        /// </summary>
        private int bigOffset;
        /// <summary>
        /// Entries to extract; each Path has the form "./dir/", and its leading "./" is replaced by
        /// DirectoryOut to build the server folder.
        /// </summary>
        private xISOFile[] xFiles;
        /// <summary>
        /// When false, entries under the root "$SystemUpdate" folder are skipped in totals, folder
        /// creation and extraction.
        /// </summary>
        private bool ExtractSystemUpdate;
        #endregion

        private BackgroundWorker Worker;
        private FtpClient Client;
        private BinaryReader Reader;

        /// <summary>
        /// Sum of the selected entries' lengths, filled by GetTotalSize before the worker runs; the
        /// denominator of TotalPercent.
        /// </summary>
        private long TotalSize;
        /// <summary>
        /// Counts entries by the system update filter only, so entries dropped by the ".." checks
        /// in Worker_DoWork are still counted.
        /// </summary>
        public int TotalFiles;
        /// <summary>
        /// Bytes written across all files; reset at the start of each run.
        /// </summary>
        private long TotalSizeCopied;

        /// <summary>
        /// One progress object updated for every chunk; each report sends eXGDArgs.Copy() rather
        /// than this instance.
        /// </summary>
        private ExtractXGDProgressArgs eXGDArgs;
        #region Evenements

        /// <summary>
        /// Progression de l'extraction
        /// </summary>
        public event ExtractXGDProgressHandler Progress;
        /// <summary>
        /// Nombre de fichiers extraits
        /// </summary>
        public event ExtractXGDProgressFileHandler FileExtracted;
        /// <summary>
        /// L'extraction est terminée ; les arguments sont ceux du worker, dont Error si elle a échoué
        /// </summary>
        public event EventHandler Finish;

        /// <summary>
        /// Indique la fin de l'operation de preparation de la copie pour tout le systeme de fichier
        /// </summary>
        public event EventHandler FinishPrepareCopy;

        /// <summary>
        /// Vitesse d'écriture du stream écriture, dans les arguments la vitesse est une taille formatée par seconde
        /// </summary>
        public event ExtractXGDProgressSpeedWrite Speed;
        #endregion

        /// <summary>
        /// Only stores the settings and wires the worker; no connection or file is opened until
        /// Start.
        /// </summary>
        public ExtractXGDFTPAsync(string FTPServer, string FTPUser, string FTPPassword, int FTPPort, string ISOPath, int bigOffset, string DirectoryOut, xISOFile[] xFiles, bool ExtractSystemUpdate = true)
        {
            this.FTPServer = FTPServer;
            this.FTPUser = FTPUser;
            this.FTPPassword = FTPPassword;
            this.FTPPort = FTPPort;

            this.ISOPath = ISOPath;
            this.bigOffset = bigOffset;
            this.DirectoryOut = DirectoryOut;
            this.xFiles = xFiles;
            this.ExtractSystemUpdate = ExtractSystemUpdate;

            InitializeWorker();
        }

        #region Method pour envoyer les evenements
        private void OnSpeed(string e)
        {
            if (Speed != null)
                Speed(this, e);
        }

        private void OnProgress(ExtractXGDProgressArgs e)
        {
            if (Progress != null)
                Progress(this, e);
        }

        private void OnFileExtracted(int e)
        {
            if (FileExtracted != null)
                FileExtracted(this, e);
        }

        /// <summary>
        /// Receives the worker's RunWorkerCompletedEventArgs, so Finish handlers can read Error and
        /// Cancelled from it.
        /// </summary>
        private void OnFinish(EventArgs e)
        {
            if (Finish != null)
                Finish(this, e);
        }

        private void OnFinishPrepareCopy()
        {
            if (FinishPrepareCopy != null)
                FinishPrepareCopy(this, new EventArgs());
        }
        #endregion

        #region Worker Method

        /// <summary>
        /// Cancellation is cooperative: CancelAsync only sets CancellationPending, which the loops
        /// check.
        /// </summary>
        private void InitializeWorker()
        {
            Worker = new BackgroundWorker();
            Worker.WorkerReportsProgress = true;
            Worker.WorkerSupportsCancellation = true;
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            Worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
        }

        /// <summary>
        /// Runs off the calling thread; any exception thrown here ends the run and reaches Finish
        /// as the completed args' Error.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Folders are created before any upload because Extract changes into each file's
            // folder and fails if it is missing.
            CreateDirecotries();

            // Uses the totals that Start computed just before RunWorkerAsync.
            eXGDArgs = new ExtractXGDProgressArgs();
            eXGDArgs.TotalFiles = TotalFiles;
            eXGDArgs.TotalSize = TotalSize;

            TotalSizeCopied = 0;

            int i = 0;
            Reader = new BinaryReader(File.OpenRead(ISOPath));
            try
            {
                // Opens a fresh connection, replacing the one CreateDirecotries used.
                CreateFTP();
                foreach (xISOFile xFile in xFiles)
                {
                    // Skips any entry whose path has a ".." segment or whose name holds a
                    // separator or is "..", so no upload leaves the folders built from
                    // DirectoryOut.
                    if (HasParentSegment(xFile.Path) || xFile.Name.IndexOfAny(new[] { '/', '\\' }) >= 0 || xFile.Name == "..")
                        continue;
                    if ((ExtractSystemUpdate) || (!xFile.Path.ToLower().Contains("./$systemupdate/")))
                    {
                        Extract(xFile, bigOffset);
                        i++;
                        // Code 1 carries the running count of processed files.
                        Worker.ReportProgress(1, i);
                    }
                    // After a cancel, Extract returns early with a partial upload; that file is
                    // still counted and reported before this break.
                    if (Worker.CancellationPending)
                        break;
                }
            }
            finally
            {
                Client.Disconnect();
                Reader.Close();
            }
        }

        /// <summary>
        /// Builds every distinct folder prefix in first-seen order, parents before children.
        /// Example: DirectoryOut "/games/" and Path "./a/b/" give "/games/a/b/", which splits into
        /// "", "games", "a", "b", ""; the last part is dropped, yielding "/", "/games/",
        /// "/games/a/", "/games/a/b/".
        /// </summary>
        private void CreateDirecotries()
        {

            List<string> dirs = new List<string>();
            // Connects here because the folder step runs before Worker_DoWork opens its own
            // connection.
            CreateFTP();
            for (int i = 0; i < xFiles.Length; i++)
            {
                if (HasParentSegment(xFiles[i].Path))
                    continue;
                string path = xFiles[i].Path.Replace("./", DirectoryOut);
                string CombinedPath="";
                string[] chemins = path.Split('/');
                for (int j = 0; j < chemins.Length - 1; j++)
                {
                    CombinedPath += chemins[j] + "/";
                    // Collapses the doubled slash that an empty segment adds.
                    CombinedPath = CombinedPath.Replace("//", "/");
                    if (!dirs.Contains(CombinedPath))
                    dirs.Add(CombinedPath);

                }
            }

            //Directory creation
            foreach (string path in dirs)
            {
                // A failed create, for example on a folder that already exists, is ignored; a
                // folder truly missing surfaces later when Extract enters it.
                try
                {
                    // Matches "/$systemupdate/" because "./" has already been replaced by
                    // DirectoryOut.
                    if (ExtractSystemUpdate || (!path.ToLower().Contains("/$systemupdate/")))
                        Client.CreateDirectory(path);
                }
                catch
                {

                }
            }


            // Code 2 raises FinishPrepareCopy.
            Worker.ReportProgress(2);

        }
        /// <summary>
        /// True only when some segment, split on either slash, is exactly ".."; "./a/../" matches,
        /// "./a..b/" does not.
        /// </summary>
        private static bool HasParentSegment(string value)
        {
            foreach (string part in value.Split('/', '\\'))
            {
                if (part == "..")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Drops any earlier connection, ignoring errors while disconnecting, so each call leaves
        /// exactly one connected client in Client.
        /// </summary>
        private void CreateFTP()
        {
            if (Client != null)
            {
                try
                {
                    Client.Disconnect();
                }
                catch
                {

                }
            }
            Client = new FtpClient(FTPUser, FTPPassword, FTPServer,FTPPort);
            // A server that can't be reached or refuses the login ends the extraction with its error.
            Client.Connect();
            // Active data channel mode is set after connecting and applies to the uploads that
            // follow.
            Client.DataChannelType = FtpDataChannelType.Active;
        }

        /// <summary>
        /// ProgressPercentage is used as a message kind, not a percentage; UserState's type depends
        /// on the code.
        /// </summary>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 0: //Progress
                    OnProgress((ExtractXGDProgressArgs)e.UserState);
                    break;

                case 1: // EndFile
                    OnFileExtracted((int)e.UserState);
                    break;

                case 2: // FinishPrepareCopy
                    OnFinishPrepareCopy();
                    break;
                case 3: // SPEED
                    OnSpeed((string)e.UserState);
                    break;

            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnFinish(e);
        }
        #endregion


        /// <summary>
        /// Ignored while a run is in progress; the totals are recomputed on the caller's thread on
        /// each Start.
        /// </summary>
        public void Start()
        {
            if (!Worker.IsBusy)
            {
                GetTotalSize();
                Worker.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Only requests the stop; the worker ends after its current chunk.
        /// </summary>
        public void Cancel()
        {
            if (Worker.IsBusy)
            {
                Worker.CancelAsync();
            }
        }

        private void GetTotalSize()
        {
            TotalSize = 0;
            TotalFiles = 0;

            foreach (xISOFile Files in xFiles)
            {
                if((ExtractSystemUpdate) || (!Files.Path.ToLower().Contains("./$systemupdate/")))
                {
                    TotalSize += Files.Lenght;
                    TotalFiles++;
                }
            }
        }

        /// <summary>
        /// Enters the file's folder on the server, opens an upload by name, then copies the image
        /// range from SectorStart * 2048 + bigOffset over Lenght bytes. Example: sector 100,
        /// bigOffset 0 and length 300000 read from byte 204800 in chunks of 131072, 131072 and
        /// 37856.
        /// </summary>
        private void Extract(xISOFile xFile, int bigOffset)
        {
            // A folder that can't be entered or a file that can't be written ends the extraction
            // with the server's error.
            Client.SetWorkingDirectory(xFile.Path.Replace("./", DirectoryOut));
            FtpDataStream WriterF = Client.OpenWrite(xFile.Name);

            eXGDArgs.FileName = xFile.Name;
            eXGDArgs.FileSize = xFile.Lenght;

            long FileSizeCopied = 0;

            byte[] Data = new byte[BUFFER_READ];
            // Sector size is fixed at 2048 here; a negative sum makes Convert.ToUInt64 throw
            // OverflowException.
            ulong TotalOffset = Convert.ToUInt64(xFile.SectorStart * 2048L + bigOffset);
            long FileOffset = Convert.ToInt64(TotalOffset);
            long EndOffset = FileOffset + xFile.Lenght;

            Stopwatch sw = new Stopwatch();
            int i = 0;

            Reader.BaseStream.Position = FileOffset;

            int bytesRead = 0;
            while (Reader.BaseStream.Position < EndOffset)
            {
                sw.Start();
                // Trims the last chunk so nothing beyond the file's end is read.
                if ((EndOffset - Reader.BaseStream.Position) < BUFFER_READ)
                {
                    bytesRead = Reader.Read(Data, 0, (int)(EndOffset - Reader.BaseStream.Position));
                }
                else
                {
                    bytesRead = Reader.Read(Data, 0, BUFFER_READ);
                }
                // The image ends before the file does.
                if (bytesRead == 0)
                    throw new EndOfStreamException();

                WriterF.Write(Data, 0, bytesRead);
                FileSizeCopied += bytesRead;
                TotalSizeCopied += bytesRead;

                eXGDArgs.FileSizeCopied = FileSizeCopied;
                eXGDArgs.TotalSizeCopied = TotalSizeCopied;


                // A zero length or zero total would divide by zero; the catch leaves the previous
                // percentages in place. Unlike the local extractor, values are not capped at 100.
                try
                {
                    eXGDArgs.FilePercent = (int)((FileSizeCopied * 100) / xFile.Lenght);
                    eXGDArgs.TotalPercent = (int)((TotalSizeCopied * 100) / TotalSize);
                }
                catch { }

                Worker.ReportProgress(0, eXGDArgs.Copy());

                // Break si BackgroundWorker supporte l'annulation
                if (Worker.CancellationPending)
                {
                    // Closing on cancel leaves a partial file on the server.
                    WriterF.Close();
                    return;
                }
                sw.Stop();
                i++;

                // The stopwatch adds up about 100 chunks before one report. Example: 100 full
                // chunks in 2000 ms give 13107200 / 2 = 6553600 bytes per second, shown as "6.25
                // Mo/s".
                if (i >= 100)
                {
                    double speed = Data.Length*100 / (sw.ElapsedMilliseconds / 1000d);

                    Worker.ReportProgress(3, Tools.FormatSizeBinary((long)speed) + "/s");
                    sw.Reset();
                    i = 0;
                }
            }
            // Closing the data stream finishes the upload of this file.
            WriterF.Close();
        }
        
    }
}

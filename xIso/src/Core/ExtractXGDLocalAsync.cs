/*
 * Copies the files listed from an XGD image into a local folder on a BackgroundWorker. Start
 * totals the selected entries. The worker reports that preparation is finished, then opens the
 * image once. For each selected entry, it builds a Windows path under DirectoryOut, creates the
 * folder, and streams the file's byte range into a new file. Progress, file count and preparation
 * end return as ReportProgress codes 0 to 2 and are raised as events.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace xIso.Core
{
    /// <summary>
    /// Permet d'extraire les fichiers de l'ISO XGD
    /// </summary>
    class ExtractXGDLocalAsync
    {
        /// <summary>
        /// Chunk size for each read and write, 128 KiB.
        /// </summary>
        private const int BUFFER_READ = 131072;

        #region Parametres
        private string ISOPath;
        private string DirectoryOut;
        private int bigOffset;
        private xISOFile[] xFiles;
        private bool ExtractSystemUpdate;
        #endregion


        private BackgroundWorker Worker;
        private BinaryReader Reader;

        private long TotalSize;
        /// <summary>
        /// Counts entries by the system update filter only, including any later skipped by
        /// IsInsideDirectoryOut.
        /// </summary>
        public int TotalFiles;
        private long TotalSizeCopied;

        private ExtractXGDProgressArgs eXGDArgs;
        #region Evenements

        /// <summary>
        /// Progression de l'extraction
        /// </summary>
        public event ExtractXGDProgressHandler Progress;

        /// <summary>
        /// L'extraction est terminée ; les arguments sont ceux du worker, dont Error si elle a échoué
        /// </summary>
        public event EventHandler Finish;
        
        /// <summary>
        /// Nombre de fichiers extraits
        /// </summary>
        public event ExtractXGDProgressFileHandler FileExtracted;

        /// <summary>
        /// Indique la fin de l'operation de preparation de la copie pour tout le systeme de fichier
        /// </summary>
        public event EventHandler FinishPrepareCopy;
        #endregion

        #region Method pour envoyer les evenements
        private void OnProgress(ExtractXGDProgressArgs e)
        {
            if (Progress != null)
                Progress(this, e);
        }

        private void OnFinish(EventArgs e)
        {
            if (Finish != null)
                Finish(this, e);
        }

        private void OnFileExtracted(int e)
        {
            if (FileExtracted != null)
                FileExtracted(this, e);
        }

        private void OnFinishPrepareCopy()
        {
            if (FinishPrepareCopy != null)
                FinishPrepareCopy(this, new EventArgs());
        }
        #endregion
        /// <summary>
        /// Returns the count from the last Start, or 0 before any run.
        /// </summary>
        public int GetTotalFiles()
        {
            return TotalFiles;
        }
        /// <summary>
        /// Only stores the settings and wires the worker; the image is not opened until the worker
        /// runs.
        /// </summary>
        public ExtractXGDLocalAsync(string ISOPath, int bigOffset, string DirectoryOut, xISOFile[] xFiles, bool ExtractSystemUpdate = true)
        {
            this.ISOPath = ISOPath;
            this.bigOffset = bigOffset;
            this.DirectoryOut = DirectoryOut;
            this.xFiles = xFiles;
            this.ExtractSystemUpdate = ExtractSystemUpdate;

            InitializeWorker();
        }

        #region Worker Method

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
        /// An exception here ends the run and reaches Finish as the completed args' Error; the
        /// image reader is still closed.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            eXGDArgs = new ExtractXGDProgressArgs();
            eXGDArgs.TotalFiles = TotalFiles;
            eXGDArgs.TotalSize = TotalSize;

            TotalSizeCopied = 0;

            BinaryWriter Writer;
            int i = 0;
            // There is no separate folder step here, so FinishPrepareCopy fires before any file is
            // written.
            Worker.ReportProgress(2);
            Reader = new BinaryReader(File.OpenRead(ISOPath));
            string PathCreate;
            try
            {
                foreach (xISOFile xFile in xFiles)
                {
                    // Example: DirectoryOut "C:\out\" and Path "./a/b/" give "C:\out\a\b\"; the
                    // name is appended directly, so DirectoryOut needs a trailing separator.
                    PathCreate = xFile.Path.Replace("./", DirectoryOut);
                    PathCreate = PathCreate.Replace("/", "\\");
                    if (ExtractSystemUpdate || (!xFile.Path.ToLower().Contains("./$systemupdate/")))
                    {
                        // Both the folder and the full file path must resolve inside DirectoryOut,
                        // otherwise the entry is skipped uncounted.
                        if (!IsInsideDirectoryOut(PathCreate) || !IsInsideDirectoryOut(PathCreate + xFile.Name))
                            continue;

                        if (!Directory.Exists(PathCreate))
                            Directory.CreateDirectory(PathCreate);

                        // FileMode.Create replaces any existing file of that name.
                        Writer = new BinaryWriter(new FileStream(PathCreate + xFile.Name, FileMode.Create, FileAccess.Write));
                        try
                        {
                            Extract(xFile, bigOffset, Writer);
                        }
                        finally
                        {
                            // The writer is closed even when Extract throws; the exception then
                            // ends the run.
                            Writer.Close();
                        }

                        i++;
                        Worker.ReportProgress(1, i);
                        // A file cut short by cancel is still counted before the loop stops.
                        if (Worker.CancellationPending)
                            break;
                    }
                }
            }
            finally
            {
                Reader.Close();
            }
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, relative to the current directory when not rooted,
        /// then compares ordinally, ignoring case, by prefix. Example: root "C:\out\" and target
        /// "C:\out\..\x" resolve to "C:\x", so the result is false. An empty DirectoryOut means the
        /// current directory.
        /// </summary>
        private bool IsInsideDirectoryOut(string target)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(DirectoryOut) ? "." : DirectoryOut);
            string full = Path.GetFullPath(target);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// ProgressPercentage is a message kind: 0 progress args, 1 file count, 2 preparation
        /// finished.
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

            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            OnFinish(e);
        }
        #endregion

        /// <summary>
        /// Ignored while running; totals are recomputed on the caller's thread each time.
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

        /// <summary>
        /// Sums lengths and counts entries that pass the system update filter.
        /// </summary>
        private void GetTotalSize()
        {
            TotalSize = 0;
            TotalFiles = 0;

            foreach (xISOFile Files in xFiles)
            {
                if ((ExtractSystemUpdate) || (!Files.Path.ToLower().Contains("./$systemupdate/")))
                {
                    TotalSize += Files.Lenght;
                    TotalFiles++;
                }
            }
        }
         
        /// <summary>
        /// Copies the image range starting at SectorStart * 2048 + bigOffset for Lenght bytes into
        /// a writer that the caller owns and closes. Example: sector 10 with bigOffset 0 starts at
        /// byte 20480.
        /// </summary>
        private void Extract(xISOFile xFile, int bigOffset, BinaryWriter Writer)
        {
            eXGDArgs.FileName = xFile.Name;
            eXGDArgs.FileSize = xFile.Lenght;

            long FileSizeCopied = 0;

            byte[] Data = new byte[BUFFER_READ];
            ulong TotalOffset = Convert.ToUInt64(xFile.SectorStart * 2048L + bigOffset);
            long FileOffset = Convert.ToInt64(TotalOffset);
            long EndOffset = FileOffset + xFile.Lenght;



            // Seeks for each file, so entries can be read in any order.
            Reader.BaseStream.Position = FileOffset;

            int bytesRead = 0;
            while (Reader.BaseStream.Position < EndOffset)
            {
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

                Writer.Write(Data, 0, bytesRead);
                FileSizeCopied += bytesRead;
                TotalSizeCopied += bytesRead;

                eXGDArgs.FileSizeCopied = FileSizeCopied;
                eXGDArgs.TotalSizeCopied = TotalSizeCopied;


                // Percentages are capped at 100; a zero length or total throws on division, and
                // the catch keeps the previous values.
                try
                {
                    eXGDArgs.FilePercent = (int)((FileSizeCopied * 100) / xFile.Lenght);
                    eXGDArgs.TotalPercent = (int)((TotalSizeCopied * 100) / TotalSize);
                    if (eXGDArgs.FilePercent > 100)
                        eXGDArgs.FilePercent = 100;
                    if (eXGDArgs.TotalPercent > 100)
                        eXGDArgs.TotalPercent = 100;
                }
                catch
                {

                }
                // Code 0 carries a copy of the shared progress object.
                Worker.ReportProgress(0, eXGDArgs.Copy());

                // Break si BackgroundWorker supporte l'annulation 
                if (Worker.CancellationPending)
                    return;
            }
        }
    }
}

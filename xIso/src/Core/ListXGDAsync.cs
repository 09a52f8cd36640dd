/*
 * Walks the directory tables of an XGD image on a BackgroundWorker and gathers every entry into a
 * file list and a folder list. Each folder table is a binary tree: an entry holds left and right
 * child offsets in 4-byte units, a start sector, a size, an attribute, a name length and a name.
 * Parse visits the left subtree, the entry itself, then the right subtree, and descends into
 * entries marked as folders with the path extended. Progress reports each folder entered, and
 * Finish receives the result, or the default value after a cancel or an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using xIso.IO;

namespace xIso.Core
{
    /// <summary>
    /// Segment le système de fichier de l'ISO XGD
    /// </summary>
    class ListXGDAsync
    {
        /// <summary>
        /// Byte offsets of each field within one directory entry.
        /// </summary>
        private const int LEFT_OFFSET = 0;
        private const int RIGHT_OFFSET = 2;
        private const int TOC_SECTOR_OFFSET = 4;
        private const int FILESIZE_OFFSET = 8;
        private const int ATTRIBUTE_OFFSET = 12;
        private const int FILENAME_SIZE_OFFSET = 13;
        private const int FILENAME_OFFSET = 14;
        /// <summary>
        /// Attribute values treated as folders; any other value is listed as a file.
        /// </summary>
        private const int ATTRIBUTE_DIR_A = 16;
        private const int ATTRIBUTE_DIR_B = 144;
        private const int DWORD_SIZE = 4;
        /// <summary>
        /// An entry whose attribute and name length are both 255 is padding, not a real entry.
        /// </summary>
        private const int PAD_BYTE = 255;

        private xIso.IO.BinaryReader Reader;
        private int bigOffset;
        private int SectorSize;
        private string ISOPath;

        private BackgroundWorker Worker;
        private xISOResult xResult;

        private List<xISOFile> LSFiles;
        private List<xISOFile> LSDirs;
        /// <summary>
        /// Sector of the root folder's table, where parsing starts.
        /// </summary>
        private int rootSector;

        #region Evenements
        /// <summary>
        /// Entrée dans un nouveau dossier 
        /// </summary>
        public event ListXGDProgressEventHandler Progress;

        /// <summary>
        /// Tout les dossiers ont été recherchés
        /// </summary>
        public event ListXGDFinishEventHandler Finish;

        #endregion

        #region Method pour envoyer les evenements
        private void OnProgress(string e)
        {
            if (Progress != null)
                Progress(this, e);
        }

        private void OnFinish(xISOResult e)
        {
            if (Finish != null)
                Finish(this, e);
        }
        #endregion

        public ListXGDAsync(string ISOPath, int bigOffset, int rootSector, int SectorSize)
        {
            this.bigOffset = bigOffset;
            this.SectorSize = SectorSize;
            this.ISOPath = ISOPath;
            this.rootSector = rootSector;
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

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The lists are recreated on every run, so a new Start does not add to earlier
            // results.
            LSFiles = new List<xISOFile>();
            LSDirs = new List<xISOFile>();
            Reader = new xIso.IO.BinaryReader(File.OpenRead(ISOPath), Endian.Little);
            try
            {
                // Starts at the root table's first entry with the path "./", the prefix that the
                // extractors replace with their output folder.
                Parse(Reader, rootSector, 0, "./");
                xResult = new xISOResult(LSFiles.ToArray(), LSDirs.ToArray(), "", "Inconnu");

                // Si l'utilisateur a stop, les résultats sont nulles
                if (Worker.CancellationPending)
                    xResult = default(xISOResult);
            }
            finally
            {
                Reader.Close();
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnProgress((string)e.UserState);
        }

        /// <summary>
        /// Any read error makes Finish receive the default result, as a cancel does.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Si la lecture a échoué, les résultats sont nulles aussi
            OnFinish(e.Error == null ? xResult : default(xISOResult));
        }
        #endregion

        public void Cancel()
        {
            if (Worker.IsBusy)
            {
                Worker.CancelAsync();
            }
        }

        /// <summary>
        /// Recursion follows child links and subfolders, so its depth grows with tree height and
        /// folder nesting.
        /// </summary>
        private void Parse(xIso.IO.BinaryReader Reader, long Sector, long Offset, string Path)
        {
            if (Worker.CancellationPending)
                return;
            //Sanity check
            if (Offset < 0)
                return;
            // Offset 0 is the first entry of a folder: report the folder entered.
            if (Offset == 0)
                Worker.ReportProgress(0, Path);
            // Example: sector 264 with SectorSize 2048 and bigOffset 0 gives 540672; a Left of 3
            // puts that child at 540672 + 12.
            ulong TotalOffset = Convert.ToUInt64((Sector * SectorSize) + bigOffset);
            ushort Left = Reader.ReadInt16Long(Convert.ToInt64(TotalOffset) + Offset + LEFT_OFFSET);
            ushort Right = Reader.ReadInt16Long(Convert.ToInt64(TotalOffset) + Offset + RIGHT_OFFSET);
            // The left subtree is visited before this entry's own fields are read, so the lists
            // follow tree order.
            if (Left != 0)
                Parse(Reader, Sector, Left * DWORD_SIZE, Path);
            byte Attribute = Reader.ReadByte(Convert.ToInt64(TotalOffset) + Offset + ATTRIBUTE_OFFSET);
            byte FileNameSize = Reader.ReadByte(Convert.ToInt64(TotalOffset) + Offset + FILENAME_SIZE_OFFSET);
            byte[] Name = Reader.ReadBytes(FileNameSize, Convert.ToInt64(TotalOffset) + Offset + FILENAME_OFFSET);
            string FileName = Encoding.UTF8.GetString(Name);
            // A padding entry stops here, after its left subtree, and its right link is not
            // followed.
            if ((Attribute == PAD_BYTE) && (FileNameSize == PAD_BYTE))
                return;
            int EntrySector = Reader.ReadInt32(Convert.ToInt64(TotalOffset) + Offset + TOC_SECTOR_OFFSET);
            long Lenght = Reader.ReadInt32LELong(Convert.ToInt64(TotalOffset) + Offset + FILESIZE_OFFSET);
            xISOFile File = new xISOFile(FileName, EntrySector, SectorSize, Lenght, Attribute, Path);

            // A folder is listed, then its own table at EntrySector is parsed from offset 0 with
            // "FileName/" added to the path.
            if ((Attribute == ATTRIBUTE_DIR_A) || (Attribute == ATTRIBUTE_DIR_B))
            {
                LSDirs.Add(File);
                // Recursive call if part on the list directories
                Parse(Reader, EntrySector, 0, Path + FileName + "/");
            }
            else
            {
                LSFiles.Add(File);
            }

            if (Right != 0)
                Parse(Reader, Sector, Right * DWORD_SIZE, Path);
        }


        /// <summary>
        /// Lists are reset inside Worker_DoWork, not here.
        /// </summary>
        public void Start()
        {
            if (!Worker.IsBusy)
            {
                Worker.RunWorkerAsync();
            }

        }

    }
}

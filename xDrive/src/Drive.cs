using System;
using System.IO;
using xIso;

namespace xDrive
{
    /// <summary>
    /// Lit un disque XGD dans un lecteur DVD, le liste et l'extrait. Un disque a la même
    /// structure que son image : le travail est confié à xIso.Iso, lu par le chemin du
    /// périphérique (/dev/sr0 sous Linux), et ses résultats sont rendus dans les types xDrive.
    /// Sans lecteur sur la machine, le chemin d'un fichier image tient lieu de périphérique.
    /// </summary>
    public class Drive
    {
        #region "   Declarations "

        private const int SECTOR_SIZE = 0x800;

        private readonly Iso mIso = new Iso();

        #endregion

        #region "   Events "
        public event ListXGDProgressEventHandler ProgressList;
        public event ListXGDFinishEventHandler FinishList;
        public event ExtractXGDProgressHandler ProgressExtract;
        public event EventHandler FinishExtract;
        public event EventHandler FinishPrepareCopy;
        public event ExtractXGDProgressFileHandler FileExtracted;
        public event ExtractXGDProgressSpeedWrite Speed;
        #endregion

        public Drive()
        {
            mIso.ProgressList += mIso_ProgressList;
            mIso.FinishList += mIso_FinishList;
            mIso.ProgressExtract += mIso_ProgressExtract;
            mIso.FinishExtract += mIso_FinishExtract;
            mIso.FinishPrepareCopy += mIso_FinishPrepareCopy;
            mIso.FileExtracted += mIso_FileExtracted;
            mIso.Speed += mIso_Speed;
        }

        /// <summary>
        /// Only valid once FinishPrepareCopy has been raised.
        /// </summary>
        public int TotalFiles
        {
            get { return mIso.TotalFiles; }
        }

        #region "   Core "

        /// <summary>
        /// Returns false when the device can't be read or the disc holds no XGD descriptor;
        /// otherwise the results arrive through FinishList.
        /// </summary>
        public bool Open(string DevicePath)
        {
            try
            {
                return mIso.Open(DevicePath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public void Extract(xDriveFile[] xFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            mIso.Extract(ToIso(xFiles), DirectoryOut, ExtractSystemUpdate);
        }

        public void ExtractFTP(string FTPServer, int FTPPort, string FTPUser, string FTPPassword, xDriveFile[] xFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            mIso.ExtractFTP(FTPServer, FTPPort, FTPUser, FTPPassword, ToIso(xFiles), DirectoryOut, ExtractSystemUpdate);
        }

        public void CancelExtractLocal()
        {
            mIso.CancelExtractLocal();
        }

        public void CancelExtractFTP()
        {
            mIso.CancelExtractFTP();
        }

        private static xISOFile[] ToIso(xDriveFile[] xFiles)
        {
            return Array.ConvertAll(xFiles, f => new xISOFile(f.Name, f.SectorStart, SECTOR_SIZE, f.Lenght, f.Attribute, f.Path));
        }

        private static xDriveFile[] ToDrive(xISOFile[] xFiles)
        {
            return Array.ConvertAll(xFiles, f => new xDriveFile(f.Name, f.SectorStart, SECTOR_SIZE, f.Lenght, f.Attribute, f.Path));
        }

        #endregion

        #region "   Iso Events "

        private void mIso_ProgressList(object sender, string FileName)
        {
            if (ProgressList != null)
                ProgressList(this, FileName);
        }

        private void mIso_FinishList(object sender, xISOResult Results)
        {
            if (FinishList != null)
                // A listing that failed or was cancelled has no lists, and no result either.
                FinishList(this, Results.listFiles == null ? default(xDriveResult)
                    : new xDriveResult(ToDrive(Results.listFiles), ToDrive(Results.listDirectories), Results.mediaID, Results.XGDType));
        }

        private void mIso_ProgressExtract(object sender, xIso.ExtractXGDProgressArgs e)
        {
            if (ProgressExtract != null)
            {
                ProgressExtract(this, new ExtractXGDProgressArgs
                {
                    FileName = e.FileName,
                    FileSize = e.FileSize,
                    FileSizeCopied = e.FileSizeCopied,
                    FilePercent = e.FilePercent,
                    TotalPercent = e.TotalPercent,
                    TotalFiles = e.TotalFiles,
                    TotalSizeCopied = e.TotalSizeCopied,
                    TotalSize = e.TotalSize
                });
            }
        }

        private void mIso_FinishExtract(object sender, EventArgs e)
        {
            if (FinishExtract != null)
                FinishExtract(this, e);
        }

        private void mIso_FinishPrepareCopy(object sender, EventArgs e)
        {
            if (FinishPrepareCopy != null)
                FinishPrepareCopy(this, e);
        }

        private void mIso_FileExtracted(object sender, int FileNumber)
        {
            if (FileExtracted != null)
                FileExtracted(this, FileNumber);
        }

        private void mIso_Speed(object sender, string FileSpeed)
        {
            if (Speed != null)
                Speed(this, FileSpeed);
        }

        #endregion
    }
}

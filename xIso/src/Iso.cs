/*
 * Front end to an Xbox disc image. Open finds the game partition by probing for the 20-byte media
 * descriptor at three known offsets. It then records the partition base, image path, type label
 * and media ID, reads the root sector, and starts a background listing whose result comes back
 * through FinishList. Extract and ExtractFTP hand the stored path and base to a local or FTP
 * extraction worker, and the worker events subscribed here are re-raised from this object. The
 * image state lives in static fields, so all instances share the most recently opened image, and
 * extraction does nothing until an Open has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using xIso.IO;
using System.IO;
using xIso.Core;

namespace xIso
{
    public class Iso
    {
        #region "   Declarations "

        // Offset "GamePartition"
        private const int XGD_GP = 0x18300000;
        /// <summary>
        /// Open stores the matching partition base in bigOffset, and the descriptor, header and
        /// extraction offsets are all counted from it.
        /// </summary>
        private const int XGD2_GP = 0xFD90000;
        private const int XGD3_GP = 0x2080000;

        // Media ID "GlobalData" offset
        private const int XGD2_MEDIA = 0xFD8FC60;
        /// <summary>
        /// Where the media ID bytes are read for XGD2 and XGD3; XGD has no such offset and gets a
        /// fixed ID instead.
        /// </summary>
        private const int XGD3_MEDIA = 0x2077C60;

        // Header Offset 
        private const int HEADER_OFFSET = 0x10000;

        // Header Data Length
        private const int HEADER_DATA_LENGHT = 0x14;

        private const int TOC_SECTOR_OFFSET = 4;

        /// <summary>
        /// Root directory sector, set by ReadHeader and handed to the listing worker.
        /// </summary>
        private static int RootSector;
        /// <summary>
        /// Fixed at 0x800 (2048) bytes by ReadHeader.
        /// </summary>
        private static int SectorSize;

        /// <summary>
        /// Base of the game partition for the opened image. It stays 0 until the first Open that
        /// recognises an image, and Extract and ExtractFTP return at once while it is 0.
        /// </summary>
        private static int bigOffset;

        // Descriptor
        private const string DESCRIPTOR = "MICROSOFT*XBOX*MEDIA";

        private static List<xISOFile> LSFiles;
        private static List<xISOFile> LSDirs;
        private static string IsoPath;

        private enum iType { XGD, XGD2, XGD3, Unknown }

        /// <summary>
        /// Kept here because the listing result is stamped with them only when listing finishes.
        /// </summary>
        private static string MediaID;
        private static string XGDTYPE;

        /// <summary>
        /// The latest worker of each kind; a new call replaces it, so the Cancel methods reach only
        /// the most recent one.
        /// </summary>
        private xIso.Core.ListXGDAsync mListXGD;
        private xIso.Core.ExtractXGDLocalAsync mExtractXGD;
        private xIso.Core.ExtractXGDFTPAsync mExtractFTPXGD;

        #endregion

        #region "   Events "
        public event ListXGDProgressEventHandler ProgressList;
        public event ListXGDFinishEventHandler FinishList;
        public event ExtractXGDProgressHandler ProgressExtract;
        // FinishExtract hands on the worker's RunWorkerCompletedEventArgs: Error is set when the
        // extraction failed.
        public event EventHandler FinishExtract;
        public event ExtractXGDProgressFileHandler FileExtracted;
        public event EventHandler FinishPrepareCopy;
        public event ExtractXGDProgressSpeedWrite Speed;
        #endregion



        #region "   Raise Events "

        /// <summary>
        /// Each raiser checks for subscribers first, so a worker notice with nobody listening is
        /// dropped instead of throwing.
        /// </summary>
        private void OnSpeed(string e)
        {
            if (Speed != null)
            {
                Speed(this, e);
            }
        }

        private void OnFileExtracted(int e)
        {
            if (FileExtracted != null)
            {
                FileExtracted(this, e);
            }
        }

        private void OnFinishPrepareCopy()
        {
            if (FinishPrepareCopy != null)
            {
                FinishPrepareCopy(this, new EventArgs());
            }
        }

        private void OnProgressExtract(ExtractXGDProgressArgs e)
        {
            if (ProgressExtract != null)
            {
                ProgressExtract(this, e);
            }
        }

        private void OnFinishExtract(EventArgs e)
        {
            if (FinishExtract != null)
            {
                FinishExtract(this, e);
            }
        }

        private void OnProgressList(string e)
        {
            if (ProgressList != null)
            {
                ProgressList(this, e);
            }
        }

        private void OnFinishList(xISOResult e)
        {
            if (FinishList != null)
            {
                FinishList(this, e);
            }
        }
        #endregion

        #region "   Core "

        /// <summary>
        /// Reads the 20 bytes at partition base + 0x10000 where the descriptor is expected. If the
        /// image is shorter than that, the read yields fewer bytes, the text cannot match, and
        /// GetType moves on. Only the read is inside the try, so a failure to open the file
        /// propagates.
        /// </summary>
        private static byte[] ReadDescriptor(string ISOPath, int Position)
        {
            byte[] readBytes = null;
            xIso.IO.BinaryReader bReader = new xIso.IO.BinaryReader(File.OpenRead(ISOPath), xIso.IO.Endian.Big);
            try
            {
                readBytes = bReader.ReadBytes(HEADER_DATA_LENGHT, Position + HEADER_OFFSET);
            }
            catch { }
            bReader.Close();
            return readBytes;
        }

        /// <summary>
        /// The little-endian Int32 stored right after the descriptor is taken as the root sector.
        /// </summary>
        private static void ReadHeader(string ISOPath, int Position)
        {
            xIso.IO.BinaryReader bReader = new xIso.IO.BinaryReader(File.OpenRead(ISOPath), xIso.IO.Endian.Little);
            RootSector = bReader.ReadInt32(Position);
            SectorSize = 0x800;
            bReader.Close();
        }

        /// <summary>
        /// Probes XGD2, then XGD3, then XGD; the first offset whose bytes spell the descriptor
        /// decides the type.
        /// </summary>
        private static iType GetType(string ISOPath)
        {
            iType retType = iType.Unknown;
            if (Encoding.UTF8.GetString(ReadDescriptor(ISOPath, XGD2_GP)) == DESCRIPTOR)
            {
                retType = iType.XGD2;
            }
            else if (Encoding.UTF8.GetString(ReadDescriptor(ISOPath, XGD3_GP)) == DESCRIPTOR)
            {
                retType = iType.XGD3;
            }
            else if (Encoding.UTF8.GetString(ReadDescriptor(ISOPath, XGD_GP)) == DESCRIPTOR)
            {
                retType = iType.XGD;
            }
            return retType;
        }

        /// <summary>
        /// Returns false without touching the stored path, partition base or media ID when no
        /// descriptor is found. Otherwise it returns true as soon as the listing has started,
        /// before any result exists.
        /// </summary>
        public bool Open(string ISOPath)
        {
            int mediaOffset = 0;
            LSFiles = new List<xISOFile>();
            LSDirs = new List<xISOFile>();
            iType xisoType = GetType(ISOPath);
            XGDTYPE = "Inconnu";
            switch (xisoType)
            {
                case iType.XGD2:
                    bigOffset = XGD2_GP;
                    mediaOffset = XGD2_MEDIA;
                    XGDTYPE = "XGD2";
                    break;
                case iType.XGD3:
                    bigOffset = XGD3_GP;
                    mediaOffset = XGD3_MEDIA;
                    XGDTYPE = "XGD3";
                    break;
                case iType.XGD:
                    bigOffset = XGD_GP;
                    // -9 is only a marker checked below to skip the media ID read; it is never
                    // used as an offset.
                    mediaOffset = -9;
                    XGDTYPE = "XGD";
                    break;
            }
            if (xisoType == iType.Unknown)
            {
                return false;
            }
            // Set only for a recognised image, so that it always goes with bigOffset.
            IsoPath = ISOPath;
            if (mediaOffset != -9)
            {
                MediaID = GetMediaID(ISOPath, mediaOffset);
            }
            else
            { // Xbox Original XGD
                MediaID = "XBOX";
            }
            // Points at the Int32 just past the 20-byte descriptor; for XGD3 that is 0x2080000 +
            // 0x10000 + 0x14 = 0x2090014.
            ReadHeader(ISOPath, bigOffset + HEADER_OFFSET + HEADER_DATA_LENGHT);
            // Handlers are attached before Start, so notices raised once the worker runs reach
            // them.
            mListXGD = new xIso.Core.ListXGDAsync(ISOPath, bigOffset, RootSector, SectorSize);
            mListXGD.Progress += new ListXGDProgressEventHandler(mListXGD_Progress);
            mListXGD.Finish += new xIso.ListXGDFinishEventHandler(mListXGD_Finish);
            mListXGD.Start();
            return true;
        }

        /// <summary>
        /// Uses the path and partition base from the last successful Open, not any argument, and
        /// returns silently when nothing has been opened.
        /// </summary>
        public void Extract(xISOFile[] xFiles, string DirectoryOut, Boolean ExtractSystemUpdate = true)
        {
            if (bigOffset == 0) { return; }
            if (String.IsNullOrEmpty(IsoPath)) { return; }
            mExtractXGD = new xIso.Core.ExtractXGDLocalAsync(IsoPath, bigOffset, DirectoryOut, xFiles, ExtractSystemUpdate);
            mExtractXGD.Progress += new ExtractXGDProgressHandler(mExtractXGD_Progress);
            mExtractXGD.Finish += new EventHandler(mExtractXGD_Finish);
            mExtractXGD.FileExtracted += new ExtractXGDProgressFileHandler(mExtractXGD_FileExtracted);
            mExtractXGD.FinishPrepareCopy += new EventHandler(mExtractXGD_FinishPrepareCopy);
            mExtractXGD.Start();
        }

        /// <summary>
        /// Filled from the worker just before FinishPrepareCopy is raised, so handlers of that
        /// event can read the file count.
        /// </summary>
        public int TotalFiles { get; set; }

        private void mExtractXGD_FinishPrepareCopy(object sender, EventArgs e)
        {
            TotalFiles = mExtractXGD.TotalFiles;
            OnFinishPrepareCopy();
        }

        private void mExtractXGD_FileExtracted(object sender, int FileNumber)
        {
            OnFileExtracted(FileNumber);
        }


        /// <summary>
        /// Same guards and flow as Extract, with the FTP server settings handed to the worker and
        /// its Speed notices re-raised as well.
        /// </summary>
        public void ExtractFTP(string FTPServer, int FTPPort, string FTPUser, string FTPPassword, xISOFile[] xFiles, string DirectoryOut, Boolean ExtractSystemUpdate = true)
        {
            if (bigOffset == 0) { return; }
            if (String.IsNullOrEmpty(IsoPath)) { return; }
            mExtractFTPXGD = new xIso.Core.ExtractXGDFTPAsync(FTPServer, FTPUser, FTPPassword, FTPPort, IsoPath, bigOffset, DirectoryOut, xFiles, ExtractSystemUpdate);
            mExtractFTPXGD.Progress += new ExtractXGDProgressHandler(mExtractFTPXGD_Progress);
            mExtractFTPXGD.FinishPrepareCopy += new EventHandler(mExtractFTPXGD_FinishPrepareCopy);
            mExtractFTPXGD.Finish += new EventHandler(mExtractFTPXGD_Finish);
            mExtractFTPXGD.FileExtracted += new ExtractXGDProgressFileHandler(mExtractFTPXGD_FileExtracted);
            mExtractFTPXGD.Speed += new ExtractXGDProgressSpeedWrite(mExtractFTPXGD_Speed);
            mExtractFTPXGD.Start();
        }

        private void mExtractFTPXGD_Speed(object sender, string FileSpeed)
        {
            OnSpeed(FileSpeed);
        }

        private void mExtractFTPXGD_FileExtracted(object sender, int FileNumber)
        {
            OnFileExtracted(FileNumber);
        }

        private void mExtractFTPXGD_Finish(object sender, EventArgs e)
        {
            OnFinishExtract(e);
        }

        private void mExtractFTPXGD_FinishPrepareCopy(object sender, EventArgs e)
        {
            TotalFiles = mExtractFTPXGD.TotalFiles;
            OnFinishPrepareCopy();
        }


        private void mExtractFTPXGD_Progress(object sender, ExtractXGDProgressArgs e)
        {
            OnProgressExtract(e);
        }

        /// <summary>
        /// Does nothing when no local extraction has been started.
        /// </summary>
        public void CancelExtractLocal()
        {
            if (mExtractXGD != null)
            {
                mExtractXGD.Cancel();
            }
        }

        /// <summary>
        /// Does nothing when no FTP extraction has been started.
        /// </summary>
        public void CancelExtractFTP()
        {
            if (mExtractFTPXGD != null)
            {
                mExtractFTPXGD.Cancel();
            }
        }

        /// <summary>
        /// Reads 16 bytes at the media offset and keeps the hex of the last four, from index 12:
        /// bytes 0A 1B 2C 3D there give "0A1B2C3D". Any failure, including a read that returns
        /// fewer than 13 bytes, leaves the result empty.
        /// </summary>
        private string GetMediaID(string ISOPath, int mediaOffset)
        {
            string retMediaID = "";
            try
            {
                xIso.IO.BinaryReader btMediaID = new xIso.IO.BinaryReader(File.OpenRead(ISOPath), Endian.Big);
                retMediaID = BitConverter.ToString(btMediaID.ReadBytes(16, mediaOffset), 12).Replace("-", string.Empty);
                btMediaID.Close();
            }
            catch
            { }
            return retMediaID;
        }

        #endregion

        #region "    List Events "

        private void mExtractXGD_Finish(object sender, EventArgs e)
        {
            OnFinishExtract(e);
        }

        private void mExtractXGD_Progress(object sender, ExtractXGDProgressArgs e)
        {
            OnProgressExtract(e);
        }

        /// <summary>
        /// The listing worker is not given type or media ID, so they are filled in here before the
        /// result is passed on. Results is a struct copy, so the changes reach subscribers only
        /// through this call.
        /// </summary>
        private void mListXGD_Finish(object sender, xISOResult Results)
        {
            Results.XGDType = XGDTYPE;
            Results.mediaID = MediaID;
            OnFinishList(Results);
        }

        private void mListXGD_Progress(object sender, string FileName)
        {
            OnProgressList(FileName);
        }

        /// <summary>
        /// Does nothing before the first Open that started a listing.
        /// </summary>
        public void CancelList()
        {
            if (mListXGD != null)
            {
                mListXGD.Cancel();
            }
        }
        #endregion


    }
}

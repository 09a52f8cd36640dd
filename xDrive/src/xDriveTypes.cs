/*
 * Defines the records and callback signatures for listing and extracting disc contents. Each
 * entry's sector span is worked out when it is built. A result gathers the file and directory
 * arrays with their counts and total size. Delegates shape the progress and completion
 * notifications.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace xDrive
{
    public struct xDriveFile
    {
        public long Lenght;
        public long SectorStart;
        public long SectorEnd;
        public long SectorLenght;
        public string Name;
        public byte Attribute;
        public string Path;
        public string FullPath;

        /// <summary>
        /// SectorSize is used only to derive the span and is not stored; a zero SectorSize throws
        /// DivideByZeroException.
        /// </summary>
        public xDriveFile(string Name, long SectorStart, int SectorSize, long Lenght, byte Attriubte, string Path)
        {
            this.Name = Name;
            this.SectorStart = SectorStart;
            this.Lenght = Lenght;
            this.Attribute = Attriubte;
            this.Path = Path;
            // Example: Path "a/" and Name "b" give "a/b/", with the trailing slash included.
            this.FullPath = Path + Name + @"/";
            // Integer division drops the remainder: start 100, size 2048, length 5000 gives
            // 5000/2048 = 2, so SectorEnd is 102 and SectorLenght is 2.
            this.SectorEnd = SectorStart + Lenght / SectorSize;
            this.SectorLenght = SectorEnd - SectorStart;
        }
    }

    public struct xDriveResult
    {
        public xDriveFile[] listFiles;
        public xDriveFile[] listDirectories;
        public long totalSize;
        public int totalDirecories;
        public int totalFiles;
        public string mediaID;
        public string XGDType;

        /// <summary>
        /// Both arrays must be non-null because their Length is read; empty arrays give zero counts
        /// and a totalSize of zero.
        /// </summary>
        public xDriveResult(xDriveFile[] listFiles, xDriveFile[] listDirectories, string mediaID = "", string XGDType = "Inconnu")
        {
            long tmp = 0;
            this.listFiles = listFiles;
            this.listDirectories = listDirectories;
            this.totalFiles = listFiles.Length;
            this.totalDirecories = listDirectories.Length;

            // Only file lengths add to totalSize; directory entries add nothing.
            foreach (xDriveFile file in listFiles)
                tmp += file.Lenght;

            this.totalSize = tmp;

            this.mediaID = mediaID;
            this.XGDType = XGDType;
        }
    }

    /// <summary>
    /// Listing progress passes a name string; the other signatures carry the final result, an args
    /// object, a file number or a speed string.
    /// </summary>
    public delegate void ListXGDProgressEventHandler(object sender, string FileName);
    public delegate void ListXGDFinishEventHandler(object sender, xDriveResult Results);
    public delegate void ExtractXGDProgressHandler(object sender, ExtractXGDProgressArgs e);
    public delegate void ExtractXGDProgressFileHandler(object sender, int FileNumber);
    public delegate void ExtractXGDProgressSpeedWrite(object sender, string FileSpeed);

}

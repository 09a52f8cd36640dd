/*
 * Listing result holding the file and directory arrays. It adds counts and a total byte size
 * derived from them, plus the type label and media ID.
 */
namespace xIso
{
    public struct xISOResult
    {
        public xISOFile[] listFiles;
        public xISOFile[] listDirectories;
        public long totalSize;
        public int totalDirecories;
        public int totalFiles;
        public string mediaID;
        public string XGDType;
        /// <summary>
        /// Both arrays must be non-null, since their Length is read. totalSize adds file lengths
        /// only, so files of 100 and 250 bytes give 350 whatever the directories hold.
        /// </summary>
        public xISOResult(xISOFile[] listFiles, xISOFile[] listDirectories, string mediaID = "", string XGDType = "Inconnu")
        {
            long totSize = 0;
            this.listFiles = listFiles;
            this.listDirectories = listDirectories;
            totalFiles = listFiles.Length;
            totalDirecories = listDirectories.Length;
            foreach (xISOFile xFile in listFiles)
            {
                totSize += xFile.Lenght;
            }
            totalSize = totSize;
            this.mediaID = mediaID;
            this.XGDType = XGDType;
        }
    }
}

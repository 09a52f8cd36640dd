/*
 * Holds the figures for one extraction progress update: the current file's name, size, copied
 * bytes and percent, plus run-wide totals, all as settable properties.
 */
namespace xDrive
{
    public class ExtractXGDProgressArgs
    {
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public long FileSizeCopied { get; set; }
        public int FilePercent { get; set; }
        public int TotalPercent { get; set; }
        public int TotalFiles { get; set; }
        public long TotalSizeCopied { get; set; }
        public long TotalSize { get; set; }
    }
}

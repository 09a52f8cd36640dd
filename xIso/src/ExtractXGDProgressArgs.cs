using System;

namespace xIso
{
    /// <summary>
    /// Progress snapshot for extraction; each percent is an integer value.
    /// </summary>
    public class ExtractXGDProgressArgs
    {
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public long FileSizeCopied { get; set; }
        public Int32 FilePercent { get; set; }
        public Int32 TotalPercent { get; set; }
        public Int32 TotalFiles { get; set; }
        public long TotalSizeCopied { get; set; }
        public long TotalSize { get; set; }

        /// <summary>
        /// Each report hands on a copy, so the worker can go on filling its own while the form
        /// reads it.
        /// </summary>
        internal ExtractXGDProgressArgs Copy()
        {
            return (ExtractXGDProgressArgs)MemberwiseClone();
        }
    }
}

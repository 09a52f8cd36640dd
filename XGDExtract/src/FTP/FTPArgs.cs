/*
 * Progress values that the upload and download workers report for each block.
 */
namespace XGD.Extract.FTP
{
    public class FTPArgs
    {
        public string Name;
        public int Percent;
        public int FileNumber;
        public int FileTotal;
    }
}

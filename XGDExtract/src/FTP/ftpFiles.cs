namespace XGD.Extract.FTP
{
    /// <summary>
    /// Entrée du serveur FTP ; le FullPath d'un dossier se termine par "/".
    /// </summary>
    public class ftpFiles
    {
        public string Name;
        public string FullPath;
        public bool isDir;
        public long Size;
    }
}

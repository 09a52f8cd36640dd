namespace XGD.Extract.IO
{
    /// <summary>
    /// Fichier à transférer : FullPath est son dossier local, PathParent son dossier distant
    /// à télécharger, PathRemote le dossier distant où l'importer.
    /// </summary>
    public class localFiles
    {
        public string Name;
        public string FullPath;
        public string PathParent;
        public string PathRemote;
        public long Size;
    }
}

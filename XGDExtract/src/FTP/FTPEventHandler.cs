namespace XGD.Extract.FTP
{
    /// <summary>
    /// Progression d'un transfert FTP.
    /// </summary>
    public delegate void FTPEventHandler(object sender, FTPArgs e);

    /// <summary>
    /// Nom du fichier ou chemin du dossier effacé.
    /// </summary>
    public delegate void FTPDeleteEventHandler(object sender, string Name);
}

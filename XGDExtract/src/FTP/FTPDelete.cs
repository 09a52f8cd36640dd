using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Efface les fichiers et dossiers choisis sur le serveur FTP, affiche chaque nom effacé et se
    /// ferme à la fin, après avoir montré l'erreur qui l'a arrêté s'il y en a une.
    /// </summary>
    public class FTPDelete : FTPWaiting
    {
        private AsyncDelete mDelete;

        public FTPDelete(LibFTP.FtpClient Client, ftpFiles[] _ftpFiles)
        {
            this.Text = " Effacement en cours...";
            mDelete = new AsyncDelete(Client, _ftpFiles);
            mDelete.ProgressDeleteFile += mDelete_Progress;
            mDelete.ProgressDeleteDirectory += mDelete_Progress;
            mDelete.Finish += mDelete_Finish;
            this.Shown += FTPDelete_Shown;
        }

        private void FTPDelete_Shown(object sender, EventArgs e)
        {
            mDelete.Run();
        }

        private void mDelete_Progress(object sender, string Name)
        {
            labelWaiting.Text = "Effacé : " + Name;
        }

        private void mDelete_Finish(object sender, EventArgs e)
        {
            Exception error = ((AsyncCompletedEventArgs)e).Error;
            if (error != null)
                MessageBox.Show(error.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            CloseMe();
        }
    }
}

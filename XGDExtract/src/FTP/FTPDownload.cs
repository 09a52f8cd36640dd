/*
 * Runs a download in the shared transfer window: AsyncDownload events feed the base progress and
 * finish handlers, and the base calls StartTransfer when the window is shown and CancelTransfer on
 * Annuler.
 */
using XGD.Extract.IO;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Télécharge les fichiers choisis dans leurs dossiers locaux.
    /// </summary>
    public class FTPDownload : FTPTransfer
    {
        private AsyncDownload mDownload = new AsyncDownload();
        private localFiles[] _localFiles;

        public FTPDownload(localFiles[] _localFiles)
        {
            // Kept until the window is shown, because nothing starts in the constructor.
            this._localFiles = _localFiles;
            this.Text = " Téléchargement FTP";
            mDownload.DownloadProgress += Transfer_Progress;
            mDownload.DownloadFinish += Transfer_Finish;
        }

        protected override void StartTransfer()
        {
            mDownload.Start(_localFiles);
        }

        protected override void CancelTransfer()
        {
            mDownload.Cancel();
        }
    }
}

/*
 * Runs an upload in the shared transfer window: AsyncUpload events drive the base progress display
 * and closing, while the base calls StartTransfer when the window appears and CancelTransfer on
 * Annuler.
 */
using XGD.Extract.IO;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Importe les fichiers choisis dans leurs dossiers distants.
    /// </summary>
    public class FTPUpload : FTPTransfer
    {
        private AsyncUpload mUpload = new AsyncUpload();
        private localFiles[] _localFiles;

        public FTPUpload(localFiles[] _localFiles)
        {
            this._localFiles = _localFiles;
            this.Text = " Importation FTP";
            // Hooked up here, so both handlers are in place before Start can run from the Shown
            // event.
            mUpload.UploadProgress += Transfer_Progress;
            mUpload.UploadFinish += Transfer_Finish;
        }

        protected override void StartTransfer()
        {
            mUpload.Start(_localFiles);
        }

        protected override void CancelTransfer()
        {
            mUpload.Cancel();
        }
    }
}

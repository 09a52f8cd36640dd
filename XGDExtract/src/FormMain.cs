/*
 * Main window that lists an XGD image or drive and launches extraction. Opening calls Open on the
 * long-lived Iso or Drive instance. Their ProgressList events update labelProgress. The FinishList
 * handlers either clear the view through ShowFailure, or store the file array, set isDrive and
 * fill the list through ShowList, which enables the two extract buttons. The extract handlers then
 * hand the stored array of the last successful source, with a fresh Iso or Drive, to a local or
 * FTP extraction window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using xIso;
using xIso.Core;
using xDrive;
using XGD.Extract.FTP;

namespace XGD.Extract
{
    /// <summary>
    /// Fenêtre principale : ouvre une image ou un lecteur, en affiche la liste et lance
    /// l'extraction en local ou vers le FTP, ou l'explorateur FTP.
    /// </summary>
    public partial class FormMain : Form
    {
        #region Fields

        private xIso.Iso mIso = new xIso.Iso();

        private xDrive.Drive mDrive = new xDrive.Drive();

        /// <summary>
        /// Filled only by a successful image listing, and read by the extract handlers when isDrive
        /// is false.
        /// </summary>
        private xISOFile[] mISOFiles;

        /// <summary>
        /// Counterpart of mISOFiles for the drive, used when isDrive is true.
        /// </summary>
        private xDriveFile[] mDriveFiles;

        /// <summary>
        /// La source est la dernière ouverte, l'image ou le lecteur.
        /// </summary>
        private bool isDrive;

        #endregion Fields

        public FormMain()
        {
            InitializeComponent();
            // Both sources share one progress handler, but each has its own finish handler because
            // their result types differ.
            mIso.ProgressList += Source_ProgressList;
            mIso.FinishList += mIso_FinishList;
            mDrive.ProgressList += Source_ProgressList;
            mDrive.FinishList += mDrive_FinishList;
        }

        #region Open

        private void buttonOpenISO_Click(object sender, EventArgs e)
        {
            OpenFileDialog oF = new OpenFileDialog();
            oF.Title = "Ouvrir une image XGD";
            oF.Filter = "Images (*.iso)|*.iso|Tous les fichiers (*.*)|*.*";
            if (oF.ShowDialog(this) == DialogResult.OK)
            {
                OpenISO(oF.FileName);
            }
        }

        internal void OpenISO(string ISOPath)
        {
            // A false return means Open failed at once; otherwise the outcome arrives later
            // through mIso_FinishList, which can still report failure.
            if (!mIso.Open(ISOPath))
            {
                MessageBox.Show("Image non reconnue.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonReadDrive_Click(object sender, EventArgs e)
        {
            if (!mDrive.Open(textBoxDevice.Text))
            {
                MessageBox.Show("Disque non reconnu.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Source_ProgressList(object sender, string FileName)
        {
            labelProgress.Text = "Lecture : " + FileName;
        }

        private void mIso_FinishList(object sender, xISOResult Results)
        {
            // A null listFiles is the failure signal: isDrive and mISOFiles keep their old values,
            // and the extract buttons are disabled instead.
            if (Results.listFiles == null)
            {
                ShowFailure("Image non reconnue.");
                return;
            }
            // isDrive is set only on success, so it always names the source whose array the
            // extract handlers will read.
            isDrive = false;
            mISOFiles = Results.listFiles;
            ShowList(Results.XGDType, Results.mediaID, Results.totalFiles, Results.totalDirecories, Results.totalSize,
                Array.ConvertAll(Results.listFiles, f => FileItem(f.Path + f.Name, f.Lenght)));
        }

        private void mDrive_FinishList(object sender, xDriveResult Results)
        {
            if (Results.listFiles == null)
            {
                ShowFailure("Disque non reconnu.");
                return;
            }
            isDrive = true;
            mDriveFiles = Results.listFiles;
            ShowList(Results.XGDType, Results.mediaID, Results.totalFiles, Results.totalDirecories, Results.totalSize,
                Array.ConvertAll(Results.listFiles, f => FileItem(f.Path + f.Name, f.Lenght)));
        }

        private void ShowList(string XGDType, string mediaID, int totalFiles, int totalDirectories, long totalSize, ListViewItem[] Items)
        {
            labelProgress.Text = "";
            labelInfo.Text = String.Format("Type : {0}    Media ID : {1}    Fichiers : {2}    Dossiers : {3}    Taille : {4}",
                XGDType, mediaID, totalFiles, totalDirectories, Tools.FormatSizeBinary(totalSize, 2));
            listViewFiles.Items.Clear();
            listViewFiles.Items.AddRange(Items);
            // Both extract buttons start disabled in the designer and become usable only once a
            // list is shown.
            buttonExtractLocal.Enabled = true;
            buttonExtractFTP.Enabled = true;
        }

        /// <summary>
        /// A listing that failed leaves nothing to extract: the source now read is no longer the
        /// one the last list came from.
        /// </summary>
        private void ShowFailure(string Message)
        {
            labelProgress.Text = "";
            labelInfo.Text = "";
            listViewFiles.Items.Clear();
            buttonExtractLocal.Enabled = false;
            buttonExtractFTP.Enabled = false;
            MessageBox.Show(Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static ListViewItem FileItem(string Name, long Size)
        {
            return new ListViewItem(new string[] { Name, Tools.FormatSizeBinary(Size, 2) });
        }

        #endregion Open

        #region Extract

        // Iso garde une seule image pour toutes ses instances : chaque extraction a son instance,
        // que seule sa fenêtre écoute.

        private void buttonExtractLocal_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dS = new FolderBrowserDialog();
            dS.Description = "Dossier de destination";
            dS.ShowNewFolderButton = true;
            if (dS.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string DirectoryOut = dS.SelectedPath;
            // Adds a trailing separator when it is missing, so C:\Out becomes C:\Out\ while C:\ is
            // left as it is; an empty path gives -1 on both sides and stays empty.
            if (DirectoryOut.LastIndexOf(Path.DirectorySeparatorChar) != DirectoryOut.Length - 1)
            {
                DirectoryOut = DirectoryOut + Path.DirectorySeparatorChar;
            }
            // The choice follows isDrive, so the file array and the reader type always match the
            // last successful listing.
            FormExtractLocal fE = isDrive
                ? new FormExtractLocal(new xDrive.Drive(), mDriveFiles, DirectoryOut, checkBoxSystemUpdate.Checked)
                : new FormExtractLocal(new xIso.Iso(), mISOFiles, DirectoryOut, checkBoxSystemUpdate.Checked);
            fE.ShowDialog(this);
        }

        private void buttonExtractFTP_Click(object sender, EventArgs e)
        {
            FTPExplorer fE = new FTPExplorer(true);
            fE.ShowDialog(this);
            // A null lastcurrentDir after the explorer closes means no target folder was taken, so
            // nothing is extracted.
            if (fE.lastcurrentDir == null)
            {
                return;
            }
            FormExtractFTP fX = isDrive
                ? new FormExtractFTP(new xDrive.Drive(), mDriveFiles, fE.lastcurrentDir, checkBoxSystemUpdate.Checked)
                : new FormExtractFTP(new xIso.Iso(), mISOFiles, fE.lastcurrentDir, checkBoxSystemUpdate.Checked);
            fX.ShowDialog(this);
        }

        private void buttonExplorer_Click(object sender, EventArgs e)
        {
            // Opened with the parameterless constructor, unlike the folder-picking call above, and
            // its result is not read.
            new FTPExplorer().ShowDialog(this);
        }

        #endregion Extract
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Fenêtre commune au téléchargement et à l'importation : lance le transfert à l'affichage,
    /// montre la progression de chaque fichier, l'annule sur demande et se ferme à la fin, après
    /// avoir montré l'erreur qui l'a arrêté s'il y en a une.
    /// </summary>
    public partial class FTPTransfer : Form
    {
        protected FTPTransfer()
        {
            InitializeComponent();
        }

        protected virtual void StartTransfer() { }

        protected virtual void CancelTransfer() { }

        private void FTPTransfer_Shown(object sender, EventArgs e)
        {
            StartTransfer();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CancelTransfer();
        }

        protected void Transfer_Progress(object sender, FTPArgs e)
        {
            labelFile.Text = "Fichier : " + e.Name;
            progressBarExFile.Value = e.Percent;
            labelFileNumber.Text = e.FileNumber + "/" + e.FileTotal;
        }

        protected void Transfer_Finish(object sender, EventArgs e)
        {
            Exception error = ((AsyncCompletedEventArgs)e).Error;
            if (error != null)
                MessageBox.Show(error.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Close();
        }
    }
}

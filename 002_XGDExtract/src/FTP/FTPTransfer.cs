using System;
using System.Windows.Forms;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Fenêtre commune au téléchargement et à l'importation : lance le transfert à l'affichage,
    /// montre la progression de chaque fichier, l'annule sur demande et se ferme à la fin.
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
            Close();
        }
    }
}

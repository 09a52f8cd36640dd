using System.Windows.Forms;

namespace XGD.Extract.FTP
{
    /// <summary>
    /// Affichée pendant la lecture d'un dossier du serveur FTP.
    /// </summary>
    public partial class FTPWaiting : Form
    {
        public FTPWaiting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appelée quand la liste du dossier est prête.
        /// </summary>
        public void CloseMe()
        {
            Close();
        }
    }
}

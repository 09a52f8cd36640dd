using System;
using System.Windows.Forms;

namespace XGD.Extract
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée du programme : la fenêtre principale.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}

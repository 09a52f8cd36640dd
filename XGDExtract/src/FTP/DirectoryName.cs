/*
 * A small dialog that asks for a directory name; OK keeps a non-empty entry in DirName and closes
 * the dialog.
 */
using System;
using System.Windows.Forms;

namespace XGD.Extract.FTP
{
    public partial class DirectoryName : Form
    {
        /// <summary>
        /// Stays null if the dialog closes without a valid OK.
        /// </summary>
        public string DirName;

        public DirectoryName()
        {
            InitializeComponent();
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxName.Text))
            {
                MessageBox.Show("Not valid name", "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DirName = textBoxName.Text;
            Close();
        }
    }
}

/*
 * Shows progress while files from either a disc drive or an ISO image are sent to an FTP server.
 * Each source constructor records which source is active and stores the file list and target
 * directory. It then attaches this form's handlers to that source's events. The Shown handler
 * starts the upload with the server, port, user and password held in Options. The source reports
 * back through events: FinishPrepareCopy supplies the file total and relabels the window,
 * ProgressExtract, FileExtracted and Speed refresh the bars and labels, and FinishExtract reports
 * the outcome and closes the form. Cancel forwards to the source's FTP cancel method.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using xIso;
using xDrive;
using XGD.Extract.Core;
using xIso.Core;

namespace XGD.Extract
{
    public partial class FormExtractFTP : Form
    {
        #region Constants

        /// <summary>
        /// Window class style bit OR'd into ClassStyle by the CreateParams override; 512 is the
        /// Win32 CS_NOCLOSE style, which disables the title-bar close button, so the dialog is left
        /// through Cancel or by completion.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 512;

        #endregion Constants

        #region Fields

        /// <summary>
        /// The two source constructors set exactly one of isISO and isDrive to true. The
        /// parameterless constructor leaves both false, so Shown starts nothing and Cancel does
        /// nothing.
        /// </summary>
        private bool isISO;

        private bool isDrive;

        private xIso.Iso _Iso;

        private xDrive.Drive _Drive;

        private xDrive.xDriveFile[] _xDriveFiles;

        private xISOFile[] _xISOFiles;

        /// <summary>
        /// Target directory handed unchanged to ExtractFTP when the form is shown.
        /// </summary>
        private string DirectoryOut;

        private bool ExtractSystemUpdate;

        /// <summary>
        /// Completion messages shown so far. FinishExtract shows its message box only while this is
        /// 0, so a repeated completion event still closes the form but shows no second box.
        /// </summary>
        private int count;

        /// <summary>
        /// Stays 0 until FinishPrepareCopy copies the source's total, so a FileExtracted event
        /// arriving earlier would display, for example, 3/0.
        /// </summary>
        private int TotalFiles;

        #endregion Fields

        #region Event Handlers

        private void _Drive_Speed(object sender, string FileSpeed)
        {
            this.labelSpeed.Text = FileSpeed;
        }


        private void _Drive_FileExtracted(object sender, int FileNumber)
        {
            this.labelFileExtracted.Text = FileNumber.ToString() + "/" + TotalFiles.ToString();
        }

        /// <summary>
        /// Ends the preparation phase: takes the file total from the drive, resets the counter
        /// label to 0/N, and replaces the preparation captions with the copy-phase titles.
        /// </summary>
        private void _Drive_FinishPrepareCopy(object sender, EventArgs e)
        {
            this.TotalFiles = this._Drive.TotalFiles;
            this.labelFileExtracted.Text = "0/" + TotalFiles.ToString();
            this.Text = " Extraction DVD -> FTP";
            this.groupBoxSingle.Text = "Copie en cours...";
            this.groupBoxTotal.Text = "Progression générale...";
        }

        /// <summary>
        /// The args must be an AsyncCompletedEventArgs or the cast throws. A null Error gives the
        /// completion text with the information icon; otherwise the exception's message is shown
        /// with the error icon.
        /// </summary>
        private void _Drive_FinishExtract(object sender, EventArgs e)
        {
            if (this.count == 0)
            {
                Exception error = ((AsyncCompletedEventArgs)e).Error;
                MessageBox.Show(
                    error == null ? "Extraction terminée." : error.Message, 
                    "", 
                    MessageBoxButtons.OK, 
                    error == null ? MessageBoxIcon.Asterisk : MessageBoxIcon.Error);
                count++;
            }
            // Runs on every call, including a repeated one after the message has already been
            // shown.
            Close();
        }

        private void _Iso_Speed(object sender, string FileSpeed)
        {
            this.labelSpeed.Text = FileSpeed;
        }

        /// <summary>
        /// With 12 files done out of a stored total of 40, the label reads 12/40.
        /// </summary>
        private void _Iso_FileExtracted(object sender, int FileNumber)
        {
            this.labelFileExtracted.Text = FileNumber.ToString() + "/" + TotalFiles.ToString();
        }

        private void _Iso_FinishPrepareCopy(object sender, EventArgs e)
        {
            this.TotalFiles = this._Iso.TotalFiles;
            this.labelFileExtracted.Text = "0/" + TotalFiles.ToString();
            this.Text = "Extraction ISO -> FTP";
            this.groupBoxSingle.Text = "Copie en cours...";
            this.groupBoxTotal.Text = "Progression générale...";
        }

        /// <summary>
        /// Same completion logic as the drive handler, sharing the same count guard.
        /// </summary>
        private void _Iso_FinishExtract(object sender, EventArgs e)
        {
            if (this.count == 0)
            {
                Exception error = ((AsyncCompletedEventArgs)e).Error;
                MessageBox.Show(
                    error == null ? "Extraction terminée." : error.Message, 
                    "", 
                    MessageBoxButtons.OK, 
                    error == null ? MessageBoxIcon.Asterisk : MessageBoxIcon.Error);
                count++;
            }
            Close();
        }

        /// <summary>
        /// Fills the per-file group (name, copied/size, percent) and the overall group (percent,
        /// copied/size) from one progress event; each size passes through Tools.FormatSizeBinary
        /// with 2 as its second argument.
        /// </summary>
        private void _Iso_ProgressExtract(object sender, xIso.ExtractXGDProgressArgs e)
        {
            this.labelFile.Text = "Fichier : " + e.FileName;
            this.labelSingleSize.Text = Tools.FormatSizeBinary(e.FileSizeCopied, 2) + " / " + Tools.FormatSizeBinary(e.FileSize, 2);
            this.progressBarExSingle.Value = e.FilePercent;
            this.progressBarExTotal.Value = e.TotalPercent;
            this.labelTotalSize.Text = Tools.FormatSizeBinary(e.TotalSizeCopied, 2) + " / " + Tools.FormatSizeBinary(e.TotalSize, 2);
        }
        #endregion Event Handlers

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FormExtractFTP class.
        /// </summary>
        public FormExtractFTP()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the FormExtractFTP class.
        /// </summary>
        /// <param name="_Drive">represents the Drive class.</param>
        /// <param name="_xDriveFiles">represents array of xDriveFiles</param>
        /// <param name="DirectoryOut">represents a String which defines the target directory.</param>
        /// <param name="ExtractSystemUpdate">represents a Boolean which defines if the System
        /// Update must be extracted.</param>
        public FormExtractFTP(xDrive.Drive _Drive, xDrive.xDriveFile[] _xDriveFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            // Drive mode. Handlers are attached before InitializeComponent creates the controls
            // they write to; this ordering works because the upload only starts in the Shown
            // handler.
            this.isDrive = true;
            this.isISO = false;
            this._Drive = _Drive;
            this._xDriveFiles = _xDriveFiles;
            this.DirectoryOut = DirectoryOut;
            this.ExtractSystemUpdate = ExtractSystemUpdate;

            this.InitializeDrive();
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the FormExtractFTP class.
        /// </summary>
        /// <param name="_Iso">represents the Iso class.</param>
        /// <param name="_xISOFiles">represents array of xISOFiles</param>
        /// <param name="DirectoryOut">represents a String which defines the target directory.</param>
        /// <param name="ExtractSystemUpdate">represents a Boolean which defines if the System
        /// Update must be extracted.</param>
        public FormExtractFTP(xIso.Iso _Iso, xIso.xISOFile[] _xISOFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            // Image mode, mirroring the drive constructor with the ISO source and its handlers.
            this.isDrive = false;
            this.isISO = true;
            this._Iso = _Iso;
            this._xISOFiles = _xISOFiles;
            this.DirectoryOut = DirectoryOut;
            this.ExtractSystemUpdate = ExtractSystemUpdate;

            this.InitializeISO();
            this.InitializeComponent();
        }


        /// <summary>
        /// Drive counterpart of _Iso_ProgressExtract, taking the xDrive progress args type instead
        /// of the xIso one.
        /// </summary>
        private void _Drive_ProgressExtract(object sender, xDrive.ExtractXGDProgressArgs e)
        {
            this.labelFile.Text = $"Fichier : {e.FileName}";
            this.labelSingleSize.Text = Tools.FormatSizeBinary(e.FileSizeCopied, 2) + " / " + Tools.FormatSizeBinary(e.FileSize, 2);
            this.progressBarExSingle.Value = e.FilePercent;
            this.progressBarExTotal.Value = e.TotalPercent;
            this.labelTotalSize.Text = Tools.FormatSizeBinary(e.TotalSizeCopied, 2) + " / " + Tools.FormatSizeBinary(e.TotalSize, 2);
        }

        /// <summary>
        /// Subscribes to the drive's extraction events.
        /// </summary>
        private void InitializeDrive()
        {
            this._Drive.ProgressExtract += this._Drive_ProgressExtract;
            this._Drive.FinishExtract += this._Drive_FinishExtract;
            this._Drive.FinishPrepareCopy += this._Drive_FinishPrepareCopy;
            this._Drive.FileExtracted += this._Drive_FileExtracted;
            this._Drive.Speed += this._Drive_Speed;
        }

        /// <summary>
        /// Subscribes to the image's extraction events.
        /// </summary>
        private void InitializeISO()
        {
            this._Iso.ProgressExtract += this._Iso_ProgressExtract;
            this._Iso.FinishExtract += this._Iso_FinishExtract;
            this._Iso.FinishPrepareCopy += this._Iso_FinishPrepareCopy;
            this._Iso.FileExtracted += this._Iso_FileExtracted;
            this._Iso.Speed += this._Iso_Speed;
        }

        #endregion Constructors

        #region Form Events

        /// <summary>
        /// Starts the upload once the form is visible, so every progress control exists before an
        /// event can arrive. The FTP settings are read from Options at this point, not when the
        /// form is built.
        /// </summary>
        private void FormExtractFTP_Shown(object sender, EventArgs e)
        {

            if (this.isISO)
            {
                this._Iso.ExtractFTP(Options.FTPServer, Options.FTPPort, Options.FTPUser,
                    Options.FTPPassword, this._xISOFiles, this.DirectoryOut, ExtractSystemUpdate);
            }
            if (this.isDrive)
            {
                this._Drive.ExtractFTP(Options.FTPServer, Options.FTPPort, Options.FTPUser,
                    Options.FTPPassword, this._xDriveFiles, this.DirectoryOut, ExtractSystemUpdate);
            }
        }

        /// <summary>
        /// Only asks the source to cancel; in this form the window closes only in the FinishExtract
        /// handlers.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (isISO)
            {
                this._Iso.CancelExtractFTP();
            }

            if (isDrive)
            {
                this._Drive.CancelExtractFTP();
            }
        }

        #endregion Form Events
    }
}

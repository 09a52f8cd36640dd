/*
 * Shows progress while files from either a disc drive or an ISO image are extracted into a local
 * directory. Each source constructor records which source is active, stores the file list and
 * output directory, and attaches this form's handlers to that source's events. Showing the form
 * starts the extraction. FinishPrepareCopy supplies the file total and relabels the window,
 * progress and file-count events refresh the bars and labels, and FinishExtract reports the
 * outcome and closes the form. For an image, no Speed handler is attached, so the speed label
 * keeps its empty text.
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
    public partial class FormExtractLocal : Form
    {
        #region Constants

        /// <summary>
        /// Win32 CS_NOCLOSE class style (512), OR'd into ClassStyle by the CreateParams override to
        /// disable the close button, so the window is left through Cancel or by completion.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 512;

        #endregion Constants

        #region Fields

        /// <summary>
        /// The two source constructors set exactly one of isISO and isDrive to true. With the
        /// parameterless constructor both stay false and Shown and Cancel do nothing.
        /// </summary>
        private bool isISO;

        private bool isDrive;

        private xIso.Iso _Iso;

        private xDrive.Drive _Drive;

        private xDrive.xDriveFile[] _xDriveFiles;

        private xISOFile[] _xISOFiles;

        /// <summary>
        /// Output directory passed unchanged to Extract when the form is shown.
        /// </summary>
        private string DirectoryOut;

        private bool ExtractSystemUpdate;

        /// <summary>
        /// Stays 0 until FinishPrepareCopy fills it, so an earlier FileExtracted event would
        /// display, for example, 2/0.
        /// </summary>
        private int TotalFiles;

        /// <summary>
        /// Guards the completion message box so it appears at most once, even if FinishExtract is
        /// raised again.
        /// </summary>
        private int count;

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
        /// Ends the preparation phase: stores the drive's file total, shows 0/N, and swaps the
        /// preparation captions for the copy-phase titles.
        /// </summary>
        private void _Drive_FinishPrepareCopy(object sender, EventArgs e)
        {
            this.TotalFiles = this._Drive.TotalFiles;
            this.labelFileExtracted.Text = "0/" + TotalFiles.ToString();
            this.Text = "Extraction DVD -> local";
            this.groupBoxSingle.Text = "Copie en cours...";
            this.groupBoxTotal.Text = "Progression générale...";
        }

        /// <summary>
        /// The cast requires AsyncCompletedEventArgs and throws otherwise. A null Error shows the
        /// completion text with the information icon; a non-null one shows its message with the
        /// error icon.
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
            // Close is reached on every call, whether or not the message box was shown this time.
            Close();
        }

        private void _Iso_FileExtracted(object sender, int FileNumber)
        {
            // With 7 files done and a total of 30 stored at the end of preparation, the label
            // reads 7/30.
            this.labelFileExtracted.Text = FileNumber.ToString() + "/" + TotalFiles.ToString();
        }

        private void _Iso_FinishPrepareCopy(object sender, EventArgs e)
        {
            this.TotalFiles = this._Iso.TotalFiles;
            this.labelFileExtracted.Text = "0/" + TotalFiles.ToString();
            this.Text = "Extraction ISO -> Locale";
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
        /// One progress event updates both groups: the current file's name, copied/size text and
        /// percent, then the overall percent and copied/size text, each size formatted by
        /// Tools.FormatSizeBinary with 2 as its second argument.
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
        /// Initializes a new instance of the FormExtractLocal class.
        /// </summary>
        public FormExtractLocal()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the FormExtractLocal class.
        /// </summary>
        /// <param name="_Drive">represents the Drive class.</param>
        /// <param name="_xDriveFiles">represents array of xDriveFiles</param>
        /// <param name="DirectoryOut">represents a String which defines the target directory.</param>
        /// <param name="ExtractSystemUpdate">represents a Boolean which defines if the System
        /// Update must be extracted.</param>
        public FormExtractLocal(xDrive.Drive _Drive, xDrive.xDriveFile[] _xDriveFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            // Drive mode. Handlers are attached before InitializeComponent creates their controls,
            // which works only because extraction starts in the Shown handler.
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
        /// Initializes a new instance of the FormExtractLocal class.
        /// </summary>
        /// <param name="_Iso">represents the Iso class.</param>
        /// <param name="_xISOFiles">represents array of xISOFiles</param>
        /// <param name="DirectoryOut">represents a String which defines the target directory.</param>
        /// <param name="ExtractSystemUpdate">represents a Boolean which defines if the System
        /// Update must be extracted.</param>
        public FormExtractLocal(xIso.Iso _Iso, xIso.xISOFile[] _xISOFiles, string DirectoryOut, bool ExtractSystemUpdate = true)
        {
            // Image mode, mirroring the drive constructor with the ISO source.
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
        /// Drive counterpart of _Iso_ProgressExtract, reading the xDrive progress args type.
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
            // Unlike InitializeDrive, this attaches four handlers and no Speed handler.
            this._Iso.ProgressExtract += this._Iso_ProgressExtract;
            this._Iso.FinishExtract += this._Iso_FinishExtract;
            this._Iso.FinishPrepareCopy += this._Iso_FinishPrepareCopy;
            this._Iso.FileExtracted += this._Iso_FileExtracted;
        }

        #endregion Constructors

        #region Form Events

        /// <summary>
        /// Starting here rather than in a constructor means every control exists before the first
        /// event arrives.
        /// </summary>
        private void FormExtractLocal_Shown(object sender, EventArgs e)
        {

            if (this.isISO)
            {
                this._Iso.Extract(this._xISOFiles, this.DirectoryOut, ExtractSystemUpdate);
            }
            if (this.isDrive)
            {
                this._Drive.Extract(this._xDriveFiles, this.DirectoryOut, ExtractSystemUpdate);
            }

        }

        /// <summary>
        /// Only asks the active source to cancel; the window is closed in this form only by the
        /// FinishExtract handlers.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (isISO)
            {
                this._Iso.CancelExtractLocal();
            }

            if (isDrive)
            {
                this._Drive.CancelExtractLocal();
            }
        }

        #endregion Form Events
    }
}

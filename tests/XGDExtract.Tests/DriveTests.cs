/*
 * Runs Drive over a generated XGD3 image: listing it, extracting it to a local folder and
 * uploading it to the shared FTP server. Results come back through Drive's events (FinishList,
 * ProgressExtract, FinishExtract), so each test hooks its handlers before the call and waits on a
 * ManualResetEventSlim that the handler sets. Extraction and upload both start from the listFiles
 * that Open returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using xDrive;
using Xunit;

namespace XGDExtract.Tests
{
    /// <summary>
    /// No drive is here: a generated image's path stands in for the device path.
    /// </summary>
    [Collection("FTP")]
    public class DriveTests
    {
        /// <summary>
        /// xUnit hands the same FtpServer to every class in the "FTP" collection and runs those
        /// classes one at a time.
        /// </summary>
        private readonly FtpServer mFtp;

        public DriveTests(FtpServer ftp)
        {
            mFtp = ftp;
        }

        /// <summary>
        /// FinishList is hooked before Open is called, so a listing raised during Open is still
        /// caught. Open must return true for the list to be awaited at all.
        /// </summary>
        private static xDriveResult Open(Drive drive)
        {
            var done = new ManualResetEventSlim();
            xDriveResult result = default(xDriveResult);
            drive.FinishList += (s, r) => { result = r; done.Set(); };
            Wait.Start(() => Assert.True(drive.Open(IsoTests.WriteXGD3())));
            Wait.For(done, "FinishList");
            return result;
        }

        [Fact]
        public void Open_ReturnsFalseWhenTheDeviceCannotBeRead()
        {
            // The folder is a fresh random name that was never created, so the path cannot exist.
            Assert.False(new Drive().Open(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "sr0")));
        }

        [Fact]
        public void Open_ListsTheDisc()
        {
            xDriveResult result = Open(new Drive());

            Assert.Equal("XGD3", result.XGDType);
            Assert.Equal("DEADBEEF", result.mediaID);
            Assert.Equal(3, result.totalDirecories);
            Assert.Equal(307148, result.totalSize);
            // Path keeps its trailing slash, so Path + Name gives the entry's full path.
            Assert.Equal("./media/a/deep.bin", result.listFiles[1].Path + result.listFiles[1].Name);
        }

        [Fact]
        public void Extract_WritesTheFilesLocally()
        {
            Drive drive = new Drive();
            xDriveResult list = Open(drive);
            string output = IsoTests.NewOutputFolder();
            var finished = new ManualResetEventSlim();
            var progress = new ManualResetEventSlim();
            // Only the report at 100 % sets the signal, so the test proves the total progress
            // reaches its end.
            drive.ProgressExtract += (s, e) => { if (e.TotalPercent == 100) progress.Set(); };
            drive.FinishExtract += (s, e) => finished.Set();

            Wait.Start(() => drive.Extract(list.listFiles, output));

            Wait.For(finished, "FinishExtract");
            Wait.For(progress, "ProgressExtract at 100 %");
            Assert.Equal(5, drive.TotalFiles);
            IsoTests.AssertTree(output);
        }

        [Fact]
        public void ExtractFTP_UploadsTheFiles()
        {
            Drive drive = new Drive();
            xDriveResult list = Open(drive);
            string remote = mFtp.NewFolder(out string local);
            var finished = new ManualResetEventSlim();
            drive.FinishExtract += (s, e) => finished.Set();

            Wait.Start(() => drive.ExtractFTP(FtpServer.Server, mFtp.Port, FtpServer.User, FtpServer.Password, list.listFiles, remote, false));

            Wait.For(finished, "FinishExtract");
            IsoTests.AssertTree(local, "$SystemUpdate/");
        }
    }
}

/*
 * Tests xIso.Iso by writing a small image with TestImage, listing it with Open, then extracting it
 * to a local folder or uploading it to the shared FTP fixture. Each job runs through Wait.Start,
 * so the worker's events arrive in order on its own thread, and the test blocks on a
 * ManualResetEventSlim set by the last event it needs. Listing always comes first: the same Iso
 * instance, with its parsed file list, is then handed to Extract or ExtractFTP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using xIso;
using Xunit;

namespace XGDExtract.Tests
{
    /// <summary>
    /// Joins the collection whose fixture is one FtpServer, so its constructor receives the running
    /// server; test parallelization is off for the whole assembly.
    /// </summary>
    [Collection("FTP")]
    public class IsoTests
    {
        private static readonly byte[] MediaId = { 0xDE, 0xAD, 0xBE, 0xEF };
        private readonly FtpServer mFtp;

        public IsoTests(FtpServer ftp)
        {
            mFtp = ftp;
        }

        public static string WriteXGD3()
        {
            return TestImage.Write(TestImage.XGD3, TestImage.XGD3Media, MediaId, TestImage.Tree());
        }

        /// <summary>
        /// A folder to extract into, as the main window hands it on: with a trailing separator.
        /// </summary>
        internal static string NewOutputFolder()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
        }

        internal static xISOResult List(Iso iso, string path, List<string> folders = null)
        {
            var done = new ManualResetEventSlim();
            xISOResult result = default(xISOResult);
            // Handlers stay attached for the instance's life, so an Iso reused for extraction
            // keeps them; with folders null the folder names are dropped.
            iso.ProgressList += (s, folder) => folders?.Add(folder);
            iso.FinishList += (s, r) => { result = r; done.Set(); };
            // Open only starts the listing and returns true; the results come later through
            // FinishList, which is why the call is asserted inside Wait.Start and then awaited.
            Wait.Start(() => Assert.True(iso.Open(path)));
            Wait.For(done, "FinishList");
            return result;
        }

        /// <summary>
        /// Checks that every file of the tree, less those under the skipped folders, stands
        /// byte-identical under root, and nothing else.
        /// </summary>
        internal static void AssertTree(string root, params string[] skipped)
        {
            // Skipped prefixes match the start of each relative key, so "$SystemUpdate/" removes
            // "$SystemUpdate/su.bin". Comparing the counts catches any extra files, and the byte
            // checks catch content differences.
            var expected = TestImage.Files(TestImage.Tree())
                .Where(f => !skipped.Any(s => f.Key.StartsWith(s))).ToList();
            string[] found = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
            Assert.Equal(expected.Count, found.Length);
            foreach (var file in expected)
                Assert.Equal(file.Value, File.ReadAllBytes(Path.Combine(root, file.Key)));
        }

        [Fact]
        public void Open_ListsFilesFoldersTypeAndMediaID()
        {
            var folders = new List<string>();
            xISOResult result = List(new Iso(), WriteXGD3(), folders);

            Assert.Equal("XGD3", result.XGDType);
            // The four media ID bytes come back as upper-case hex text.
            Assert.Equal("DEADBEEF", result.mediaID);
            Assert.Equal(5, result.totalFiles);
            Assert.Equal(3, result.totalDirecories);
            // The sum is 307148 bytes; the empty file adds nothing.
            Assert.Equal(300000 + 5000 + 2048 + 100, result.totalSize);
            var paths = result.listFiles.Select(f => f.Path + f.Name + ":" + f.Lenght);
            Assert.Equal(new[] { "./default.xex:300000", "./media/a/deep.bin:5000", "./media/z.bin:2048",
                "./$SystemUpdate/su.bin:100", "./empty.txt:0" }, paths);
            // Folders are reported as the listing enters them, with the root "./" first.
            Assert.Equal(new[] { "./", "./media/", "./media/a/", "./$SystemUpdate/" }, folders);
        }

        [Fact]
        public void Open_ProbesTheOriginalXGDAndRefusesAnUnknownFile()
        {
            // The plain XGD image is written without a media ID; its result still carries the
            // "XBOX" text checked below.
            string xgd = TestImage.Write(TestImage.XGD, 0, null,
                new[] { TestImage.Node.File("default.xbe", 10, 6) });
            xISOResult result = List(new Iso(), xgd);
            Assert.Equal("XGD", result.XGDType);
            Assert.Equal("XBOX", result.mediaID);
            Assert.Equal("default.xbe", result.listFiles.Single().Name);

            string unknown = Path.GetTempFileName();
            File.WriteAllBytes(unknown, new byte[4096]);
            // An all-zero file has no descriptor, so Open refuses it directly and returns false,
            // with no FinishList to wait for.
            Assert.False(new Iso().Open(unknown));
        }

        [Fact]
        public void Extract_WritesTheTreeLocallyWithoutSystemUpdate()
        {
            Iso iso = new Iso();
            xISOResult list = List(iso, WriteXGD3());
            string output = NewOutputFolder();
            var prepared = new ManualResetEventSlim();
            var progress = new ManualResetEventSlim();
            var last = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            iso.FinishPrepareCopy += (s, e) => prepared.Set();
            iso.ProgressExtract += (s, e) => { if (e.TotalPercent == 100) progress.Set(); };
            iso.FileExtracted += (s, n) => { if (n == 4) last.Set(); };
            iso.FinishExtract += (s, e) => finished.Set();

            // Passing false for ExtractSystemUpdate leaves four of the five files, which matches
            // TotalFiles and the number of the last FileExtracted event.
            Wait.Start(() => iso.Extract(list.listFiles, output, false));

            Wait.For(finished, "FinishExtract");
            // These signals were set before FinishExtract; waiting on them afterward only confirms
            // that each event was raised.
            Wait.For(prepared, "FinishPrepareCopy");
            Wait.For(progress, "ProgressExtract at 100 %");
            Wait.For(last, "FileExtracted 4");
            Assert.Equal(4, iso.TotalFiles);
            AssertTree(output, "$SystemUpdate/");
        }

        [Fact]
        public void CancelExtractLocal_StopsAfterTheCurrentBlock()
        {
            Iso iso = new Iso();
            xISOResult list = List(iso, WriteXGD3());
            string output = NewOutputFolder();
            var finished = new ManualResetEventSlim();
            // Cancelling on the very first progress event lets the current block finish. The file
            // therefore stops at 131072 bytes, and no other file is started.
            iso.ProgressExtract += (s, e) => iso.CancelExtractLocal();
            iso.FinishExtract += (s, e) => finished.Set();

            Wait.Start(() => iso.Extract(list.listFiles, output));

            Wait.For(finished, "FinishExtract");
            Assert.Equal(131072, new FileInfo(Path.Combine(output, "default.xex")).Length);
            Assert.Single(Directory.GetFiles(output, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void ExtractFTP_UploadsTheTree()
        {
            Iso iso = new Iso();
            xISOResult list = List(iso, WriteXGD3());
            string remote = mFtp.NewFolder(out string local);
            var finished = new ManualResetEventSlim();
            iso.FinishExtract += (s, e) => finished.Set();

            Wait.Start(() => iso.ExtractFTP(FtpServer.Server, mFtp.Port, FtpServer.User, FtpServer.Password, list.listFiles, remote));

            Wait.For(finished, "FinishExtract");
            // No prefix is skipped, because ExtractFTP's default also uploads the $SystemUpdate
            // folder.
            AssertTree(local);
        }
    
        private static Exception ExtractFTP(xISOResult list, int port, string remote)
        {
            Iso iso = new Iso();
            Exception error = null;
            var finished = new ManualResetEventSlim();
            // Error is null after a successful upload; otherwise it holds the exception that ended
            // the job.
            iso.FinishExtract += (s, e) => { error = ((AsyncCompletedEventArgs)e).Error; finished.Set(); };
            Wait.Start(() => iso.ExtractFTP(FtpServer.Server, port, FtpServer.User, FtpServer.Password, list.listFiles, remote));
            Wait.For(finished, "FinishExtract");
            return error;
        }

        [Fact]
        public void ExtractFTP_ReportsTheServersError()
        {
            xISOResult list = List(new Iso(), WriteXGD3());
            // A port with no listener makes the connection attempt time out instead of getting a
            // server reply.
            Assert.IsType<TimeoutException>(ExtractFTP(list, FtpServer.FreePort(), "/"));

            // A file stands where the image's media folder would go.
            string remote = mFtp.NewFolder(out string local);
            File.WriteAllBytes(Path.Combine(local, "media"), new byte[1]);
            // The server refuses to create the media folder over the existing file, and its reply
            // surfaces as FluentFTP's command exception.
            Assert.IsType<FluentFTP.Exceptions.FtpCommandException>(ExtractFTP(list, mFtp.Port, remote));
        }
    }
}

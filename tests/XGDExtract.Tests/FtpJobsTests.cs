/*
 * Runs AsyncUpload, AsyncDownload and AsyncDelete against the shared FTP server. The tests check
 * the bytes that arrive, the progress reports, the order of removals, and the error each job hands
 * to its finish event when it stops. Test data is random but seeded by its size, and each helper
 * returns the expected bytes for comparison. Finish handlers cast their argument to
 * AsyncCompletedEventArgs to read Error, and each test waits for the job's end on a
 * ManualResetEventSlim set in that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using XGD.Extract.Core;
using XGD.Extract.FTP;
using XGD.Extract.IO;
using Xunit;

namespace XGDExtract.Tests
{
    /// <summary>
    /// The explorer's background jobs against the stand-in FTP server, with the files and paths
    /// built as the explorer builds them.
    /// </summary>
    [Collection("FTP")]
    public class FtpJobsTests
    {
        private readonly FtpServer mFtp;

        public FtpJobsTests(FtpServer ftp)
        {
            mFtp = ftp;
        }

        private static string NewLocalFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static byte[] WriteFile(string folder, string name, int size)
        {
            byte[] data = new byte[size];
            // Seeded by size, so a given size always yields the same bytes.
            new Random(size).NextBytes(data);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), data);
            return data;
        }

        private static localFiles LocalFile(string folder, string name, string pathRemote)
        {
            // FullPath ends with a separator so that it names the folder the file sits in. Size is
            // read from the file on disk.
            return new localFiles { Name = name, FullPath = folder + Path.DirectorySeparatorChar, PathRemote = pathRemote, Size = new FileInfo(Path.Combine(folder, name)).Length };
        }

        [Fact]
        public void AsyncUpload_CreatesTheRemoteFoldersAndUploadsTheFiles()
        {
            string remote = mFtp.NewFolder(out string server);
            string local = NewLocalFolder();
            byte[] big = WriteFile(local, "big.bin", 300000);
            byte[] small = WriteFile(Path.Combine(local, "sub"), "small.txt", 10);
            // Neither tree/ nor tree/sub/ exists on the server yet, so the upload has to create
            // both before writing.
            var files = new[]
            {
                LocalFile(local, "big.bin", remote + "tree/"),
                LocalFile(Path.Combine(local, "sub"), "small.txt", remote + "tree/sub/"),
            };
            var reports = new List<string>();
            var finished = new ManualResetEventSlim();
            AsyncUpload upload = new AsyncUpload();
            upload.UploadProgress += (s, e) => reports.Add(e.Name + " " + e.Percent + " " + e.FileNumber + "/" + e.FileTotal);
            upload.UploadFinish += (s, e) => finished.Set();

            Wait.Start(() => upload.Start(files));

            Wait.For(finished, "UploadFinish");
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(server, "tree", "big.bin")));
            Assert.Equal(small, File.ReadAllBytes(Path.Combine(server, "tree", "sub", "small.txt")));
            // The third report is big.bin complete as file 1 of 2, and the last is small.txt
            // complete as file 2 of 2.
            Assert.Equal("big.bin 100 1/2", reports[2]);
            Assert.Equal("small.txt 100 2/2", reports.Last());
        }

        private static Exception Upload(localFiles[] files)
        {
            Exception error = null;
            var finished = new ManualResetEventSlim();
            AsyncUpload upload = new AsyncUpload();
            // Finish is raised on failure too, and the helper returns the exception it carries in
            // Error.
            upload.UploadFinish += (s, e) => { error = ((AsyncCompletedEventArgs)e).Error; finished.Set(); };
            Wait.Start(() => upload.Start(files));
            Wait.For(finished, "UploadFinish");
            return error;
        }

        [Fact]
        public void AsyncUpload_ReportsWhatStopsIt()
        {
            string remote = mFtp.NewFolder(out string server);
            string local = NewLocalFolder();
            WriteFile(local, "a.bin", 10);
            WriteFile(local, "b.bin", 10);
            localFiles[] files = { LocalFile(local, "a.bin", remote), LocalFile(local, "b.bin", remote) };

            Exception error = null;
            mFtp.Unreachable(() => error = Upload(files));
            // While the server is unreachable, the error Finish reports is a TimeoutException.
            Assert.IsType<TimeoutException>(error);

            // A folder stands where the first file would go: the upload stops there.
            Directory.CreateDirectory(Path.Combine(server, "a.bin"));
            Assert.IsType<FluentFTP.Exceptions.FtpCommandException>(Upload(files));
            // b.bin was never sent, so the job stops at the first failed file rather than going
            // past it.
            Assert.False(File.Exists(Path.Combine(server, "b.bin")));
        }

        [Fact]
        public void AsyncDownload_BringsTheFilesIntoLocalFolders()
        {
            string remote = mFtp.NewFolder(out string server);
            byte[] data = WriteFile(Path.Combine(server, "dir"), "game.xex", 200000);
            string local = NewLocalFolder();
            // The local dir folder is not created here, so the download has to make it from
            // FullPath. PathParent is the remote folder and PathRemote the remote file.
            var file = new localFiles
            {
                Name = "game.xex",
                FullPath = Path.Combine(local, "dir") + Path.DirectorySeparatorChar,
                PathParent = remote + "dir/",
                PathRemote = remote + "dir/game.xex",
                Size = data.Length
            };
            var last = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            AsyncDownload download = new AsyncDownload();
            download.DownloadProgress += (s, e) => { if (e.Percent == 100 && e.FileNumber == 1 && e.FileTotal == 1) last.Set(); };
            download.DownloadFinish += (s, e) => finished.Set();

            Wait.Start(() => download.Start(new[] { file }));

            Wait.For(finished, "DownloadFinish");
            // The only file must also have been reported at 100 % as file 1 of 1.
            Wait.For(last, "DownloadProgress at 100 %");
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(local, "dir", "game.xex")));
        }

        private static Exception Download(localFiles[] files)
        {
            Exception error = null;
            var finished = new ManualResetEventSlim();
            AsyncDownload download = new AsyncDownload();
            download.DownloadFinish += (s, e) => { error = ((AsyncCompletedEventArgs)e).Error; finished.Set(); };
            Wait.Start(() => download.Start(files));
            Wait.For(finished, "DownloadFinish");
            return error;
        }

        [Fact]
        public void AsyncDownload_ReportsWhatStopsIt()
        {
            string remote = mFtp.NewFolder(out string server);
            WriteFile(server, "a.bin", 10);
            WriteFile(server, "b.bin", 10);
            // local ends with a separator, so local + "a.bin" below is the path the download
            // writes to.
            string local = NewLocalFolder() + Path.DirectorySeparatorChar;
            localFiles[] files =
            {
                new localFiles { Name = "a.bin", FullPath = local, PathParent = remote, Size = 10 },
                new localFiles { Name = "b.bin", FullPath = local, PathParent = remote, Size = 10 },
            };

            Exception error = null;
            mFtp.Unreachable(() => error = Download(files));
            Assert.IsType<TimeoutException>(error);

            // A folder stands where the first file would go: the download stops there.
            Directory.CreateDirectory(local + "a.bin");
            // A local folder with the file's name cannot be opened as a file, which .NET reports
            // as UnauthorizedAccessException. b.bin is then never fetched.
            Assert.IsType<UnauthorizedAccessException>(Download(files));
            Assert.False(File.Exists(local + "b.bin"));
        }

        [Fact]
        public void AsyncDelete_RemovesAFolderTreeDeepestFirstAndAFile()
        {
            string remote = mFtp.NewFolder(out string server);
            WriteFile(Path.Combine(server, "game", "a", "b"), "deep.bin", 10);
            WriteFile(Path.Combine(server, "game", "a"), "mid.bin", 10);
            Directory.CreateDirectory(Path.Combine(server, "game", "c"));
            WriteFile(server, "top.txt", 10);
            var removed = new List<string>();
            var finished = new ManualResetEventSlim();
            // AsyncDelete is given a client that is already connected with the Options settings.
            LibFTP.FtpClient client = new LibFTP.FtpClient(Options.FTPUser, Options.FTPPassword, Options.FTPServer, Options.FTPPort);
            client.Connect();
            AsyncDelete delete = new AsyncDelete(client, new[]
            {
                new ftpFiles { Name = "game", FullPath = remote + "game/", isDir = true },
                new ftpFiles { Name = "top.txt", FullPath = remote + "top.txt" },
            });
            delete.ProgressDeleteFile += (s, name) => removed.Add(name);
            delete.ProgressDeleteDirectory += (s, name) => removed.Add(name);
            delete.Finish += (s, e) => finished.Set();

            Wait.Start(delete.Run);

            Wait.For(finished, "Finish");
            // Nothing is left on the server, game itself included.
            Assert.Empty(Directory.GetFileSystemEntries(server));
            // Files deep in the tree go first, in either order. Then a/b/ goes once it is empty,
            // then a/ and c/ in either order. Folders are reported by full path with a trailing
            // slash, files by name only.
            Assert.Equal(new[] { "deep.bin", "mid.bin" }, removed.Take(2).OrderBy(n => n));
            Assert.Equal(remote + "game/a/b/", removed[2]);
            Assert.Equal(new[] { remote + "game/a/", remote + "game/c/" }, removed.Skip(3).Take(2).OrderBy(n => n));
            // The lone file comes after the whole folder tree.
            Assert.Equal("top.txt", removed.Last());
        }
    
        [Fact]
        public void AsyncDelete_StopsAtAFileThatIsGoneAndGoesBackToItsFolder()
        {
            string remote = mFtp.NewFolder(out string server);
            WriteFile(Path.Combine(server, "game"), "a.bin", 10);
            WriteFile(server, "kept.txt", 10);
            Exception error = null;
            var finished = new ManualResetEventSlim();
            LibFTP.FtpClient client = new LibFTP.FtpClient(Options.FTPUser, Options.FTPPassword, Options.FTPServer, Options.FTPPort);
            client.Connect();
            // The client starts in remote, the folder the job must return to.
            client.SetWorkingDirectory(remote);
            AsyncDelete delete = new AsyncDelete(client, new[]
            {
                // Removing the folder leaves the working directory in it.
                new ftpFiles { Name = "game", FullPath = remote + "game/", isDir = true },
                new ftpFiles { Name = "gone.txt", FullPath = remote + "gone.txt" },
                new ftpFiles { Name = "kept.txt", FullPath = remote + "kept.txt" },
            });
            delete.Finish += (s, e) => { error = ((AsyncCompletedEventArgs)e).Error; finished.Set(); };

            Wait.Start(delete.Run);

            Wait.For(finished, "Finish");
            // gone.txt does not exist, so DELE fails, and that FtpCommandException ends the job.
            Assert.IsType<FluentFTP.Exceptions.FtpCommandException>(error);
            Assert.False(Directory.Exists(Path.Combine(server, "game")));
            // kept.txt comes after the failure in the list, so it stays on the server.
            Assert.True(File.Exists(Path.Combine(server, "kept.txt")));
            // The server reports the folder without its trailing slash, hence the trim.
            Assert.Equal(remote.TrimEnd('/'), client.CurrentDirectory.FullName);
        }
    }
}

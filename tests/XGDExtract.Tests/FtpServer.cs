using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using XGD.Extract.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XGDExtract.Tests
{
    /// <summary>
    /// Debian's pyftpdlib on a free loopback port, serving a temp folder with write access, for
    /// the whole test run; the program's Options point at it.
    /// </summary>
    public class FtpServer : IDisposable
    {
        public const string Server = "127.0.0.1", User = "xbox", Password = "xbox";
        public int Port { get; private set; }
        public string Root { get; private set; }
        private readonly Process mProcess;

        public FtpServer()
        {
            Root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Port = FreePort();
            mProcess = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i {Server} -p {Port} -u {User} -P {Password} -w -d {Root}")
            { UseShellExecute = false, RedirectStandardError = true });
            mProcess.ErrorDataReceived += (s, e) => { };
            mProcess.BeginErrorReadLine();
            Options.FTPServer = Server;
            Options.FTPPort = Port;
            Options.FTPUser = User;
            Options.FTPPassword = Password;
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient(Server, Port)) return;
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("pyftpdlib did not start");
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs a step with the program's Options pointing at a port where no server answers.
        /// </summary>
        public void Unreachable(Action step)
        {
            Options.FTPPort = FreePort();
            try
            {
                step();
            }
            finally
            {
                Options.FTPPort = Port;
            }
        }

        /// <summary>
        /// A new empty folder on the server; returns its remote path ("/name/") and local path.
        /// </summary>
        public string NewFolder(out string local)
        {
            string name = Guid.NewGuid().ToString("N");
            local = Path.Combine(Root, name);
            Directory.CreateDirectory(local);
            return "/" + name + "/";
        }

        public void Dispose()
        {
            if (!mProcess.HasExited)
                mProcess.Kill();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("FTP")]
    public class FtpCollection : ICollectionFixture<FtpServer> { }
}

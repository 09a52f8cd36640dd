// Stand-in for LibFTP's listing, directory and data stream types: only the members this program
// calls, over the FluentFTP package.
using System.IO;
using Fluent = FluentFTP;

namespace LibFTP
{
    public enum FtpObjectType { File, Directory }

    public enum FtpListType { List }

    public enum FtpDataChannelType { Active, Passive, Auto }

    public class FtpListItem
    {
        public string Name { get; private set; }
        public long Size { get; private set; }
        public FtpObjectType Type { get; private set; }

        public FtpListItem(string name, long size, FtpObjectType type)
        {
            Name = name;
            Size = size;
            Type = type;
        }
    }

    public class FtpDirectory
    {
        public string FullName { get; private set; }

        public FtpDirectory(string fullName)
        {
            FullName = fullName;
        }
    }

    /// <summary>
    /// A file being read from or written to the server; Close ends the transfer and reads the
    /// server's reply to it.
    /// </summary>
    public class FtpDataStream
    {
        private readonly Fluent.FtpClient mClient;
        private readonly Stream mStream;

        internal FtpDataStream(Fluent.FtpClient client, Stream stream)
        {
            mClient = client;
            mStream = stream;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return mStream.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            mStream.Write(buffer, offset, count);
        }

        public void Close()
        {
            mStream.Dispose();
            mClient.GetReply();
        }
    }
}

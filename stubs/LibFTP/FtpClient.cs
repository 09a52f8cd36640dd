// Stand-in for LibFTP's FtpClient: only the members this program calls, handing the FTP work on
// to the FluentFTP package.
using System;
using Fluent = FluentFTP;

namespace LibFTP
{
    public class FtpClient
    {
        private readonly Fluent.FtpClient mClient;

        public FtpClient(string user, string password, string server, int port)
        {
            mClient = new Fluent.FtpClient(server, user, password, port);
        }

        public bool Connected
        {
            get { return mClient.IsConnected; }
        }

        // The callers only set it.
        public FtpDataChannelType DataChannelType
        {
            set
            {
                switch (value)
                {
                    case FtpDataChannelType.Active:
                        mClient.Config.DataConnectionType = Fluent.FtpDataConnectionType.AutoActive;
                        break;
                    case FtpDataChannelType.Passive:
                        mClient.Config.DataConnectionType = Fluent.FtpDataConnectionType.PASV;
                        break;
                    default:
                        mClient.Config.DataConnectionType = Fluent.FtpDataConnectionType.AutoPassive;
                        break;
                }
            }
        }

        // Buffer sizes the callers ask for; FluentFTP sizes its own socket and stream buffers.
        public int SendBufferSize { get; set; }
        public int ReceiveBufferSize { get; set; }
        public int DefaultFileSystemBufferSize { get; set; }

        /// <summary>
        /// The callers read it to probe the connection: a client that is not connected throws
        /// rather than answer with the folder FluentFTP keeps from before.
        /// </summary>
        public FtpDirectory CurrentDirectory
        {
            get
            {
                if (!mClient.IsConnected)
                    throw new InvalidOperationException("Not connected.");
                return new FtpDirectory(mClient.GetWorkingDirectory());
            }
        }

        public void Connect()
        {
            mClient.Connect();
        }

        public void Disconnect()
        {
            mClient.Disconnect();
        }

        public void SetWorkingDirectory(string path)
        {
            mClient.SetWorkingDirectory(path);
        }

        public FtpListItem[] GetListing(string path)
        {
            return ToItems(mClient.GetListing(path));
        }

        /// <summary>
        /// FtpListType.List asks for the server's LIST output rather than its machine listing.
        /// </summary>
        public FtpListItem[] GetListing(string path, FtpListType type)
        {
            return ToItems(mClient.GetListing(path, Fluent.FtpListOption.ForceList));
        }

        private static FtpListItem[] ToItems(Fluent.FtpListItem[] listing)
        {
            FtpListItem[] items = new FtpListItem[listing.Length];
            for (int i = 0; i < listing.Length; i++)
            {
                items[i] = new FtpListItem(listing[i].Name, listing[i].Size,
                    listing[i].Type == Fluent.FtpObjectType.Directory ? FtpObjectType.Directory : FtpObjectType.File);
            }
            return items;
        }

        public void CreateDirectory(string path)
        {
            Run("MKD " + path);
        }

        public void RemoveFile(string path)
        {
            Run("DELE " + path);
        }

        /// <summary>
        /// Removes one folder only: the server refuses one that still holds entries.
        /// </summary>
        public void RemoveDirectory(string path)
        {
            Run("RMD " + path);
        }

        public FtpDataStream OpenRead(string name)
        {
            return new FtpDataStream(mClient, mClient.OpenRead(name));
        }

        public FtpDataStream OpenWrite(string name)
        {
            return new FtpDataStream(mClient, mClient.OpenWrite(name));
        }

        private void Run(string command)
        {
            Fluent.FtpReply reply = mClient.Execute(command);
            if (!reply.Success)
            {
                throw new Fluent.Exceptions.FtpCommandException(reply);
            }
        }
    }
}

/*
 * Write creates a temp file, then places the optional media id, every folder and file, and finally
 * the descriptor, each at an absolute offset through WriteAt. WriteFolder and WriteData hand out
 * sectors from mNextSector in the order they are called, so a folder's sector always comes before
 * those of its entries. Files flattens the same tree so that tests can compare extracted files
 * with the bytes they were written from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace XGDExtract.Tests
{
    /// <summary>
    /// Writes small XGD images as sparse temp files, in the layout that xIso reads: the descriptor
    /// at partition + 0x10000 with the root sector after it, one 2048-byte sector a folder, its
    /// entries chained by their right link, and each file's data in sectors of its own.
    /// </summary>
    public class TestImage
    {
        public const int XGD = 0x18300000, XGD2 = 0xFD90000, XGD3 = 0x2080000;
        public const int XGD2Media = 0xFD8FC60, XGD3Media = 0x2077C60;

        public class Node
        {
            public string Name;
            public byte[] Data;
            public Node[] Children;

            /// <summary>
            /// The same seed always gives the same bytes, so a test can rebuild the expected
            /// content.
            /// </summary>
            public static Node File(string name, int size, int seed)
            {
                byte[] data = new byte[size];
                new Random(seed).NextBytes(data);
                return new Node { Name = name, Data = data };
            }

            public static Node Folder(string name, params Node[] children)
            {
                return new Node { Name = name, Children = children };
            }
        }

        /// <summary>
        /// The XGD3 tree that the extraction tests use: files of several sizes (one over the
        /// 128 KiB copy block), a folder, a nested folder whose name ends its parent's, and
        /// $SystemUpdate.
        /// </summary>
        public static Node[] Tree()
        {
            return new[]
            {
                Node.File("default.xex", 300000, 1),
                Node.Folder("media",
                    Node.Folder("a", Node.File("deep.bin", 5000, 2)),
                    Node.File("z.bin", 2048, 3)),
                Node.Folder("$SystemUpdate", Node.File("su.bin", 100, 4)),
                Node.File("empty.txt", 0, 5),
            };
        }

        /// <summary>
        /// Every file of the tree by its path below the image's root ("media/a/deep.bin").
        /// </summary>
        public static Dictionary<string, byte[]> Files(Node[] tree, string prefix = "")
        {
            var files = new Dictionary<string, byte[]>();
            foreach (Node node in tree)
            {
                // A null Children marks a file; a folder with no children has an empty array and
                // adds no paths. A repeated path makes Add throw.
                if (node.Children == null)
                    files.Add(prefix + node.Name, node.Data);
                else
                    foreach (var pair in Files(node.Children, prefix + node.Name + "/"))
                        files.Add(pair.Key, pair.Value);
            }
            return files;
        }

        private readonly FileStream mStream;
        private readonly int mPartition;
        /// <summary>
        /// The descriptor fills sector 32 of the partition (0x10000 / 2048), so sector 33 is the
        /// first free one.
        /// </summary>
        private int mNextSector = 33;

        private TestImage(FileStream stream, int partition)
        {
            mStream = stream;
            mPartition = partition;
        }

        public static string Write(int partition, int mediaOffset, byte[] mediaId, Node[] tree)
        {
            string path = Path.Combine(Path.GetTempPath(), "xgd-" + Guid.NewGuid().ToString("N") + ".iso");
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                TestImage image = new TestImage(stream, partition);
                // A mediaOffset of zero or less writes no media id; otherwise the id goes 12 bytes
                // past mediaOffset.
                if (mediaOffset > 0)
                    image.WriteAt(mediaOffset + 12L, mediaId);
                byte[] header = new byte[0x18];
                Encoding.ASCII.GetBytes("MICROSOFT*XBOX*MEDIA").CopyTo(header, 0);
                // The root sector goes right after the 20-byte magic, at 0x14. The whole tree is
                // written before the descriptor that points to it.
                BitConverter.GetBytes(image.WriteFolder(tree)).CopyTo(header, 0x14);
                image.WriteAt(partition + 0x10000L, header);
            }
            return path;
        }

        private int WriteFolder(Node[] entries)
        {
            // The folder takes its sector before the recursion below hands sectors to its entries.
            int sector = mNextSector++;
            MemoryStream table = new MemoryStream();
            for (int i = 0; i < entries.Length; i++)
            {
                Node node = entries[i];
                byte[] name = Encoding.ASCII.GetBytes(node.Name);
                // 14 fixed bytes plus the name, rounded up to 4: "default.xex" gives 14 + 11 = 25,
                // which rounds to 28.
                int size = (14 + name.Length + 3) & ~3;
                // The right link counts 4-byte units to the next entry, so after that first entry
                // it is 28 / 4 = 7. The last entry gets 0.
                int right = i + 1 < entries.Length ? (int)(table.Length + size) / 4 : 0;
                int first = node.Children == null ? WriteData(node.Data) : WriteFolder(node.Children);
                // A folder's length is its single 2048-byte sector.
                int length = node.Children == null ? node.Data.Length : 2048;
                byte[] entry = new byte[size];
                BitConverter.GetBytes((ushort)right).CopyTo(entry, 2);
                BitConverter.GetBytes(first).CopyTo(entry, 4);
                BitConverter.GetBytes(length).CopyTo(entry, 8);
                entry[12] = (byte)(node.Children == null ? 0x20 : 0x10);
                entry[13] = (byte)name.Length;
                name.CopyTo(entry, 14);
                table.Write(entry, 0, size);
            }
            WriteAt(mPartition + sector * 2048L, table.ToArray());
            return sector;
        }

        private int WriteData(byte[] data)
        {
            int sector = mNextSector;
            // Rounds up to whole sectors, with at least one even for an empty file: 300000 bytes
            // take 147 sectors.
            mNextSector += Math.Max(1, (data.Length + 2047) / 2048);
            WriteAt(mPartition + sector * 2048L, data);
            return sector;
        }

        private void WriteAt(long position, byte[] data)
        {
            // Seeking past the end grows the file, and the gaps read as zeros.
            mStream.Position = position;
            mStream.Write(data, 0, data.Length);
        }
    }
}

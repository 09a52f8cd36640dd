/*
 * Extends the framework reader with reads at an absolute stream offset. Each one saves the current
 * position, seeks, reads and puts the position back, so callers can pick fields out of an image
 * without disturbing sequential reading. Multi-byte positional reads follow the Endian setting.
 * The base reader always decodes little-endian, so for Big the value is passed through Swap. The
 * parameterless reads inherited from the base class stay little-endian whatever Endian says.
 */
using System;
using System.IO;
using System.Text;

namespace xIso.IO
{
    internal class BinaryReader : System.IO.BinaryReader
    {
        /// <summary>
        /// False (little-endian) until a constructor or the Endian setter stores Big.
        /// </summary>
        private bool _isBigEndian;

        public BinaryReader(Stream input, Endian endian) : base(input)
        {
            InitializeEndian(endian);
        }

        public BinaryReader(Stream input, Encoding encoding, Endian endian) : base(input, encoding)
        {
            InitializeEndian(endian);
        }

        /// <summary>
        /// A value outside Big and Little, such as a cast integer, matches no case and leaves the
        /// current order unchanged.
        /// </summary>
        private void InitializeEndian(Endian endian)
        {
            switch (endian)
            {
                case Endian.Big:
                    _isBigEndian = true;
                    break;
                case Endian.Little:
                    _isBigEndian = false;
                    break;
            }
        }

        public Endian Endian
        {
            set
            {
                InitializeEndian(value);
            }
            get
            {
                if (_isBigEndian)
                {
                    return Endian.Big;
                }
                else
                {
                    return Endian.Little;
                }
            }
        }


        /// <summary>
        /// Example for Big: bytes 12 34 at Position are read by the base as 0x3412 and swapped to
        /// 0x1234. Afterwards the stream position is what it was before the call.
        /// </summary>
        public short ReadInt16(long Position)
        {
            short readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                // this.ReadInt16() resolves to the inherited parameterless read, not this
                // overload, so there is no recursion; the same holds for the other typed reads
                // below.
                readByte = Swap.Int16(this.ReadInt16());
            }
            else
            {
                readByte = this.ReadInt16();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }


        public ushort ReadUInt16(long Position)
        {
            ushort readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                readByte = Swap.UInt16(this.ReadUInt16());
            }
            else
            {
                readByte = this.ReadUInt16();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }

        public Int32 ReadInt32(long Position)
        {
            Int32 readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                readByte = Swap.Int32(this.ReadInt32());
            }
            else
            {
                readByte = this.ReadInt32();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }


        /// <summary>
        /// Always little-endian, whatever Endian holds: the four bytes are reversed and parsed as
        /// hex, so 01 00 00 00 gives "00000001", which is 1. The result is unsigned, so FF FF FF FF
        /// gives 4294967295 rather than -1.
        /// </summary>
        public long ReadInt32LELong(long Position)
        {
            byte[] iBytes = ReadBytes(4, Position);
            Array.Reverse(iBytes);
            return Convert.ToInt64(BytesToHex(iBytes), 16);
        }


        /// <summary>
        /// Same scheme for two bytes, again ignoring Endian: FF FF becomes "FFFF", parsed as the
        /// int 65535, which fits a UInt16.
        /// </summary>
        public UInt16 ReadInt16Long(long Position)
        {
            byte[] iBytes = ReadBytes(2, Position);
            Array.Reverse(iBytes);
            return Convert.ToUInt16(Convert.ToInt32(BytesToHex(iBytes), 16));
        }


        public UInt32 ReadUInt32(long Position)
        {
            UInt32 readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                readByte = Swap.UInt32(this.ReadUInt32());
            }
            else
            {
                readByte = this.ReadUInt32();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }

        public Int64 ReadInt64(long Position)
        {
            Int64 readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                readByte = Swap.Int64(this.ReadInt64());
            }
            else
            {
                readByte = this.ReadInt64();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }

        public UInt64 ReadUInt64(long Position)
        {
            UInt64 readByte = 0;
            long iPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            if (_isBigEndian)
            {
                readByte = Swap.UInt64(this.ReadUInt64());
            }
            else
            {
                readByte = this.ReadUInt64();
            }
            this.BaseStream.Position = iPosition;
            return readByte;
        }



        /// <summary>
        /// A single byte has no byte order, so only the position is saved and restored.
        /// </summary>
        public Byte ReadByte(long Position)
        {
            Byte iByte = 0;
            long bPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            iByte = this.ReadByte();
            this.BaseStream.Position = bPosition;
            return iByte;
        }

        /// <summary>
        /// Near the end of the stream the base read returns fewer than Count bytes instead of
        /// failing, so the array can be shorter than asked.
        /// </summary>
        public Byte[] ReadBytes(int Count, long Position)
        {
            Byte[] iBytes = null;
            long bPosition = this.BaseStream.Position;
            this.BaseStream.Position = Position;
            iBytes = this.ReadBytes(Count);
            this.BaseStream.Position = bPosition;
            return iBytes;
        }


        /// <summary>
        /// Gives uppercase hex with no separators, e.g. {0x0A, 0xFF} becomes "0AFF"; if
        /// BitConverter throws, null is returned.
        /// </summary>
        private string BytesToHex(byte[] b)
        {
            string ret = null;
            try
            {
                ret = BitConverter.ToString(b).Replace("-", string.Empty);
            }
            catch { }
            return ret;
        }
    }
}

/*
 * Plain record of one entry in an image listing: its name, folder path, attribute byte and where
 * its data lies in sectors.
 */
using System;

namespace xIso
{
    public struct xISOFile
    {
        public long Lenght;
        public long SectorStart;
        public long SectorEnd;
        public long SectorLenght;

        public String Name;
        public Byte Attribute;
        public String Path;
        public String FullPath;

        /// <summary>
        /// SectorEnd uses integer division, so 5000 bytes from sector 100 with 2048-byte sectors
        /// gives 100 + 2 = 102 and SectorLenght 2. FullPath is Path + Name with a trailing slash.
        /// </summary>
        public xISOFile(String Name, long SectorStart, Int32 SectorSize, long Lenght, Byte Attriubte, String Path)
        {
            this.Name = Name;
            this.SectorStart = SectorStart;
            this.Lenght = Lenght;
            this.Attribute = Attriubte;
            this.Path = Path;
            this.FullPath = Path + Name + "/";
            this.SectorEnd = SectorStart + (Lenght / SectorSize);
            this.SectorLenght = SectorEnd - SectorStart;
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CyteVia
{
    /// <summary>
    /// The thumbnails of the database's files, kept in one file in the database folder and
    /// addressed by FileInfo.ThumbnailOffset (0 means none). Records are appended: a 4-byte
    /// magic, an Int32 length, then the image as JPEG. A read-only cache never writes.
    /// </summary>
    public class ThumbnailFileCache
    {
        public const string FileName = "ThumbnailCache.dat";

        static readonly byte[] Magic = new byte[] { 0x54, 0x48, 0x4D, 0x42 };

        FileStream CacheFileStream;
        bool bReadOnly;

        public ThumbnailFileCache(string FolderPath, bool bReadOnly)
        {
            this.bReadOnly = bReadOnly;
            if (bReadOnly)
            {
                if (File.Exists(FolderPath + FileName))
                {
                    CacheFileStream = new FileStream(FolderPath + FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
            }
            else
            {
                CacheFileStream = new FileStream(FolderPath + FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            }
        }

        /// <summary>
        /// Returns the offset of the new record, or 0 when nothing was written (no image, or a
        /// read-only cache). The file starts with one pad byte so that no record sits at 0.
        /// </summary>
        public long AddThumbnail(Image Thumbnail)
        {
            if (Thumbnail == null || bReadOnly || CacheFileStream == null)
            {
                return 0;
            }
            byte[] Data;
            using (MemoryStream Stream = new MemoryStream())
            {
                Thumbnail.Save(Stream, ImageFormat.Jpeg);
                Data = Stream.ToArray();
            }
            lock (this)
            {
                if (CacheFileStream.Length == 0)
                {
                    CacheFileStream.WriteByte(0);
                }
                long Offset = CacheFileStream.Seek(0, SeekOrigin.End);
                CacheFileStream.Write(Magic, 0, Magic.Length);
                CacheFileStream.Write(BitConverter.GetBytes(Data.Length), 0, 4);
                CacheFileStream.Write(Data, 0, Data.Length);
                CacheFileStream.Flush();
                return Offset;
            }
        }

        /// <summary>
        /// Returns null for offset 0 or an offset past the end; throws when the offset does not
        /// point at a record.
        /// </summary>
        public Image GetThumbnail(long Offset)
        {
            byte[] Data;
            lock (this)
            {
                if (CacheFileStream == null || Offset <= 0 || Offset + 8 > CacheFileStream.Length)
                {
                    return null;
                }
                byte[] Header = new byte[8];
                CacheFileStream.Seek(Offset, SeekOrigin.Begin);
                CacheFileStream.Read(Header, 0, 8);
                int Length = BitConverter.ToInt32(Header, 4);
                if (Header[0] != Magic[0] || Header[1] != Magic[1] || Header[2] != Magic[2] || Header[3] != Magic[3] ||
                    Length <= 0 || Offset + 8 + Length > CacheFileStream.Length)
                {
                    throw new InvalidDataException("no thumbnail at offset " + Offset);
                }
                Data = new byte[Length];
                CacheFileStream.Read(Data, 0, Length);
            }
            using (MemoryStream Stream = new MemoryStream(Data))
            using (Image Thumbnail = Image.FromStream(Stream))
            {
                return new Bitmap(Thumbnail);
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (CacheFileStream != null)
                {
                    CacheFileStream.Dispose();
                    CacheFileStream = null;
                }
            }
        }
    }
}

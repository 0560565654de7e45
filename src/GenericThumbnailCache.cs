/*
 * Stores fixed-size thumbnails as records appended to one file and reads them back by the file
 * offset that each add returns. Each record is a 4-byte marker, a 4-byte length and the pixel
 * bytes. The Image overload blurs the picture, scales it to 64x64 and keeps three bytes per pixel;
 * the byte[] overload writes the caller's bytes unchanged. Reads go through GetThumbnailData,
 * which checks an in-memory ring of up to 5000 recently read records before reading from the file.
 * Both writers put one filler byte into an empty file, so a record written here never starts at
 * offset 0.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace CyteVia
{
    public class GenericThumbnailCache: IDisposable
    {
        FileStream CacheFileStream;
        /// <summary>
        /// Written before every record; ReadThumbnailData returns null when the four bytes at an
        /// offset differ from these.
        /// </summary>
        byte[] ThumbnailMagick = new byte[] { 0xC9, 0x32, 0xFE, 0x23 };
        /// <summary>
        /// Buffers shared by every read, so each ReadThumbnailData call overwrites them.
        /// </summary>
        byte[] ThumbnailMagickRead = new byte[4];
        byte[] LengthRead = new byte[4];

        Image.GetThumbnailImageAbort MyThumbnailCallback;

        const int ThumbWidth = 64;
        const int ThumbHeight = 64;
        const int PixelSize = 3;

        /// <summary>
        /// 64 * 64 * 3 = 12288 bytes; ReadThumbnailData accepts only records whose stored length
        /// equals this.
        /// </summary>
        const int ImageSize = ThumbWidth * ThumbHeight * PixelSize;
        /// <summary>
        /// Used as the byte step per pixel in the locked bitmaps, so the blur and packing loops
        /// treat every pixel as four bytes.
        /// </summary>
        const int BlockSize = 4;
        int[] BlockOffsetX = new int[] { 0, 2, 2, 0, 1, 3, 3, 1, 1, 3, 3, 1, 0, 2, 2, 0 };
        int[] BlockOffsetY = new int[] { 0, 2, 0, 2, 1, 3, 1, 3, 0, 2, 0, 2, 1, 3, 1, 3 };

        /// <summary>
        /// Ring of recently read records: CurCacheIndex is the next slot to overwrite, and
        /// CacheFull records that the index has wrapped, so all 5000 slots hold entries.
        /// </summary>
        const int CacheSize = 5000;
        private CacheItem[] Cache = new CacheItem[CacheSize];
        int CurCacheIndex = 0;
        bool CacheFull = false;

        struct CacheItem
        {
            public long Offset;
            public byte[] ThumbnailData;
        }


        public GenericThumbnailCache(string FolderPath, string FileName = "ThumbnailMatchCache.dat")
        {
            // FolderPath is joined to FileName with no separator added, so it must end with one;
            // OpenOrCreate keeps any records already in the file.
            CacheFileStream = new FileStream(FolderPath + FileName, FileMode.OpenOrCreate);
            MyThumbnailCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
        }

        public bool IsEmpty()
        {
            return CacheFileStream.Length == 0;
        }

        public void Dispose()
        {
            MyThumbnailCallback = null;
            CacheFileStream.Close();
            CacheFileStream.Dispose();
            CacheFileStream = null;
        }

        /// <summary>
        /// Returns the new record's offset, or -1 with a null bitmap when Thumbnail is null; the
        /// blurred 64x64 bitmap goes back to the caller undisposed.
        /// </summary>
        public unsafe long AddThumbnail(Image Thumbnail, out Bitmap ThumbnailBlurred)
        {
            if (Thumbnail != null)
            {
                //Convert to fixed-size thumbnail
                byte[] TempBytes = new byte[ImageSize];
                Bitmap TempBitmap = new Bitmap(Thumbnail);

                //Color averaging with AA
                BitmapData TempData = TempBitmap.LockBits(new Rectangle(0, 0, TempBitmap.Width, TempBitmap.Height), ImageLockMode.ReadWrite, TempBitmap.PixelFormat);
                // The vertical pass writes into this managed copy, so the horizontal pass reads
                // vertically blurred values while it overwrites the locked bitmap. The weights
                // 0.1415, 0.717 and 0.1415 sum to 1; for example 100, 200 and 100 give 14.15 +
                // 143.4 + 14.15 = 171.7, which the cast truncates to 171.
                byte[] TempDataBitmap = new byte[TempData.Height * TempData.Stride];
                for (int Row = 0; Row < TempData.Height; Row++)
                {
                    // The first and last rows reuse themselves as the missing neighbour, so the
                    // border is weighted more heavily rather than read out of range.
                    byte* TempRowPixelsUp = (byte*)TempData.Scan0 + (Row > 0 ? Row-1 : 0) * TempData.Stride;
                    byte* TempRowPixels = (byte*)TempData.Scan0 + Row * TempData.Stride;
                    byte* TempRowPixelsDown = (byte*)TempData.Scan0 + (Row < TempData.Height-1 ? Row+1 : TempData.Height-1) * TempData.Stride;
                    int TempRowIndex = Row * TempData.Stride;

                    for (int Col = 0; Col < TempData.Width; Col++)
                    {
                        TempDataBitmap[TempRowIndex + Col * BlockSize + 0] = (byte)(0.1415f * TempRowPixelsUp[Col * BlockSize + 0] + 0.717f * TempRowPixels[Col * BlockSize + 0] + 0.1415f * TempRowPixelsDown[Col * BlockSize + 0]);
                        TempDataBitmap[TempRowIndex + Col * BlockSize + 1] = (byte)(0.1415f * TempRowPixelsUp[Col * BlockSize + 1] + 0.717f * TempRowPixels[Col * BlockSize + 1] + 0.1415f * TempRowPixelsDown[Col * BlockSize + 1]);
                        TempDataBitmap[TempRowIndex + Col * BlockSize + 2] = (byte)(0.1415f * TempRowPixelsUp[Col * BlockSize + 2] + 0.717f * TempRowPixels[Col * BlockSize + 2] + 0.1415f * TempRowPixelsDown[Col * BlockSize + 2]);
                        TempDataBitmap[TempRowIndex + Col * BlockSize + 3] = (byte)(0.1415f * TempRowPixelsUp[Col * BlockSize + 3] + 0.717f * TempRowPixels[Col * BlockSize + 3] + 0.1415f * TempRowPixelsDown[Col * BlockSize + 3]);
                    }
                }

                for (int Row = 0; Row < TempData.Height; Row++)
                {
                    int TempRowIndex = Row * TempData.Stride;
                    byte* TempRowPixels = (byte*)TempData.Scan0 + Row * TempData.Stride;

                    for (int Col = 0; Col < TempData.Width; Col++)
                    {
                        // Columns are clamped the same way at the left and right edges.
                        int ColLeft = Col > 0 ? Col-1: 0;
                        int ColRight = Col < TempData.Width-1 ? Col+1 : TempData.Width-1;

                        TempRowPixels[Col * BlockSize + 0] = (byte)(0.1415f * TempDataBitmap[TempRowIndex + ColLeft * BlockSize + 0] + 0.717f * TempDataBitmap[TempRowIndex + Col * BlockSize + 0] + 0.1415f * TempDataBitmap[TempRowIndex + ColRight * BlockSize + 0]);
                        TempRowPixels[Col * BlockSize + 1] = (byte)(0.1415f * TempDataBitmap[TempRowIndex + ColLeft * BlockSize + 1] + 0.717f * TempDataBitmap[TempRowIndex + Col * BlockSize + 1] + 0.1415f * TempDataBitmap[TempRowIndex + ColRight * BlockSize + 1]);
                        TempRowPixels[Col * BlockSize + 2] = (byte)(0.1415f * TempDataBitmap[TempRowIndex + ColLeft * BlockSize + 2] + 0.717f * TempDataBitmap[TempRowIndex + Col * BlockSize + 2] + 0.1415f * TempDataBitmap[TempRowIndex + ColRight * BlockSize + 2]);
                        TempRowPixels[Col * BlockSize + 3] = (byte)(0.1415f * TempDataBitmap[TempRowIndex + ColLeft * BlockSize + 3] + 0.717f * TempDataBitmap[TempRowIndex + Col * BlockSize + 3] + 0.1415f * TempDataBitmap[TempRowIndex + ColRight * BlockSize + 3]);
                    }
                }
                // Unlocked before GetThumbnailImage so the blurred pixels are read from the
                // bitmap.
                TempBitmap.UnlockBits(TempData);

                // Scales to exactly 64x64 regardless of the source's aspect ratio.
                Image TempThumbnail = TempBitmap.GetThumbnailImage(ThumbWidth, ThumbHeight, MyThumbnailCallback, IntPtr.Zero);
                // Copied into a Bitmap so its pixels can be locked and read.
                Bitmap TempBitmapOut = new Bitmap(TempThumbnail);
                TempThumbnail.Dispose();
                TempBitmap.Dispose();
                BitmapData TempDataOut = TempBitmapOut.LockBits(new Rectangle(0, 0, TempBitmapOut.Width, TempBitmapOut.Height), ImageLockMode.ReadWrite, TempBitmapOut.PixelFormat);

                // Keeps the first three bytes of each 4-byte pixel in memory order and drops the
                // fourth; 4096 pixels times 3 bytes fill TempBytes exactly.
                int ByteIndex = 0;
                for (int Row = 0; Row < TempDataOut.Height; Row++)
                {
                    byte* TempRowPixels = (byte*)TempDataOut.Scan0 + Row * TempDataOut.Stride;

                    for (int Col = 0; Col < TempDataOut.Width; Col++)
                    {
                        TempBytes[ByteIndex++] = TempRowPixels[Col * BlockSize + 0];
                        TempBytes[ByteIndex++] = TempRowPixels[Col * BlockSize + 1];
                        TempBytes[ByteIndex++] = TempRowPixels[Col * BlockSize + 2];
                    }
                }
                TempBitmapOut.UnlockBits(TempDataOut);

                ThumbnailBlurred = TempBitmapOut;

                //Save in file and return offset
                if (CacheFileStream.Length == 0) CacheFileStream.WriteByte(0);
                // The record goes at the end of the file. On an empty file the filler byte makes
                // the offset 1, and the record fills 4 + 4 + 12288 bytes, so the next offset is
                // 12298.
                long FileOffset = CacheFileStream.Length;

                CacheFileStream.Seek(FileOffset, SeekOrigin.Begin);
                CacheFileStream.Write(ThumbnailMagick, 0, ThumbnailMagick.Length);
                // The length is stored in BitConverter's machine byte order, which is the order
                // ReadThumbnailData decodes.
                byte[] LengthBytes = BitConverter.GetBytes(TempBytes.Length);
                CacheFileStream.Write(LengthBytes, 0, LengthBytes.Length);
                CacheFileStream.Write(TempBytes, 0, TempBytes.Length);
                // Flushed so a later read of this offset finds the whole record in the file.
                CacheFileStream.Flush();

                return FileOffset;
            }

            ThumbnailBlurred = null;
            return -1;
        }

        /// <summary>
        /// Writes the same record layout as the Image overload without checking Data's length; a
        /// record of any length other than 12288 reads back as null.
        /// </summary>
        public long AddThumbnail(byte[] Data)
        {
            //Save in file and return offset
            if (CacheFileStream.Length == 0) CacheFileStream.WriteByte(0);
            long FileOffset = CacheFileStream.Length;

            CacheFileStream.Seek(FileOffset, SeekOrigin.Begin);
            CacheFileStream.Write(ThumbnailMagick, 0, ThumbnailMagick.Length);
            byte[] LengthBytes = BitConverter.GetBytes(Data.Length);
            CacheFileStream.Write(LengthBytes, 0, LengthBytes.Length);
            CacheFileStream.Write(Data, 0, Data.Length);
            CacheFileStream.Flush();

            return FileOffset;
        }

        public byte[] GetThumbnailData(long Offset)
        {
            // Before the ring first wraps, only the slots filled so far are scanned, so empty
            // slots with a default offset of 0 cannot match.
            int CurLength = CacheFull ? CacheSize : CurCacheIndex;

            for (int Index = 0; Index < CurLength; Index++)
                if (Cache[Index].Offset == Offset)
                    return Cache[Index].ThumbnailData;

            //Read from file
            byte[] TempThumbData = ReadThumbnailData(Offset);

            // A null result from the file is stored too, so later lookups of that offset return
            // the stored null without reading the file. When the ring is full, the slot filled
            // longest ago is the one overwritten.
            Cache[CurCacheIndex].Offset = Offset;
            Cache[CurCacheIndex].ThumbnailData = TempThumbData;
            CurCacheIndex++;
            if (CurCacheIndex >= CacheSize)
            {
                CurCacheIndex = 0;
                CacheFull = true;
            }

            return TempThumbData;
        }

        private byte[] ReadThumbnailData(long Offset)
        {
            // Returns null when the offset is out of range, the marker does not match, or the
            // stored length is not ImageSize.
            if (Offset >= 0 && Offset < CacheFileStream.Length)
            {
                CacheFileStream.Seek(Offset, SeekOrigin.Begin);
                CacheFileStream.Read(ThumbnailMagickRead, 0, ThumbnailMagickRead.Length);

                if (ThumbnailMagickRead[0] == ThumbnailMagick[0] && ThumbnailMagickRead[1] == ThumbnailMagick[1] && ThumbnailMagickRead[2] == ThumbnailMagick[2] && ThumbnailMagickRead[3] == ThumbnailMagick[3])
                {
                    CacheFileStream.Read(LengthRead, 0, LengthRead.Length);
                    int TempLength = BitConverter.ToInt32(LengthRead, 0);

                    if (TempLength == ImageSize)
                    {
                        byte[] TempData = new byte[TempLength];
                        CacheFileStream.Read(TempData, 0, TempLength);

                        return TempData;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Empties every slot and restarts the ring at slot 0; the file is left unchanged.
        /// </summary>
        public void ClearMemoryCache()
        {
            for (int Index = 0; Index < CacheSize; Index++)
            {
                // Set to -1, an offset that no record written by this class has.
                Cache[Index].Offset = -1;
                Cache[Index].ThumbnailData = null;
            }

            CacheFull = false;
            CurCacheIndex = 0;

            // The dropped thumbnail arrays can be large, so a collection is forced and pending
            // finalizers are waited on.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// GetThumbnailImage calls this delegate; returning false lets the scaling run to the end.
        /// </summary>
        bool ThumbnailCallback()
        {
            return false;
        }
    }
}

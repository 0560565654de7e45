using System;
using System.Drawing;

namespace CyteVia
{
    /// <summary>
    /// Thumbnails in memory over the file cache. A finished background load is reported through
    /// OnLoadDone(image, offset, item index, request id).
    /// </summary>
    public class ThumbnailMemoryCache
    {
        public Action<Image, long, int, long> OnLoadDone;

        public ThumbnailMemoryCache(ThumbnailFileCache FileCache)
        {
            throw new NotImplementedException("issue 4");
        }

        public Image GetThumbnail(long Offset, int ItemIndex, out long RequestId)
        {
            throw new NotImplementedException("issue 4");
        }

        public int GetThumbnailSize()
        {
            throw new NotImplementedException("issue 4");
        }

        public void Dispose()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}

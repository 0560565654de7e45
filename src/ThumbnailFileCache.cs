using System;
using System.Drawing;

namespace CyteVia
{
    /// <summary>
    /// The thumbnails of the database's files, kept in one file in the database folder and
    /// addressed by FileInfo.ThumbnailOffset (0 means none).
    /// </summary>
    public class ThumbnailFileCache
    {
        public ThumbnailFileCache(string FolderPath, bool bReadOnly)
        {
            throw new NotImplementedException("issue 4");
        }

        public Image GetThumbnail(long Offset)
        {
            throw new NotImplementedException("issue 4");
        }

        public void Dispose()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}

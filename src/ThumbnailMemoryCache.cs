using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace CyteVia
{
    /// <summary>
    /// Thumbnails in memory over the file cache, each scaled onto a white square of
    /// GetThumbnailSize() pixels. GetThumbnail answers at once: with the image when it is in
    /// memory, else with null and a request id while a background thread loads it. A finished
    /// background load is reported through OnLoadDone(image, offset, item index, request id), on
    /// that thread.
    /// </summary>
    public class ThumbnailMemoryCache
    {
        public Action<Image, long, int, long> OnLoadDone;

        const int ThumbnailSize = 128;
        const int CacheSize = 1000;
        const int MaxPendingRequests = 1000;

        struct Request
        {
            public long Offset;
            public int ItemIndex;
            public long RequestId;
        }

        /// <summary>
        /// Request ids only grow, across every cache made in this run, so a list can drop reports
        /// older than its last refresh.
        /// </summary>
        static long LastRequestId;

        ThumbnailFileCache FileCache;
        Dictionary<long, Image> Images = new Dictionary<long, Image>();
        Queue<long> ImageOrder = new Queue<long>();
        LinkedList<Request> Pending = new LinkedList<Request>();
        Thread Loader;
        bool bStopping;

        public ThumbnailMemoryCache(ThumbnailFileCache FileCache)
        {
            this.FileCache = FileCache;
            Loader = new Thread(LoadThumbnails);
            Loader.IsBackground = true;
            Loader.Name = "Thumbnail loader";
            Loader.Start();
        }

        public int GetThumbnailSize()
        {
            return ThumbnailSize;
        }

        /// <summary>
        /// RequestId is -1 when nothing was requested: the image was in memory, or Offset is 0
        /// (no thumbnail). The newest request is served first.
        /// </summary>
        public Image GetThumbnail(long Offset, int ItemIndex, out long RequestId)
        {
            RequestId = -1;
            if (Offset == 0)
            {
                return null;
            }
            lock (this)
            {
                Image Thumbnail;
                if (Images.TryGetValue(Offset, out Thumbnail))
                {
                    return Thumbnail;
                }
                RequestId = Interlocked.Increment(ref LastRequestId);
                Pending.AddFirst(new Request { Offset = Offset, ItemIndex = ItemIndex, RequestId = RequestId });
                if (Pending.Count > MaxPendingRequests)
                {
                    Pending.RemoveLast();
                }
                Monitor.Pulse(this);
            }
            return null;
        }

        /// <summary>
        /// Loads at once on the caller's thread when the image is not in memory. Returns null when
        /// there is no thumbnail or it cannot be read.
        /// </summary>
        public Image GetThumbnailSync(long Offset)
        {
            if (Offset == 0)
            {
                return null;
            }
            lock (this)
            {
                Image Thumbnail;
                if (Images.TryGetValue(Offset, out Thumbnail))
                {
                    return Thumbnail;
                }
            }
            return Load(Offset);
        }

        public void Dispose()
        {
            lock (this)
            {
                bStopping = true;
                Pending.Clear();
                Monitor.Pulse(this);
            }
            if (Loader != null && Loader != Thread.CurrentThread)
            {
                Loader.Join(1000);
            }
        }

        void LoadThumbnails()
        {
            while (true)
            {
                Request Next;
                lock (this)
                {
                    while (Pending.Count == 0 && !bStopping)
                    {
                        Monitor.Wait(this);
                    }
                    if (bStopping)
                    {
                        return;
                    }
                    Next = Pending.First.Value;
                    Pending.RemoveFirst();
                }
                Image Thumbnail = GetThumbnailSync(Next.Offset);
                Action<Image, long, int, long> Handler = OnLoadDone;
                if (Handler != null && !bStopping)
                {
                    try
                    {
                        Handler(Thumbnail, Next.Offset, Next.ItemIndex, Next.RequestId);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        Image Load(long Offset)
        {
            Image Stored;
            try
            {
                Stored = FileCache != null ? FileCache.GetThumbnail(Offset) : null;
            }
            catch (Exception)
            {
                Stored = null;
            }
            if (Stored == null)
            {
                return null;
            }
            Bitmap Thumbnail = new Bitmap(ThumbnailSize, ThumbnailSize);
            using (Graphics G = Graphics.FromImage(Thumbnail))
            {
                float Ratio = Math.Max((float)Stored.Width, Stored.Height) / ThumbnailSize;
                int Width = (int)(Stored.Width / Ratio);
                int Height = (int)(Stored.Height / Ratio);
                G.Clear(Color.White);
                G.DrawImage(Stored, (ThumbnailSize - Width) / 2, (ThumbnailSize - Height) / 2, Width, Height);
            }
            Stored.Dispose();
            lock (this)
            {
                Image Existing;
                if (Images.TryGetValue(Offset, out Existing))
                {
                    Thumbnail.Dispose();
                    return Existing;
                }
                Images[Offset] = Thumbnail;
                ImageOrder.Enqueue(Offset);
                if (ImageOrder.Count > CacheSize)
                {
                    Images.Remove(ImageOrder.Dequeue());
                }
            }
            return Thumbnail;
        }
    }
}

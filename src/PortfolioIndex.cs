/*
 * Keeps an on-disk index of the JPEG files found under up to four folder roots, and uses it to
 * link a Database's file groups back to image files by comparing 64×64 thumbnails. The constructor
 * loads the index and opens its thumbnail cache. ScanPortfolio walks the roots and appends one
 * entry per new file, each with its size, time, pixel size and the cache offset of its thumbnail,
 * saving as it goes. MatchFilenames and CheckFilesets score a group's stored thumbnail against
 * indexed thumbnails with a shared 256×256 difference table, then write the winning path and size
 * into the Database or mark the group "ZNOTFOUND". Each public entry point sets the progress
 * listener before any helper reports through it. The class also copies matched files out, writes a
 * smaller index for the destination folder and exports a keyword rate CSV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace CyteVia
{
    class PortfolioIndex
    {
        /// <summary>
        /// One index record per scanned image; Save and Load write and read these fields in
        /// declaration order.
        /// </summary>
        public struct FileIndexInfo
        {
            public string Filename;
            public long Filesize;
            /// <summary>
            /// Saved as DateTime ticks and rebuilt from ticks on load, so the DateTimeKind is not
            /// kept.
            /// </summary>
            public DateTime LastChangeTime;
            /// <summary>
            /// Position of this file's 64×64 thumbnail in the GenericThumbnailCache, as returned by
            /// AddThumbnail; it is passed back to GetThumbnailData to read the pixels.
            /// </summary>
            public long ThumbnailOffset;
            /// <summary>
            /// Pixel size of the full image, not of the thumbnail; index files older than version
            /// 102 leave both values at 0.
            /// </summary>
            public long FileWidth;
            public long FileHeight;
        }

        /// <summary>
        /// Totals gathered for one keyword by KeywordRates; FileCount counts every file that used
        /// the keyword, even files whose money and hours were not added.
        /// </summary>
        public struct KeywordRate
        {
            public int KeywordIndex;
            public string Keyword;
            public float EstimatedRevenue;
            public float Budget;
            public float HoursSpent;
            public float FileCount;
            public float HourlyRate;
        }

        /// <summary>
        /// Built lazily by ScanFile from FileInfoList. Keys are paths with the first character (the
        /// drive letter) removed and lowercased, so the same file on another drive is treated as
        /// already indexed.
        /// </summary>
        Dictionary<string, int> FileInfoMap = null;
        bool[] bExistingFiles = null;
        /// <summary>
        /// 65536 per-byte penalties indexed as [a * 256 + b], filled once by
        /// BuildMatchingFunctionTable and shared by both MatchFilename overloads.
        /// </summary>
        float[] MatchingFunctionTable = null;
        /// <summary>
        /// Thumbnail bytes in the same order as FileInfoList, so DataCache[j] belongs to
        /// FileInfoList[j]. MatchFilenames fills it before any matching runs.
        /// </summary>
        List<byte[]> DataCache = null;
        /// <summary>
        /// Parallel to FileInfoList: true where the indexed path is an extracted video frame, used
        /// so video groups only match frames and other groups only match stills.
        /// </summary>
        bool[] bVideoFile = null;
        /// <summary>
        /// Candidate scores mapped to FileInfoList indexes for the manual match dialog. Keying by
        /// score drops a second candidate that has exactly the same score.
        /// </summary>
        Dictionary<float, int> TopMatchingFiles = new Dictionary<float, int>();
        public KeywordRate[] Rates;
        /// <summary>
        /// Indexes into FileInfoList for the one folder being checked; BuildFolderFileInfoList must
        /// fill it before the folder-based MatchFilename runs.
        /// </summary>
        List<int> FolderFileInfoList = null;

        /// <summary>
        /// Set by ScanPortfolio, MatchFilenames and CheckFilesets; ScanFile, ScanFolder and both
        /// MatchFilename overloads call it without a null check.
        /// </summary>
        IProgressListener Listerner = null;

        GenericThumbnailCache ThumbCache;

        string PortfolioPath;
        string PortfolioPath2;
        string PortfolioPath3;
        string PortfolioBackPath;
        string DestinationPath;

        string IndexFolderPath;
        string IndexFileName;

        public FileIndexInfo[] FileInfoList;

        /// <summary>
        /// Counts files since the last forced garbage collection; it is reset at 1, so the
        /// collection runs after every scanned file.
        /// </summary>
        int FileProcessed;
        /// <summary>
        /// Counts new files since the last periodic save in ScanFile.
        /// </summary>
        int TotalFilesProcessed;

        /// <summary>
        /// FolderPath is joined to the file names with no separator added, so it must end with a
        /// path separator, as MakeSubIndex does by passing DestinationPath plus a backslash.
        /// </summary>
        public PortfolioIndex(string FolderPath)
        {
            IndexFolderPath = FolderPath;
            IndexFileName = IndexFolderPath + "PortfolioIndex.dat";

            // The thumbnail cache file sits next to PortfolioIndex.dat; the entries'
            // ThumbnailOffset values are only meaningful with this cache.
            ThumbCache = new GenericThumbnailCache(FolderPath, "PortfolioIndexCache.dat");

            FileInfoList = null;

            // With no index file yet, FileInfoList stays null and the paths stay unset until the
            // setters or a scan fill them.
            if (File.Exists(IndexFileName))
            {
                Load(IndexFileName);
            }
        }

        public void Dispose()
        {
            this.ThumbCache.Dispose();
        }

        /// <summary>
        /// Reads the file stored in IndexFileName. The layout is a version int, the path strings, a
        /// record count, then the records. Fields added in later versions are read only when the
        /// stored version is high enough, so older files still load.
        /// </summary>
        public void Load(string Filename)
        {
            using Stream stream = File.Open(IndexFileName, FileMode.Open);
            BinaryReader reader = new BinaryReader(stream);

            int version = reader.ReadInt32();
            // Versions below 101 have an unknown layout, so loading stops with an exception
            // instead of reading garbage.
            if (version < 101)
            {
                throw new Exception("Wrong format");
            }
            
            PortfolioPath = reader.ReadString();
            // The read order (path 1, 2, 3, then back path) matches Save's write order; version
            // gates only decide which of these strings exist in the file.
            if (version >= 104)
            {
                PortfolioPath2 = reader.ReadString();
            }
            if (version >= 105)
            {
                PortfolioPath3 = reader.ReadString();
            }
            if (version >= 103)
            {
                PortfolioBackPath = reader.ReadString();
            }
            DestinationPath = reader.ReadString();
            int FileCount = reader.ReadInt32();

            // A stored count of 0 (which Save writes for an empty index) loads back as a null
            // list.
            if (FileCount > 0)
            {
                FileInfoList = new FileIndexInfo[FileCount];
                for (int i = 0; i < FileInfoList.Length; i++)
                {
                    try
                    {
                        FileInfoList[i].Filename = reader.ReadString();
                        FileInfoList[i].Filesize = reader.ReadInt64();
                        FileInfoList[i].LastChangeTime = new DateTime(reader.ReadInt64());
                        FileInfoList[i].ThumbnailOffset = reader.ReadInt64();
                        if (version >= 102)
                        {
                            FileInfoList[i].FileWidth = reader.ReadInt64();
                            FileInfoList[i].FileHeight = reader.ReadInt64();
                        }
                    }
                    catch (Exception)
                    {
                        // A record that cannot be read, for example at a cut-off file end, shrinks
                        // the list to the i records read so far. The new Length equals i, so the
                        // loop ends on its next check and only complete records are kept.
                        Array.Resize(ref FileInfoList, i);
                    }
                }
            }
            else
            {
                this.FileInfoList = null;
            }
            reader.Close();
            stream.Close();
        }
        /// <summary>
        /// Always writes format version 105 with every optional field, so a file saved here can be
        /// loaded as any earlier version's data plus the newer fields.
        /// </summary>
        public void Save(string Filename)
        {
            BinaryWriter writer = null;
            try
            {
                writer = new BinaryWriter(new FileStream(Filename, FileMode.Create));

                int version = 105;
                writer.Write(version);
                // BinaryWriter cannot write null strings, so any path still unset makes the save
                // throw. The file is then closed and the exception passed on to the caller.
                writer.Write(PortfolioPath);
                writer.Write(PortfolioPath2);
                writer.Write(PortfolioPath3);
                writer.Write(PortfolioBackPath);
                writer.Write(DestinationPath);
                // A null list is stored as count 0, which Load turns back into null.
                if (FileInfoList != null)
                {
                    writer.Write(FileInfoList.Length);
                    for (int i = 0; i < FileInfoList.Length; i++)
                    {
                        writer.Write(FileInfoList[i].Filename);
                        writer.Write(FileInfoList[i].Filesize);
                        writer.Write(FileInfoList[i].LastChangeTime.Ticks);
                        writer.Write(FileInfoList[i].ThumbnailOffset);
                        writer.Write(FileInfoList[i].FileWidth);
                        writer.Write(FileInfoList[i].FileHeight);
                    }
                }
                else
                {
                    // The count alone stands for an empty list; no record bytes follow.
                    writer.Write(0);
                }
                writer.Close();
            }
            catch (Exception)
            {
                if (writer != null)
                {
                    writer.Close();
                }
                throw;
            }
        }
        public void SetPortfolioPath(string Path)
        {
            if (PortfolioPath != Path)
            {
                PortfolioPath = Path;
            }
        }
        public string GetPortfolioPath()
        {
            return PortfolioPath;
        }
        public void SetPortfolioPath2(string Path)
        {
            if (PortfolioPath2 != Path)
            {
                PortfolioPath2 = Path;
            }
        }
        public string GetPortfolioPath2()
        {
            return PortfolioPath2;
        }
        public void SetPortfolioPath3(string Path)
        {
            if (PortfolioPath3 != Path)
            {
                PortfolioPath3 = Path;
            }
        }
        public string GetPortfolioPath3()
        {
            return PortfolioPath3;
        }
        public void SetPortfolioBackPath(string Path)
        {
            if (PortfolioBackPath != Path)
            {
                PortfolioBackPath = Path;
            }
        }
        public string GetPortfolioBackPath()
        {
            return PortfolioBackPath;
        }

        public void SetDestinationPath(string Path)
        {
            this.DestinationPath = Path;
        }
        public string GetDestinationPath()
        {
            return DestinationPath;
        }

        /// <summary>
        /// Stretches the image to exactly width by height without keeping its aspect ratio; the
        /// caller owns the returned bitmap.
        /// </summary>
        public Bitmap ResizeImage(Image image, int width, int height)
        {
            var destImage = new System.Drawing.Bitmap(width, height);

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(image, 0, 0, destImage.Width, destImage.Height);
            }

            return destImage;
        }

        /// <summary>
        /// Only the first index stored for a key is kept, so a second path that differs only by
        /// drive letter or case does not replace it.
        /// </summary>
        void AddToFileMap(string FileName, int Index)
        {
            // FileName must be at least one character long, or Substring(1) throws.
            string LowerFileName = FileName.Substring(1).ToLower();
            if (!FileInfoMap.ContainsKey(LowerFileName))
            {
                FileInfoMap.Add(LowerFileName, Index);
            }
        }

        /// <summary>
        /// Adds one JPEG to the index unless a path that differs from it only by drive letter or
        /// case is already there. A new file gets a slot at the end, its thumbnail written to the
        /// cache and its size, time and pixel size recorded.
        /// </summary>
        void ScanFile(string FileName)
        {
            // The map is built from the loaded list on first use, so entries read by Load are
            // recognised as known files.
            if (FileInfoMap == null)
            {
                FileInfoMap = new Dictionary<string, int>();
                if (FileInfoList != null)
                {
                    for (int i = 0; i < FileInfoList.Length; i++)
                    {
                        AddToFileMap(FileInfoList[i].Filename, i);
                    }
                }
            }

            FileInfo fi = null;

            int ExistingFileIndex = -1;
            // The first file into an empty index creates a one-slot array and takes index 0.
            if (FileInfoList == null)
            {
                FileInfoList = new FileIndexInfo[1];

                ExistingFileIndex = 0;
                AddToFileMap(FileName, ExistingFileIndex);
            }
            else
            {
                // The same drive-stripped lowercase key as AddToFileMap. A known file returns here
                // without a rescan, even if its size or change time has changed since.
                string LowerFileName = FileName.Substring(1).ToLower();
                if (FileInfoMap.ContainsKey(LowerFileName))
                {
                    ExistingFileIndex = FileInfoMap[LowerFileName];
                    return;
                }

                // ExistingFileIndex is still -1 here, so a new slot is always added at the end and
                // registered in the map before its fields are filled.
                if (ExistingFileIndex == -1)
                {
                    ExistingFileIndex = FileInfoList.Length;
                    Array.Resize(ref FileInfoList, FileInfoList.Length + 1);

                    AddToFileMap(FileName, ExistingFileIndex);
                }
            }

            Listerner.ProgressEvent("Scanning " + FileName);

            if (fi == null)
            {
                fi = new FileInfo(FileName);
            }

            // The full image is opened to read its real width and height and to build the 64×64
            // thumbnail from it.
            Image image = Image.FromFile(FileName);

            Image resized = ResizeImage(image, 64, 64);
            Bitmap bitmap = null;

            // add to thumnail file
            FileInfoList[ExistingFileIndex].Filename = FileName;
            // AddThumbnail stores the thumbnail and returns its offset in the cache file, which
            // Save then writes with the entry.
            FileInfoList[ExistingFileIndex].ThumbnailOffset = ThumbCache.AddThumbnail(resized, out bitmap);
            FileInfoList[ExistingFileIndex].LastChangeTime = fi.LastWriteTime;
            FileInfoList[ExistingFileIndex].Filesize = fi.Length;
            FileInfoList[ExistingFileIndex].FileWidth = image.Width;
            FileInfoList[ExistingFileIndex].FileHeight = image.Height;

            // With the reset at 1, the garbage collection and finalizer wait run after every file,
            // freeing the image handles that the loop keeps creating.
            FileProcessed++;
            if (FileProcessed == 1)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                FileProcessed = 0;
            }

            TotalFilesProcessed++;
            // The counter must pass 1000, so the index is saved after every 1001 new files, which
            // keeps most of the work if a long scan stops partway.
            if (TotalFilesProcessed > 1000)
            {
                Save(IndexFileName);
                TotalFilesProcessed = 0;
            }
        }

        /// <summary>
        /// Indexes the .jpg files of Path and then recurses into every subfolder. When CurYear is
        /// given, only folders whose full path contains that text have their files scanned, but
        /// their subfolders are still walked.
        /// </summary>
        public void ScanFolder(string Path, string CurYear)
        {
            Listerner.ProgressEvent("Scanning " + Path);

            //if CurYear is empty or if the folder matches the current year
            if (CurYear.Length == 0 || (Path.IndexOf(CurYear) != -1))
            {
                // Only the top level of this folder; subfolders are covered by the recursive calls
                // below.
                string[] FilenameArray = Directory.GetFiles(Path, "*.jpg");
                foreach (string Filename in FilenameArray)
                {
                    ScanFile(Filename);
                }
            }

            string[] SubfolderArray = Directory.GetDirectories(Path);
            foreach (string SubFolder in SubfolderArray)
            {
                ScanFolder(SubFolder, CurYear);
            }
        }

        /// <summary>
        /// Scans the main, second, third and back-up roots in that order and saves the index before
        /// and after. Every root must be set, since a null path reaches Directory calls in
        /// ScanFolder.
        /// </summary>
        public void ScanPortfolio(IProgressListener InListerner, bool bScanCurYearOnly)
        {
            bExistingFiles = (FileInfoList != null) ? new bool[FileInfoList.Length] : null;
            // Saving first means the index file exists with the current paths before a long scan
            // starts.
            Save(IndexFileName);

            // With bScanCurYearOnly false, CurYear stays empty and ScanFolder scans every folder.
            string CurYear = "";
            if (bScanCurYearOnly)
            {
                CurYear = DateTime.Now.Year.ToString();
            }

            // Must be set before ScanFolder, which reports progress through it right away.
            Listerner = InListerner;
            ScanFolder(PortfolioPath, CurYear);
            ScanFolder(PortfolioPath2, CurYear);
            ScanFolder(PortfolioPath3, CurYear);
            ScanFolder(PortfolioBackPath, CurYear);

            Save(IndexFileName);
        }

        /// <summary>
        /// For each listed group, copies the first member's file that can be found into
        /// DestinationPath, overwriting a file of the same name. Returns without copying when no
        /// index is loaded.
        /// </summary>
        public void CopyFiles(Database DB, IProgressListener InListerner, List<int> FilesToCopy)
        {
            if (FileInfoList == null)
            {
                return;
            }

            for (int j = 0; j < FilesToCopy.Count; j++)
            {
                int FileId = FilesToCopy[j];
                // Groups without member ids are skipped.
                if (DB.FileUniqueList[FileId].FilesIds != null)
                {
                    for (int i = 0; i < DB.FileUniqueList[FileId].FilesIds.Length; i++)
                    {
                        int myFileId = DB.FileUniqueList[FileId].FilesIds[i];
                        string InFilename = DB.FileInfoArray[myFileId].Filename;
                        if (InFilename != null)
                        {
                            if (InFilename.Length > 0)
                            {
                                // Skips members whose name is empty or the "ZNOTFOUND" marker that
                                // the matching code writes when no file was found.
                                if (InFilename != "ZNOTFOUND")
                                {
                                    // When the stored path is missing, the same path is tried on
                                    // drives c, d, e, p and f in that order. If none exists,
                                    // InFilename is kept unchanged and the copy below fails.
                                    if (!File.Exists(InFilename))
                                    {
                                        string DriveRemoved = InFilename.Substring(1);
                                        if (File.Exists("c" + DriveRemoved))
                                            InFilename = "c" + DriveRemoved;
                                        else if (File.Exists("d" + DriveRemoved))
                                            InFilename = "d" + DriveRemoved;
                                        else if (File.Exists("e" + DriveRemoved))
                                            InFilename = "e" + DriveRemoved;
                                        else if (File.Exists("p" + DriveRemoved))
                                            InFilename = "p" + DriveRemoved;
                                        else if (File.Exists("f" + DriveRemoved))
                                            InFilename = "f" + DriveRemoved;
                                    }

                                    // The output name comes from the stored path, not from the
                                    // drive-adjusted one, so it is the same whichever drive held
                                    // the file.
                                    string OutFilename = DestinationPath + "\\" + Path.GetFileName(DB.FileInfoArray[myFileId].Filename);
                                    bool bCopied = false;
                                    try
                                    {
                                        // Failed copies are ignored, so the loop moves on to the
                                        // group's next member.
                                        File.Copy(InFilename, OutFilename, true);
                                        bCopied = true;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // One successful copy per group is enough; the remaining
                                    // members are not copied.
                                    if (bCopied)
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once; later calls return as soon as the table exists.
        /// </summary>
        void BuildMatchingFunctionTable()
        {
            if (MatchingFunctionTable != null)
                return;

            // Penalty for each band of 10 in the byte difference: bands 0 to 3 cost 0, 0.01, 0.03
            // and 0.09, then 1, 3, 9, 27 and 81, and every difference of 90 or more costs 100. The
            // 26 entries cover the largest difference, 255 / 10 = 25.
            float[] Map = new float[26] { 0.0f, 0.01f, 0.03f, 0.09f, 1.0f, 3.0f, 9.0f, 27.0f, 81.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f, 100.0f };
            MatchingFunctionTable = new float[256 * 256];

            for (int i = 0; i < 256; i++)
            {
                for (int j = 0; j < 256; j++)
                {
                    // Example: bytes 200 and 173 differ by 27, 27 / 10 = 2, so entry [200 * 256 +
                    // 173] is 0.03, while 200 against 90 differs by 110 and costs 100.
                    MatchingFunctionTable[i * 256 + j] = Map[Math.Abs(i - j) / 10];
                }
            }
        }

        /// <summary>
        /// A path counts as a video frame only when it has both the "_Frame" marker and a
        /// "\Frames\" folder.
        /// </summary>
        bool IsVideoFrameFilename(string Filename)
        {
            return (Filename.Contains("_Frame") && Filename.Contains(@"\Frames\"));
        }

        /// <summary>
        /// Turns a frame path into the video path by removing the "Frames\" folder and everything
        /// from "_Frame" on, for example "X:\Shoot\Frames\clip.mov_Frame12.jpg" becomes
        /// "X:\Shoot\clip.mov". The name must contain "_Frame", or Substring gets -1 and throws.
        /// </summary>
        string FilenameFromFrameFilename(string Filename)
        {
            Filename = Filename.Replace(@"Frames\", "");
            int i = Filename.IndexOf("_Frame");
            Filename = Filename.Substring(0, i);

            return Filename;
        }

        /// <summary>
        /// Abort callback that GetThumbnailImage requires; returning false never aborts.
        /// </summary>
        bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Scores the group's thumbnails against every indexed thumbnail and, on a match, gives all
        /// members the indexed path and size. Per member, the best candidate is accepted when its
        /// score is below 1000 × MatchThreshold. Otherwise, with bDisplayDialog, the user may pick
        /// one. If no member matches, the whole group is set to "ZNOTFOUND". Needs DataCache,
        /// bVideoFile and the table built by MatchFilenames.
        /// </summary>
        bool MatchFilename(Database DB, int FileGroup, int MatchThreshold, bool bRotate = false, bool bDisplayDialog = false)
        {
            // The candidate list is cleared once per call, not per member, so the dialog for a
            // later member also lists candidates collected for earlier members.
            if (bDisplayDialog)
            {
                TopMatchingFiles.Clear();
            }

            bool retval = false;
            for (int i = 0; i < DB.FileUniqueList[FileGroup].FilesIds.Length; i++)
            {
                int FileId = DB.FileUniqueList[FileGroup].FilesIds[i];

                byte[] thumbnail = DB.GetGenericThumbnailData(FileId);
                if (thumbnail != null)
                {
                    // Turns the 64×64 RGB thumbnail by a quarter: the pixel at row y, column x
                    // moves to row 63 - x, column y, so the top-right pixel becomes the top-left
                    // one.
                    if (bRotate)
                    {
                        byte[] RotatedThumbnail = new byte[thumbnail.Length];
                        int Index = 0;
                        for (int x = 64 - 1; x >= 0; x--)
                        {
                            for (int y = 0; y < 64; y++)
                            {
                                int OriIndex = y * 64 * 3 + x * 3;
                                RotatedThumbnail[Index++] = thumbnail[OriIndex];
                                RotatedThumbnail[Index++] = thumbnail[OriIndex + 1];
                                RotatedThumbnail[Index++] = thumbnail[OriIndex + 2];
                            }
                        }
                        thumbnail = RotatedThumbnail;
                    }

                    int MaxIdx = -1;
                    float MinDiff = 1.0E7F;
                    // Lower scores are better; the strict < test keeps the earliest index scanned
                    // among ties, which is the highest index because this loop runs backwards.
                    for (int j = FileInfoList.Length - 1; j >= 0; j--)
                    {
                        byte[] Candidate = DataCache[j];
                        float Diff = 0f;
                        if (thumbnail != null && Candidate != null)
                        {
                            // Rows 1 to 62 and bytes 3 to 188 skip a one-pixel border, since each
                            // row holds 64 × 3 = 192 bytes. Each full comparison therefore adds 62
                            // × 186 = 11532 table lookups.
                            for (int l = 1; l < 63; l++)
                            {
                                int RowOffset = l * 64 * 3;
                                for (int m = 3; m < 189; m++)
                                {
                                    Diff += MatchingFunctionTable[thumbnail[RowOffset + m] * 256 + Candidate[RowOffset + m]];
                                }
                                // Stops after a row once this candidate has passed the best score
                                // so far, since further rows can only add to it.
                                if (Diff > MinDiff)
                                {
                                    break;
                                }
                            }
                            // A lower score is only taken when the types agree: video groups
                            // against frame paths, all other groups against non-frame paths.
                            if (Diff < MinDiff)
                            {
                                if (DB.FileInfoArray[FileId].Type == Database.FileInfo.FileType.Video && bVideoFile[j])
                                {
                                    MinDiff = Diff;
                                    MaxIdx = j;
                                }
                                if (DB.FileInfoArray[FileId].Type != Database.FileInfo.FileType.Video && !bVideoFile[j])
                                {
                                    MinDiff = Diff;
                                    MaxIdx = j;
                                }
                            }
                            // Candidates scoring under 500000 with a matching type are kept for
                            // the dialog, but only when it is enabled; a score already in the list
                            // is not added twice.
                            if (Diff < 500000.0f)
                            {
                                if (DB.FileInfoArray[FileId].Type == Database.FileInfo.FileType.Video && bVideoFile[j])
                                {
                                    if (bDisplayDialog && !TopMatchingFiles.ContainsKey(Diff))
                                    {
                                        TopMatchingFiles.Add(Diff, j);
                                    }
                                }
                                if (DB.FileInfoArray[FileId].Type != Database.FileInfo.FileType.Video && !bVideoFile[j])
                                {
                                    if (bDisplayDialog && !TopMatchingFiles.ContainsKey(Diff))
                                    {
                                        TopMatchingFiles.Add(Diff, j);
                                    }
                                }
                            }
                        }
                    }
                    // MatchThreshold is in thousands, so a threshold of 5 accepts scores below
                    // 5000. The first member whose best candidate passes fixes the name for every
                    // member of the group.
                    if (MaxIdx != -1 && MinDiff < 1000 * MatchThreshold)
                    {
                        for (int k = 0; k < DB.FileUniqueList[FileGroup].FilesIds.Length; k++)
                        {
                            int FileIndex = DB.FileUniqueList[FileGroup].FilesIds[k];
                            DB.FileInfoArray[FileIndex].Filename = FileInfoList[MaxIdx].Filename;
                            // A video member matched to an extracted frame is given the video's
                            // own path instead of the frame's.
                            if (DB.FileInfoArray[FileIndex].Type == Database.FileInfo.FileType.Video && IsVideoFrameFilename(DB.FileInfoArray[FileIndex].Filename))
                            {
                                DB.FileInfoArray[FileIndex].Filename = FilenameFromFrameFilename(DB.FileInfoArray[FileIndex].Filename);
                            }
                            DB.FileInfoArray[FileIndex].FileWidth = (int)FileInfoList[MaxIdx].FileWidth;
                            DB.FileInfoArray[FileIndex].FileHeight = (int)FileInfoList[MaxIdx].FileHeight;
                        }
                        retval = true;
                        break;
                    }
                    else if (MaxIdx != -1)
                    {
                        // Reports the best candidate that missed the threshold, so the user can
                        // see how far off it was.
                        Listerner.ProgressEvent("No Match. Min Diff " + MinDiff.ToString() + " - " + FileInfoList[MaxIdx].Filename);
                    }
                    // With the dialog enabled, each member that fails automatic matching gets its
                    // own chance at a manual pick before the next member is tried.
                    if (!retval && bDisplayDialog)
                    {
                        MatchForm matchForm = new MatchForm();
                        Image img1 = DB.GetThumbnailSync(FileId);

                        matchForm.SetThumbnailImage(img1);
                        matchForm.CandidateImages = new List<Image>();

                        List<KeyValuePair<float, int>> myList = TopMatchingFiles.ToList();
                        // Sorted by score, so the best candidates come first and index i1 in the
                        // dialog maps back to myList[i1].
                        myList.Sort((M1, M2) => M1.Key.CompareTo(M2.Key));

                        // At most 100 candidate images are loaded for the dialog.
                        int MaximumListSize = 100;
                        for (int i1 = 0; i1 < myList.Count; i1++)
                        {
                            if (i1 >= MaximumListSize)
                            {
                                break;
                            }
                            string FilePath = FileInfoList[myList[i1].Value].Filename;
                            if (IsVideoFrameFilename(FilePath))
                            {
                                FilePath = FilenameFromFrameFilename(FilePath);
                            }
                            // The first character is removed and drives D, E and P are tried in
                            // turn; if none has the file, the path is left without its drive
                            // letter and the File.Exists check below fails.
                            FilePath = FilePath.Substring(1);
                            if (File.Exists("D" + FilePath))
                            {
                                FilePath = "D" + FilePath;
                            }
                            else if (File.Exists("E" + FilePath))
                            {
                                FilePath = "E" + FilePath;
                            }
                            else if (File.Exists("P" + FilePath))
                            {
                                FilePath = "P" + FilePath;
                            }

                            // For a video, the preview is a "<name>.jpg" in a "Thumb" or "Thumbs"
                            // subfolder, or else in the video's own folder.
                            if (FilePath.ToLower().Contains(".mov") || FilePath.ToLower().Contains(".mp4"))
                            {
                                string Directory = Path.GetDirectoryName(FilePath);
                                string Filename = Path.GetFileName(FilePath);
                                FilePath = Directory;
                                if (System.IO.Directory.Exists(FilePath + "\\Thumb"))
                                {
                                    FilePath = FilePath + "\\Thumb";
                                }
                                else if (System.IO.Directory.Exists(FilePath + "\\Thumbs"))
                                {
                                    FilePath = FilePath + "\\Thumbs";
                                }
                                FilePath = FilePath + "\\" + Filename + ".jpg";
                            }
                            Image imgCandidate = null;

                            if (File.Exists(FilePath))
                            {
                                imgCandidate = Image.FromFile(FilePath);
                                // Shrinks each preview to 110×100 so up to 100 images can be held
                                // for the dialog; missing files add a null so the list positions
                                // still match myList.
                                imgCandidate = imgCandidate.GetThumbnailImage(110, 100, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                            }
                            matchForm.CandidateImages.Add(imgCandidate);
                        }
                        // SelectedIndex is a position in the sorted candidate list; -1 means
                        // nothing was chosen.
                        if (matchForm.ShowDialog() == System.Windows.Forms.DialogResult.OK && matchForm.SelectedIndex != -1)
                        {
                            MaxIdx = myList[matchForm.SelectedIndex].Value;
                            for (int k = 0; k < DB.FileUniqueList[FileGroup].FilesIds.Length; k++)
                            {
                                int FileIndex = DB.FileUniqueList[FileGroup].FilesIds[k];
                                DB.FileInfoArray[FileIndex].Filename = FileInfoList[MaxIdx].Filename;
                                if (DB.FileInfoArray[FileIndex].Type == Database.FileInfo.FileType.Video && IsVideoFrameFilename(DB.FileInfoArray[FileIndex].Filename))
                                {
                                    DB.FileInfoArray[FileIndex].Filename = FilenameFromFrameFilename(DB.FileInfoArray[FileIndex].Filename);
                                }
                                DB.FileInfoArray[FileIndex].FileWidth = (int)FileInfoList[MaxIdx].FileWidth;
                                DB.FileInfoArray[FileIndex].FileHeight = (int)FileInfoList[MaxIdx].FileHeight;
                            }
                            retval = true;
                            break;
                        }
                    }
                }
            }

            // Runs only when neither automatic nor manual matching succeeded for any member, so
            // the whole group is marked "ZNOTFOUND".
            if (retval == false)
            {
                for (int k = 0; k < DB.FileUniqueList[FileGroup].FilesIds.Length; k++)
                {
                    int FileIndex = DB.FileUniqueList[FileGroup].FilesIds[k];
                    DB.FileInfoArray[FileIndex].Filename = "ZNOTFOUND";
                }
            }

            return retval;
        }

        /// <summary>
        /// Matches each listed group once, and again with the thumbnail rotated when bTryRotation
        /// is set and the first try fails. Returns without work when no index is loaded.
        /// </summary>
        public void MatchFilenames(Database DB, IProgressListener InListerner, List<int> FilesToMatch, bool bForceMatchAll, int MatchThreshold, bool bDisplayDialog, bool bTryRotation)
        {
            Listerner = InListerner;
            if (FileInfoList == null)
            {
                return;
            }

            BuildMatchingFunctionTable();

            // Reads every indexed thumbnail into memory once, so each group is compared against
            // RAM instead of reading the cache file per candidate.
            DataCache = new List<byte[]>();
            bVideoFile = new bool[FileInfoList.Length];

            for (int i = 0; i < FileInfoList.Length; i++)
            {
                // Reports every 1000 entries; for example 2500 entries give "0/2", "1/2" and
                // "2/2".
                if (i % 1000 == 0)
                {
                    Listerner.ProgressEvent("Precaching Thumbnails " + (i / 1000).ToString() + "/" + (FileInfoList.Length / 1000).ToString());
                }

                DataCache.Add(ThumbCache.GetThumbnailData(FileInfoList[i].ThumbnailOffset));
                bVideoFile[i] = IsVideoFrameFilename(FileInfoList[i].Filename);
            }

            for (int j = 0; j < FilesToMatch.Count; j++)
            {
                Listerner.ProgressEvent("Matching " + (j + 1).ToString() + "/" + FilesToMatch.Count.ToString());

                int FileUnique = FilesToMatch[j];
                // Groups without member ids are skipped.
                if (DB.FileUniqueList[FileUnique].FilesIds != null)
                {
                    // Without bForceMatchAll, a group is skipped when any member already has a
                    // real name, that is not empty and not "ZNOTFOUND".
                    if (!bForceMatchAll)
                    {
                        bool bFileFound = false;
                        for (int i = 0; i < DB.FileUniqueList[FileUnique].FilesIds.Length; i++)
                        {
                            int k = DB.FileUniqueList[FileUnique].FilesIds[i];
                            if (DB.FileInfoArray[k].Filename != null && DB.FileInfoArray[k].Filename.Length > 0)
                            {
                                if (DB.FileInfoArray[k].Filename != "ZNOTFOUND")
                                {
                                    bFileFound = true;
                                    break;
                                }
                            }
                        }
                        if (bFileFound)
                        {
                            continue;
                        }
                    }
                    // A failed first try has already set the group to "ZNOTFOUND"; a successful
                    // rotated try overwrites that marker.
                    if (!MatchFilename(DB, FileUnique, MatchThreshold, false, bDisplayDialog))
                    {
                        if (bTryRotation)
                        {
                            MatchFilename(DB, FileUnique, MatchThreshold, true, bDisplayDialog);
                        }
                    }
                }
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// True when the file's keyword list is in non-decreasing order by string.CompareTo, or
        /// when it has no order array or fewer than two entries. The comparison is
        /// culture-sensitive.
        /// </summary>
        public bool KeywordsAreOrdered(Database DB, int FileId)
        {
            if (DB.FileInfoArray[FileId].KeywordsOrder != null)
            {
                for (int i = 0; i < DB.FileInfoArray[FileId].KeywordsOrder.Length - 1; i++)
                {
                    string Keyword1 = DB.FileKeywords[DB.FileInfoArray[FileId].KeywordsOrder[i]].Word;

                    string Keyword2 = DB.FileKeywords[DB.FileInfoArray[FileId].KeywordsOrder[i + 1]].Word;
                    int result = Keyword2.CompareTo(Keyword1);
                    if (result < 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            return true;
        }


        /// <summary>
        /// Adds one file's figures to the keyword's running totals, creating the entry the first
        /// time the keyword is seen. The lookup is a linear search over Rates.
        /// </summary>
        public void AddKeyword(Database DB, int KeywordIndex, float Budget, float Hours, float EstRevenue, bool bCountRevenue)
        {
            int Index = -1;
            for (int i = 0; i < Rates.Length; i++)
            {
                if (Rates[i].KeywordIndex == KeywordIndex)
                {
                    Index = i;
                    break;
                }
            }

            if (Index == -1)
            {
                Array.Resize(ref Rates, Rates.Length + 1);
                Index = Rates.Length - 1;
                Rates[Index].KeywordIndex = KeywordIndex;
                Rates[Index].Keyword = DB.FileKeywords[KeywordIndex].Word;
            }

            // Money and hours are added only when bCountRevenue is set, while FileCount always
            // grows by one.
            if (bCountRevenue)
            {
                Rates[Index].EstimatedRevenue += EstRevenue;
                Rates[Index].Budget += Budget;
                Rates[Index].HoursSpent += Hours;
            }
            Rates[Index].FileCount++;
        }

        /// <summary>
        /// Builds per-keyword hourly rates from the listed groups and writes them, best first, to
        /// KeywordRates.csv in the working folder. Each group contributes at most once, through its
        /// first member from the checked agency whose keywords are not in alphabetical order.
        /// </summary>
        public void KeywordRates(Database DB, IProgressListener InListerner, List<int> Files)
        {
            Rates = new KeywordRate[0];

            for (int i = 0; i < Files.Count; i++)
            {
                int FileUnique = Files[i];
                if (DB.FileUniqueList[FileUnique].FilesIds != null)
                {
                    for (int j = 0; j < DB.FileUniqueList[FileUnique].FilesIds.Length; j++)
                    {
                        int FileId = DB.FileUniqueList[FileUnique].FilesIds[j];
                        // Only members from this one agency type are used; other members of the
                        // group are passed over.
                        if (DB.FileInfoArray[FileId].Agency == Database.AgencyType.Shutterstock)
                        {
                            if (!KeywordsAreOrdered(DB, FileId))
                            {
                                float Budget = DB.FileUniqueList[FileUnique].Budget;
                                float HoursSpent = DB.FileUniqueList[FileUnique].HoursSpent;
                                float EstRevenue = DB.FileUniqueList[FileUnique].EstimatedRevenue + DB.EstimateFutureRevenue(FileUnique);
                                // Groups with no budget or no hours add nothing, so HourlyRate
                                // never divides by zero from their input.
                                if ((Budget > 0) && (HoursSpent > 0))
                                {
                                    for (int k = 0; k < DB.FileInfoArray[FileId].KeywordsOrder.Length; k++)
                                    {
                                        // Only the first five keywords (k from 0 to 4) carry the
                                        // group's money and hours; the rest only raise their
                                        // FileCount.
                                        AddKeyword(DB, DB.FileInfoArray[FileId].KeywordsOrder[k], Budget, HoursSpent, EstRevenue, (k < 5));
                                    }
                                }
                                // Leaves the member loop after the first unordered member, even
                                // when its budget or hours were zero, so a group is never counted
                                // twice.
                                break;
                            }
                        }
                    }
                }
            }

            // Example: revenue 300, budget 100 and 4 hours give (300 - 100) / 4 = 50. Keywords
            // with no hours keep a rate of 0.
            for (int i = 0; i < Rates.Length; i++)
            {
                if (Rates[i].HoursSpent > 0)
                {
                    Rates[i].HourlyRate = (Rates[i].EstimatedRevenue - Rates[i].Budget) / Rates[i].HoursSpent;
                }
            }

            // The delegate compares r2 to r1, so the sort is descending by HourlyRate.
            Array.Sort(Rates, delegate (KeywordRate r1, KeywordRate r2) { return r2.HourlyRate.CompareTo(r1.HourlyRate); });

            List<string> Report = new List<string>();
            for (int i = 0; i < Rates.Length; i++)
            {
                // Each line is keyword, hourly rate and average revenue per file. Every entry has
                // FileCount of at least 1, so the division is defined.
                Report.Add(Rates[i].Keyword + "," + Rates[i].HourlyRate.ToString() + ","
                    + (Rates[i].EstimatedRevenue / Rates[i].FileCount).ToString());
            }
            File.WriteAllLines("KeywordRates.csv", Report);
        }

        /// <summary>
        /// Builds a separate index in DestinationPath for the .jpg files found there. Each file is
        /// matched to an entry of this index by file name alone, ignoring folders and drives, and
        /// its thumbnail is copied into the new index's own cache so the offsets fit that cache.
        /// </summary>
        public void MakeSubIndex()
        {
            List<string> FileList = new List<string>();
            string[] FilenameArray = Directory.GetFiles(DestinationPath, "*.jpg");
            foreach (string FullFilename in FilenameArray)
            {
                string Filename = Path.GetFileName(FullFilename);
                FileList.Add(Filename);
            }

            // The constructor loads any index already in the destination folder, but its file list
            // is replaced just below.
            PortfolioIndex subIndex = new PortfolioIndex(DestinationPath + "\\");
            // Empty strings rather than null, so the sub-index's Save can write all its path
            // fields.
            subIndex.PortfolioPath = "";
            subIndex.DestinationPath = "";
            subIndex.PortfolioPath2 = subIndex.PortfolioPath3 = subIndex.PortfolioBackPath = "";
            subIndex.FileInfoList = new FileIndexInfo[FileList.Count];

            for (int i = 0; i < FileList.Count; i++)
            {
                // When several indexed files share the name, each one overwrites the slot and
                // appends its thumbnail, so the last match in FileInfoList is kept.
                for (int j = 0; j < FileInfoList.Length; j++)
                {
                    if (Path.GetFileName(FileInfoList[j].Filename) == FileList[i])
                    {
                        subIndex.FileInfoList[i] = FileInfoList[j];
                        byte[] thumbnailData = ThumbCache.GetThumbnailData(FileInfoList[j].ThumbnailOffset);
                        // The thumbnail bytes are written into the sub-index's cache, and the slot
                        // takes the offset that cache returns.
                        subIndex.FileInfoList[i].ThumbnailOffset = subIndex.ThumbCache.AddThumbnail(thumbnailData);
                    }
                }
            }
            // The sub-index's cache is disposed even when saving throws.
            try
            {
                subIndex.Save(subIndex.IndexFileName);
            }
            finally
            {
                subIndex.Dispose();
            }
        }
        /// <summary>
        /// Picks the folder that holds most of the set's named files and returns it only if its
        /// last folder name equals the set name's last word, ignoring case. A trailing word
        /// "shutter" in the set name is dropped before the comparison. Returns "" otherwise.
        /// </summary>
        string GetFilesetFolder(Database DB, int SetIndex)
        {
            Dictionary<string, int> Dict = new Dictionary<string, int>();
            if (DB.FileSets[SetIndex].FilesIds != null)
            {
                for (int j = 0; j < DB.FileSets[SetIndex].FilesIds.Length; j++)
                {
                    int FileId = DB.FileSets[SetIndex].FilesIds[j];
                    string Filename = DB.GetFilename(FileId);
                    if (Filename != null)
                    {
                        string Folder = Path.GetDirectoryName(Filename);
                        // Counts how many of the set's files sit in each folder.
                        if (Dict.ContainsKey(Folder))
                        {
                            Dict[Folder]++;
                        }
                        else
                        {
                            Dict.Add(Folder, 1);
                        }
                    }
                }
            }

            string BestMatch = "";
            int MatchCount = 0;

            // Dont select folders such as CS6, selection on cs6 folder should not return "...Urban street scene 2"
            foreach (KeyValuePair<string, int> pair in Dict)
            {
                // Only a strictly larger count replaces the leader, so among tied folders the
                // first one met in the loop is kept.
                if (pair.Value > MatchCount)
                {
                    BestMatch = pair.Key;
                    MatchCount = pair.Value;
                }
            }

            if (BestMatch.Length > 0)
            {
                // Example: set "Harbour Dusk shutter" splits to three words and drops "shutter",
                // so a best folder ending in "Dusk" is returned while one ending in "CS6" gives
                // "".
                string[] Split = DB.FileSets[SetIndex].Name.Split(' ');
                if (Split[Split.Length - 1].ToLower() == "shutter")
                {
                    Array.Resize(ref Split, Split.Length - 1);
                }
                if (Path.GetFileName(BestMatch).ToLower() != Split[Split.Length - 1].ToLower())
                {
                    BestMatch = "";
                }
            }
            return BestMatch;
        }

        /// <summary>
        /// Collects the indexes of entries whose folder is exactly Folder, a case-sensitive
        /// comparison.
        /// </summary>
        void BuildFolderFileInfoList(string Folder)
        {
            FolderFileInfoList = new List<int>();
            for (int i = 0; i < FileInfoList.Length; i++)
            {
                string BestMatch = Path.GetDirectoryName(FileInfoList[i].Filename);
                if (BestMatch == Folder)
                {
                    FolderFileInfoList.Add(i);
                }
                else
                {
                    // Back-up copies count as the same folder, but only where "\PortfolioBack\"
                    // sits between two folder names. A file directly inside a folder named
                    // PortfolioBack has no trailing backslash after the name, so its path is not
                    // mapped.
                    BestMatch = BestMatch.Replace(@"\PortfolioBack\", @"\Portfolio\");
                    if (BestMatch == Folder)
                    {
                        FolderFileInfoList.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Packs tightly stored 3-byte-per-pixel thumbnail data into a 64×64 bitmap. Data must hold
        /// at least 64 × 64 × 3 = 12288 bytes.
        /// </summary>
        unsafe Image ConvertDataToImage(byte[] Data)
        {
            // A new Bitmap defaults to 32 bits per pixel, hence 4 bytes per pixel in each locked
            // row.
            Bitmap bitmap = new Bitmap(64, 64);

            BitmapData fstData = bitmap.LockBits(new System.Drawing.Rectangle(0,
              0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite,
              bitmap.PixelFormat);

            int index = 0;
            for (int i = 0; i < fstData.Height; i++)
            {
                byte* fstRow = (byte*)fstData.Scan0 + (i * fstData.Stride);
                for (int j = 0; j < fstData.Width; j++)
                {
                    // The three source bytes fill the first three bytes of each pixel and the
                    // fourth is set to 255, making every pixel opaque.
                    fstRow[j * 4] = Data[index++];
                    fstRow[j * 4 + 1] = Data[index++];
                    fstRow[j * 4 + 2] = Data[index++];
                    fstRow[j * 4 + 3] = 255;
                }
            }

            bitmap.UnlockBits(fstData);

            return bitmap;
        }


        /// <summary>
        /// Matches one group against the files of a single folder prepared by
        /// BuildFolderFileInfoList. Scores of 7000 or more bring up a confirm dialog once per
        /// group. The first member accepted names the whole group; if none is, the group becomes
        /// "ZNOTFOUND".
        /// </summary>
        [STAThread]
        void MatchFilename(Database DB, int FileUnique, string FilesetFolder)
        {
            if (DB.FileUniqueList[FileUnique].FilesIds == null)
                return;

            BuildMatchingFunctionTable();

            // Groups that already have a file name are left alone.
            if (DB.GetFilename(FileUnique) != null)
            {
                return;
            }

            bool FilenameFound = false;
            bool bMessageBoxDisplayed = false;
            for (int i = 0; i < DB.FileUniqueList[FileUnique].FilesIds.Length; i++)
            {
                int FileId = DB.FileUniqueList[FileUnique].FilesIds[i];

                byte[] thumbnail = DB.GetGenericThumbnailData(FileId);
                if (thumbnail != null)
                {
                    int MaxIdx = -1;
                    float MinDiff = 1000000;
                    // Unlike MatchFilenames, this version reads each candidate thumbnail from the
                    // cache file and applies no video or still filter. It uses the same
                    // border-skipping score and early stop as the other overload.
                    for (int j = 0; j < FolderFileInfoList.Count; j++)
                    {
                        int Idx = FolderFileInfoList[j];

                        byte[] Candidate = ThumbCache.GetThumbnailData(FileInfoList[Idx].ThumbnailOffset);
                        float Diff = 0.0f;
                        if ((thumbnail != null) && (Candidate != null))
                        {
                            for (int m = 1; m < 63; m++)
                            {
                                int RowOffset = m * 64 * 3;
                                for (int n = 3; n < 189; n++)
                                {
                                    Diff += MatchingFunctionTable[thumbnail[RowOffset + n] * 256 + Candidate[RowOffset + n]];
                                }
                                if (Diff > MinDiff)
                                {
                                    break;
                                }
                            }
                            if (Diff < MinDiff)
                            {
                                MinDiff = Diff;
                                MaxIdx = Idx;
                            }
                        }
                    }

                    if (MaxIdx != -1)
                    {
                        // For a score of 7000 or more, the dialog is shown only for the first
                        // member that gets that far; later members of the group are only accepted
                        // automatically.
                        if ((MinDiff > 7000) && !bMessageBoxDisplayed)
                        {
                            bMessageBoxDisplayed = true;
                            MatchFileForm matchForm = new MatchFileForm();
                            matchForm.FileSetFolder = FilesetFolder;
                            matchForm.SetThumbnailImage(DB.GetThumbnailSyncFileUnique(FileUnique));
                            matchForm.SetFileImage(Image.FromFile(FileInfoList[MaxIdx].Filename));
                            // Answering Yes forces the best candidate to be accepted by lowering
                            // the score below the 7000 limit used just below.
                            if (matchForm.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                            {
                                MinDiff = 6000;
                            }
                            else
                            {
                                // Any other answer may carry a file the user picked instead, which
                                // is assigned to the whole group even when it is not in the index.
                                string FilenameSelected = matchForm.Filename;
                                if (FilenameSelected != null)
                                {
                                    Image imgFileSelected = null;
                                    string Ext = Path.GetExtension(FilenameSelected).ToLower();
                                    // Width and height are taken only from a .jpg or .jpeg that
                                    // loads; for other files the stored sizes are left as they
                                    // were.
                                    if ((Ext == ".jpg") || (Ext == ".jpeg"))
                                    {
                                        try
                                        {
                                            imgFileSelected = Image.FromFile(FilenameSelected);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                    for (int k = 0; k < DB.FileUniqueList[FileUnique].FilesIds.Length; k++)
                                    {
                                        int FileIndex = DB.FileUniqueList[FileUnique].FilesIds[k];
                                        DB.FileInfoArray[FileIndex].Filename = FilenameSelected;
                                        if (imgFileSelected != null)
                                        {
                                            DB.FileInfoArray[FileIndex].FileWidth = imgFileSelected.Width;
                                            DB.FileInfoArray[FileIndex].FileHeight = imgFileSelected.Height;
                                        }
                                    }
                                    FilenameFound = true;
                                    break;
                                }
                            }
                        }
                        // A score exactly 7000 neither shows the dialog nor passes here, so that
                        // member counts as unmatched.
                        if (MinDiff < 7000)
                        {
                            for (int k = 0; k < DB.FileUniqueList[FileUnique].FilesIds.Length; k++)
                            {
                                int FileIndex = DB.FileUniqueList[FileUnique].FilesIds[k];
                                DB.FileInfoArray[FileIndex].Filename = FileInfoList[MaxIdx].Filename;
                                DB.FileInfoArray[FileIndex].FileWidth = (int)FileInfoList[MaxIdx].FileWidth;
                                DB.FileInfoArray[FileIndex].FileHeight = (int)FileInfoList[MaxIdx].FileHeight;
                            }
                            FilenameFound = true;
                            break;
                        }
                    }
                }
            }
            // Reached when no member was accepted automatically, confirmed or picked by hand.
            if (FilenameFound == false)
            {
                for (int k = 0; k < DB.FileUniqueList[FileUnique].FilesIds.Length; k++)
                {
                    int FileIndex = DB.FileUniqueList[FileUnique].FilesIds[k];
                    DB.FileInfoArray[FileIndex].Filename = "ZNOTFOUND";
                }
            }
        }

        /// <summary>
        /// Finds the folder for file set s, asking the user when no folder can be inferred, then
        /// matches every group in the set that has no file name yet. Cancelling the folder dialog
        /// skips the set.
        /// </summary>
        void CheckFileset(Database DB, int s)
        {
            string FolderName = GetFilesetFolder(DB, s);
            // GetFilesetFolder returns "" when it finds no folder, so both checks lead to the
            // folder dialog.
            if (FolderName is null || FolderName.Length == 0)
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.Description = DB.FileSets[s].Name;
                // The dialog starts in the main portfolio root.
                dialog.SelectedPath = PortfolioPath;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FolderName = dialog.SelectedPath;
                }
                else
                {
                    return;
                }
            }

            // The folder's candidate list is built once per set, before any group in it is
            // matched.
            if (DB.FileSets[s].FilesIds != null)
            {
                BuildFolderFileInfoList(FolderName);
                for (int j = 0; j < DB.FileSets[s].FilesIds.Length; j++)
                {
                    int FileUnique = DB.FileSets[s].FilesIds[j];
                    // Only groups with no name yet are matched; the same check inside
                    // MatchFilename makes a second call do nothing.
                    if (DB.GetFilename(FileUnique) == null)
                    {
                        Listerner.ProgressEvent("Matching " + (j + 1).ToString() + "/" + DB.FileSets[s].FilesIds.Length.ToString() + " from " + DB.FileSets[s].Name);
                        MatchFilename(DB, FileUnique, FolderName);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the given file sets, or every set from index 1 on when FileSetIndexes is null or
        /// is exactly { 0 }. Set 0 itself is never checked through that path.
        /// </summary>
        public void CheckFilesets(Database DB, IProgressListener InListerner, int[] FileSetIndexes, bool bScanCurYearOnly)
        {
            Listerner = InListerner;

            if ((FileSetIndexes == null) || ((FileSetIndexes.Length == 1) && (FileSetIndexes[0] == 0)))
            {
                for (int s = 1; s < DB.FileSets.Length; s++)
                {
                    CheckFileset(DB, s);
                }
            }
            else
            {
                for (int i = 0; i < FileSetIndexes.Length; i++)
                {
                    CheckFileset(DB, FileSetIndexes[i]);
                }
            }
        }
    }
}

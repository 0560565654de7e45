/*
 * Writes the whole Database to one binary file and reads it back into a new instance. The public
 * Save writes through a temporary file and reports disk-full separately from other failures; the
 * static Load returns null both when there is no file and when the file cannot be read, telling
 * the two apart by ErrorMsg. The private Save and Load pair write and read every part in one fixed
 * order, starting with the format version and ending with the end marker. Arrays, strings and byte
 * blocks pass through shared helpers that encode null as a count of -1 or a presence flag, and
 * each stored struct implements IBinaryRecord so nested arrays of records go through SaveRecords
 * and LoadRecords.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyteVia
{
    public partial class Database
    {
        /// <summary>
        /// The version written first in the database file. Every record's Load gets it, so a field
        /// added later is read only from files of the version that has it.
        /// </summary>
        public const int CurrentFormatVersion = 110;

        /// <summary>
        /// Written after the last part, so a file that stops early or was written by something else
        /// is told apart from a whole one.
        /// </summary>
        const int FileEndMarker = 0x43594456;

        /// <summary>
        /// Save and Load must touch the same fields in the same order and with the same sizes; the
        /// file carries no field names or per-record lengths, so any mismatch shifts every later
        /// read and is usually caught only by a bad count or the end marker.
        /// </summary>
        private interface IBinaryRecord
        {
            void Save(BinaryWriter binWriter);
            void Load(BinaryReader binReader, int FormatVersion);
        }

        /// <summary>
        /// Writes FolderPath + DatabaseFileName through a temporary file that then replaces it, so a
        /// failed save leaves the previous file as it was.
        /// </summary>
        public DatabaseSaveResult Save(string FolderPath)
        {
            // No separator is added here, so FolderPath must already end in one unless
            // DatabaseFileName starts with one.
            string FileName = FolderPath + DatabaseFileName;
            string TempFileName = FileName + ".tmp";
            // Both error fields are reset first, so a successful save clears the state left by an
            // earlier failed one.
            bDatabaseSaveError = false;
            DatabaseSaveErrorMsg = null;
            try
            {
                // FileMode.Create truncates any temporary file left over from a save that failed
                // before it could be deleted.
                using (FileStream Stream = new FileStream(TempFileName, FileMode.Create, FileAccess.Write))
                {
                    // The writer is not disposed on its own; closing the stream through the using
                    // block closes the file, and the writer's Flush pushes its buffered bytes into
                    // the stream before the stream is flushed.
                    BinaryWriter binWriter = new BinaryWriter(Stream);
                    Save(binWriter);
                    binWriter.Flush();
                    // Flush(true) asks the operating system to write the data through to disk
                    // before the file is swapped in, so the replaced file is not left half written
                    // in its cache.
                    Stream.Flush(true);
                }
                if (File.Exists(FileName))
                {
                    // File.Replace throws when the destination does not exist, which is why the
                    // first save takes the Move branch; the null argument keeps no backup copy.
                    File.Replace(TempFileName, FileName, null);
                }
                else
                {
                    File.Move(TempFileName, FileName);
                }
                // Cleared only once the new file is in place; on any exception the database still
                // counts as changed.
                bDatabaseChanged = false;
                return DatabaseSaveResult.Ok;
            }
            catch (Exception e)
            {
                // Errors from deleting the temporary file are swallowed so the original exception
                // is the one reported.
                try { File.Delete(TempFileName); }
                catch (Exception) { }
                bDatabaseSaveError = true;
                DatabaseSaveErrorMsg = e.Message;
                // ERROR_HANDLE_DISK_FULL and ERROR_DISK_FULL
                int Code = e.HResult & 0xFFFF;
                // Only an IOException with one of those two codes maps to NotEnoughSpace; any
                // other exception, including access errors, returns Unknown.
                return (e is IOException && (Code == 39 || Code == 112)) ? DatabaseSaveResult.NotEnoughSpace : DatabaseSaveResult.Unknown;
            }
        }

        /// <summary>
        /// Returns null with ErrorMsg null when there is no file, and null with ErrorMsg set when
        /// the file cannot be read whole. The caller then runs Initialize and InitializeCache.
        /// </summary>
        public static Database Load(string FolderPath, bool bInReadOnly, out string ErrorMsg)
        {
            ErrorMsg = null;
            string FileName = FolderPath + DatabaseFileName;
            // A missing file is not an error, so ErrorMsg stays null and the caller can start a
            // new database.
            if (!File.Exists(FileName))
            {
                return null;
            }
            try
            {
                // FileShare.Read lets other readers open the file at the same time but blocks
                // writers until loading ends.
                using (FileStream Stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Database DB = new Database(bInReadOnly);
                    DB.Load(new BinaryReader(Stream));
                    // Returning inside the using block closes the stream after the whole file has
                    // been read into DB.
                    return DB;
                }
            }
            catch (Exception e)
            {
                // Every failure while reading lands here, including the InvalidDataException
                // thrown for a bad version, count or end marker and the EndOfStreamException from
                // a file that stops early.
                ErrorMsg = "The database file " + FileName + " is damaged and cannot be loaded: " + e.Message;
                return null;
            }
        }

        private void Save(BinaryWriter binWriter)
        {
            // Written first so Load can check it before reading anything else.
            binWriter.Write(CurrentFormatVersion);
            // Dates are stored as Ticks only, so their Kind is not kept and comes back as
            // Unspecified.
            binWriter.Write(OldestFileUploadDate.Ticks);
            SaveRecords(binWriter, LoginInfo);
            binWriter.Write(AdobeStockCreditPriceUSD);
            binWriter.Write((int)AdobeStockCredit);
            // Each exchange rate is written as its Year followed by its Rate, matching the object
            // initializer in Load.
            WriteArray(binWriter, AdobeStockCreditRate, Rate => { binWriter.Write(Rate.Year); binWriter.Write(Rate.Rate); });
            SaveRecords(binWriter, SaleDays);
            SaveRecords(binWriter, FileInfoArray);
            // The Write overload is picked from the element type, and it must write four bytes per
            // element to match ReadInt32 in Load.
            WriteArray(binWriter, ProcessedBatches, binWriter.Write);
            SaveRecords(binWriter, FileSets);
            SaveRecords(binWriter, FileUniqueList);
            SaveRecords(binWriter, FileKeywords);
            SaveRecords(binWriter, iStockKeywords);
            SaveRecords(binWriter, ReleaseList);
            WriteArray(binWriter, Themes, T => T.Save(binWriter));
            binWriter.Write(NextUniqueId);
            // A null Tags list writes the count -1 and is read back as a null list, not an empty
            // one.
            WriteArray(binWriter, Tags?.ToArray(), T => { WriteString(binWriter, T.Name); WriteStrings(binWriter, T.Values); });
            // A jagged array: the outer count, then each curve as its own array with its own
            // count, so a single curve can be null.
            WriteArray(binWriter, DailyDynamics, Curve => WriteArray(binWriter, Curve, binWriter.Write));
            WriteArray(binWriter, RevenueEstimateCurves, binWriter.Write);
            // The lambda writes each flag and hands it back unchanged, so saving leaves the fields
            // as they were.
            ExchangeFlags(b => { binWriter.Write(b); return b; });
            binWriter.Write(DreamstimeSalesPagesProcessed);
            WriteStrings(binWriter, StringList);
            binWriter.Write(LastShutterstockKeywordSalesUpdate.Ticks);
            binWriter.Write(LastIStockPartnerSalesUpdate.Ticks);
            binWriter.Write(ThreadCount);
            binWriter.Write(AgeUpdateDate.Ticks);
            // Must be written as four-byte values to match ReadUInt32 in Load.
            WriteArray(binWriter, ThumbnailHash, binWriter.Write);
            WriteString(binWriter, ProxyAddress);
            binWriter.Write(ProxyPort);
            WriteString(binWriter, BackendLogin);
            WriteBytes(binWriter, BackendPassword);
            // Written after the last part so Load can confirm it consumed exactly what was
            // written.
            binWriter.Write(FileEndMarker);
        }

        private void Load(BinaryReader binReader)
        {
            int FormatVersion = binReader.ReadInt32();
            // Versions below 110 are rejected, and with CurrentFormatVersion at 110 only 110 is
            // accepted: 109 and 111 both throw.
            if (FormatVersion < 110 || FormatVersion > CurrentFormatVersion)
            {
                throw new InvalidDataException("unknown format version " + FormatVersion);
            }
            OldestFileUploadDate = new DateTime(binReader.ReadInt64());
            LoginInfo = LoadRecords<AgencyLoginInfo>(binReader, FormatVersion);
            AdobeStockCreditPriceUSD = binReader.ReadSingle();
            AdobeStockCredit = (AdobeStockCreditType)binReader.ReadInt32();
            AdobeStockCreditRate = ReadArray(binReader, () => new ExchangeRate { Year = binReader.ReadInt32(), Rate = binReader.ReadSingle() });
            SaleDays = LoadRecords<SaleDayInfo>(binReader, FormatVersion);
            FileInfoArray = LoadRecords<FileInfo>(binReader, FormatVersion);
            ProcessedBatches = ReadArray(binReader, binReader.ReadInt32);
            FileSets = LoadRecords<FileSet>(binReader, FormatVersion);
            FileUniqueList = LoadRecords<FileUnique>(binReader, FormatVersion);
            FileKeywords = LoadRecords<Keyword>(binReader, FormatVersion);
            iStockKeywords = LoadRecords<iStockKeyword>(binReader, FormatVersion);
            ReleaseList = LoadRecords<ReleaseInfo>(binReader, FormatVersion);
            Themes = ReadArray(binReader, () => { Theme T = new Theme(); T.Load(binReader, FormatVersion); return T; });
            NextUniqueId = binReader.ReadInt32();
            // The name goes to the Tag constructor and Values is set by the initializer, matching
            // the name-then-values order written by Save.
            Tag[] LoadedTags = ReadArray(binReader, () => new Tag(ReadString(binReader)) { Values = ReadStrings(binReader) });
            Tags = LoadedTags != null ? new List<Tag>(LoadedTags) : null;
            DailyDynamics = ReadArray(binReader, () => ReadArray(binReader, binReader.ReadSingle));
            RevenueEstimateCurves = ReadArray(binReader, binReader.ReadSingle);
            // The incoming value is ignored; each call reads the next stored flag, so the flags
            // come back in the order ExchangeFlags lists them.
            ExchangeFlags(b => binReader.ReadBoolean());
            DreamstimeSalesPagesProcessed = binReader.ReadInt32();
            StringList = ReadStrings(binReader);
            if (StringList != null)
            {
                // Built only when StringList is not null; otherwise Strings is left as the
                // constructor set it. Key "Empty" always maps to 0 whatever StringList[0] holds,
                // and the loop starts at 1. For {"x","a","b"} the map is Empty to 0, a to 1, b to
                // 2; a string listed twice maps to its last index.
                Strings = new Dictionary<string, int>();
                Strings["Empty"] = 0;
                for (int i = 1; i < StringList.Length; i++)
                {
                    Strings[StringList[i]] = i;
                }
            }
            LastShutterstockKeywordSalesUpdate = new DateTime(binReader.ReadInt64());
            LastIStockPartnerSalesUpdate = new DateTime(binReader.ReadInt64());
            ThreadCount = binReader.ReadInt32();
            AgeUpdateDate = new DateTime(binReader.ReadInt64());
            ThumbnailHash = ReadArray(binReader, binReader.ReadUInt32);
            ProxyAddress = ReadString(binReader);
            ProxyPort = binReader.ReadInt32();
            BackendLogin = ReadString(binReader);
            BackendPassword = ReadBytes(binReader);
            // A wrong marker means some reader consumed too few or too many bytes, or the file
            // ends in foreign data.
            if (binReader.ReadInt32() != FileEndMarker)
            {
                throw new InvalidDataException("the end marker is missing");
            }
        }

        /// <summary>
        /// Passes every stored flag through Flag in one fixed order and stores the result, so Save
        /// and Load cannot list them differently.
        /// </summary>
        private void ExchangeFlags(Func<bool, bool> Flag)
        {
            // Each flag is one byte at a fixed position; inserting a flag anywhere shifts every
            // byte after it, and this method has no FormatVersion to branch on, so files written
            // before the change would be read misaligned.
            bIStockUpdatePPSales = Flag(bIStockUpdatePPSales);
            bIStockUpdateKeywords = Flag(bIStockUpdateKeywords);
            bShutterstockUpdateKeywordDownloads = Flag(bShutterstockUpdateKeywordDownloads);
            bIStockFilesReprocessed = Flag(bIStockFilesReprocessed);
            bIStockFilesReprocessed2 = Flag(bIStockFilesReprocessed2);
            bIStockFilesReprocessed3 = Flag(bIStockFilesReprocessed3);
            bIStockFilesReprocessed4 = Flag(bIStockFilesReprocessed4);
            bIStockFilesReprocessed5 = Flag(bIStockFilesReprocessed5);
            bIStockFilesReprocessed6 = Flag(bIStockFilesReprocessed6);
            bIStockFilesReprocessed7 = Flag(bIStockFilesReprocessed7);
            bIStockFilesReprocessed8 = Flag(bIStockFilesReprocessed8);
            bIStockFilesReprocessed9 = Flag(bIStockFilesReprocessed9);
            bIStockFilesReprocessed10 = Flag(bIStockFilesReprocessed10);
            bIStockFilesReprocessed11 = Flag(bIStockFilesReprocessed11);
            bIStockFilesReprocessed12 = Flag(bIStockFilesReprocessed12);
            bIStockFilesReprocessed13 = Flag(bIStockFilesReprocessed13);
            bIStockFilesSubSalesProcessed = Flag(bIStockFilesSubSalesProcessed);
            bIStockRejectedFilesReprocessed = Flag(bIStockRejectedFilesReprocessed);
            bIStockReferralEarningsReprocessed = Flag(bIStockReferralEarningsReprocessed);
            bIStockGISalesReprocessed = Flag(bIStockGISalesReprocessed);
            bIStockGISalesReprocessed2 = Flag(bIStockGISalesReprocessed2);
            bIStockGISalesReprocessed3 = Flag(bIStockGISalesReprocessed3);
            bIStock2018SalesReprocessed = Flag(bIStock2018SalesReprocessed);
            bFotoliaSalesReprocessed = Flag(bFotoliaSalesReprocessed);
            bFotoliaSalesReprocessed2 = Flag(bFotoliaSalesReprocessed2);
            bFotoliaSalesReprocessed3 = Flag(bFotoliaSalesReprocessed3);
            bFotoliaSalesReprocessed4 = Flag(bFotoliaSalesReprocessed4);
            bFotoliaSalesReprocessed5 = Flag(bFotoliaSalesReprocessed5);
            bAdobeStockFullUpdateDone = Flag(bAdobeStockFullUpdateDone);
            bISFullUpdateDone = Flag(bISFullUpdateDone);
            bDreamstimeFullUpdateDone = Flag(bDreamstimeFullUpdateDone);
            bDreamstimeFullUpdateDone2 = Flag(bDreamstimeFullUpdateDone2);
            bDreamstimeSalesReprocessed = Flag(bDreamstimeSalesReprocessed);
            bDreamstimeSalesClearFalseCompleted = Flag(bDreamstimeSalesClearFalseCompleted);
            b123RFFullUpdateDone = Flag(b123RFFullUpdateDone);
            b123RFFullUpdateDone2 = Flag(b123RFFullUpdateDone2);
            b123RFFullUpdateDone3 = Flag(b123RFFullUpdateDone3);
            b123RFUploadDatesProcessed = Flag(b123RFUploadDatesProcessed);
            b123RFUploadDatesReprocessed = Flag(b123RFUploadDatesReprocessed);
            b123RFFilesReprocessed = Flag(b123RFFilesReprocessed);
            b123RFFilesReprocessed2 = Flag(b123RFFilesReprocessed2);
            b123RFOctober2016SalesReprocessed = Flag(b123RFOctober2016SalesReprocessed);
            b123RFMarkDaysCompleteDone = Flag(b123RFMarkDaysCompleteDone);
            bDepositphotosFullUpdateDone = Flag(bDepositphotosFullUpdateDone);
            bDepositphotosSalesReprocessed = Flag(bDepositphotosSalesReprocessed);
            bDepositphotosAug2017SalesReprocessed = Flag(bDepositphotosAug2017SalesReprocessed);
            bBigstockFullUpdateDone = Flag(bBigstockFullUpdateDone);
            bReprocessAug2018Done = Flag(bReprocessAug2018Done);
            bReprocessAug2018Done2 = Flag(bReprocessAug2018Done2);
            bShutterstockSalesReprocessed = Flag(bShutterstockSalesReprocessed);
            bShutterstockSalesReprocessed2 = Flag(bShutterstockSalesReprocessed2);
            bShutterstockSalesReprocessed3 = Flag(bShutterstockSalesReprocessed3);
            bShutterstockSalesReprocessed4 = Flag(bShutterstockSalesReprocessed4);
            bShutterstockUploadDatesReprocessed = Flag(bShutterstockUploadDatesReprocessed);
            bShutterstockUploadDatesReprocessed2 = Flag(bShutterstockUploadDatesReprocessed2);
            bShutterstockKeywordsReprocessed = Flag(bShutterstockKeywordsReprocessed);
            bShutterstockFullValidationDone = Flag(bShutterstockFullValidationDone);
            bShutterstockWrongVideosRemoved = Flag(bShutterstockWrongVideosRemoved);
            bShutterstockWrongVideosRemoved2 = Flag(bShutterstockWrongVideosRemoved2);
            bShutterstockWrongVideosRemoved3 = Flag(bShutterstockWrongVideosRemoved3);
            bShutterstockWrongVideosRemoved4 = Flag(bShutterstockWrongVideosRemoved4);
            bShutterstockWrongVideosRemoved5 = Flag(bShutterstockWrongVideosRemoved5);
            bSingleSalesProcessed = Flag(bSingleSalesProcessed);
            bRegeneratedThumbnailCache = Flag(bRegeneratedThumbnailCache);
            bRegeneratedThumbnailCache2 = Flag(bRegeneratedThumbnailCache2);
            bFirstRevenueTotalUpdate = Flag(bFirstRevenueTotalUpdate);
            bKeywordsCleanedUp = Flag(bKeywordsCleanedUp);
            bKeywordsCleanedUp2 = Flag(bKeywordsCleanedUp2);
            bConfirmFilesJoin = Flag(bConfirmFilesJoin);
            bConfirmFilesDragNDrop = Flag(bConfirmFilesDragNDrop);
            bAutomaticReports = Flag(bAutomaticReports);
            bAutomaticReportsAnswered = Flag(bAutomaticReportsAnswered);
            bAutomaticReportsNotify = Flag(bAutomaticReportsNotify);
            bAutosaveDatabase = Flag(bAutosaveDatabase);
            bSearchTitles = Flag(bSearchTitles);
        }

        private static void SaveRecords<T>(BinaryWriter binWriter, T[] Records) where T : IBinaryRecord
        {
            // A null Records array is written as the count -1 and comes back as null.
            WriteArray(binWriter, Records, Record => Record.Save(binWriter));
        }

        private static T[] LoadRecords<T>(BinaryReader binReader, int FormatVersion) where T : struct, IBinaryRecord
        {
            // new T() gives a zeroed struct that Load then fills; FormatVersion is passed down so
            // nested records see the same version as the top level.
            return ReadArray(binReader, () => { T Record = new T(); Record.Load(binReader, FormatVersion); return Record; });
        }

        /// <summary>
        /// The length, -1 for null, then each element as Write writes it.
        /// </summary>
        private static void WriteArray<T>(BinaryWriter binWriter, T[] Values, Action<T> Write)
        {
            // -1 for null and 0 for an empty array let ReadArray give back null and an empty array
            // respectively.
            binWriter.Write(Values != null ? Values.Length : -1);
            if (Values != null)
            {
                foreach (T Value in Values)
                {
                    Write(Value);
                }
            }
        }

        private static T[] ReadArray<T>(BinaryReader binReader, Func<T> Read)
        {
            int Count = ReadCount(binReader);
            if (Count < 0)
            {
                return null;
            }
            // The count has already been checked against the bytes left, so a damaged count throws
            // instead of allocating a huge array.
            T[] Values = new T[Count];
            for (int i = 0; i < Count; i++)
            {
                Values[i] = Read();
            }
            return Values;
        }

        /// <summary>
        /// -1 stands for a null array. A count larger than the bytes left can only come from a
        /// damaged file, since every element takes at least one byte.
        /// </summary>
        private static int ReadCount(BinaryReader binReader)
        {
            int Count = binReader.ReadInt32();
            // With 20 bytes left after the count, 20 is accepted and 21 throws; -1 passes as the
            // null marker and -2 throws. The check needs a seekable stream for Length and
            // Position, which a FileStream is.
            if (Count < -1 || Count > binReader.BaseStream.Length - binReader.BaseStream.Position)
            {
                throw new InvalidDataException("bad element count " + Count);
            }
            return Count;
        }

        private static void WriteString(BinaryWriter binWriter, string Value)
        {
            // The presence flag lets null and an empty string round trip as different values.
            binWriter.Write(Value != null);
            if (Value != null)
            {
                // BinaryWriter writes the string with a length prefix, which ReadString in the
                // reader relies on.
                binWriter.Write(Value);
            }
        }

        private static string ReadString(BinaryReader binReader)
        {
            return binReader.ReadBoolean() ? binReader.ReadString() : null;
        }

        private static void WriteStrings(BinaryWriter binWriter, string[] Values)
        {
            WriteArray(binWriter, Values, Value => WriteString(binWriter, Value));
        }

        private static string[] ReadStrings(BinaryReader binReader)
        {
            return ReadArray(binReader, () => ReadString(binReader));
        }

        private static void WriteBytes(BinaryWriter binWriter, byte[] Values)
        {
            // The same count layout as WriteArray, but the bytes follow as one raw block.
            binWriter.Write(Values != null ? Values.Length : -1);
            if (Values != null)
            {
                binWriter.Write(Values);
            }
        }

        private static byte[] ReadBytes(BinaryReader binReader)
        {
            int Count = ReadCount(binReader);
            // Since ReadCount bounded Count by the bytes left, ReadBytes cannot come back short
            // here.
            return Count >= 0 ? binReader.ReadBytes(Count) : null;
        }

        public partial struct AgencyLoginInfo : IBinaryRecord
        {
        }

        public partial struct SaleInfo : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write(FileIndex);
                binWriter.Write(TotalPrice);
                binWriter.Write(Count);
                // Both enums are stored as one byte, so only values 0 to 255 round trip; Load
                // casts the byte straight back.
                binWriter.Write((byte)Type);
                binWriter.Write((byte)Currency);
                binWriter.Write(Second);
                binWriter.Write(Country);
                binWriter.Write(State);
                binWriter.Write(Rights);
                binWriter.Write(ProductType);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                FileIndex = binReader.ReadInt32();
                TotalPrice = binReader.ReadSingle();
                Count = binReader.ReadInt32();
                Type = (SaleType)binReader.ReadByte();
                Currency = (CurrencyType)binReader.ReadByte();
                Second = binReader.ReadInt32();
                Country = binReader.ReadInt32();
                State = binReader.ReadInt32();
                Rights = binReader.ReadInt32();
                ProductType = binReader.ReadInt32();
            }
        }

        public partial struct SaleDayInfo : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write(Date.Ticks);
                // The day's sales are a nested record array, each SaleInfo written in full by its
                // own Save.
                SaveRecords(binWriter, Sales);
                // bComplete and bValidated each carry their own count, so their lengths may differ
                // and either may be null.
                WriteArray(binWriter, bComplete, binWriter.Write);
                WriteArray(binWriter, bValidated, binWriter.Write);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Date = new DateTime(binReader.ReadInt64());
                Sales = LoadRecords<SaleInfo>(binReader, FormatVersion);
                bComplete = ReadArray(binReader, binReader.ReadBoolean);
                bValidated = ReadArray(binReader, binReader.ReadBoolean);
            }
        }

        /// <summary>
        /// Age and Temp are not stored: Age is recomputed by UpdateFileAgeCache and Temp is
        /// scratch.
        /// </summary>
        public partial struct FileInfo : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                // Agency, Type, SubType and Status are stored as single bytes, so their values
                // must fit in 0 to 255 to round trip.
                binWriter.Write((byte)Agency);
                binWriter.Write(FileId);
                binWriter.Write(AssetNumber);
                binWriter.Write((byte)Type);
                binWriter.Write((byte)SubType);
                binWriter.Write((byte)Status);
                binWriter.Write(UploadDate.Ticks);
                WriteString(binWriter, Title);
                WriteString(binWriter, Description);
                WriteString(binWriter, Filename);
                binWriter.Write(FileWidth);
                binWriter.Write(FileHeight);
                // Nested FileKeywordSaleInfo records, read back by LoadRecords with the same
                // FormatVersion.
                SaveRecords(binWriter, KeywordSales);
                WriteArray(binWriter, KeywordsOrder, binWriter.Write);
                WriteArray(binWriter, Releases, binWriter.Write);
                binWriter.Write(Revenue);
                binWriter.Write(RevenueLastMonth);
                binWriter.Write(RevenueFirst90Days);
                binWriter.Write(RevenueMultiplier);
                WriteArray(binWriter, SalesCount, binWriter.Write);
                binWriter.Write(TotalShutterstockSales);
                binWriter.Write(TotalShutterstockRevenue);
                binWriter.Write(ShotSeconds);
                binWriter.Write(ViewCount);
                // Both offsets are eight-byte values, matching ReadInt64 in Load.
                binWriter.Write(ThumbnailOffset);
                binWriter.Write(GenericThumbnailOffset);
                binWriter.Write(iStockKeywordsChanged);
                binWriter.Write(bAdobeEligibleNomination);
                binWriter.Write(bAdobeEligibleNomination2);
                binWriter.Write(bAdobeEligibleNomination3);
                binWriter.Write(bAdobeEligibleNomination4);
                binWriter.Write(bAdobeEligibleNomination5);
                binWriter.Write(bAdobeCheckedNomination);
                binWriter.Write(bAdobeCheckedNomination2);
                binWriter.Write(bAdobeCheckedNomination3);
                binWriter.Write(bAdobeCheckedNomination4);
                binWriter.Write(bAdobeCheckedNomination5);
                binWriter.Write(bAdobeAcceptedNomination);
                binWriter.Write(bAdobeAcceptedNomination2);
                binWriter.Write(bAdobeAcceptedNomination3);
                binWriter.Write(bAdobeAcceptedNomination4);
                binWriter.Write(bAdobeAcceptedNomination5);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Agency = (AgencyType)binReader.ReadByte();
                FileId = binReader.ReadInt64();
                AssetNumber = binReader.ReadInt64();
                Type = (FileType)binReader.ReadByte();
                SubType = (FileSubType)binReader.ReadByte();
                Status = (FileStatus)binReader.ReadByte();
                UploadDate = new DateTime(binReader.ReadInt64());
                Title = ReadString(binReader);
                Description = ReadString(binReader);
                Filename = ReadString(binReader);
                FileWidth = binReader.ReadInt32();
                FileHeight = binReader.ReadInt32();
                KeywordSales = LoadRecords<FileKeywordSaleInfo>(binReader, FormatVersion);
                KeywordsOrder = ReadArray(binReader, binReader.ReadInt32);
                Releases = ReadArray(binReader, binReader.ReadInt32);
                Revenue = binReader.ReadSingle();
                RevenueLastMonth = binReader.ReadSingle();
                RevenueFirst90Days = binReader.ReadSingle();
                RevenueMultiplier = binReader.ReadSingle();
                SalesCount = ReadArray(binReader, binReader.ReadInt32);
                TotalShutterstockSales = binReader.ReadInt32();
                TotalShutterstockRevenue = binReader.ReadSingle();
                ShotSeconds = binReader.ReadInt32();
                ViewCount = binReader.ReadInt32();
                ThumbnailOffset = binReader.ReadInt64();
                GenericThumbnailOffset = binReader.ReadInt64();
                iStockKeywordsChanged = binReader.ReadBoolean();
                // The fifteen nomination flags are read in groups of five, eligible, checked, then
                // accepted, exactly as Save writes them.
                bAdobeEligibleNomination = binReader.ReadBoolean();
                bAdobeEligibleNomination2 = binReader.ReadBoolean();
                bAdobeEligibleNomination3 = binReader.ReadBoolean();
                bAdobeEligibleNomination4 = binReader.ReadBoolean();
                bAdobeEligibleNomination5 = binReader.ReadBoolean();
                bAdobeCheckedNomination = binReader.ReadBoolean();
                bAdobeCheckedNomination2 = binReader.ReadBoolean();
                bAdobeCheckedNomination3 = binReader.ReadBoolean();
                bAdobeCheckedNomination4 = binReader.ReadBoolean();
                bAdobeCheckedNomination5 = binReader.ReadBoolean();
                bAdobeAcceptedNomination = binReader.ReadBoolean();
                bAdobeAcceptedNomination2 = binReader.ReadBoolean();
                bAdobeAcceptedNomination3 = binReader.ReadBoolean();
                bAdobeAcceptedNomination4 = binReader.ReadBoolean();
                bAdobeAcceptedNomination5 = binReader.ReadBoolean();
            }
        }

        public partial struct FileSetEstimate : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write(Date.Ticks);
                binWriter.Write(EstimatedRevenue);
                binWriter.Write(EstimatedRevenueDecrease);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Date = new DateTime(binReader.ReadInt64());
                EstimatedRevenue = binReader.ReadSingle();
                EstimatedRevenueDecrease = binReader.ReadSingle();
            }
        }

        public partial struct FileSet : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                WriteString(binWriter, Name);
                WriteString(binWriter, Keywords);
                binWriter.Write(KeywordsFileCountStamp);
                // Stored as a counted array of ints, so a null FilesIds comes back as null.
                WriteArray(binWriter, FilesIds, binWriter.Write);
                binWriter.Write(Budget);
                binWriter.Write(HoursSpent);
                binWriter.Write(CalculatedBudget);
                binWriter.Write(Revenue);
                binWriter.Write(RevenueLastMonth);
                binWriter.Write(bOverrideBudget);
                binWriter.Write(bEstimateRevenue);
                // The history is a nested record array of FileSetEstimate, each holding a date and
                // two floats.
                SaveRecords(binWriter, EstimatedRevenueHistory);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Name = ReadString(binReader);
                Keywords = ReadString(binReader);
                KeywordsFileCountStamp = binReader.ReadInt32();
                FilesIds = ReadArray(binReader, binReader.ReadInt32);
                Budget = binReader.ReadSingle();
                HoursSpent = binReader.ReadSingle();
                CalculatedBudget = binReader.ReadSingle();
                Revenue = binReader.ReadSingle();
                RevenueLastMonth = binReader.ReadSingle();
                bOverrideBudget = binReader.ReadBoolean();
                bEstimateRevenue = binReader.ReadBoolean();
                EstimatedRevenueHistory = LoadRecords<FileSetEstimate>(binReader, FormatVersion);
            }
        }

        /// <summary>
        /// OldIndexTemp is scratch and not stored.
        /// </summary>
        public partial struct FileUnique : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                // Written first with its own count, so the fixed-size fields after it start at a
                // position that depends on the array length.
                WriteArray(binWriter, FilesIds, binWriter.Write);
                binWriter.Write(bOnline);
                binWriter.Write(Revenue);
                binWriter.Write(RevenueLastMonth);
                binWriter.Write(TotalEstimatedRevenue);
                binWriter.Write(EstimatedRevenue);
                binWriter.Write(EstimatedRevenueDecrease);
                binWriter.Write(Budget);
                binWriter.Write(HoursSpent);
                binWriter.Write(SubsetHourlyRate);
                binWriter.Write(NextFileInGroup);
                // Tags here is a counted int array, separate from the database-level Tags list.
                WriteArray(binWriter, Tags, binWriter.Write);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                FilesIds = ReadArray(binReader, binReader.ReadInt32);
                bOnline = binReader.ReadBoolean();
                Revenue = binReader.ReadSingle();
                RevenueLastMonth = binReader.ReadSingle();
                TotalEstimatedRevenue = binReader.ReadSingle();
                EstimatedRevenue = binReader.ReadSingle();
                EstimatedRevenueDecrease = binReader.ReadSingle();
                Budget = binReader.ReadSingle();
                HoursSpent = binReader.ReadSingle();
                SubsetHourlyRate = binReader.ReadSingle();
                NextFileInGroup = binReader.ReadInt32();
                Tags = ReadArray(binReader, binReader.ReadInt32);
            }
        }

        public partial struct Keyword : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                WriteString(binWriter, Word);
                // A null FileIds is written as -1 and read back as null.
                WriteArray(binWriter, FileIds, binWriter.Write);
                binWriter.Write(Revenue);
                binWriter.Write(RevenueLastMonth);
                binWriter.Write(FileCount);
                binWriter.Write(EstROI);
                binWriter.Write(EstHourlyRate);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Word = ReadString(binReader);
                FileIds = ReadArray(binReader, binReader.ReadInt32);
                Revenue = binReader.ReadSingle();
                RevenueLastMonth = binReader.ReadSingle();
                FileCount = binReader.ReadInt32();
                EstROI = binReader.ReadSingle();
                EstHourlyRate = binReader.ReadSingle();
            }
        }

        public partial struct iStockKeyword : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                WriteString(binWriter, Word);
                WriteString(binWriter, TagId);
                WriteArray(binWriter, FileIds, binWriter.Write);
                // Each term is a nested iStockTerm record with its own strings and file ids.
                SaveRecords(binWriter, Terms);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Word = ReadString(binReader);
                TagId = ReadString(binReader);
                FileIds = ReadArray(binReader, binReader.ReadInt32);
                Terms = LoadRecords<iStockTerm>(binReader, FormatVersion);
            }
        }

        public partial struct iStockTerm : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                WriteString(binWriter, TermId);
                WriteString(binWriter, FullWord);
                WriteArray(binWriter, FileIds, binWriter.Write);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                TermId = ReadString(binReader);
                FullWord = ReadString(binReader);
                FileIds = ReadArray(binReader, binReader.ReadInt32);
            }
        }

        public partial struct ReleaseInfo : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                WriteString(binWriter, Name);
                WriteString(binWriter, Gender);
                WriteString(binWriter, Ethnicity);
                binWriter.Write(Age);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Name = ReadString(binReader);
                Gender = ReadString(binReader);
                Ethnicity = ReadString(binReader);
                Age = binReader.ReadInt32();
            }
        }

        public partial struct FileKeywordSaleInfo : IBinaryRecord
        {
            public void Save(BinaryWriter binWriter)
            {
                // Written as int, float, int, float, int, float; Load must keep this alternation
                // or every later field is misread.
                binWriter.Write(KeywordIndex);
                binWriter.Write(DreamstimeRevenue);
                binWriter.Write(DreamstimeSalesCount);
                binWriter.Write(DreamstimeCompleteRevenue);
                binWriter.Write(DreamstimeCompleteSalesCount);
                binWriter.Write(ShutterstockPercent);
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                KeywordIndex = binReader.ReadInt32();
                DreamstimeRevenue = binReader.ReadSingle();
                DreamstimeSalesCount = binReader.ReadInt32();
                DreamstimeCompleteRevenue = binReader.ReadSingle();
                DreamstimeCompleteSalesCount = binReader.ReadInt32();
                ShutterstockPercent = binReader.ReadSingle();
            }
        }
    }
}

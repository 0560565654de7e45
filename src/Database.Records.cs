/*
 * Declares the record types held by the Database partial class: sales grouped by day, per-agency
 * file records with revenue, keyword-sale data and Adobe nomination flags, file groups and sets,
 * keywords, iStock tags and terms, model releases, and agency login state. SaleInfo supplies value
 * equality over all ten of its fields so that sales can be compared and hashed. AgencyUpdateStatus
 * carries its own persistence, and its Save and Load must write and read the same fields in the
 * same order.
 */
using System;
using System.IO;

namespace CyteVia
{
    public partial class Database
    {
        /// <summary>
        /// The first five members mirror SaleInfo.SaleType, because the per-sale-type chart buckets
        /// (sized Editorial + 1) are indexed by (int)Sale.Type and labelled by LicenseNames. The
        /// last four get no chart series and Editorial stays last.
        /// </summary>
        public enum LicenseType
        {
            /// <summary>
            /// Subscription through CDBackup take the values 0 to 4, the same as the SaleType
            /// members of the same names, so casting a SaleType such as OnDemand (1) lands on the
            /// license of the same name.
            /// </summary>
            Subscription,
            OnDemand,
            Extended,
            Referred,
            CDBackup,
            MediaStore,
            Fotolia,
            Shutterstock,
            /// <summary>
            /// Editorial has value 8, so the buckets sized Editorial + 1 have 9 slots, one for each
            /// member; a member added after it would fall outside them.
            /// </summary>
            Editorial
        }

        public partial struct SaleInfo : IEquatable<SaleInfo>
        {
            /// <summary>
            /// The stored types come first: each indexes 11-slot arrays, NumSaleTypes-sized arrays
            /// and the LicenseType buckets. Count is the "any type" value and is never stored.
            /// </summary>
            public enum SaleType
            {
                Subscription,
                OnDemand,
                Extended,
                Referred,
                CDBackup,
                /// <summary>
                /// NumSaleTypes has value 5, the number of stored types before it (0 to 4), which
                /// is why it can size the per-type arrays; Count follows it with value 6.
                /// </summary>
                NumSaleTypes,
                Count
            }

            public int FileIndex;
            public float TotalPrice;
            public int Count;
            public SaleType Type;
            public CurrencyType Currency;
            public int Second;
            public int Country;
            public int State;
            public int Rights;
            public int ProductType;

            public bool Equals(SaleInfo Other)
            {
                // Compares every field, with TotalPrice by exact float equality, so two sales that
                // differ only by a rounding step in price are not equal.
                return FileIndex == Other.FileIndex && TotalPrice == Other.TotalPrice && Count == Other.Count &&
                    Type == Other.Type && Currency == Other.Currency && Second == Other.Second &&
                    Country == Other.Country && State == Other.State && Rights == Other.Rights && ProductType == Other.ProductType;
            }

            public override bool Equals(object Other)
            {
                // The type test returns false for null or for any boxed value that is not a
                // SaleInfo, so the unboxing cast only runs on a SaleInfo.
                return Other is SaleInfo && Equals((SaleInfo)Other);
            }

            public override int GetHashCode()
            {
                // Mixes only four of the fields, which still keeps equal sales on equal hashes
                // because Equals checks all of them. Example: FileIndex 2, Second 10 and Type
                // OnDemand give 62 + 70 + 1 = 133 before the price hash is added; large values
                // wrap around in an unchecked context instead of throwing.
                return FileIndex * 31 + Second * 7 + (int)Type + TotalPrice.GetHashCode();
            }
        }

        public partial struct SaleDayInfo
        {
            public DateTime Date;
            public SaleInfo[] Sales;
            public bool[] bComplete;
            public bool[] bValidated;
        }

        public partial struct FileInfo
        {
            /// <summary>
            /// Indexes the 7-slot file type arrays (filters, counters, the file type pie). Count is
            /// the "any type" value, kept last as the entry that is not named to the user.
            /// </summary>
            public enum FileType
            {
                Photo,
                Image,
                Video,
                Vector,
                Illustration,
                Special,
                /// <summary>
                /// Count has value 6, so in the 7-slot arrays Photo through Special use slots 0 to
                /// 5 and slot 6 belongs to the any-type value.
                /// </summary>
                Count
            }

            public enum FileStatus
            {
                Online,
                Deleted,
                Hidden,
                BeforeSubmit
            }

            /// <summary>
            /// Subscription to Partner are the points of the earnings split pie, in this order.
            /// General follows them.
            /// </summary>
            public enum FileSubType
            {
                Subscription,
                OnDemand,
                Enhanced,
                Custom,
                Prints,
                Delayed,
                Partner,
                /// <summary>
                /// Subscription through Partner take the values 0 to 6, giving seven pie points;
                /// General is 7 and so lies outside them.
                /// </summary>
                General
            }

            /// <summary>
            /// EditFileForm indexes Database.AgencyNames with (int)Agency to name the copy's
            /// agency, so every stored value needs a name at that position.
            /// </summary>
            public AgencyType Agency;
            public long FileId;
            public long AssetNumber;
            public FileType Type;
            public FileSubType SubType;
            public FileStatus Status;
            public DateTime UploadDate;
            public string Title;
            public string Description;
            public string Filename;
            public int FileWidth;
            public int FileHeight;
            public FileKeywordSaleInfo[] KeywordSales;
            public int[] KeywordsOrder;
            public int[] Releases;
            public float Revenue;
            public float RevenueLastMonth;
            public float RevenueFirst90Days;
            public float RevenueMultiplier;
            public int[] SalesCount;
            public int TotalShutterstockSales;
            public float TotalShutterstockRevenue;
            public int Age;
            public int ShotSeconds;
            public int ViewCount;
            public long ThumbnailOffset;
            public long GenericThumbnailOffset;
            public bool Temp;
            public bool iStockKeywordsChanged;
            public bool bAdobeEligibleNomination;
            public bool bAdobeEligibleNomination2;
            public bool bAdobeEligibleNomination3;
            public bool bAdobeEligibleNomination4;
            public bool bAdobeEligibleNomination5;
            public bool bAdobeCheckedNomination;
            public bool bAdobeCheckedNomination2;
            public bool bAdobeCheckedNomination3;
            public bool bAdobeCheckedNomination4;
            public bool bAdobeCheckedNomination5;
            public bool bAdobeAcceptedNomination;
            public bool bAdobeAcceptedNomination2;
            public bool bAdobeAcceptedNomination3;
            public bool bAdobeAcceptedNomination4;
            public bool bAdobeAcceptedNomination5;
        }

        public partial struct FileSetEstimate
        {
            public DateTime Date;
            public float EstimatedRevenue;
            public float EstimatedRevenueDecrease;
        }

        public partial struct FileSet
        {
            public string Name;
            public string Keywords;
            public int KeywordsFileCountStamp;
            public int[] FilesIds;
            public float Budget;
            public float HoursSpent;
            public float CalculatedBudget;
            public float Revenue;
            public float RevenueLastMonth;
            public bool bOverrideBudget;
            public bool bEstimateRevenue;
            public FileSetEstimate[] EstimatedRevenueHistory;
        }

        public partial struct FileUnique
        {
            /// <summary>
            /// Each entry is an index into Database.FileInfoArray; EditFileForm shows one row per
            /// entry, each a copy of the same file at some agency.
            /// </summary>
            public int[] FilesIds;
            public bool bOnline;
            public float Revenue;
            public float RevenueLastMonth;
            public float TotalEstimatedRevenue;
            public float EstimatedRevenue;
            public float EstimatedRevenueDecrease;
            public float Budget;
            public float HoursSpent;
            public float SubsetHourlyRate;
            public int NextFileInGroup;
            public int[] Tags;
            public int OldIndexTemp;
        }

        public partial struct Keyword
        {
            public string Word;
            public int[] FileIds;
            public float Revenue;
            public float RevenueLastMonth;
            public int FileCount;
            public float EstROI;
            public float EstHourlyRate;
        }

        public partial struct iStockKeyword
        {
            public string Word;
            public string TagId;
            public int[] FileIds;
            public iStockTerm[] Terms;
        }

        public partial struct iStockTerm
        {
            public string TermId;
            public string FullWord;
            public int[] FileIds;
        }

        public partial struct ReleaseInfo
        {
            public string Name;
            public string Gender;
            public string Ethnicity;
            public int Age;
        }

        public partial struct FileKeywordSaleInfo
        {
            public int KeywordIndex;
            public float DreamstimeRevenue;
            public int DreamstimeSalesCount;
            public float DreamstimeCompleteRevenue;
            public int DreamstimeCompleteSalesCount;
            public float ShutterstockPercent;
        }

        public partial struct AgencyLoginInfo
        {
            public AgencyType Agency;
            public string Login;
            public byte[] Password;
            public DateTime LastUpdateDate;
            public AgencyUpdateStatus UpdateStatus;
            public float ReferalRevenue;
            public float RevenueAdjustment;
            public float TotalRevenue;
            public int FileDuplicateCount;
            public bool bEnableUpdates;
        }

        /// <summary>
        /// A class, not a struct, so copying an AgencyLoginInfo copies only the reference, and both
        /// copies share and change the same status object.
        /// </summary>
        public class AgencyUpdateStatus
        {
            public bool bFilesProcessed;
            public bool bSalesProcessed;

            /// <summary>
            /// Writes the two flags as one byte each, with the files flag first; Load depends on
            /// this order.
            /// </summary>
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write(bFilesProcessed);
                binWriter.Write(bSalesProcessed);
            }

            /// <summary>
            /// Reads the flags back in the order Save wrote them; a stream that ends before two
            /// bytes makes BinaryReader throw EndOfStreamException, which can leave the first flag
            /// already set.
            /// </summary>
            public void Load(BinaryReader binReader, int FormatVersion)
            {
                bFilesProcessed = binReader.ReadBoolean();
                bSalesProcessed = binReader.ReadBoolean();
            }
        }
    }
}

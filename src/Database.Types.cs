/*
 * Defines nested data types for the partial Database class: yearly exchange rates, per-day sale
 * index entries, agency login records, enums for agencies, currencies, credit kinds and save
 * outcomes, a search-string theme, subset totals and named tags. AgencyLoginInfo and Theme write
 * their fields to a BinaryWriter and read them back in the same order. Load takes a format version
 * so that older data, which lacks later fields, can still be read.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;

namespace CyteVia
{
    public partial class Database
    {
        public struct ExchangeRate
        {
            public int Year;
            public float Rate;
        }

        public struct SaleDayIndexInfo
        {
            public DateTime Date;
            public int SaleCount;
            public SaleInfo Sales;
            public int Age;
            public int Tmp;
        }

        public partial struct AgencyLoginInfo
        {
            /// <summary>
            /// Writes the fields in the exact order Load reads them. Each nullable value is
            /// preceded by a presence flag. A null UpdateStatus is replaced with a new instance on
            /// this struct before it is written, so Load always finds status data to read.
            /// </summary>
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write((byte)Agency);
                binWriter.Write(Login != null);
                if (Login != null)
                {
                    binWriter.Write(Login);
                }
                if (Password != null)
                {
                    // The flag written here is always true, because this branch runs only for a
                    // non-null Password.
                    binWriter.Write(Password != null);
                    // Writing a byte array emits only its raw bytes, so the explicit length lets
                    // Load size its buffer.
                    binWriter.Write(Password.Length);
                    binWriter.Write(Password);
                }
                else
                {
                    binWriter.Write(false);
                }
                binWriter.Write(LastUpdateDate.Ticks);
                if (UpdateStatus == null)
                {
                    UpdateStatus = new AgencyUpdateStatus();
                }
                UpdateStatus.Save(binWriter);
                binWriter.Write(ReferalRevenue);
                binWriter.Write(RevenueAdjustment);
                binWriter.Write(TotalRevenue);
                binWriter.Write(FileDuplicateCount);
                binWriter.Write(bEnableUpdates);
            }

            /// <summary>
            /// Must stay in step with Save. FormatVersion is also passed to UpdateStatus.Load so
            /// that nested data follows the same versioning.
            /// </summary>
            public void Load(BinaryReader binReader, int FormatVersion)
            {
                Agency = (AgencyType)binReader.ReadByte();
                if (binReader.ReadBoolean())
                {
                    Login = binReader.ReadString();
                }
                if (binReader.ReadBoolean())
                {
                    Int32 PasswordLen = binReader.ReadInt32();
                    Password = new Byte[PasswordLen];
                    binReader.Read(Password, 0, PasswordLen);
                }
                LastUpdateDate = new DateTime(binReader.ReadInt64());
                // Any previous status object is discarded rather than loaded into.
                UpdateStatus = new AgencyUpdateStatus();
                UpdateStatus.Load(binReader, FormatVersion);
                ReferalRevenue = binReader.ReadSingle();
                RevenueAdjustment = binReader.ReadSingle();
                TotalRevenue = binReader.ReadSingle();
                FileDuplicateCount = binReader.ReadInt32();
                // Data older than format 110 has no enable flag. For example, version 109 reads no
                // byte here, and updates default to enabled.
                if (FormatVersion >= 110)
                {
                    bEnableUpdates = binReader.ReadBoolean();
                }
                else
                {
                    bEnableUpdates = true;
                }

            }
        }

        public enum AgencyType
        {
            Shutterstock,
            iStockphoto,
            AdobeStock,
            Dreamstime,
            A123RF,
            Depositphotos,
            Bigstock,

            /// <summary>
            /// Placed after the last agency, so its value of 7 equals the number of agencies listed
            /// above it.
            /// </summary>
            AgencyCount

        }

        public enum CurrencyType
        {
            CurrencyUSD,
            CurrencyEUR
        }

        public enum AdobeStockCreditType
        {
            CreditUSD,
            CreditEUR,
            CreditCustom
        }

        public enum DatabaseSaveResult
        {
            Ok,
            NotEnoughSpace,
            Unknown
        }

        // database filters
        #region Filter functions
        public struct Theme
        {
            public String SearchString;
            /// <summary>
            /// A false flag means no string follows, and Load then leaves SearchString as it was.
            /// </summary>
            public void Save(BinaryWriter binWriter)
            {
                binWriter.Write(SearchString != null);
                if (SearchString != null)
                {
                    binWriter.Write(SearchString);
                }
            }

            public void Load(BinaryReader binReader, int FormatVersion)
            {
                if (binReader.ReadBoolean())
                {
                    SearchString = binReader.ReadString();
                }
            }
        }

        private class SubsetInfo
        {
            public float RevenueEstimate = 0.0f;
            public float Budget = 0.0f;
            public float HoursSpent = 0.0f;
            public int FileCount = 0;
            public float HourlyRate = 0.0f;
        }
        #endregion
        public class Tag
        {
            public string Name;
            public string[] Values;

            /// <summary>
            /// Leaves both Name and Values null.
            /// </summary>
            public Tag()
            {
            }

            /// <summary>
            /// Values remains null until it is assigned separately.
            /// </summary>
            public Tag(string InName)
            {
                Name = InName;
            }
        }
    }
}

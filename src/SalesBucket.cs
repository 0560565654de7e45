using System;

namespace CyteVia
{
    // a sales container per image age period
    public struct SalesBucket
    {
        public string BucketName;
        public int AgeStart;
        public int AgeEnd;
        public int SalesCount;
        public double Revenue;
        public SalesBucketAgency[] SalesPerAgency;

        /// <summary>
        /// AgencyIndex must be within 0..6, since AddBucket gives each bucket seven agency slots.
        /// </summary>
        public void AddSale(int SalesCount, double Revenue, int AgencyIndex)
        {
            // just add the sale to the agency selected, totals will be updated later
            SalesPerAgency[AgencyIndex].SalesCount += SalesCount;
            SalesPerAgency[AgencyIndex].Revenue += Revenue;
        }

        /// <summary>
        /// Resets and then re-sums, so it can be called repeatedly without double counting.
        /// </summary>
        public void UpdateTotals()
        {
            // update bucket totals as the sum of agency totals
            SalesCount = 0;
            Revenue = 0;

            // calculate totals from agencies containers
            for (int i = 0; i < SalesPerAgency.Length; i++)
            {
                SalesCount += SalesPerAgency[i].SalesCount;
                Revenue += SalesPerAgency[i].Revenue;
            }
        }
    }


    // a list of sales containers per image age periods
    public class BucketList
    {
        public SalesBucket[] Buckets;
        private int[] BucketsLookup;

        public BucketList()
        {
            // initialize the lookup buckets table
            BucketsLookup = new int[7200];
            for (int i = 0; i < BucketsLookup.Length; i++)
            {
                BucketsLookup[i] = -1;
            }
        }

        public void CreateWeeklyBuckets(int Period)
        {
            // create weekly buckets
            int StartAge = Period * 360;
            // Fifty-four weeks cover 378 days, running past the 360-day period. For example,
            // Period 1 spans ages 360 to 738.
            for (int n = 0; n < 54; n++)
            {
                string weekName;
                switch (n)
                {
                    case 0:
                        weekName = "1st week";
                        break;
                    case 1:
                        weekName = "2nd week";
                        break;
                    case 2:
                        weekName = "3rd week";
                        break;
                    default:
                        // 11th to 19th take "th"; 21st, 22nd, 23rd and so on take their own suffix.
                        weekName = ((n + 1).ToString() + (((n + 1) / 10 == 1) ? "th" : new[] { "th", "st", "nd", "rd", "th", "th", "th", "th", "th", "th" }[(n + 1) % 10]) + " week");
                        break;
                }
                // Ranges are half-open, so week n covers StartAge+7n up to, but not including,
                // StartAge+7n+7.
                AddBucket(weekName, StartAge + n * 7, StartAge + ((n + 1) * 7));
            }
        }

        public void CreateYearlyBuckets(int Period)
        {
            // create yearly buckets for the selected period
            int StartAge = Period * 360;
            for (int n = 0; n < 12; n++)
            {
                AddBucket("Year " + (n + 1).ToString(), StartAge + (n * 360), StartAge + ((n + 1) * 360));
            }
        }

        public void CreateMonthlyBuckets(int Period)
        {
            // create monthly buckets for the selected period
            int StartAge = Period * 360;
            for (int n = 0; n < 12; n++)
            {
                AddBucket("Month " + (n + 1).ToString(), StartAge + (n * 30), StartAge + ((n + 1) * 30));
            }
        }

        public void CreateDailyBuckets(int Period)
        {
            // create daily buckets for the selected period
            int StartAge = Period * 30;
            for (int n = 0; n < 30; n++)
            {
                AddBucket("Day " + (n + 1).ToString(), StartAge + n, StartAge + (n + 1));
            }
        }

        public int GetLastValidBucketIndex(int MinAge)
        {
            // if the file has no max age yet then return the first bucket
            if (MinAge == Database.FileAgeMax)
            {
                return 0;
            }

            // if the file has not a max age yet, but has a current age then return the matching bucket
            for (int i = 0; i < Buckets.Length; i++)
            {
                // AgeEnd is exclusive. With monthly buckets from 0, MinAge 45 first falls below
                // the end of bucket 1 (60), so the result is 0, the bucket before the match.
                if (MinAge < Buckets[i].AgeEnd)
                {
                    if (i > 0)
                    {
                        return i - 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            // When MinAge is past every bucket's end, the last bucket is returned.
            return Buckets.Length - 1;
        }


        public void AddBucket(string Name, int AgeStart, int AgeEnd)
        {
            int index;

            // add a new empty bucket
            if (Buckets == null)
            {
                Buckets = new SalesBucket[1];
                index = 0;
            }
            else
            {
                index = Buckets.Length;
                Array.Resize(ref Buckets, Buckets.Length + 1);
            }

            // prepare bucket data
            Buckets[index].BucketName = Name;
            Buckets[index].AgeStart = AgeStart;
            Buckets[index].AgeEnd = AgeEnd;
            // Each bucket holds seven agency slots.
            Buckets[index].SalesPerAgency = new SalesBucketAgency[Database.AgencyCount];

            // update lookup table
            for (int i = AgeStart; i < AgeEnd && i < BucketsLookup.Length; i++)
            {
                // If buckets overlap, the bucket added later takes over the shared ages.
                BucketsLookup[i] = index;
            }
        }


        /// <summary>
        /// Ages outside 0..7199, or ages no bucket covers, are silently dropped. Totals stay stale
        /// until UpdateTotals runs.
        /// </summary>
        public void AddSale(int Age, int SalesCount, double Revenue, int AgencyIndex)
        {
            // make sure the selected age is valid
            if (Age < 0 || Age >= BucketsLookup.Length)
            {
                return;
            }
            // find the bucket matching the selected age
            int index = BucketsLookup[Age];
            if (index == -1)
            {
                return;
            }
            // add the sale data to the matching bucket
            Buckets[index].AddSale(SalesCount, Revenue, AgencyIndex);
        }


        public void UpdateTotals()
        {
            // update buckets total agencies values
            for (int n = 0; n < Buckets.Length; n++)
            {
                Buckets[n].UpdateTotals();
            }
        }
    }
}

/*
 * Turns per-file sale records from Database into totals and time series, and projects future
 * revenue. GetSalesStats totals one file by sale type and country under optional date filters. The
 * Accumulate*Stats methods add one file's past sales into yearly, monthly, weekly or daily arrays
 * that the caller owns, and the Accumulate*Prediction methods add estimated future revenue into
 * arrays of the same shape. EstimateMonthlyRevenue measures how far back a file set's sales reach
 * and picks a yearly, monthly or daily window. It runs the matching Accumulate*Stats over every
 * file in the set and turns the sums into a monthly estimate and a yearly decrease.
 * UpdateFileMultipliers loads forecast tables on first use, then steps back week by week to
 * recompute per-file revenue multipliers and writes per-set estimates to a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
   /// <summary>
   /// Every Accumulate method adds into arrays the caller allocates and passes in, so the caller
   /// must clear them beforehand and can total many files by calling once per file. Adobe Stock
   /// amounts are always multiplied by the credit rate for the sale's year.
   /// </summary>
   public class Analytics
   {
      /// <summary>
      /// One row per sale type with 55 slots each, built by GetDefaultRevenueByType on its first
      /// call and returned again on every later call. Amounts added into it by one caller therefore
      /// remain there for the next caller.
      /// </summary>
      public double[][] DefaultRevenueByType = null;

      public DateTime DefaultMaxDay = new DateTime(2020, 1, 1);

      /// <summary>
      /// Share of revenue kept from one year to the next in EstimateMonthlyRevenue. The returned
      /// yearly decrease is the best yearly figure times 1 - 0.82 = 0.18, and from January to March
      /// last year's total times 0.82 is used as the estimate.
      /// </summary>
      const float YearlyDrop = 0.82f;

      /// <summary>
      /// For each agency, the share of lifetime sales falling on each day of age. Read from one CSV
      /// column per agency and normalised so each row sums to 1. It stays null until
      /// ReadForecastData runs, and UpdateFileMultipliers tests it to decide whether to load.
      /// </summary>
      private double[][] DailyAgeDynamics = null;
      /// <summary>
      /// Running sum of DailyAgeDynamics for each agency: entry d is the share of lifetime sales
      /// expected by age d days, so the last entry of each row is 1.
      /// </summary>
      private double[][] DailyAgeIntegral = null;

      /// <summary>
      /// One weight per DayOfWeek value, with Sunday = 0 through Saturday = 6, read one line each
      /// from a CSV file.
      /// </summary>
      private double[] DayOfWeekStats = null;
      private double[] MonthlyStats = null;
      private double[] WeeklyStats = null;
      /// <summary>
      /// Day-of-year weights indexed by DayOfYear - 1. UpdateFileMultipliers divides each sale by
      /// the entry for its date.
      /// </summary>
      private double[] DailyStats = null;

      /// <summary>
      /// Supplies file records, file sets, unique-file groups, month and day weights and exchange
      /// rates. Per-file sale days are read from the static Database.SaleDaysByFileIndex, not
      /// through this reference.
      /// </summary>
      private Database DB;

      public Analytics(Database InDB)
      {
         DB = InDB;
      }

      /// <summary>
      /// Totals one file's sale days into SalesByType and RevenueByType, which it clears first, and
      /// adds into RevenueByCountry, which it does not clear. SalesFilters holds day, week of year,
      /// month and year, with 0 meaning unused. A week or month filter also requires
      /// SalesFilters[3] to match the year, and the week filter takes priority over the month
      /// filter. An out-of-range FileIndex returns zero totals and leaves the arrays as they were.
      /// </summary>
      public void GetSalesStats(int FileIndex, ref int[] SalesByType, ref double[] RevenueByType, ref double[] RevenueByCountry, ref int[] SalesFilters,
                              out int TotalSales, out double TotalRevenue, out double LastMonthRevenue, BucketList InBucketList)
      {
         if (FileIndex < 0 || FileIndex >= DB.FileInfoArray.Length)
         {
            TotalSales = 0;
            TotalRevenue = 0;
            LastMonthRevenue = 0;
            return;
         }
         bool bHasFilters = false;

         for (int i = 0; i < SalesByType.Length; i++) SalesByType[i] = 0;
         for (int i = 0; i < RevenueByType.Length; i++) RevenueByType[i] = 0;

         // Any non-zero slot turns filtering on. For example, {0, 0, 3, 2021} keeps only sale days
         // in March 2021.
         bHasFilters = (SalesFilters[0] != 0 || SalesFilters[1] != 0 || SalesFilters[2] != 0 || SalesFilters[3] != 0);

         TotalSales = 0;
         TotalRevenue = 0;
         LastMonthRevenue = 0;

         // Set once any sale day passes the filters. If it stays false, TotalSales and
         // TotalRevenue remain 0 even though the per-type arrays were cleared.
         bool bAccumulateBucket = false;
         DateTime FileUploadDate = DB.FileInfoArray[FileIndex].UploadDate;

         Database.AgencyType FileAgency = DB.FileInfoArray[FileIndex].Agency;
         // The numeric agency value is passed to the bucket list with each sale.
         int AgencyIndex = (int)FileAgency;

         // A file with no sale-day list adds nothing and leaves every total at 0.
         if (Database.SaleDaysByFileIndex != null &&Database.SaleDaysByFileIndex[FileIndex] != null)
         {
            foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
            {
               if (SaleDay.SaleCount > 0)
               {
                  double ExchangeRate = 1;
                  int DayAge = 0;
                  int SaleCount;
                  int SaleTypeIndex;

                  if (FileAgency == Database.AgencyType.AdobeStock)
                  {
                     // Adobe Stock prices are in credits. The rate table has one entry per year,
                     // starting at Database.FirstAdobeStockYear.
                     ExchangeRate = DB.AdobeStockCreditRate[SaleDay.Date.Year - Database.FirstAdobeStockYear].Rate;
                  }

                  // Whole days since upload, rounded by Convert.ToInt32 (halves round to even).
                  // Sales dated before the upload date are clamped to age 0.
                  DayAge = Convert.ToInt32(SaleDay.Date.Subtract(FileUploadDate).TotalDays);
                  if (DayAge < 0) DayAge = 0;
                  if (bHasFilters)
                  {
                     if (SalesFilters[0] != 0)
                     {
                        if (SalesFilters[0] != SaleDay.Date.Day)
                        {
                           continue;
                        }
                     }
                     if (SalesFilters[1] != 0)
                     {
                        // Weeks start on Monday, and week 1 is the week that contains 1 January
                        // (CalendarWeekRule.FirstDay). AccumulateWeeklyStats numbers sale weeks
                        // the same way.
                        int WeekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(SaleDay.Date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
                        if (SalesFilters[1] != WeekOfYear)
                        {
                           continue;
                        }
                        if (SalesFilters[3] != SaleDay.Date.Year)
                        {
                           continue;
                        }
                     }
                     else if (SalesFilters[2] != 0)
                     {
                        if (SalesFilters[2] != SaleDay.Date.Month)
                        {
                           continue;
                        }
                        if (SalesFilters[3] != SaleDay.Date.Year)
                        {
                           continue;
                        }
                     }
                     else if (SalesFilters[3] != 0)
                     {
                        // Year-only filter, reached only when the week and month filters are both
                        // 0.
                        if (SalesFilters[3] != SaleDay.Date.Year)
                        {
                           continue;
                        }
                     }
                  }

                  double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                  // Membership in LastMonthRevenue is decided by the Age stored on the sale day,
                  // not by the DayAge computed above: an Age of 30 or less counts.
                  if (SaleDay.Age <= 30)
                  {
                     LastMonthRevenue += TotalPrice;
                  }

                  SaleCount = SaleDay.Sales.Count;
                  // CDBackup entries keep their revenue but add no count. They show in
                  // RevenueByType and TotalRevenue but not in SalesByType or TotalSales.
                  if (SaleDay.Sales.Type == Database.SaleInfo.SaleType.CDBackup)
                  {
                     SaleCount = 0;
                  }
                  // The sale type's enum value is the array index, so SalesByType and
                  // RevenueByType need one slot for each sale type.
                  SaleTypeIndex = (int)SaleDay.Sales.Type;
                  SalesByType[SaleTypeIndex] += SaleCount;
                  RevenueByType[SaleTypeIndex] += TotalPrice;
                  
                  // Revenue goes to a country only when a country or state code is set. A state
                  // with Country 0 adds to slot 0, and codes beyond the array length are dropped.
                  if(SaleDay.Sales.Country > 0 || SaleDay.Sales.State > 0)
                  {
                     if (SaleDay.Sales.Country < RevenueByCountry.Length)
                     {
                        RevenueByCountry[SaleDay.Sales.Country] += TotalPrice;
                     }
                  }

                  if (InBucketList != null)
                  {
                     // The bucket list receives only sale days that passed the filters, with the
                     // CDBackup-adjusted count, so it sees the same sales as the totals.
                     InBucketList.AddSale(DayAge, SaleCount, TotalPrice, AgencyIndex);
                  }

                  bAccumulateBucket = true;
               }
            }
         }

         if (bAccumulateBucket)
         {
            // The totals are summed from the per-type arrays, so they include filtered sales only.
            for (int i = 0; i < SalesByType.Length; i++) TotalSales += SalesByType[i];
            for (int i = 0; i < RevenueByType.Length; i++) TotalRevenue += RevenueByType[i];
         } 
      }

      /// <summary>
      /// Adds one unique file's projected revenue into YearlySales, where slot 0 is the year of
      /// DB.OldestFileUploadDate. Future years start from EstimatedRevenue times 12 and drop by
      /// EstimatedRevenueDecrease each year, never below 0. The current year's slot receives either
      /// the rest of the upload year or a full twelve months, depending on the upload date of the
      /// first listed file.
      /// </summary>
      public void AccumulateYearlyPrediction(int FileUniqueIndex, ref double[] YearlySales)
      {
         // Slot index of next year. For example, oldest upload 2015 and current year 2024 give 10,
         // one past the current year's slot 9.
         int YearsCount = DateTime.Now.Year + 1 - DB.OldestFileUploadDate.Year;
         double EstimatedRevenuePerYear = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue * 12;

         // The decrease is applied before each addition, so next year already loses one step. For
         // example, 100 per month with a decrease of 240 gives 960, 720, 480, 240, then 0.
         for (int i = YearsCount; i < YearlySales.Length; i++)
         {
            EstimatedRevenuePerYear -= DB.FileUniqueList[FileUniqueIndex].EstimatedRevenueDecrease;
            if (EstimatedRevenuePerYear < 0) EstimatedRevenuePerYear = 0;
            YearlySales[i] += EstimatedRevenuePerYear;
         }

         if (DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
         {
            // Only the first file of the group decides which upload date the current-year estimate
            // uses.
            int FileIndex = DB.FileUniqueList[FileUniqueIndex].FilesIds[0];

            if (DB.FileInfoArray[FileIndex].UploadDate.Year == DateTime.Now.Year)
            {
               double EstimatedCurrentYearRevenue = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue;
               if (EstimatedCurrentYearRevenue < 0)
               {
                  EstimatedCurrentYearRevenue = 0;
               }
               // Share of the upload month still remaining, assuming 30-day months. An upload on
               // the 10th gives 1 - 10/30 = 0.667, and the 30th or 31st is clamped to 0.
               double EstimatedRevenue = 1.0f - ((float)DB.FileInfoArray[FileIndex].UploadDate.Day / 30.0f);
               if (EstimatedRevenue < 0)
               {
                  EstimatedRevenue = 0;
               }
               // The partial upload month is weighted by its MonthWeights entry, and each later
               // month adds its full weight. An upload on 10 October gives (0.667*w[9] + w[10] +
               // w[11]) times the monthly estimate.
               EstimatedRevenue *= DB.MonthWeights[DB.FileInfoArray[FileIndex].UploadDate.Month - 1] * EstimatedCurrentYearRevenue;
               for (int j = (DB.FileInfoArray[FileIndex].UploadDate.Month) + 1; j <= 12; j++)
               {
                  EstimatedRevenue += EstimatedCurrentYearRevenue * DB.MonthWeights[j - 1];
               }
               YearlySales[(DateTime.Now.Year - DB.OldestFileUploadDate.Year)] += EstimatedRevenue;
            }
            else if (DB.FileInfoArray[FileIndex].UploadDate.Year <= DateTime.Now.Year)
            {
               // A file uploaded in an earlier year adds a flat twelve months of the estimate,
               // with no month weights. A file whose upload year is after the current year adds
               // nothing to the current year.
               double EstimatedRevenue = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue;
               YearlySales[DateTime.Now.Year - DB.OldestFileUploadDate.Year] += EstimatedRevenue * 12;
            }
         }
      }

      /// <summary>
      /// Adds one file's sales per calendar year into YearlySales, where slot 0 is the oldest
      /// upload year, and counts the file in every year from its upload year onward. Downloads
      /// selects counts (CDBackup excluded) instead of revenue. Only the revenue path fills
      /// RevenueBySaleType, indexed by sale type and then by year. Sales dated before the oldest
      /// upload year are dropped.
      /// </summary>
      public void AccumulateYearlyStats(bool Downloads, int FileIndex, ref double[] YearlySales, ref int[] FileCount, ref double[][] RevenueBySaleType, DateTime MaxSaleDay)
      {
         if (Database.SaleDaysByFileIndex != null && Database.SaleDaysByFileIndex[FileIndex] != null)
         {
            foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
            {
               if (SaleDay.SaleCount != 0)
               {
                  double ExchangeRate = 1;
                  int YearIndex;

                  if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.AdobeStock)
                  {
                     ExchangeRate = DB.AdobeStockCreditRate[SaleDay.Date.Year - Database.FirstAdobeStockYear].Rate;
                  }

                  // For example, oldest upload 2016 and a sale in 2019 give slot 3. The arrays
                  // need a slot for every year up to the latest sale.
                  YearIndex = SaleDay.Date.Year - DB.OldestFileUploadDate.Year;

                  if (Downloads)
                  {
                     if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup && YearIndex >= 0)
                     {
                        YearlySales[YearIndex] += SaleDay.Sales.Count;
                     }
                  }
                  else
                  {
                     double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                     if (YearIndex >= 0)
                     {
                        YearlySales[YearIndex] += TotalPrice;
                     }
                     // RevenueBySaleType rows need as many year slots as YearlySales.
                     if (YearIndex >= 0) RevenueBySaleType[(int)SaleDay.Sales.Type][YearIndex] += TotalPrice;
                  }
               }
            }
         }

         if (FileCount != null && DB.FileInfoArray != null)
         {
            for (int i = 0; i < FileCount.Length; i ++)
            {
               // Running count of files: with the oldest year 2016, an upload in 2018 increments
               // slot 2 and every slot after it.
               if (DB.FileInfoArray[FileIndex].UploadDate.Year <= (i + DB.OldestFileUploadDate.Year))
               {
                  FileCount[i]++;
               }
            }
         }
      }

      public float EstimateFutureRevenue(int FileUniqueIndex)
      {
         return DB.EstimateFutureRevenue(FileUniqueIndex);
      }

      /// <summary>
      /// Adds projected revenue for the current year through YearRange into MonthlySales, where
      /// slot 0 is January of Year. Nothing is added if YearRange is before the current year. The
      /// current year uses the full monthly estimate, including months already past, and each later
      /// year subtracts EstimatedRevenueDecrease once more, never going below 0.
      /// </summary>
      public void AccumulateMontlyPrediction(int FileUniqueIndex, int Year, int YearRange, ref double[] MonthlySales)
      {
         if (YearRange >= DateTime.Now.Year)
         {
            double EstimatedRevenuePerYear = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue*12;

            for (int i = DateTime.Now.Year; i <= YearRange; i++)
            {
               if (i > DateTime.Now.Year)
               {
                  EstimatedRevenuePerYear -= DB.FileUniqueList[FileUniqueIndex].EstimatedRevenueDecrease;
               }

               if (EstimatedRevenuePerYear < 0) EstimatedRevenuePerYear = 0;

               // Years before Year still apply the decrease but write no slot, so when Year is
               // next year the projection starts from the already reduced figure.
               if (i >= Year)
               {
                  double EstimatedRevenuePerMonthPerMonthlyWeights = EstimatedRevenuePerYear / 12;
                  // For example, with Year 2024 and i 2025 the offset is 12, so January 2025 lands
                  // in slot 12. MonthlySales needs 12 slots for each year from Year to YearRange.
                  int MonthOffset = (i - Year) * 12;
                  for (int j = 1; j <= 12; j++)
                  {
                     MonthlySales[j - 1 + MonthOffset] += EstimatedRevenuePerMonthPerMonthlyWeights * DB.MonthWeights[j - 1];
                  }
               }
            }
         }
      }

      /// <summary>
      /// Adds projected weekly revenue for Year into WeeklySales, unless Year is before the current
      /// year. The monthly estimate loses one twelfth of EstimatedRevenueDecrease for each year
      /// past the current one, never going below 0, and is then spread over the weeks using
      /// MonthWeights.
      /// </summary>
      public void AccumulateWeeklyPrediction(int FileUniqueIndex, int Year, ref double[] WeeklySales)
      {
         if (Year >= DateTime.Now.Year)
         {
            double EstimatedRevenuePerMonth = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue;

            // For example, two years ahead, 100 per month with a yearly decrease of 120 gives 100
            // - 10 - 10 = 80.
            for (int i = DateTime.Now.Year + 1; i <= Year; i++)
            {
               EstimatedRevenuePerMonth -= DB.FileUniqueList[FileUniqueIndex].EstimatedRevenueDecrease / 12;
            }

            if (EstimatedRevenuePerMonth < 0) EstimatedRevenuePerMonth = 0;

            for(int i = 1; i <= WeeklySales.Length; i ++)
            {
               // Maps week number to month at 4.38 weeks per month: weeks 1 to 4 go to month index
               // 0, week 5 goes to index 1, and any index above 11 is clamped to 11.
               int MonthIndex = (int)((double)i / 4.38);
               if (MonthIndex > 12 - 1) MonthIndex = 12 - 1;
               // Each week receives the weighted monthly figure divided by 4.348 weeks per month.
               WeeklySales[i - 1] += EstimatedRevenuePerMonth * DB.MonthWeights[MonthIndex] / 4.348f;
            }
            // The first slot and the last two slots are halved, so WeeklySales needs at least two
            // slots.
            WeeklySales[0] *= 0.5;
            WeeklySales[WeeklySales.Length - 2] *= 0.5;
            WeeklySales[WeeklySales.Length - 1] *= 0.5;
         }
      }

      /// <summary>
      /// Adds projected revenue for each day of Month in Year into DailySales, unless Year is
      /// before the current year. The monthly estimate is reduced as in AccumulateWeeklyPrediction,
      /// scaled by the month's MonthWeights entry, and then multiplied for each day by the
      /// DayWeights entry for its weekday.
      /// </summary>
      public void AccumulateDailyPrediction(int FileUniqueIndex, int Year, int Month, ref double[] DailySales)
      {
         if (Year >= DateTime.Now.Year)
         {
            double EstimatedRevenuePerMonth = DB.FileUniqueList[FileUniqueIndex].EstimatedRevenue;

            for (int i = DateTime.Now.Year + 1; i <= Year; i++)
            {
               EstimatedRevenuePerMonth -= DB.FileUniqueList[FileUniqueIndex].EstimatedRevenueDecrease / 12;
            }

            if (EstimatedRevenuePerMonth < 0) EstimatedRevenuePerMonth = 0;

            EstimatedRevenuePerMonth *= DB.MonthWeights[Month - 1];

            // DailySales must not be longer than the month, because each slot builds a real date
            // and DateTime throws for a day such as 31 February.
            for (int i = 1; i <= DailySales.Length; i++)
            {
               DateTime CurrentDate = new DateTime(Year, Month, i);
               // DayWeights is indexed by DayOfWeek, with Sunday = 0.
               double DayOfWeekWeight = DB.DayWeights[(int)CurrentDate.DayOfWeek];

               DailySales[i - 1] += EstimatedRevenuePerMonth * DayOfWeekWeight;
            }
         }
      }

      /// <summary>
      /// Adds one file's sales from Year through YearRange into MonthlySales, where slot 0 is
      /// January of Year. When PrevSales is given, sales from the year before Year go into it,
      /// indexed backwards from December. In revenue mode, sale days priced at or above
      /// MaxSalePrice are left out of every array. FileCount receives a per-month count of files
      /// uploaded before each slot.
      /// </summary>
      public void AccumulateMontlyStats(bool Downloads, int FileIndex, int Year, int YearRange, ref double[] MonthlySales, ref int[] FileCount, ref double[] PrevSales, ref double[][] RevenueBySaleType, DateTime MaxSaleDay,
         double MaxSalePrice = 1000000)
      {
         if (Database.SaleDaysByFileIndex != null && Database.SaleDaysByFileIndex[FileIndex] != null)
         {
            foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
            {
               if (SaleDay.SaleCount != 0)
               {
                  float ExchangeRate = 1;
                  if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.AdobeStock)
                  {
                     ExchangeRate = DB.AdobeStockCreditRate[SaleDay.Date.Year - Database.FirstAdobeStockYear].Rate;
                  }

                  if (SaleDay.Date.Year >= Year && SaleDay.Date.Year <= YearRange)
                  {
                     // For example, with Year 2023, a sale in March 2024 gives (3 - 1) + 12 = 14.
                     int MonthOffset = ((SaleDay.Date.Month - 1) + ((SaleDay.Date.Year - Year) * 12));

                     if (Downloads)
                     {
                        if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                        {
                           MonthlySales[MonthOffset] += SaleDay.Sales.Count;
                        }
                     }
                     else
                     {
                        double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                        if (TotalPrice < MaxSalePrice)
                        {
                           MonthlySales[MonthOffset] += TotalPrice;
                           RevenueBySaleType[(int)SaleDay.Sales.Type][MonthOffset] += TotalPrice;
                        }
                     }
                  }
                  else if (PrevSales != null)
                  {
                     if (SaleDay.Date.Year == (Year-1))
                     {
                        // Backwards index into the previous year: December gives 1 and January
                        // gives 12. With the 12-slot array that EstimateMonthlyRevenue passes,
                        // January is dropped by the range check.
                        int MonthOffset = (12 - SaleDay.Date.Month + 1);
                        if (MonthOffset >= 0 && MonthOffset < PrevSales.Length)
                        {
                           if (Downloads)
                           {
                              if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                              {
                                 PrevSales[MonthOffset] += SaleDay.Sales.Count;
                              }
                           }
                           else
                           {
                              double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                              if (TotalPrice < MaxSalePrice)
                              {
                                 PrevSales[MonthOffset] += TotalPrice;
                              }
                           }
                        }
                     }
                  }
               }
            }
         }

         if (FileCount != null && DB.FileInfoArray != null)
         {
            // A file uploaded before Year is counted in every month slot.
            if (DB.FileInfoArray[FileIndex].UploadDate.Year < Year)
            {
               for (int i = 0; i < FileCount.Length; i++)
               {
                  FileCount[i]++;
               }
            }
            if (DB.FileInfoArray[FileIndex].UploadDate.Year >= Year && DB.FileInfoArray[FileIndex].UploadDate.Year <= YearRange)
            {
               // Month number of the upload counted from January of Year. An upload in May 2023
               // with Year 2023 gives 5, so slot 5 (June) and later are incremented and the upload
               // month itself is not.
               int YearMonthUploadDate = (DB.FileInfoArray[FileIndex].UploadDate.Year - Year) * 12 + DB.FileInfoArray[FileIndex].UploadDate.Month;
               for (int i = 0; i < FileCount.Length; i++)
               {
                  if (YearMonthUploadDate < (i + 1))
                  {
                     FileCount[i]++;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Adds one file's sales in Year into WeeklySales by Monday-start week number, and sales from
      /// the year before into PrevSales, indexed backwards from the end of that year. Revenue mode
      /// also fills RevenueBySaleType by week and applies no price cap. Sales in weeks beyond
      /// WeeklySales.Length are dropped.
      /// </summary>
      public void AccumulateWeeklyStats(bool Downloads, int FileIndex, int Year, ref double[] WeeklySales, ref int[] FileCount, ref double[] PrevSales, ref double[][] RevenueBySaleType, DateTime MaxSaleDay)
      {
         if (Database.SaleDaysByFileIndex != null && Database.SaleDaysByFileIndex[FileIndex] != null)
         {
            foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
            {
               if (SaleDay.SaleCount != 0)
               {
                  double ExchangeRate = 1;
                  if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.AdobeStock)
                  {
                     ExchangeRate = DB.AdobeStockCreditRate[SaleDay.Date.Year - Database.FirstAdobeStockYear].Rate;
                  }

                  int WeekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(SaleDay.Date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);

                  if (SaleDay.Date.Year == Year && WeekOfYear <= WeeklySales.Length)
                  {
                     if (Downloads)
                     {
                        if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                        {
                           WeeklySales[WeekOfYear - 1] += SaleDay.Sales.Count;
                        }
                     }
                     else
                     {
                        double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                        WeeklySales[WeekOfYear - 1] += TotalPrice;
                        RevenueBySaleType[(int)SaleDay.Sales.Type][WeekOfYear - 1] += TotalPrice;
                     }
                  }
                  else if (PrevSales != null)
                  {
                     if (SaleDay.Date.Year == (Year - 1))
                     {
                        // Backwards index: week 53 of the previous year gives 1 and week 1 gives
                        // 53. Under the FirstDay rule a year can reach week 54, which gives 0.
                        int WeekOffsetIndex = (53 + 1) - WeekOfYear;
                        if (WeekOffsetIndex < 0) WeekOffsetIndex = 0;
                        if (WeekOffsetIndex >= 0 && WeekOffsetIndex < PrevSales.Length)
                        {
                           if (Downloads)
                           {
                              if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                              {
                                 PrevSales[WeekOffsetIndex] += SaleDay.Sales.Count;
                              }
                           }
                           else
                           {
                              PrevSales[WeekOffsetIndex] += (SaleDay.Sales.TotalPrice * ExchangeRate);
                           }
                        }
                     }
                  }
               }
            }
         }

         if (FileCount != null && DB.FileInfoArray != null)
         {
            if (DB.FileInfoArray[FileIndex].UploadDate.Year < Year)
            {
               for (int i = 0; i < FileCount.Length; i++)
               {
                  FileCount[i]++;
               }
            }
            if (DB.FileInfoArray[FileIndex].UploadDate.Year == Year)
            {
               // The upload week is numbered with CalendarWeekRule.FirstFullWeek. The file is
               // counted in the slots after that week, so week 10 increments slot 10 and every
               // slot after it.
               int WeekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(DB.FileInfoArray[FileIndex].UploadDate, System.Globalization.CalendarWeekRule.FirstFullWeek, DayOfWeek.Monday);
               for (int i = 0; i < FileCount.Length; i++)
               {
                  if (WeekOfYear < (i + 1))
                  {
                     FileCount[i]++;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Writes, rather than adds, a file set's estimated total into WeeklySales for each week of
      /// Year that has a history entry. The total is the set's current Revenue plus Database's
      /// future estimate built from that entry's date and figures. When several entries fall in the
      /// same week, the last one in the history wins. An invalid FileSetIndex or a missing history
      /// leaves the array unchanged.
      /// </summary>
      public void AccumulateWeeklyREH(int FileSetIndex, int Year, ref double[] WeeklySales)
      {
         if (FileSetIndex >= 0 && FileSetIndex < DB.FileSets.Length && DB.FileSets[FileSetIndex].EstimatedRevenueHistory != null)
         {
            foreach (Database.FileSetEstimate fse in DB.FileSets[FileSetIndex].EstimatedRevenueHistory)
            {
               int WeekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(fse.Date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);

               if (fse.Date.Year == Year && WeekOfYear <= WeeklySales.Length)
               {
                  float FutureRevenue = DB.FileSets[FileSetIndex].Revenue + DB.EstimateFilesetFutureRevenue(FileSetIndex, fse.Date, fse.EstimatedRevenue, fse.EstimatedRevenueDecrease);
                  WeeklySales[WeekOfYear - 1] = FutureRevenue;
               }
            }
         }
      }

      /// <summary>
      /// Adds one file's sales in the given month into DailySales by day of month, and sales dated
      /// before the 1st into PrevSales by number of days back. Revenue mode drops sale days priced
      /// at or above MaxSalePrice. FileCount counts the file in each day slot after its upload day.
      /// </summary>
      public void AccumulateDailyStats(bool Downloads, int FileIndex, int Year, int Month, ref double[] DailySales, ref int[] FileCount, ref double[] PrevSales, ref double[][] RevenueBySaleType, DateTime MaxSaleDay,
         double MaxSalePrice = 1000000)
      {
         // The first of the target month, from which PrevSales offsets are measured.
         DateTime CurrentDate = new DateTime(Year, Month, 1);

         if (Database.SaleDaysByFileIndex != null && Database.SaleDaysByFileIndex[FileIndex] != null)
         {
            foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
            {
               if (SaleDay.SaleCount != 0)
               {
                  double ExchangeRate = 1;
                  if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.AdobeStock)
                  {
                     ExchangeRate = DB.AdobeStockCreditRate[SaleDay.Date.Year - Database.FirstAdobeStockYear].Rate;
                  }

                  if (SaleDay.Date.Year == Year && SaleDay.Date.Month == Month)
                  {
                     int MonthOffset = SaleDay.Date.Day - 1;

                     if (Downloads)
                     {
                        if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                        {
                           DailySales[MonthOffset] += SaleDay.Sales.Count;
                        }
                     }
                     else
                     {
                        double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                        if (TotalPrice < MaxSalePrice)
                        {
                           DailySales[MonthOffset] += TotalPrice;
                           RevenueBySaleType[(int)SaleDay.Sales.Type][MonthOffset] += TotalPrice;
                        }
                     }
                  }
                  else if (PrevSales != null)
                  {
                     // Whole days from the sale to the 1st of the target month: 31 March with a
                     // target of April gives 1. Slot 0 is therefore never filled, and sales after
                     // the target month give negative values and are dropped.
                     int CurrentDateNumDays = (int)CurrentDate.Subtract(SaleDay.Date).TotalDays;
                     if (CurrentDateNumDays >= 0 && CurrentDateNumDays < PrevSales.Length)
                     {
                        if (Downloads)
                        {
                           if (SaleDay.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                           {
                              PrevSales[CurrentDateNumDays] += SaleDay.Sales.Count;
                           }
                        }
                        else
                        {
                           double TotalPrice = SaleDay.Sales.TotalPrice * ExchangeRate;
                           if (TotalPrice < MaxSalePrice)
                           {
                              PrevSales[CurrentDateNumDays] += TotalPrice;
                           }
                        }
                     }
                  }
               }
            }
         }

         if (FileCount != null && DB.FileInfoArray != null)
         {
            // A file uploaded in an earlier year, or in an earlier month of Year, counts in every
            // day slot and ends the method.
            if (DB.FileInfoArray[FileIndex].UploadDate.Year < Year)
            {
               for (int i = 0; i < FileCount.Length; i++)
               {
                  FileCount[i]++;
               }
               return;
            }

            if (DB.FileInfoArray[FileIndex].UploadDate.Year == Year)
            {
               if (DB.FileInfoArray[FileIndex].UploadDate.Month < Month)
               {
                  for (int i = 0; i < FileCount.Length; i++)
                  {
                     FileCount[i]++;
                  }
                  return;
               }

               if (DB.FileInfoArray[FileIndex].UploadDate.Month == Month)
               {
                  for (int i = 0; i < FileCount.Length; i++)
                  {
                     // An upload on the 5th increments slot 5 (the 6th) and every slot after it.
                     if (DB.FileInfoArray[FileIndex].UploadDate.Day < (i + 1))
                     {
                        FileCount[i]++;
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// The 55-slot rows cover the 12 month slots and 31 day slots that EstimateMonthlyRevenue
      /// uses, and up to 55 year slots.
      /// </summary>
      public double[][] GetDefaultRevenueByType()
      {
         if (DefaultRevenueByType == null)
         {
            DefaultRevenueByType = new double[(int)Database.SaleInfo.SaleType.NumSaleTypes][];
            for (int i = 0; i < (int)Database.SaleInfo.SaleType.NumSaleTypes; i++)
            {
               DefaultRevenueByType[i] = new double[52 + 3];
            }
         }
         return DefaultRevenueByType;
      }

      public float EstimateMonthlyRevenue(int FilesetIndex, out float RevenueDecrease)
      {
         return EstimateMonthlyRevenue(DateTime.Now, FilesetIndex, out RevenueDecrease);
      }

      /// <summary>
      /// Measures how far back the file set's sales reach and then chooses a window. Two or more
      /// calendar years back uses yearly totals; more than one month back uses the last six months;
      /// otherwise it uses the days of this month and the previous one. It returns a monthly
      /// estimate and sets RevenueDecrease to 18% of the best yearly figure.
      /// </summary>
      public float EstimateMonthlyRevenue(DateTime DateNow, int FilesetIndex, out float RevenueDecrease)
      {
         if (DB.FileSets[FilesetIndex].FilesIds == null)
         {
            RevenueDecrease = 0;
            return 0;
         }
         // Age in days of the oldest non-empty sale day across every file of every unique group in
         // the set. It stays 0 when the set has no sales.
         int PeriodInDays = 0;

         for (int i = 0; i < DB.FileSets[FilesetIndex].FilesIds.Length; i++)
         {
            int FileUniqueIndex = DB.FileSets[FilesetIndex].FilesIds[i];
            if (DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
            {
               for (int j = 0; j < DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
               {
                  int FileIndex = DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                  if (Database.SaleDaysByFileIndex != null && Database.SaleDaysByFileIndex[FileIndex] != null)
                  {
                     foreach (Database.SaleDayIndexInfo SaleDay in Database.SaleDaysByFileIndex[FileIndex])
                     {
                        if (SaleDay.SaleCount != 0)
                        {
                           int CurPeriodInDays = DateNow.Subtract(SaleDay.Date).Days;
                           if (CurPeriodInDays > PeriodInDays)
                           {
                              PeriodInDays = CurPeriodInDays;
                           }
                        }
                     }
                  }
               }
            }
         }

         // Date of the oldest sale. It selects the window, and days before it are skipped in the
         // daily window.
         DateTime LastDate = DateNow.AddDays(-PeriodInDays);

         double BestYearEstimate = 0;
         double BestEstimate = 0;

         // Yearly window, for example when the oldest sale is in 2021 and DateNow is in 2023.
         if (DateNow.Year - LastDate.Year > 1)
         {
            int YearsCount = DateNow.Year - DB.OldestFileUploadDate.Year + 1;
            double[] YearlySales = new double[YearsCount];
            int[] FileCount = new int[YearsCount];
            double[][] RevenueBySaleType = GetDefaultRevenueByType();

            for (int i = 0; i < DB.FileSets[FilesetIndex].FilesIds.Length; i++)
            {
               int FileUniqueIndex = DB.FileSets[FilesetIndex].FilesIds[i];
               if (DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
               {
                  for (int j = 0; j < DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                  {
                     int FileIndex = DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                     AccumulateYearlyStats(false, FileIndex, ref YearlySales, ref FileCount, ref RevenueBySaleType, DateNow);
                  }
               }
            }

            // Starts at the first full year after sales began, but the loop then takes the largest
            // year overall, so BestYearEstimate becomes the peak yearly total.
            BestYearEstimate = YearlySales[LastDate.Year + 1 - DB.OldestFileUploadDate.Year];
            for (int i = 0; i < YearlySales.Length; i++)
            {
               if (YearlySales[i] > BestYearEstimate)
               {
                  BestYearEstimate = YearlySales[i];
               }
            }

            // From April onward, the current year's revenue so far is scaled up to a full year.
            // For example, 40 after 90 days becomes 40 / (90/365), about 162.
            if (DateNow.Month >= 4)
            {
               double CurYearRevenue = YearlySales[DateNow.Year - DB.OldestFileUploadDate.Year];
               float NormalizedLastPeriodInDays = (float)DateNow.Subtract(new DateTime(DateNow.Year, 1, 1)).Days / (float)365;
               CurYearRevenue /= NormalizedLastPeriodInDays;

               BestEstimate = CurYearRevenue;
               if (BestEstimate > BestYearEstimate)
               {
                  BestYearEstimate = BestEstimate;
               }
            }
            else
            {
               // From January to March the estimate is last year's total times 0.82, while
               // BestYearEstimate keeps the peak year.
               BestEstimate = YearlySales[DateNow.Year - 1 - DB.OldestFileUploadDate.Year] * YearlyDrop;
            }
         }
         else if (DateNow.Month - LastDate.Month > 1 || (DateNow.Year > LastDate.Year && DateNow.Month+12 - LastDate.Month > 1))
         {
            // Monthly window: sales reach back more than one calendar month without reaching two
            // calendar years back.
            int NumMonds = 12;
            double[] MonthlySales = new double[NumMonds];
            double[] PrevSales = new double[NumMonds];
            int[] FileCount = new int[NumMonds];
            double[][] RevenueBySaleType = GetDefaultRevenueByType();

            for (int i = 0; i < DB.FileSets[FilesetIndex].FilesIds.Length; i++)
            {
               int FileUniqueIndex = DB.FileSets[FilesetIndex].FilesIds[i];
               if (DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
               {
                  for (int j = 0; j < DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                  {
                     int FileIndex = DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                     // Per-sale-day revenue cap: 20 for most files and 200 for videos. Larger
                     // amounts are left out of this estimate.
                     float MaxSalePrice = 20;
                     if (DB.FileInfoArray[FileIndex].Type == Database.FileInfo.FileType.Video)
                     {
                        MaxSalePrice = 200;
                     }
                     AccumulateMontlyStats(false, FileIndex, DateNow.Year, DateNow.Year, ref MonthlySales, ref FileCount, ref PrevSales, ref RevenueBySaleType, DateNow, MaxSalePrice);
                  }
               }
            }

            // Zeroes the month in which the oldest sale falls, whether it sits in MonthlySales or
            // at its backwards slot in PrevSales. A zero month is not counted below, so that month
            // drops out of the average.
            if (LastDate.Year == DateNow.Year)
            {
               MonthlySales[LastDate.Month - 1] = 0;
            }
            else if (LastDate.Year == DateNow.Year-1)
            {
               int MonthOffset = (12 - LastDate.Month + 1);
               if (MonthOffset >= 0 && MonthOffset < PrevSales.Length)
               {
                  PrevSales[MonthOffset] = 0;
               }
            }

            double WeightedSale = 0;
            int WeightedSaleCount = 0;
            for (int i = 1; i < 7; i ++)
            {
               // Walks back up to six months from the month before DateNow. A negative index
               // reaches into the previous year: -1 maps to PrevSales[1] (December) and to
               // MonthWeights[11]; -3 maps to PrevSales[3] (October) and MonthWeights[9].
               int MonthIndex = DateNow.Month - 1 - i;
               if (MonthIndex < 0)
               {
                  int PrevMonthIndex = (0-MonthIndex);
                  WeightedSale += PrevSales[PrevMonthIndex] / DB.MonthWeights[MonthIndex+12];
                  if (PrevSales[PrevMonthIndex] > 0) WeightedSaleCount++;
               }
               else
               {
                  WeightedSale += MonthlySales[MonthIndex] / DB.MonthWeights[MonthIndex];
                  if (MonthlySales[MonthIndex] > 0) WeightedSaleCount++;
               }
            }

            // The month-weight-normalised sum is raised by 7.4% and averaged over the months that
            // had sales, then multiplied by 12. Two months of 10 with weights of 1 give
            // 20*1.074/2*12, about 128.9 per year.
            WeightedSale *= 1.074f;
            if (WeightedSaleCount > 0)
            {
               BestEstimate = WeightedSale / (double)WeightedSaleCount * 12;
            }else
            {
               BestEstimate = 0;
            }
            BestYearEstimate = BestEstimate;
         }
         else
         {
            // Daily window: sales began within the current calendar month or the previous one.
            int NumDays = 31;
            double[] DailySales = new double[NumDays];
            double[] PrevSales = new double[NumDays];
            int[] FileCount = new int[NumDays];
            double[][] RevenueBySaleType = GetDefaultRevenueByType();

            for (int i = 0; i < DB.FileSets[FilesetIndex].FilesIds.Length; i++)
            {
               int FileUniqueIndex = DB.FileSets[FilesetIndex].FilesIds[i];
               if (DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
               {
                  for (int j = 0; j < DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                  {
                     int FileIndex = DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                     AccumulateDailyStats(false, FileIndex, DateNow.Year, DateNow.Month, ref DailySales, ref FileCount, ref PrevSales, ref RevenueBySaleType, DateNow, 20);
                  }
               }
            }

            double WeightedSale = 0;
            double DayOfWeekWeightSale = 0;
            // Covers this month from the 1st to two days before today, leaving out today and
            // yesterday. Each day adds its revenue divided by the month weight, plus a weekday
            // weight: 0.0095 for Saturday, 0.012 for Sunday and 0.043 for other days.
            for (int i = 1; i < DateNow.Day - 1; i++)
            {
               DateTime CurrentDate = new DateTime(DateNow.Year, DateNow.Month, i);
               // Days before the first sale add neither revenue nor weight.
               if (CurrentDate.CompareTo(LastDate) >= 0)
               {
                  WeightedSale += DailySales[i - 1] / DB.MonthWeights[DateNow.Month - 1];
                  if (CurrentDate.DayOfWeek == DayOfWeek.Saturday)
                  {
                     DayOfWeekWeightSale += (0.0095);
                  }else if (CurrentDate.DayOfWeek == DayOfWeek.Sunday)
                  {
                     DayOfWeekWeightSale += (0.012);
                  }else
                  {
                     DayOfWeekWeightSale += (0.043);
                  }
               }
            }

            // The previous month is read from today's day number onward, or from the day after the
            // first sale if that is later and falls in the previous month. For example, today
            // being the 10th reads the 10th to the 31st of last month.
            int StartDate = DateNow.Day;
            if (LastDate.Day > StartDate && LastDate.Month == DateNow.Month-1)
            {
               StartDate = LastDate.Day + 1;
            }

            int Month = DateNow.Month - 1;
            int Year = DateNow.Year;
            if (Month <= 0)
            {
               Month = 12;
               Year--;
            }
            DateTime CurrentDate2 = new DateTime(DateNow.Year, DateNow.Month, 1);
            // Day numbers that do not exist in the month, such as the 31st of a 30-day month, make
            // the DateTime constructor throw and are skipped by the empty catch.
            for (int i = StartDate; i <= 31; i++)
            {
               try
               {
                  DateTime CurrentDate = new DateTime(Year, Month, i);
                  if (CurrentDate.CompareTo(LastDate) < 0)
                  {
                     continue;
                  }
                  // Days back from the 1st of this month, matching the PrevSales slots that
                  // AccumulateDailyStats fills.
                  int CurrentDateNumDays = (int)CurrentDate2.Subtract(CurrentDate).TotalDays;
                  if (CurrentDateNumDays >= 0 && CurrentDateNumDays < PrevSales.Length)
                  {
                     WeightedSale += PrevSales[CurrentDateNumDays] / DB.MonthWeights[Month-1];
                     if (CurrentDate.DayOfWeek == DayOfWeek.Saturday)
                     {
                        DayOfWeekWeightSale += (0.0095f);
                     }
                     else if (CurrentDate.DayOfWeek == DayOfWeek.Sunday)
                     {
                        DayOfWeekWeightSale += (0.012f);
                     }
                     else
                     {
                        DayOfWeekWeightSale += (0.043f);
                     }
                  }
               }catch(Exception)
               {

               }
            }

            WeightedSale *= 1.074f;
            double Estimate = 0;
            if (DayOfWeekWeightSale > 0)
            {
               // Weighted revenue divided by the summed weekday weights gives a monthly figure,
               // which is cut by 20% and then made yearly. For example, 10 over 20 weekdays gives
               // 10*1.074/0.86, about 12.49, times 0.8, about 9.99 per month.
               Estimate = WeightedSale / DayOfWeekWeightSale;
            }
            Estimate *= 0.8f;
            BestEstimate = Estimate * 12;
            BestYearEstimate = BestEstimate;
         }

         // For example, a best yearly figure of 1000 gives a decrease of about 180. The return
         // value is the yearly estimate divided by 12.
         RevenueDecrease = (float)(BestYearEstimate * (1.0f - YearlyDrop));
         return (float)(BestEstimate / 12);
      }


      /// <summary>
      /// Loads the forecast tables from fixed CSV paths. The dynamics file has one line per day of
      /// age and one column per agency, parsed with the invariant culture. The other files hold one
      /// number per line, parsed with the current culture, and the day-of-week file needs at least
      /// seven lines. A missing file or an unparsable number throws.
      /// </summary>
      void ReadForecastData()
      {
         DailyAgeDynamics = new double[(int)Database.AgencyType.AgencyCount][];
         DailyAgeIntegral = new double[(int)Database.AgencyType.AgencyCount][];
         string[] AllDynamics = System.IO.File.ReadAllLines("d:\\DailyDynamics.csv");
         for (int i=0;i< DailyAgeDynamics.Length; i++)
         {
            DailyAgeDynamics[i] = new double[AllDynamics.Length];
            DailyAgeIntegral[i] = new double[AllDynamics.Length];
         }
         double[] TotalIntegral = new double[(int)Database.AgencyType.AgencyCount];
         for (int i = 0; i < AllDynamics.Length; i++)
         {
            string[] SplV = AllDynamics[i].Split(new char[] { ',' });
            for(int j=0;j<SplV.Length;j++)
            {
               // Columns beyond the agency count are ignored, and a missing column leaves 0 for
               // that agency on that day.
               if(j >= DailyAgeDynamics.Length)
               {
                  break;
               }
               DailyAgeDynamics[j][i] = Convert.ToDouble(SplV[j], System.Globalization.CultureInfo.InvariantCulture);
               TotalIntegral[j] += DailyAgeDynamics[j][i];
            }
         }

         for (int i = 0; i < DailyAgeDynamics.Length; i++)
         {
            for (int j=0;j<DailyAgeDynamics[i].Length;j++)
            {
               // For example, a column of 2, 1, 1 sums to 4 and becomes 0.5, 0.25, 0.25, with a
               // running integral of 0.5, 0.75, 1.0.
               DailyAgeDynamics[i][j] = DailyAgeDynamics[i][j] / TotalIntegral[i];
               DailyAgeIntegral[i][j] = DailyAgeDynamics[i][j];
               if (j > 0)
               {
                  DailyAgeIntegral[i][j] += DailyAgeIntegral[i][j-1];
               }
            }
         }

         DayOfWeekStats = new double[(int)DayOfWeek.Saturday + 1];
         AllDynamics = System.IO.File.ReadAllLines("d:\\DayOfWeekStats.csv");
         for (int i = 0; i < DayOfWeekStats.Length; i++)
         {
            DayOfWeekStats[i] = Convert.ToDouble(AllDynamics[i]);
         }

         AllDynamics = System.IO.File.ReadAllLines("d:\\DayOfYearMonthlyStats.csv");
         MonthlyStats = new double[AllDynamics.Length];
         for (int i = 0; i < MonthlyStats.Length; i++)
         {
            MonthlyStats[i] = Convert.ToDouble(AllDynamics[i]);
         }
         AllDynamics = System.IO.File.ReadAllLines("d:\\DayOfYearWeeklyStats.csv");
         WeeklyStats = new double[AllDynamics.Length];
         for (int i = 0; i < WeeklyStats.Length; i++)
         {
            WeeklyStats[i] = Convert.ToDouble(AllDynamics[i]);
         }
         AllDynamics = System.IO.File.ReadAllLines("d:\\DayOfYearStats.csv");
         DailyStats = new double[AllDynamics.Length];
         for (int i = 0; i < DailyStats.Length; i++)
         {
            DailyStats[i] = Convert.ToDouble(AllDynamics[i]);
         }
      }

      /// <summary>
      /// Over 300 dates, stepping back one week at a time from now, sets each file's
      /// RevenueMultiplier. The multiplier is the file's seasonally adjusted sales before that date
      /// divided by the lifetime share expected at the file's age. At each step it also records the
      /// estimated total for each set that has bEstimateRevenue set. Each multiplier finally holds
      /// the value for the oldest date, and each set's estimates are written oldest first to a CSV
      /// file.
      /// </summary>
      public void UpdateFileMultipliers()
      {
         if(DB.FileInfoArray == null || DB.SaleDays == null)
         {
            return;
         }

         // The tables load once, and a non-null DailyAgeDynamics marks them as loaded.
         if(DailyAgeDynamics == null)
         {
            ReadForecastData();
         }

         // One list per file set. Each step inserts its estimate at the front, so the list runs
         // from the oldest date to the newest.
         List<float>[] PrevFileSetEstimate = new List<float>[DB.FileSets.Length];

         DateTime Day = DateTime.Now;
         for (int d = 0; d < 300; d ++)
         {
            double[] FileTotalSale = new double[DB.FileInfoArray.Length];

            for (int i = 0; i < DB.SaleDays.Length; i ++)
            {
               // Only sale days strictly before the step date count, which rebuilds the sales
               // history as it stood on that date.
               if (DB.SaleDays[i].Sales != null && DB.SaleDays[i].Date < Day)
               {
                  int DayOfWeek = (int)DB.SaleDays[i].Date.DayOfWeek;
                  // 0.1428 is about one seventh, so a weekday whose share is exactly 1/7 gets a
                  // factor near 1 and a weaker day is scaled up.
                  double DayOfWeekDiff = 0.1428 / DayOfWeekStats[DayOfWeek];
                  int DayOfYear = DB.SaleDays[i].Date.DayOfYear - 1;
                  // Divides by that day's seasonal weight. DailyStats needs 366 lines so that 31
                  // December of a leap year has an entry.
                  double DayOfYearDiff = 1.0 / DailyStats[DayOfYear];
                  for (int j = 0; j < DB.SaleDays[i].Sales.Length; j++)
                  {
                     long FileIndex = DB.SaleDays[i].Sales[j].FileIndex;

                     double Sales = DB.GetSalePriceUSD(DB.SaleDays[i].Sales[j], DB.SaleDays[i].Date.Year);
                     Sales *= DayOfWeekDiff;
                     Sales *= DayOfYearDiff;

                     // Each sale's FileIndex must lie within FileInfoArray, which sizes this
                     // array.
                     FileTotalSale[FileIndex] += Sales;
                  }
               }
            }

            float DaySum = 0;
            for (int i = 0; i < FileTotalSale.Length; i++)
            {
               // Files with an upload year before 2000 are skipped and keep their previous
               // multiplier.
               if (DB.FileInfoArray[i].UploadDate.Year >= 2000)
               {
                  float uploadDateMult = 0;
                  // DailyAgeIntegral is indexed by age in days; a file older than the number of
                  // lines read takes the last line's share.
                  int DayAge = Math.Min(Day.Subtract(DB.FileInfoArray[i].UploadDate).Days, DailyAgeIntegral[(int)DB.FileInfoArray[i].Agency].Length - 1);
                  // An age of 0 or less (uploaded on or after the step date) leaves the multiplier
                  // at 0. Otherwise, for example, adjusted sales of 50 at an age whose integral is
                  // 0.25 give 200.
                  if (DayAge > 0)
                  {
                     double DayAgeIntegralV = DailyAgeIntegral[(int)DB.FileInfoArray[i].Agency][DayAge];
                     if (DayAgeIntegralV > 0)
                     {
                        uploadDateMult = (float)(FileTotalSale[i] / DayAgeIntegralV);
                     }
                  }
                  DB.FileInfoArray[i].RevenueMultiplier = uploadDateMult;
                  DaySum += uploadDateMult;
               }
            }

            for(int i=0;i<DB.FileSets.Length;i++)
            {
               if(DB.FileSets[i].bEstimateRevenue && DB.FileSets[i].FilesIds != null)
               {
                  float TotalEst = 0;
                  for (int j=0;j<DB.FileSets[i].FilesIds.Length;j++)
                  {
                     // Sums Database's revenue estimate for each member of the set, after this
                     // step's multipliers have been stored.
                     TotalEst += DB.EstimateTotalRevenue(DB.FileSets[i].FilesIds[j]);
                  }
                  // A step whose total is 0 or less adds no entry, so lists for different sets can
                  // differ in length.
                  if(TotalEst > 0)
                  {
                     if (PrevFileSetEstimate[i] == null)
                     {
                        PrevFileSetEstimate[i] = new List<float>();
                     }
                     PrevFileSetEstimate[i].Insert(0, TotalEst);
                  }
               }
            }

            // 300 weekly steps reach back 2100 days, about 5.75 years.
            Day = Day.AddDays(-7);
         }

         // One line per estimated set: its name followed by each estimate, separated by a comma
         // and a space. A set with no positive estimates writes only its name.
         List<string> NewElements = new List<string>();
         for(int i = 0; i < DB.FileSets.Length; i ++)
         {
            if (DB.FileSets[i].bEstimateRevenue)
            {
               string newstr = DB.FileSets[i].Name;
               if(PrevFileSetEstimate[i] != null)
               {
                  for (int j = 0; j < PrevFileSetEstimate[i].Count; j ++)
                  {
                     newstr += ", " + PrevFileSetEstimate[i][j].ToString();
                  }
               }
               NewElements.Add(newstr);
            }
         }
         System.IO.File.WriteAllLines("d:\\FileSetEstimates.csv", NewElements);
      }
   }
}

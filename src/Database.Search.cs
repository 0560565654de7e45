/*
 * Runs keyword searches over the in-memory file catalogue and totals sales per agency. SearchFiles
 * takes an already split term list, sends each term to SearchFilesBySingleKeyword, sorts the hits
 * and folds them left to right into one list. The fold uses IntersectSortedArrays by default,
 * MergeSortedArrays after "or" and SubstractSortedArrays after "not". SearchFilesBySingleKeyword
 * reads the shared arrays (FileInfoArray, FileUniqueList, ReleaseList, the keyword cross
 * references and the FileIdToUniqueIdIndex map) and returns FileUniqueList indexes, choosing its
 * test from the term's prefix or exact text. Title words come from TitleIndex, which is built on
 * the first title search and cleared by StartFetchingStats, so the next title search rebuilds it.
 * The earnings and download methods scan SaleDays on their own and do not use the search code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace CyteVia
{
    public partial class Database
    {
        /// <summary>
        /// Returns FileUniqueList indexes for one term, and the same index can appear more than
        /// once. Pure digit terms, "A" plus digits, and any term starting with '#' return from
        /// their own branch. Every other prefix branch adds its hits and then falls through to the
        /// '$' iStock search and the plain keyword and title search, which compare the whole term
        /// with its prefix included. Keyword must not be null, because its Length is read before
        /// any null test.
        /// </summary>
        public int[] SearchFilesBySingleKeyword(string Keyword)
        {
            // Sized for the most hits the branches can write together: one per release of each
            // file, one per group, and three per file (iStock keyword, keyword and title). The
            // array is shrunk to the real count before it is returned.
            int[] Result = new int[3 * FileInfoArray.Length + (FileUniqueList != null ? FileUniqueList.Length : 0) + FileInfoArray.Sum(f => f.Releases != null ? f.Releases.Length : 0)];
            int NbResult = 0;

            //Search by Adobe Id number
            if (Keyword.Length > 0)
            {
                // A term made only of digits is matched against FileId. Example: "12345" passes
                // the scan, becomes 12345L and collects every FileInfoArray entry whose FileId is
                // 12345.
                if (char.IsDigit(Keyword[0]))
                {
                    bool bIsNumber = true;
                    // The scan starts at 1 because index 0 was already tested. A single non-digit
                    // sends the term on to the later branches as ordinary text.
                    for (int i = 1; i < Keyword.Length; i++)
                    {
                        if (!char.IsDigit(Keyword[i])) { bIsNumber = false; break; }
                    }
                    if (bIsNumber)
                    {
                        long SearchedId = Convert.ToInt64(Keyword);
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            if (FileInfoArray[i].FileId == SearchedId)
                            {
                                // Negative map entries are skipped, so only files mapped to a
                                // FileUniqueList index are returned. Most branches below repeat
                                // this test.
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                        // This returns early, so a numeric term never reaches the keyword or title
                        // search.
                        System.Array.Resize(ref Result, NbResult);
                        return Result;
                    }
                }
            }

            //Search by Asset number (SS or iStockPhoto)
            if (Keyword.Length > 1)
            {
                // "A" followed by digits is an asset number. "A2048" parses Substring(1) to 2048
                // and matches AssetNumber, while "A12x" fails the digit scan and falls through as
                // text.
                if (Keyword[0] == 'A' && char.IsDigit(Keyword[1]))
                {
                    bool bIsNumber = true;
                    for (int i = 1; i < Keyword.Length; i++)
                    {
                        if (!char.IsDigit(Keyword[i])) { bIsNumber = false; break; }
                    }
                    if (bIsNumber)
                    {
                        long SearchedId = Convert.ToInt64(Keyword.Substring(1));
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            if (FileInfoArray[i].AssetNumber == SearchedId)
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                        System.Array.Resize(ref Result, NbResult);
                        return Result;
                    }
                }
            }

            //Search by Release Name
            if ((Keyword != null) && (Keyword.Length > 8) && (Keyword.Substring(0, 8) == "release=") && (ReleaseList != null))
            {
                // Matches a substring of the release name, ignoring case, so "release=ann" finds a
                // release named "Joanna". Each matching release adds one hit, so a file with two
                // matching releases is listed twice.
                string SearchKw = Keyword.Substring(8).ToLower();
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].Releases != null)
                    {
                        for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                        {
                            int ReleaseId = FileInfoArray[i].Releases[j];
                            // Release ids index ReleaseList directly, and negative ids are skipped
                            // before that lookup.
                            if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Name.IndexOf(SearchKw, StringComparison.CurrentCultureIgnoreCase) != -1))
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                }
            }

            //Search by Gender of any release
            if ((Keyword != null) && (Keyword.Length > 7) && (Keyword.Substring(0, 7) == "gender=") && (ReleaseList != null))
            {
                // Gender must match in full, ignoring case: "gender=female" matches "Female" but
                // not "Females".
                string SearchKw = Keyword.Substring(7).ToLower();
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].Releases != null)
                    {
                        for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                        {
                            int ReleaseId = FileInfoArray[i].Releases[j];
                            if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Gender != null) && (ReleaseList[ReleaseId].Gender.ToLower().CompareTo(SearchKw.ToLower()) == 0))
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                }
            }

            //Search by Ethnicity of any release
            if ((Keyword != null) && (Keyword.Length > 10) && (Keyword.Substring(0, 10) == "ethnicity=") && (ReleaseList != null))
            {
                // Unlike gender, ethnicity is a substring test, so "ethnicity=asia" matches
                // "Asian".
                string SearchKw = Keyword.Substring(10).ToLower();
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].Releases != null)
                    {
                        for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                        {
                            int ReleaseId = FileInfoArray[i].Releases[j];
                            if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Ethnicity != null) && (ReleaseList[ReleaseId].Ethnicity.ToLower().IndexOf(SearchKw, StringComparison.CurrentCultureIgnoreCase) != -1))
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                }
            }

            //Search by Age
            if ((Keyword != null) && (Keyword.Length > 4) && (Keyword.Substring(0, 4) == "age=") && (ReleaseList != null))
            {
                // "age=20-30" gives MinAge 20 and MaxAge 30, and "age=25" sets both to 25. The -1
                // starting values act as a "not parsed" marker that the test further down relies
                // on.
                string SearchKw = Keyword.Substring(4).ToLower();
                int MinAge = -1;
                int MaxAge = -1;
                if (SearchKw.Contains('-'))
                {
                    int Sep = SearchKw.IndexOf('-');
                    string StrMin = SearchKw.Substring(0, Sep);
                    string StrMax = SearchKw.Substring(Sep + 1);
                    // If the first number parses and the second fails, MinAge keeps its value but
                    // MaxAge stays -1, so nothing is searched. "age=-30" has an empty first part,
                    // which fails to parse.
                    try
                    {
                        MinAge = Convert.ToInt32(StrMin);
                        MaxAge = Convert.ToInt32(StrMax);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        MaxAge = MinAge = Convert.ToInt32(SearchKw);
                    }
                    catch (Exception)
                    {
                    }
                }

                if ((MinAge != -1) && (MaxAge != -1))
                {
                    for (int i = 0; i < this.FileInfoArray.Length; i++)
                    {
                        if (FileInfoArray[i].Releases != null)
                        {
                            for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                            {
                                int ReleaseId = FileInfoArray[i].Releases[j];
                                // Both bounds are inclusive, so with "age=20-30" a release aged 30
                                // matches. A file adds one hit for each release in range.
                                if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Age >= MinAge) && (ReleaseList[ReleaseId].Age <= MaxAge))
                                {
                                    if (FileIdToUniqueIdIndex[i] >= 0)
                                    {
                                        // Releases whose Gender is "Property" never match an age
                                        // search, even if an Age value is stored.
                                        if (ReleaseList[ReleaseId].Gender != "Property")
                                        {
                                            Result[NbResult] = FileIdToUniqueIdIndex[i];
                                            NbResult++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Search by number of models
            if ((Keyword != null) && (Keyword.Length > 7) && (Keyword.Substring(0, 7) == "models=") && (ReleaseList != null))
            {
                // "models=2" leaves SearchKw and StrMax both "2". "models=1-3" splits at the dash
                // into 1 and 3.
                string SearchKw = Keyword.Substring(7).ToLower();
                string StrMax = SearchKw;
                int Sep = SearchKw.IndexOf('-');
                if (Sep != -1)
                {
                    StrMax = SearchKw.Substring(Sep + 1);
                    SearchKw = SearchKw.Substring(0, Sep);
                }
                // The try block covers the whole loop, not only the parsing. Any exception inside
                // it ends this branch and keeps the hits already written.
                try
                {
                    int MinModels = Convert.ToInt32(SearchKw);
                    int MaxModels = Convert.ToInt32(StrMax);

                    for (int i = 0; i < this.FileInfoArray.Length; i++)
                    {
                        int NbModels = 0;
                        // Only files with a Filename other than "ZNOTFOUND" are counted, so
                        // catalogue entries without a local file never match.
                        if (FileInfoArray[i].Releases != null && FileInfoArray[i].Filename != null && FileInfoArray[i].Filename != "ZNOTFOUND")
                        {
                            for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                            {
                                int ReleaseId = FileInfoArray[i].Releases[j];
                                // A release counts as a model when its Gender is set and is not
                                // "Property". Releases of Female, Male and Property give 2, which
                                // matches both "models=2" and "models=1-3".
                                if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Gender != "Property") && (ReleaseList[ReleaseId].Gender != null))
                                {
                                    NbModels++;
                                }
                            }
                            // Each file adds at most one hit, however many releases it has.
                            if ((NbModels >= MinModels ) && (NbModels <= MaxModels))
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            //Search by number of properties
            if ((Keyword != null) && (Keyword.Length > 11) && (Keyword.Substring(0, 11) == "properties=") && (ReleaseList != null))
            {
                // "properties=1" matches files with exactly one release whose Gender is
                // "Property". Because -1 is the parse-failure marker, "properties=-1" is treated
                // as a failed parse.
                string SearchKw = Keyword.Substring(11).ToLower();
                int NbProperties = -1;
                try
                {
                    NbProperties = Convert.ToInt32(SearchKw);
                }
                catch (Exception)
                {
                }

                if (NbProperties != -1)
                {
                    for (int i = 0; i < this.FileInfoArray.Length; i++)
                    {
                        if (FileInfoArray[i].Releases != null && FileInfoArray[i].Filename != null && FileInfoArray[i].Filename != "ZNOTFOUND")
                        {
                            int NbPropertiesInFile = 0;
                            for (int j = 0; j < FileInfoArray[i].Releases.Length; j++)
                            {
                                int ReleaseId = FileInfoArray[i].Releases[j];
                                if ((ReleaseId >= 0) && (ReleaseList[ReleaseId].Gender == "Property"))
                                {
                                    NbPropertiesInFile++;
                                }
                            }
                            if (NbPropertiesInFile == NbProperties)
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                }
            }

            // This exact, case-sensitive term lists every file that has a usable local filename.
            if ((Keyword != null) && (Keyword.Length == 11) && (Keyword =="hasfilename"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].Filename != null && FileInfoArray[i].Filename != "ZNOTFOUND")
                    {
                        if (FileIdToUniqueIdIndex[i] >= 0)
                        {
                            Result[NbResult] = FileIdToUniqueIdIndex[i];
                            NbResult++;
                        }
                    }
                }
            }

            // "adobe_free_e", "_c" and "_a" select the eligible, checked and accepted flags of the
            // first nomination set. Each term must match exactly, including case.
            if ((Keyword != null) && (Keyword == "adobe_free_e"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeEligibleNomination) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free_c"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeCheckedNomination) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free_a"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeAcceptedNomination) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }


            // The same three tests are repeated for the second flag set, and the third, fourth and
            // fifth sets below follow the same layout.
            if ((Keyword != null) && (Keyword == "adobe_free2_e"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeEligibleNomination2) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free2_c"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeCheckedNomination2) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free2_a"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeAcceptedNomination2) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }


            if ((Keyword != null) && (Keyword == "adobe_free3_e"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeEligibleNomination3) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free3_c"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeCheckedNomination3) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free3_a"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeAcceptedNomination3) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            

            if ((Keyword != null) && (Keyword == "adobe_free4_e"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeEligibleNomination4) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free4_c"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeCheckedNomination4) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free4_a"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeAcceptedNomination4) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }

            if ((Keyword != null) && (Keyword == "adobe_free5_e"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeEligibleNomination5) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free5_c"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeCheckedNomination5) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }
            if ((Keyword != null) && (Keyword == "adobe_free5_a"))
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (FileInfoArray[i].bAdobeAcceptedNomination5) { Result[NbResult++] = FileIdToUniqueIdIndex[i]; }
                }
            }


            // Terms starting with '#' pick one special filter from what follows the '#'. Whatever
            // matches, the branch returns its own hits at the end and never reaches the keyword
            // search.
            if ((Keyword != null) && (Keyword.Length > 0) && (Keyword[0] == '#'))
            {
                // Example: "#5-20MP" leaves SearchKw "5-20", which gives 5,000,000 and 20,000,000
                // pixels, both exclusive, so a 4000x3000 image at 12,000,000 matches. "#12MP" has
                // no dash, so its upper bound defaults to 1000 megapixels. The length test keeps
                // at least one character between '#' and "MP".
                if ((Keyword.Length >= 4) && (Keyword[Keyword.Length - 2] == 'M') && (Keyword[Keyword.Length - 1] == 'P'))
                {
                    string SearchKw = Keyword.Substring(1, Keyword.Length - 3);
                    string SearchKw2 = "1000";
                    int Index = SearchKw.IndexOf('-');
                    if (Index != -1)
                    {
                        SearchKw2 = SearchKw.Substring(Index + 1);
                        SearchKw = SearchKw.Substring(0, Index);
                    }
                    // A part that is not a number makes the conversion throw. The catch then
                    // leaves this filter with no hits.
                    try
                    {
                        int MinMP = Convert.ToInt32(SearchKw) * 1000000;
                        int MaxMP = Convert.ToInt32(SearchKw2) * 1000000;
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            // Width times height is an int pixel count, compared directly with the
                            // bounds in pixels.
                            int SizeMP = FileInfoArray[i].FileWidth * FileInfoArray[i].FileHeight;
                            if ((SizeMP > MinMP) && (SizeMP < MaxMP))
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    string SearchKw = Keyword.Substring(1);
                    // '#' followed by a number that IsYear rejects is matched against FileId.
                    // Numbers that IsYear accepts fall through to the year filter at the end of
                    // the chain.
                    if (IsStringNumber(SearchKw) && (!IsYear(SearchKw)))
                    {
                        int SearchId = Convert.ToInt32(SearchKw);
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            if (FileInfoArray[i].FileId == SearchId)
                            {
                                Result[NbResult] = FileIdToUniqueIdIndex[i];
                                NbResult++;
                            }
                        }
                    }
                    else if ((SearchKw == "H") || (SearchKw == "Horizontal"))//search by Oriantation==Horizontal
                    {
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            // Only a strictly wider image counts as horizontal, so a square image
                            // matches neither "#H" nor "#V".
                            if (FileInfoArray[i].FileWidth > FileInfoArray[i].FileHeight)
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                    else if (SearchKw == "Wide")//search by ratio 1.9:1
                    {
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            // The ratio must be above 1.9. 3840x2000 gives 1.92 and matches, while
                            // 1920x1080 gives 1.78 and does not. Float division means a zero
                            // height with a positive width gives infinity and matches, while 0x0
                            // gives NaN and does not.
                            if (((float)FileInfoArray[i].FileWidth / (float)FileInfoArray[i].FileHeight) > 1.9f)
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                    else if ((SearchKw.Length == 5) && (SearchKw.Substring(1) == "Star"))
                    {
                        // The digit before "Star" picks a revenue threshold, so "#3Star" needs a
                        // total of at least 300. Any other first character leaves 0, so every
                        // entry whose total is at least 0 matches.
                        float TargetPrice = 0;
                        if (SearchKw[0] == '1') TargetPrice = 50;
                        else if (SearchKw[0] == '2') TargetPrice = 100;
                        else if (SearchKw[0] == '3') TargetPrice = 300;
                        else if (SearchKw[0] == '4') TargetPrice = 1000;
                        else if (SearchKw[0] == '5') TargetPrice = 2000;
                        else if (SearchKw[0] == '6') TargetPrice = 5000;
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            float Total = FileUniqueList[i].TotalEstimatedRevenue;
                            int GroupIndex = i;
                            // The walk follows NextFileInGroup links until a link of 0 and adds
                            // each entry's revenue. Example: an entry with 120 linking to one with
                            // 200 whose link is 0 gives 320, which passes "#3Star". Entries later
                            // in a chain are also tested on their own and sum only from themselves
                            // onward.
                            while (FileUniqueList[GroupIndex].NextFileInGroup != 0)
                            {
                                GroupIndex = FileUniqueList[GroupIndex].NextFileInGroup;
                                Total += FileUniqueList[GroupIndex].TotalEstimatedRevenue;
                            }

                            // The hit is the FileUniqueList index i itself, not a value from the
                            // file map.
                            if (Total >= TargetPrice) Result[NbResult++] = i;
                        }
                    }
                    else if ((SearchKw == "V") || (SearchKw == "Vertical"))//search by Oriantation==Vertical
                    {
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            if (FileInfoArray[i].FileWidth < FileInfoArray[i].FileHeight)
                            {
                                if (FileIdToUniqueIdIndex[i] >= 0)
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                    else if ((SearchKw == "S") || (SearchKw == "Square"))//search by Oriantation==Square
                    {
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {
                            // Positive sizes and a valid map entry are checked before the
                            // division, so a zero height never reaches it.
                            if ((FileInfoArray[i].FileWidth > 0) && (FileInfoArray[i].FileHeight > 0) && (FileIdToUniqueIdIndex[i] >= 0))
                            {
                                float ratio = (float)FileInfoArray[i].FileWidth / (float)FileInfoArray[i].FileHeight;
                                // The ratio test is inclusive. 1200x1000 gives 1.2 and 1000x1300
                                // gives about 0.77, so both match, while 4:3 gives about 1.33 and
                                // does not.
                                if ((ratio >= 0.75f) && (ratio <= 1.25f))
                                {
                                    Result[NbResult] = FileIdToUniqueIdIndex[i];
                                    NbResult++;
                                }
                            }
                        }
                    }
                    else if (SearchKw == "ISChanged")//search files which should be modified
                    {
                        for (int i = 0; i < this.FileInfoArray.Length; i++)
                        {

                            // Files whose iStock keywords changed count only once they are past
                            // BeforeSubmit status.
                            if (FileInfoArray[i].iStockKeywordsChanged)
                            {
                                if (FileInfoArray[i].Status != FileInfo.FileStatus.BeforeSubmit)
                                {
                                    if (FileIdToUniqueIdIndex[i] >= 0)
                                    {
                                        Result[NbResult] = FileIdToUniqueIdIndex[i];
                                        NbResult++;
                                    }
                                }
                            }
                        }
                    }
                    else if (SearchKw == "File?")//search files without a local filename
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            // An entry with null FilesIds keeps bHasFilename false, so it is
                            // listed as having no local file.
                            bool bHasFilename = false;
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                for (int j = 0; j < FileUniqueList[i].FilesIds.Length; j++)
                                {
                                    int FileId = FileUniqueList[i].FilesIds[j];
                                    if ((FileInfoArray[FileId].Filename != null) && (FileInfoArray[FileId].Filename.Length > 0) && (FileInfoArray[FileId].Filename != "ZNOTFOUND")) { bHasFilename = true; }

                                }
                            }
                            if (!bHasFilename) Result[NbResult++] = i;
                        }
                    }
                    else if (SearchKw == "Cropped")
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            bool bCropped = false;
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                for (int j = 0; j < FileUniqueList[i].FilesIds.Length; j++)
                                {
                                    int FileId = FileUniqueList[i].FilesIds[j];
                                    // The "_C_" test is case-sensitive and looks only at usable
                                    // filenames. One matching file is enough to list the whole
                                    // entry.
                                    if ((FileInfoArray[FileId].Filename != null) && (FileInfoArray[FileId].Filename.Length > 0) && (FileInfoArray[FileId].Filename != "ZNOTFOUND") && (FileInfoArray[FileId].Filename.Contains("_C_"))) { bCropped = true; }

                                }
                            }
                            if (bCropped) Result[NbResult++] = i;
                        }
                    }
                    else if (SearchKw == "Video")//search by video
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            bool bVideo = false;
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                for (int j = 0; j < FileUniqueList[i].FilesIds.Length; j++)
                                {
                                    int FileId = FileUniqueList[i].FilesIds[j];
                                    // One video file is enough to list the entry, so an entry
                                    // holding both a video and a photo matches both "#Video" and
                                    // "#Photo".
                                    if (FileInfoArray[FileId].Type == FileInfo.FileType.Video) { bVideo = true; }

                                }
                            }
                            if (bVideo) Result[NbResult++] = i;
                        }
                    }
                    else if (SearchKw == "Photo")
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            bool bPhoto = false;
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                for (int j = 0; j < FileUniqueList[i].FilesIds.Length; j++)
                                {
                                    int FileId = FileUniqueList[i].FilesIds[j];
                                    if (FileInfoArray[FileId].Type == FileInfo.FileType.Photo) { bPhoto = true; }
                                }
                            }
                            if (bPhoto) Result[NbResult++] = i;
                        }
                    }
                    else if (SearchKw == "NoBudget")
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            // Both values must be exactly zero, so an entry with hours logged but
                            // no budget does not match.
                            if ((FileUniqueList[i].Budget == 0) && (FileUniqueList[i].HoursSpent == 0)) Result[NbResult++] = i;
                        }
                    }
                    else if ((SearchKw == "BeforeSubmit") || (SearchKw == "NotEnoughKW"))
                    {
                        // Counts, for each FileInfoArray index, how many iStock keywords list that
                        // file. It walks each keyword's FileIds, which index FileInfoArray
                        // directly.
                        int[] FilesKwCount = new int[FileInfoArray.Length];
                        if (iStockKeywords != null)
                        {
                            for (int i = 0; i < this.iStockKeywords.Length; i++)
                            {
                                if (iStockKeywords[i].FileIds != null)
                                {
                                    for (int j = 0; j < iStockKeywords[i].FileIds.Length; j++)
                                    {
                                        FilesKwCount[iStockKeywords[i].FileIds[j]]++;
                                    }
                                }
                            }
                        }

                        // "BeforeSubmit" accepts 5 to 1000 keywords and "NotEnoughKW" accepts 1 to
                        // 4, both inclusive. A file with no keywords matches neither term.
                        int MinKwNbByFile = 5;
                        int MaxKwNbByFile = 1000;
                        if (SearchKw == "NotEnoughKW")
                        {
                            MinKwNbByFile = 1;
                            MaxKwNbByFile = 4;
                        }
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                for (int j = 0; j < FileUniqueList[i].FilesIds.Length; j++)
                                {
                                    int FileId = FileUniqueList[i].FilesIds[j];
                                    // The first qualifying file adds its entry, and the break
                                    // stops the scan, so each entry is listed at most once.
                                    if ((FileInfoArray[FileId].Status == FileInfo.FileStatus.BeforeSubmit) && (FileIdToUniqueIdIndex[FileId] >= 0))
                                    {
                                        if ((FilesKwCount[FileId] >= MinKwNbByFile) && (FilesKwCount[FileId] <= MaxKwNbByFile))
                                        {
                                            Result[NbResult++] = FileIdToUniqueIdIndex[FileId];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (SearchKw == "MultiType")
                    {
                        for (int i = 0; i < this.FileUniqueList.Length; i++)
                        {
                            if (FileUniqueList[i].FilesIds != null)
                            {
                                if (FileUniqueList[i].FilesIds.Length > 0)
                                {
                                    // The first file's type is the reference. The first file of
                                    // another type lists the entry once and stops the scan.
                                    FileInfo.FileType Type = FileInfoArray[FileUniqueList[i].FilesIds[0]].Type;
                                    for (int j = 1; j < FileUniqueList[i].FilesIds.Length; j++)
                                    {
                                        if (FileInfoArray[FileUniqueList[i].FilesIds[j]].Type != Type)
                                        {
                                            Result[NbResult++] = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (IsYear(SearchKw)) //Search by filter year YYYYxYYYY or YYYY
                    {
                        int SearchYear = 0;
                        int SearchYear2 = 0;
                        // GetYearFilter fills the range from the term. A zero at either end means
                        // no usable range, and the filter is skipped.
                        GetYearFilter(SearchKw, out SearchYear, out SearchYear2);

                        if (SearchYear != 0 && SearchYear2 != 0)
                        {
                            for (int i = 0; i < this.FileInfoArray.Length; i++)
                            {
                                if (FileInfoArray[i].Filename != null && FileInfoArray[i].Filename != "ZNOTFOUND")
                                {
                                    int FileYear = ExtractYear(FileInfoArray[i].Filename);
                                    // Both ends are inclusive and are compared with the year that
                                    // ExtractYear reads from the filename.
                                    if( (FileYear >= SearchYear) && (FileYear <= SearchYear2) )
                                    {
                                        if (FileIdToUniqueIdIndex[i] >= 0)
                                        {
                                            Result[NbResult] = FileIdToUniqueIdIndex[i];
                                            NbResult++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Every '#' term returns here, including unrecognised ones, which give an empty
                // array.
                System.Array.Resize(ref Result, NbResult);
                return Result;
            }

            //Search by iStock keyword
            if ((iStockKeywords != null) && (Keyword != null) && (Keyword.Length > 1) && (Keyword[0] == '$'))
            {
                // The rest of the term after '$' must equal an iStock keyword in full, ignoring
                // case. The code then falls through, so the plain keyword search below also runs
                // with the '$' kept.
                string SearchKw = Keyword.Substring(1, Keyword.Length - 1);
                for (int i = 0; i < iStockKeywords.Length; i++)
                {
                    if (string.Compare(iStockKeywords[i].Word, SearchKw, true) == 0)  //If keyword found in cross reference
                    {
                        if (iStockKeywords[i].FileIds != null)
                        {
                            for (int j = 0; j < iStockKeywords[i].FileIds.Length; j++)
                            {
                                if (FileIdToUniqueIdIndex[iStockKeywords[i].FileIds[j]] >= 0)
                                    Result[NbResult++] = FileIdToUniqueIdIndex[iStockKeywords[i].FileIds[j]];
                            }
                        }
                    }
                }
            }

            //Search by adobestock keyword & title
            if (FileKeywords != null)
            {
                // The whole term must equal a keyword, ignoring case. Each file listed under it
                // adds one hit.
                for (int i = 0; i < FileKeywords.Length; i++)
                {
                    if (string.Compare(FileKeywords[i].Word, Keyword, true)==0)  //If keyword found in cross reference
                    {
                        if (FileKeywords[i].FileIds != null)
                        {
                            for (int j = 0; j < FileKeywords[i].FileIds.Length; j++)
                            {
                                Result[NbResult] = FileIdToUniqueIdIndex[FileKeywords[i].FileIds[j]];
                                // A negative map entry is stored as 0 here, so such a hit reports
                                // FileUniqueList entry 0.
                                if (Result[NbResult] < 0) Result[NbResult] = 0;
                                NbResult++;
                            }
                        }
                    }
                }
                // Search in titles
                if (bSearchTitles)
                {
                    // The title search runs only when FileKeywords is set and bSearchTitles is on.
                    // The index is built the first time it is needed and kept until
                    // StartFetchingStats clears it.
                    if (TitleIndex == null) { BuildTitleIndex(); }
                    // The lookup key is the lowercased term. Index keys are single words split on
                    // space, period and comma, so a term that contains any of these never matches.
                    if (TitleIndex.ContainsKey(Keyword.ToLower()))
                    {
                        // TitleIndex stores FileInfoArray indexes, and these are turned into
                        // unique indexes here. Negative map entries are skipped.
                        foreach(int FileIndex in TitleIndex[Keyword.ToLower()])
                        {
                            if (FileIdToUniqueIdIndex[FileIndex] >= 0)
                                Result[NbResult++] = FileIdToUniqueIdIndex[FileIndex];
                        }
                    }
                }
            }
            // The array was sized for the worst case, so it is cut down to the hits actually
            // written.
            System.Array.Resize(ref Result, NbResult);
            return Result;
        }

        public void StartFetchingStats()
        {
            // Clears the title index so the next title search rebuilds it from the current titles
            // and descriptions.
            TitleIndex = null;
        }
        void BuildTitleIndex()
        {
            // Maps each lowercased word of a file's title and description to that file's
            // FileInfoArray index. Example: title "Red car." with description "A red, fast car"
            // becomes "red car. a red, fast car ". The split yields red, car, a, red, fast and car
            // plus empty pieces, and the empty pieces are dropped.
            TitleIndex = new Dictionary<string, HashSet<int>>();
            char[] Separators = new char[] { ' ', '.', ',' };
            for (int f = 0; f < FileInfoArray.Length; f++)
            {
                string Str = "";
                if (FileInfoArray[f].Title != null) { Str += FileInfoArray[f].Title + " "; }
                if (FileInfoArray[f].Description != null) { Str += FileInfoArray[f].Description + " "; }
                string[] SplittedStr = Str.ToLower().Split(Separators);
                for(int i = 0; i < SplittedStr.Length; i++)
                {
                    if (SplittedStr[i].Length > 0)
                    {
                        if (!TitleIndex.ContainsKey(SplittedStr[i]))
                        {
                            TitleIndex.Add(SplittedStr[i], new HashSet<int>());
                        }
                        // The HashSet holds each file once per word, so "red" used twice in one
                        // file adds that file once.
                        TitleIndex[SplittedStr[i]].Add(f);
                    }
                }
            }
        }

        //Need sorted arrays as input
        public int[] IntersectSortedArrays(int[] FileList, int[] FilesKw)
        {
            // Both inputs must be sorted ascending. An empty input is returned as the result
            // itself. Example: [1,3,5,7] with [3,4,7,9] gives [3,7].
            if (FileList.Length == 0)
            {
                return FileList;
            }
            else if (FilesKw.Length == 0)
            {
                return FilesKw;
            }
            else
            {
                int[] Result = new int[FileList.Length + FilesKw.Length];
                int NbResult = 0;

                int FileIndex = 0;
                int KwIndex = 0;

                // Each FileList value moves KwIndex forward to the first FilesKw value that is not
                // smaller, so both arrays are read once. Repeated values in FileList all match the
                // same FilesKw value, so [2,2] with [2] gives [2,2].
                for (FileIndex = 0; FileIndex < FileList.Length; FileIndex++)
                {
                    int FileId = FileList[FileIndex];
                    while (FilesKw[KwIndex] < FileId)
                    {
                        KwIndex++;
                        if (KwIndex >= FilesKw.Length) { break; }
                    }
                    // Once FilesKw runs out, no later FileList value can match, so the loop stops.
                    if (KwIndex >= FilesKw.Length) { break; }
                    int KwId = FilesKw[KwIndex];
                    if (FileId == KwId)
                    {
                        Result[NbResult] = FileId;
                        NbResult++;
                    }
                }

                System.Array.Resize(ref Result, NbResult);
                return Result;
            }
        }


        //Need sorted arrays as input
        public int[] SubstractSortedArrays(int[] FileList, int[] FilesKw)
        {
            // With nothing to remove, the same FileList array is returned and no copy is made.
            if ((FilesKw == null) || (FilesKw.Length == 0))
            {
                return FileList;
            }
            else
            {
                int[] Result = new int[FileList.Length];
                int NbResult = 0;

                int FileIndex = 0;
                int KwIndex = 0;

                // Example: [1,3,5,7] minus [3,6] keeps 1, drops 3, and keeps 5 because 6 is
                // larger. At 7 the loop runs past the end of FilesKw and copies the rest, giving
                // [1,5,7]. Every copy of a value found in FilesKw is dropped.
                for (FileIndex = 0; FileIndex < FileList.Length; FileIndex++)
                {
                    int FileId = FileList[FileIndex];
                    while (FileId > FilesKw[KwIndex])
                    {
                        KwIndex++;
                        if (KwIndex >= FilesKw.Length) { break; }
                    }
                    // Once FilesKw is used up, every remaining FileList value survives, so the
                    // values are copied in bulk and the outer loop ends.
                    if (KwIndex >= FilesKw.Length)
                    {
                        for (; FileIndex < FileList.Length; FileIndex++)
                        {
                            FileId = FileList[FileIndex];
                            Result[NbResult++] = FileId;
                        }
                        break;
                    }
                    int KwId = FilesKw[KwIndex];
                    if (FileId != KwId)
                    {
                        Result[NbResult] = FileId;
                        NbResult++;
                    }
                }

                System.Array.Resize(ref Result, NbResult);
                return Result;
            }
        }
        /// <summary>
        /// Merges two ascending arrays into one ascending array of their combined length.
        /// Duplicates are kept, so [1,3] with [3,4] gives [1,3,3,4].
        /// </summary>
        static int[] MergeSortedArrays(int[] Array1, int[] Array2)
        {
            int[] Result = new int[Array1.Length + Array2.Length];
            int Index1 = 0;
            int Index2 = 0;

            for (int i = 0; i < Result.Length; i++)
            {
                // An exhausted array is handled first, so the comparison below only runs while
                // both still have values.
                if (Index2 == Array2.Length)
                {
                    Result[i] = Array1[Index1];
                    Index1++;
                    continue;
                }

                if (Index1 == Array1.Length)
                {
                    Result[i] = Array2[Index2];
                    Index2++;
                    continue;
                }

                //Both array contain elements at this point
                if (Array1[Index1] < Array2[Index2])
                {
                    Result[i] = Array1[Index1];
                    Index1++;
                    continue;
                }
                else
                {
                    Result[i] = Array2[Index2];
                    Index2++;
                    continue;
                }
            }

            return Result;
        }

        /// <summary>
        /// Terms are combined left to right with no precedence. A plain term ANDs, and a term after
        /// "not" or "or" subtracts or merges. Example: ["cat","or","dog","not","red"] gives (cat
        /// merged with dog) minus red. If no search term is present, the result is null.
        /// </summary>
        public int[] SearchFiles(string[] KeywordList)
        {
            int[] List = null;

            bool bSearchNot = false;
            bool bSearchOr = false;
            for (int KeywordIndex = 0; KeywordIndex < KeywordList.Length; KeywordIndex++)
            {
                // "not" and "or" are matched ignoring case and only set a flag for the next search
                // term.
                if (KeywordList[KeywordIndex].ToLower() == "not")
                {
                    bSearchNot = true;
                }
                else if (KeywordList[KeywordIndex].ToLower() == "or")
                {
                    bSearchOr = true;
                }
                else
                {
                    int[] TermFiles = SearchFilesBySingleKeyword(KeywordList[KeywordIndex]);
                    if (TermFiles != null)
                    {
                        // Each term's hits are sorted ascending because all three combining
                        // helpers require sorted input.
                        System.Array.Sort(TermFiles);
                        if (List == null)
                        {
                            if (!bSearchNot)
                            {
                                List = TermFiles;
                            }
                            else
                            {
                                // A leading "not" starts from every unique file index and
                                // then removes the term's matches.
                                List = new int[FileUniqueList.Length];
                                for (int i = 0; i < List.Length; i++) List[i] = i;
                                List = SubstractSortedArrays(List, TermFiles);
                                bSearchNot = false;
                            }
                            // An "or" before the first term has nothing to merge with.
                            bSearchOr = false;
                        }
                        else if (bSearchNot)
                        {
                            // Only the not flag is cleared here. In "x not or y z", y is
                            // subtracted and the pending "or" then merges z.
                            List = SubstractSortedArrays(List, TermFiles);
                            bSearchNot = false;
                        }
                        else if (bSearchOr)
                        {
                            List = MergeSortedArrays(List, TermFiles);
                            bSearchOr = false;
                        }
                        else
                        {
                            // With no flag set, terms are ANDed. A term with no hits empties the
                            // list for every later plain term.
                            List = IntersectSortedArrays(List, TermFiles);
                        }
                    }
                }
            }
            // This is null when the term list is empty or holds only "not" and "or".
            return List;
        }

        /// <summary>
        /// Counts FileUniqueList entries whose bOnline flag is set, and gives 0 when the list is
        /// null.
        /// </summary>
        public int GetUniqueFilesOnlineCount()
        {
            int NbFiles = 0;
            if (FileUniqueList != null)
            {
                for(int i = 0; i < FileUniqueList.Length; i++)
                {
                    if (FileUniqueList[i].bOnline) { NbFiles++; }
                }
            }
            return NbFiles;
        }

        /// <summary>
        /// Sums TotalPrice for the given year and month over sales whose file belongs to Agency.
        /// Each sale's FileIndex indexes FileInfoArray directly.
        /// </summary>
        public float GetMonthlyEarnings(AgencyType Agency, int Year, int Month, SaleInfo.SaleType SaleType1= SaleInfo.SaleType.Count, SaleInfo.SaleType SaleType2 = SaleInfo.SaleType.Count)
        {
            double Total = 0; //use double instead of float for the decimal precision
            if (SaleDays != null)
            {
                for (int d = 0; d < SaleDays.Length; d++) //for each day
                {
                    if (SaleDays[d].Date.Year == Year && SaleDays[d].Date.Month == Month) //if the month and year match
                    {
                        if (SaleDays[d].Sales != null)
                        {
                            for (int s = 0; s < SaleDays[d].Sales.Length; s++)
                            {
                                int FileIndex = SaleDays[d].Sales[s].FileIndex;
                                if (FileInfoArray[FileIndex].Agency == Agency)
                                {
                                    // SaleType.Count acts as "no filter": when both types are
                                    // Count, every sale counts. Otherwise a sale counts when its
                                    // type equals either argument, so passing two types adds the
                                    // sales of both.
                                    if ((SaleType1 == SaleInfo.SaleType.Count && SaleType2 == SaleInfo.SaleType.Count) || SaleType1 == SaleDays[d].Sales[s].Type || SaleType2 == SaleDays[d].Sales[s].Type)
                                        Total += SaleDays[d].Sales[s].TotalPrice;
                                }
                            }
                        }
                    }
                }
            }
            return (float)Total;
        }

        /// <summary>
        /// Uses the same month and type filter as GetMonthlyEarnings but adds each sale's Count
        /// instead of its price.
        /// </summary>
        public int GetMonthlyDownloads(AgencyType Agency, int Year, int Month, SaleInfo.SaleType SaleType1 = SaleInfo.SaleType.Count, SaleInfo.SaleType SaleType2 = SaleInfo.SaleType.Count)
        {
            int Total = 0; 
            if (SaleDays != null)
            {
                for (int d = 0; d < SaleDays.Length; d++) //for each day
                {
                    if (SaleDays[d].Date.Year == Year && SaleDays[d].Date.Month == Month) //if the month and year match
                    {
                        if (SaleDays[d].Sales != null)
                        {
                            for (int s = 0; s < SaleDays[d].Sales.Length; s++)
                            {
                                int FileIndex = SaleDays[d].Sales[s].FileIndex;
                                if (FileInfoArray[FileIndex].Agency == Agency)
                                {
                                    if ((SaleType1 == SaleInfo.SaleType.Count && SaleType2 == SaleInfo.SaleType.Count) || SaleType1 == SaleDays[d].Sales[s].Type || SaleType2 == SaleDays[d].Sales[s].Type)
                                        Total += SaleDays[d].Sales[s].Count;
                                }
                            }
                        }
                    }
                }
            }
            return Total;
        }

        /// <summary>
        /// Sums one day's TotalPrice for the agency's sales in a float, with optional sale-type and
        /// file-type filters.
        /// </summary>
        public float GetDailyEarnings(AgencyType Agency, int Year, int Month, int Day,
            SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count,
            FileInfo.FileType FileType = FileInfo.FileType.Count, FileInfo.FileType FileType2 = FileInfo.FileType.Count)
        {
            float Total = 0;
            if (SaleDays != null)
            {
                for (int d = 0; d < SaleDays.Length; d++) //For each day in the database
                {
                    if (SaleDays[d].Date.Year == Year && SaleDays[d].Date.Month == Month && SaleDays[d].Date.Day == Day) //if the day is the one we are looking for
                    {
                        if (SaleDays[d].Sales != null)
                        {
                            for (int s = 0; s < SaleDays[d].Sales.Length; s++)
                            {
                                int FileIndex = SaleDays[d].Sales[s].FileIndex;
                                if (FileInfoArray[FileIndex].Agency == Agency)
                                {
                                    // FileType.Count means every file type. Otherwise a file
                                    // counts when its type equals FileType or FileType2, and
                                    // FileType2 is ignored when FileType is Count.
                                    if (FileType == FileInfo.FileType.Count || FileInfoArray[FileIndex].Type == FileType || FileInfoArray[FileIndex].Type == FileType2)
                                    {
                                        // SaleType.Count accepts every sale type. Any other value
                                        // accepts only sales of exactly that type.
                                        if ((SaleType == SaleDays[d].Sales[s].Type) || (SaleType == SaleInfo.SaleType.Count)) Total += SaleDays[d].Sales[s].TotalPrice;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return Total;
        }
    }
}

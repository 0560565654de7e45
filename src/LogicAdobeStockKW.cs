using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;

namespace CyteVia
{
    class LogicAdobeStockKW : LogicAdobeStock
    {
        /// <summary>
        /// Per-file caches built lazily on first SortKeywords call and never rebuilt, so they
        /// reflect DB as it was then.
        /// </summary>
        private float[] TotalFileWeight;
        private float[] TotalSalesIndex;
        private float[] KeywordWeights;
        private float SaleThreshold = 1.0f;

        public LogicAdobeStockKW(Database InDB, ErrorLogger InErrorLogger, ProgressForm InProgressForm) : base(InDB, InErrorLogger, InProgressForm)
        {
        }

        /// <summary>
        /// Calculate the total keyword weight a file has
        /// </summary>
        private void BuildTotalFileWeight()
        {
            TotalFileWeight = new float[DB.FileInfoArray.Length];

            for (int k = 0; k < DB.FileKeywords.Length; k++)
            {
                if (DB.FileKeywords[k].FileIds != null)
                {
                    for (int f = 0; f < DB.FileKeywords[k].FileIds.Length; f++)
                    {
                        int FileIndex = DB.FileKeywords[k].FileIds[f];
                        // Must run after BuildKeywordWeights, since it reads KeywordWeights;
                        // SortKeywords builds weights first.
                        TotalFileWeight[FileIndex] += KeywordWeights[k];
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the total number of sales a unique file has
        /// </summary>
        private void BuildTotalSalesIndex()
        {
            // Sales are summed over every file of the unique group, so all copies of one image
            // share the same index.
            float[] uniqueTotalSales = new float[DB.FileUniqueList.Length];

            for(int u = 0; u < DB.FileUniqueList.Length; u++)
            {
                if (DB.FileUniqueList[u].FilesIds != null)
                {
                    float total = 0;
                    for (int i = 0; i < DB.FileUniqueList[u].FilesIds.Length; i++)
                    {
                        int fileIndex = DB.FileUniqueList[u].FilesIds[i];
                        if (DB.FileInfoArray[fileIndex].KeywordSales != null)
                        {
                            for (int k = 0; k < DB.FileInfoArray[fileIndex].KeywordSales.Length; k++)
                            {
                                total += DB.FileInfoArray[fileIndex].KeywordSales[k].DreamstimeSalesCount;
                                total += DB.FileInfoArray[fileIndex].KeywordSales[k].ShutterstockPercent * DB.FileInfoArray[fileIndex].TotalShutterstockSales;
                            }
                        }
                    }
                    uniqueTotalSales[u] = total;
                }
            }

            TotalSalesIndex = new float[DB.FileInfoArray.Length];
            for (int f = 0; f < TotalSalesIndex.Length; f++)
            {
                // A negative index means the file belongs to no unique group and so counts as
                // unsold.
                if (Database.FileIdToUniqueIdIndex[f] >= 0)
                {
                    TotalSalesIndex[f] = uniqueTotalSales[Database.FileIdToUniqueIdIndex[f]];
                }
                else
                {
                    TotalSalesIndex[f] = 0;
                }
            }
        }

        /// <summary>
        /// Calculate the significase of keyword for a sale,
        /// the number of sales associated with the keyword,
        /// scalled by the number of time it appears
        /// </summary>
        private void BuildKeywordWeights()
        {
            KeywordWeights = new float[DB.FileKeywords.Length];

            for (int f = 0; f < DB.FileInfoArray.Length; f++)
            {
                if (DB.FileInfoArray[f].KeywordSales != null)
                {
                    foreach (var sale in DB.FileInfoArray[f].KeywordSales)
                    {
                        if (sale.KeywordIndex != -1)
                        {
                            // A keyword's sales combine Dreamstime counts with the Shutterstock
                            // share converted to sales by the file's Shutterstock total; e.g. 3 +
                            // 0.25*8 gives 5.
                            KeywordWeights[sale.KeywordIndex] += sale.DreamstimeSalesCount;
                            KeywordWeights[sale.KeywordIndex] += sale.ShutterstockPercent * DB.FileInfoArray[f].TotalShutterstockSales;
                        }
                    }   
                }
            }

            for (int i = 0; i < DB.FileKeywords.Length; i++)
            {
                int count = 0;
                if (DB.FileKeywords[i].FileIds != null)
                {
                    count = DB.FileKeywords[i].FileIds.Length;
                }
                string word = DB.FileKeywords[i].Word;
                // Words containing an ellipsis entity or any space get weight 0, so multiword or
                // truncated entries never count toward similarity.
                if (word.IndexOf("&hellip;") != -1 || (word.Length > 0 && word[0] == ' ') || word.IndexOf(' ') != -1)
                {
                    KeywordWeights[i] = 0;
                }
                else if (count > 0)
                {
                    // Average sales per file carrying the keyword, floored at 0.005 so a used but
                    // unsold keyword still adds a little overlap weight.
                    KeywordWeights[i] = Math.Max(KeywordWeights[i] / count, 0.005f);
                }
                else
                {
                    KeywordWeights[i] = 0;
                }
            }
        }

        /// <summary>
        /// Get keywords for a file.
        /// </summary>
        private void CollectKeywords(ref List<Tuple<int, float>> Keywords, int FileIndex)
        {
            for(int i = 0; i < DB.FileKeywords.Length; i++)
            {
                // Words with markup characters are skipped as scraped HTML fragments rather than
                // keywords.
                if (DB.FileKeywords[i].FileIds != null && DB.FileKeywords[i].FileIds.Contains(FileIndex) && DB.FileKeywords[i].Word.Length > 0 && 
                    !DB.FileKeywords[i].Word.Contains('>') && !DB.FileKeywords[i].Word.Contains('<') && !DB.FileKeywords[i].Word.Contains('='))
                {
                    if (DB.FileKeywords[i].Word[0] == ' ')
                    {
                        //Some times Adobe messes up a file by adding a keyword starting with a space
                        //If this "new" keyword already exists in the dictionary then merge them
                        string newWord = DB.FileKeywords[i].Word.Trim();
                        // If no trimmed match exists the space-prefixed keyword is dropped
                        // entirely.
                        for (int o = 0; o < DB.FileKeywords.Length; o++)
                        {
                            if (DB.FileKeywords[o].Word == newWord)
                            {
                                // The merged entry points at the trimmed keyword, which a file
                                // listing both forms gets once.
                                if (!Keywords.Exists(k => k.Item1 == o))
                                {
                                    Keywords.Add(new Tuple<int, float>(o, 0.0f));
                                }
                                break;
                            }
                        }
                    }
                    else if (!Keywords.Exists(k => k.Item1 == i))
                    {
                        Keywords.Add(new Tuple<int, float>(i, 0.0f));
                    }
                }
            }
        }

        /// <summary>
        /// Sale off their keywords, use by other tools.
        /// Each keyword is scored on how many sales of it Dreamstime has,
        /// the percent Shuterstock has that keyword on those same files and
        /// the number of times a file has it, compared to those of the other keywords of that file.
        /// </summary>
        public List<Tuple<int, float>> SortKeywords(int FileIndex)
        {
            // Returns null on missing data; callers must check for it.
            if (DB.FileKeywords == null)
            {
                AddErrorMessage("Keywords are empty");
                return null;
            }
            if (TotalSalesIndex == null)
            {
                BuildTotalSalesIndex();
            }
            if (KeywordWeights == null)
            {
                BuildKeywordWeights();
            }

            List<Tuple<int, float>> FileKeywords = new List<Tuple<int, float>>();

            CollectKeywords(ref FileKeywords, FileIndex);

            // Copies of the same image at other agencies share a unique id; the first copy with
            // keywords supplies them.
            if (FileKeywords.Count == 0)
            {
                //This file might not be downloaded in which case we don't know it's keywords
                //Copy the keywords from one of the other files for this unique file
                int Uid = Database.FileIdToUniqueIdIndex[FileIndex];
                if (Uid >= 0 && DB.FileUniqueList[Uid].FilesIds != null)
                {
                    for(int fi = 0; fi < DB.FileUniqueList[Uid].FilesIds.Length; fi++)
                    {
                        int OtherFileId = DB.FileUniqueList[Uid].FilesIds[fi];
                        CollectKeywords(ref FileKeywords, OtherFileId);
                        if (FileKeywords.Count > 0)
                        {
                            break;
                        }
                    }
                }
            }
            if (FileKeywords.Count == 0)
            {
                AddErrorMessage("File Keywords are empty");
                return null;
            }


            // Summed weight of this file's keywords that each other file also has.
            float[] OtherFileWeight = new float[DB.FileInfoArray.Length];
            float TotalKeywordWeight = 0;
            for (int i = 0; i < FileKeywords.Count; i++)
            {
                int curKeywordIndex = FileKeywords[i].Item1;

                TotalKeywordWeight += KeywordWeights[curKeywordIndex];
                if (DB.FileKeywords[curKeywordIndex].FileIds != null)
                {
                    for (int f = 0; f < DB.FileKeywords[curKeywordIndex].FileIds.Length; f++)
                    {
                        int FileToAppendIndex = DB.FileKeywords[curKeywordIndex].FileIds[f];
                        OtherFileWeight[FileToAppendIndex] += KeywordWeights[curKeywordIndex];
                    }
                }
            }

            // Built here, after weights exist, because BuildTotalFileWeight reads KeywordWeights.
            if (TotalFileWeight == null)
            {
                BuildTotalFileWeight();
            }

            // At most 20 most similar files are kept, in descending order of overlap.
            int TopCount = 20;
            int[] TopIndexes = new int[TopCount];
            float[] TopVal = new float[TopCount];
            for (int f = 0; f < OtherFileWeight.Length; f++)
            {
                // Files whose unique group sold less than SaleThreshold are never candidates, so
                // unsold look-alikes cannot pull scores.
                if (TotalSalesIndex[f] < SaleThreshold)
                {
                    continue;
                }
                float pt = OtherFileWeight[f];
                // Denominator is the union of both keyword sets' weights: the file's own total
                // plus this file's total, minus the shared part counted twice. pt is then a
                // Jaccard-style overlap in 0..1; e.g. total 4, ours 3, shared 2 gives
                // 2/(4+3-2)=0.4.
                float ft = TotalFileWeight[f] + TotalKeywordWeight - OtherFileWeight[f];
                if (ft > 0)
                {
                    pt = OtherFileWeight[f] / ft;
                }
                else
                {
                    // No weight on either side: nothing is shared.
                    pt = 0;
                }
                // Overlaps of 0.1 or less are dropped; this also keeps zero-weight files out of
                // TopVal, whose zero entries mark empty slots below.
                if (pt <= 0.1)
                {
                    continue;
                }

                // TopVal is kept in descending order; an equal value goes after existing ones, so
                // earlier files win ties. A value not beating the last slot is discarded.
                int insertIndex = 0;
                while (insertIndex < TopCount && TopVal[insertIndex] >= pt)
                {
                    insertIndex++;
                }
                if (insertIndex < TopCount)
                {
                    //Found an item which has a lower value, insert it before and shift the rest
                    for (int i = TopCount - 1; i > insertIndex; i--)
                    {
                        TopIndexes[i] = TopIndexes[i - 1];
                        TopVal[i] = TopVal[i - 1];
                    }
                    TopIndexes[insertIndex] = f;
                    TopVal[insertIndex] = pt;
                }
            }

            int foundCount = 0;
            for (int t = 0; t < TopIndexes.Length; t++)
            {
                // A zero TopVal means the slot was never filled, since every inserted value is
                // above 0.1.
                if (TopVal[t] == 0 || foundCount >= 20)
                {
                    break;
                }

                //If the shutterstock file is from another microstock then check the keywords for it used in shutterstock
                int TopUnique = Database.FileIdToUniqueIdIndex[TopIndexes[t]];
                if (TopUnique >= 0 && DB.FileUniqueList[TopUnique].FilesIds != null)
                {
                    for (int fi = 0; fi < DB.FileUniqueList[TopUnique].FilesIds.Length; fi++)
                    {
                        if (foundCount >= 20)
                        {
                            break;
                        }
                        int fileIndex = DB.FileUniqueList[TopUnique].FilesIds[fi];
                        if (DB.FileInfoArray[fileIndex].KeywordSales != null)
                        {
                            for (int k = 0; k < DB.FileInfoArray[fileIndex].KeywordSales.Length; k++)
                            {
                                float thisSalesCount = DB.FileInfoArray[fileIndex].KeywordSales[k].DreamstimeSalesCount;
                                thisSalesCount += DB.FileInfoArray[fileIndex].KeywordSales[k].ShutterstockPercent * DB.FileInfoArray[fileIndex].TotalShutterstockSales;
                                if (thisSalesCount > 0)
                                {
                                    bool Found = false;
                                    int keywordIndex = DB.FileInfoArray[fileIndex].KeywordSales[k].KeywordIndex;
                                    for (int p = 0; p < FileKeywords.Count; p++)
                                    {
                                        if (FileKeywords[p].Item1 == keywordIndex)
                                        {
                                            // foundCount counts distinct own keywords that first
                                            // received sales, not sales, so the loop stops once 20
                                            // keywords are matched.
                                            if (FileKeywords[p].Item2 == 0)
                                            {
                                                foundCount++;
                                            }
                                            FileKeywords[p] = new Tuple<int, float>(FileKeywords[p].Item1, FileKeywords[p].Item2 + thisSalesCount);
                                            Found = true;
                                        }
                                    }
                                    // Keywords that sold on a similar file but are absent from
                                    // this file are only logged, and only when their combined
                                    // sales exceed 5. A sale whose keyword was dropped (-1) has
                                    // no word to log.
                                    if (!Found && thisSalesCount > 5 && keywordIndex != -1)
                                    {
                                        AddLog("Potential Keyword - " + DB.FileKeywords[keywordIndex].Word);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            for(int k = 0; k < FileKeywords.Count; k++)
            {
                // Keywords with sales on similar files get 100 added so they always sort above
                // keywords scored only by their global weight, which stays far below 100 in
                // practice only if weights do.
                float Score = FileKeywords[k].Item2;
                if (Score > 0)
                {
                    Score += 100;
                }
                else
                {
                    // With no matched sales, fall back to the keyword's global average weight,
                    // which is 0 for rejected words.
                    Score = KeywordWeights[FileKeywords[k].Item1];
                }
                FileKeywords[k] = new Tuple<int, float>(FileKeywords[k].Item1, Score);
            }
            FileKeywords.Sort((k1, k2) =>
            {
                return k2.Item2.CompareTo(k1.Item2);
            });

            return FileKeywords;
        }

        /// <summary>
        /// Change the price for a file of a given small and extended price.
        /// Returns true if successfull.
        /// </summary>
        public bool ProcessFilePrice(int FileIndex, int SmallPrice, int ExtendedPrice)
        {
            long fileid = DB.FileInfoArray[FileIndex].FileId;

            // request a website (sends a GET request to server)
            string RawHTML = DownloadFile(BaseUrl + "Contributor/Indexing/Content/" + fileid.ToString(), true, true, 180000, 2, true, null);

            if (RawHTML.Length == 0)
            {
                AddErrorMessage("Failed: Empty submit page received");
                return false;
            }

            // The nonce from the edit page must be posted back or the save is rejected; the GET
            // and POST share DB.Cookies for the same reason.
            string Nonce = ExtractValue(RawHTML, "name=\"nonce\" value=\"", "\"", 0, true);

            var ASCIIEncoding = new System.Text.ASCIIEncoding();
            var PostData = "nonce=" + Nonce;
            PostData += "&lightbox_id32=";
            PostData += "&total_results=1";
            PostData += "&save_contents_submit=Save";

            // -1 means leave that price unchanged and omit it from the form.
            if (SmallPrice != -1)
            {
                PostData += "&edit_contents_data[" + fileid.ToString() + "][prices][1]=" + SmallPrice.ToString();
            }

            if (ExtendedPrice != -1)
            {
                PostData += "&edit_contents_data[" + fileid.ToString() + "][prices][2]=" + ExtendedPrice.ToString();
            }

            byte[] PostBytes = ASCIIEncoding.GetBytes(PostData);

            // prepare the web page we will be asking for
            HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(BaseUrl + "Contributor/Indexing/Content/" + fileid.ToString());

            // set the Method property of the request to POST.
            Request.Method = "POST";

            // set the content header for the page we want
            Request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the written byte count; ASCII gives one byte per character
            // here.
            Request.ContentLength = PostBytes.Length;

            // make sure we are using the same cookie as the login
            Request.CookieContainer = DB.Cookies;

            // get a writer stream and write out the request string
            using Stream NewStream = Request.GetRequestStream();
            NewStream.Write(PostBytes, 0, PostBytes.Length);
            NewStream.Close();

            // assign the response object of HttpWebRequest to a HttpWebResponse variable
            using HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();

            string ResultHTML = new StreamReader(Response.GetResponseStream()).ReadToEnd();
            Response.Close();

            // Success is judged by reading back the prices shown in the response page, not by the
            // HTTP status.
            string NewSmallPrice = ExtractValue(ResultHTML, ":price:1\" value=\"", "\"", 0, true);
            string NewExtendedPrice = ExtractValue(ResultHTML, ":price:2\" value=\"", "\"", 0, true);

            // Stays true when both prices are -1, so a call that changes nothing reports success.
            bool bChanged = true;

            if (SmallPrice != -1)
            {
                if (SmallPrice.ToString() != NewSmallPrice)
                {
                    bChanged = false;
                }
            }


            if (ExtendedPrice != -1)
            {
                if (ExtendedPrice.ToString() != NewExtendedPrice)
                {
                    bChanged = false;
                }
            }

            string Feedback = ExtractValue(ResultHTML, "<div class=\"feedback feedback-error ftl-feedback\">", "<a href", 0, false);
            if (Feedback.Length > 0)
            {
                AddErrorMessage("Error - " + Feedback);
            }
            if (bChanged)
            {
                AddErrorMessage("  Changed");
            }

            // Pause between saves to slow the rate of requests to the site.
            Thread.Sleep(1500);
            return bChanged;
        }

        /// <summary>
        /// Sort off their keywords
        /// </summary>
        /// <param name="FileIndex">File to sort</param>
        public void ProcessFile(int FileIndex)
        {
            // The result is only computed for its log side effect and then discarded.
            List<Tuple<int, float>> Keywords = SortKeywords(FileIndex);
        }
    }
}

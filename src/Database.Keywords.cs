/*
 * Maintains which files use which keywords, holding each link as an array of file indexes on a
 * keyword, on one of its terms, or as a per-file ordered list of keyword indexes. The arrays grow
 * one slot at a time through Array.Resize and shrink through RemoveArrayItem, which builds a new
 * array and swaps it in by ref. Edits mark the affected file through
 * FileInfoArray[...].iStockKeywordsChanged and, in some methods, the database through
 * bDatabaseChanged. Removing a file from a keyword goes through the keyword's own FileIds first,
 * and only a successful removal there goes on to strip the file from that keyword's terms.
 * CleanupKeywords rebuilds FileKeywords and pushes the resulting index changes into every file's
 * keyword order and sales records. Small string helpers match whole keywords in text and pull a
 * year from a backslash-separated path.
 */
using System;
using System.Linq;

namespace CyteVia
{
    public partial class Database
    {
        /// <summary>
        /// Links a file to one term of a keyword. A file already present in the term's FileIds
        /// makes it return early, so flags are not set for a repeat call. Otherwise the array is
        /// created or grown by one slot and the index goes in the last slot; e.g. [3, 8] plus file
        /// 5 becomes [3, 8, 5].
        /// </summary>
        public void AddIStockTerm(int FileIndex, int KeywordIndex, int TermIndex)
        {
            if (iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds != null)
            {
                for (int n = 0; n < iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds.Length; n++)
                {
                    if (iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds[n] == FileIndex)
                        return;
                }
            }

            if (iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds == null)
                iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds = new int[1];
            else
                Array.Resize(ref iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds, iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds.Length + 1);

            iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds[iStockKeywords[KeywordIndex].Terms[TermIndex].FileIds.Length - 1] = FileIndex;

            FileInfoArray[FileIndex].iStockKeywordsChanged = true;
            bDatabaseChanged = true;
        }

        public void AddIStockTerm(int FileIndex, int KeywordIndex, string TermId, string FullWord)
        {
            // A keyword index of -1 ends the call before any term lookup or array access.
            if (KeywordIndex == -1)
                return;

            // The term index returned by the three-argument overload selects the term that the
            // file is added to.
            int nTermIndex = AddIStockTerm(KeywordIndex, TermId, FullWord);
            AddIStockTerm(FileIndex, KeywordIndex, nTermIndex);
        }

        /// <summary>
        /// Removes only the first occurrence of ItemToRemove and hands the caller a new, shorter
        /// array through the ref parameter. For example, [4, 7, 9] with item 7 copies [4] and then
        /// [9] into [4, 9]. Removing the last remaining item leaves an empty array, not null. A
        /// null or non-matching array returns false and is left as it is.
        /// </summary>
        private bool RemoveArrayItem(ref int[] Ids, int ItemToRemove)
        {
            if (Ids != null)
            {
                for (int n = 0; n < Ids.Length; n++)
                {
                    if (Ids[n] == ItemToRemove)
                    {
                        int[] NewIds = new int[Ids.Length - 1];

                        Array.Copy(Ids, 0, NewIds, 0, n);
                        Array.Copy(Ids, n + 1, NewIds, n, Ids.Length - n - 1);

                        Ids = NewIds;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks only the keyword-level FileIds, so a file that appears solely in a term's FileIds
        /// does not count.
        /// </summary>
        public bool HasAnyIStockKeyword(int FileIndex)
        {
            for (int n = 0; n < iStockKeywords.Length; n++)
                if (HasIStockKeyword(FileIndex, n))
                    return true;
            return false;
        }

        public bool HasIStockKeyword(int FileIndex, int KeywordIndex)
        {
            return (iStockKeywords[KeywordIndex].FileIds != null) && (iStockKeywords[KeywordIndex].FileIds.Contains(FileIndex));
        }

        /// <summary>
        /// Strips the file from every term of the keyword, not just from the first term found. It
        /// returns true if any term held the file, and only then flags the file as changed.
        /// </summary>
        public bool RemoveIStockTerms(int FileIndex, int KeywordIndex)
        {
            if (iStockKeywords[KeywordIndex].Terms != null)
            {
                bool bRemoved = false;

                for (int n2 = 0; n2 < iStockKeywords[KeywordIndex].Terms.Length; n2++)
                {
                    if (RemoveArrayItem(ref iStockKeywords[KeywordIndex].Terms[n2].FileIds, FileIndex))
                        bRemoved = true;
                }

                if (bRemoved)
                    FileInfoArray[FileIndex].iStockKeywordsChanged = true;

                return bRemoved;
            }

            return false;
        }

        public void RemoveIStockKeyword(int FileIndex, int KeywordIndex)
        {
            //Only remove terms if the keyword was found and removed in keyword list
            if (RemoveArrayItem(ref iStockKeywords[KeywordIndex].FileIds, FileIndex))
            {
                FileInfoArray[FileIndex].iStockKeywordsChanged = true;
                // Term links are only cleared once the keyword-level link has been removed.
                RemoveIStockTerms(FileIndex, KeywordIndex);
            }
        }

        public void RemoveAllIStockKeywords(int FileIndex)
        {
            if (iStockKeywords != null)
            {
                for (int n = 0; n < iStockKeywords.Length; n++)
                    RemoveIStockKeyword(FileIndex, n);
            }
        }

        /// <summary>
        /// Looks at each entry of FileUniqueList and its FilesIds. If any file there has the tested
        /// agency and a status other than BeforeSubmit, keywords are removed from that entry's
        /// BeforeSubmit files with the same agency. The count returned is the number of files taken
        /// out of the FilesIds arrays.
        /// </summary>
        public int RemoveIStockDuplicatesBeforeSubmit()
        {
            int nRemoved = 0;

            for (int n = 0; n < FileUniqueList.Length; n++)
            {
                if (FileUniqueList[n].FilesIds != null)
                {
                    bool FoundSubmitted = false;

                    for (int m = 0; m < FileUniqueList[n].FilesIds.Length; m++)
                    {
                        int FileIndex = FileUniqueList[n].FilesIds[m];

                        if ((FileInfoArray[FileIndex].Agency == AgencyType.iStockphoto) && (FileInfoArray[FileIndex].Status != FileInfo.FileStatus.BeforeSubmit))
                        {
                            //We have found the already submitted (or whatever) one
                            FoundSubmitted = true;
                            break;
                        }
                    }

                    if (FoundSubmitted)
                    {
                        //We can remove all the unsubmitted versions
                        for (int m = 0; m < FileUniqueList[n].FilesIds.Length; m++)
                        {
                            int FileIndex = FileUniqueList[n].FilesIds[m];

                            if ((FileInfoArray[FileIndex].Agency == AgencyType.iStockphoto) && (FileInfoArray[FileIndex].Status == FileInfo.FileStatus.BeforeSubmit))
                            {
                                // Keywords are cleared before the file leaves the list, and this
                                // happens even if the list removal below finds nothing.
                                RemoveAllIStockKeywords(FileIndex);

                                if (RemoveArrayItem(ref FileUniqueList[n].FilesIds, FileIndex))
                                {
                                    nRemoved++;
                                    // The loop stops after the first successful removal, so each
                                    // entry gives at most one removal per call.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return nRemoved;
        }

        /// <summary>
        /// Counts the files on the keyword that appear in at least one of its terms. For example, 3
        /// files on the keyword with only 2 of them in any term gives 2 &lt; 3, so the result is
        /// true. A null keyword list, a null FileIds or a null Terms array yields false.
        /// </summary>
        public bool IStockKeywordNotDisambiguated(int KeywordIndex)
        {
            //We say yes, if there are more files using the keyword than there are the terms
            if ((iStockKeywords != null) && (iStockKeywords[KeywordIndex].FileIds != null) && (iStockKeywords[KeywordIndex].Terms != null))
            {
                int NbrSetFiles = 0;

                for (int n = 0; n < iStockKeywords[KeywordIndex].FileIds.Length; n++)
                {
                    int FileIndex = iStockKeywords[KeywordIndex].FileIds[n];

                    for (int n2 = 0; n2 < iStockKeywords[KeywordIndex].Terms.Length; n2++)
                    {
                        if ((iStockKeywords[KeywordIndex].Terms[n2].FileIds != null) && (iStockKeywords[KeywordIndex].Terms[n2].FileIds.Contains(FileIndex)))
                        {
                            NbrSetFiles++;
                            // A file found in several terms is still counted once.
                            break;
                        }
                    }
                }

                return (NbrSetFiles < iStockKeywords[KeywordIndex].FileIds.Length);
            }

            return false;
        }

        public void ClearKeywordOrder(int FileIndex)
        {
            FileInfoArray[FileIndex].KeywordsOrder = null;
            bDatabaseChanged = true;
        }

        /// <summary>
        /// AddKeyword supplies the keyword index that is appended to the file's order. No check is
        /// made for an index already in the order, so repeated calls can list a keyword twice.
        /// </summary>
        public void AddKeywordOrder(int FileIndex, string Keyword)
        {
            int KeywordIndex = AddKeyword(Keyword);

            if (FileInfoArray[FileIndex].KeywordsOrder == null)
                FileInfoArray[FileIndex].KeywordsOrder = new int[1];
            else
                Array.Resize(ref FileInfoArray[FileIndex].KeywordsOrder, FileInfoArray[FileIndex].KeywordsOrder.Length + 1);

            FileInfoArray[FileIndex].KeywordsOrder[FileInfoArray[FileIndex].KeywordsOrder.Length - 1] = KeywordIndex;
            bDatabaseChanged = true;
        }

        /// <summary>
        /// Scans every keyword's FileIds and stops at the first match.
        /// </summary>
        public bool FileHasKeywords(int FileIndex)
        {
            if (FileKeywords != null)
            {
                for (int n = 0; n < FileKeywords.Length; n++)
                {
                    if (FileKeywords[n].FileIds != null)
                    {
                        for (int n2 = 0; n2 < FileKeywords[n].FileIds.Length; n2++)
                        {
                            if (FileKeywords[n].FileIds[n2] == FileIndex)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each keyword loses only the first occurrence of the file, because that is all
        /// RemoveArrayItem removes.
        /// </summary>
        public void ClearFileKeywords(int FileIndex)
        {
            if (FileKeywords != null)
            {
                for (int n = 0; n < FileKeywords.Length; n++)
                {
                    if (FileKeywords[n].FileIds != null)
                        RemoveArrayItem(ref FileKeywords[n].FileIds, FileIndex);
                }
            }
        }

        /// <summary>
        /// Merges duplicate keywords, drops marker words, compacts FileKeywords, and remaps sale
        /// indexes and keyword orders. It does nothing when FileKeywords is null, and it leaves
        /// null when every keyword is dropped.
        /// </summary>
        public void CleanupKeywords()
        {
            if (FileKeywords == null)
                return;

            //Obtain the real cleaned up keywords
            Keyword[] NewKeywords = null;
            // Maps each old keyword index to its new index: a merged keyword to the one it was
            // merged into, a dropped one to -1. KeywordSales and KeywordsOrder are remapped through it.
            int[] KeywordIndexRemapping = new int[FileKeywords.Length];

            for (int n = 0; n < FileKeywords.Length; n++)
            {
                // The comparison uses the word with its trailing comma removed, and the kept entry
                // stores that form too.
                string Word = RemoveTrailingComma(FileKeywords[n].Word);
                bool Found = false;

                if (NewKeywords != null)
                {
                    for (int n2 = 0; n2 < NewKeywords.Length; n2++)
                    {
                        // The third argument makes the match case-insensitive, so "Sky" and "sky"
                        // merge into whichever came first.
                        if (String.Compare(Word, NewKeywords[n2].Word, true) == 0)
                        {
                            //Found a duplicate, so just remap the fileids
                            Found = true;
                            // The duplicate points to the earlier entry, and its file ids are
                            // added to that entry with any ids already present skipped.
                            KeywordIndexRemapping[n] = n2;

                            if (FileKeywords[n].FileIds != null)
                            {
                                for (int a = 0; a < FileKeywords[n].FileIds.Length; a++)
                                {
                                    int FileIndex = FileKeywords[n].FileIds[a];

                                    if (NewKeywords[n2].FileIds == null)
                                        NewKeywords[n2].FileIds = new int[1] { FileIndex };
                                    else
                                    {
                                        bool Found2 = false;

                                        for (int n3 = 0; n3 < NewKeywords[n2].FileIds.Length; n3++)
                                        {
                                            if (NewKeywords[n2].FileIds[n3] == FileIndex)
                                            {
                                                Found2 = true;
                                                break;
                                            }
                                        }

                                        if (!Found2)
                                        {
                                            Array.Resize(ref NewKeywords[n2].FileIds, NewKeywords[n2].FileIds.Length + 1);
                                            NewKeywords[n2].FileIds[NewKeywords[n2].FileIds.Length - 1] = FileIndex;
                                        }
                                    }
                                }
                            }

                            break;
                        }
                    }
                }

                // Words carrying these markers are dropped, so they get a -1 remap
                // and their file ids are discarded rather than merged.
                if ((Word.IndexOf("Fotolia #") != -1) || (Word.IndexOf("representative_category_id") != -1) || (Word.IndexOf("&hellip") != -1))
                {
                    // This check runs after the duplicate search. A duplicate that carries a
                    // marker has therefore already merged its file ids into the earlier entry, but
                    // it still ends up mapped to -1.
                    Found = true;
                    KeywordIndexRemapping[n] = -1;
                }


                if (!Found)
                {
                    if (NewKeywords == null)
                        NewKeywords = new Keyword[1];
                    else
                        Array.Resize(ref NewKeywords, NewKeywords.Length + 1);

                    // A new slot is added only for a word that is neither a duplicate nor marked,
                    // and its index in NewKeywords becomes its remap target.
                    NewKeywords[NewKeywords.Length - 1] = FileKeywords[n];
                    NewKeywords[NewKeywords.Length - 1].Word = Word;
                    KeywordIndexRemapping[n] = NewKeywords.Length - 1;
                }
            }

            //Remap all the keywords in use
            for (int n = 0; n < FileInfoArray.Length; n++)
            {
                // Indexes that are out of range or mapped to -1 are dropped, the rest are
                // remapped, and Distinct removes repeats created by merges while keeping first
                // positions. For example, order [0, 2, 1] with remapping [0, 1, 0] maps to [0, 1,
                // 0] and ends as [0, 1].
                if (FileInfoArray[n].KeywordsOrder != null)
                    FileInfoArray[n].KeywordsOrder = FileInfoArray[n].KeywordsOrder.Where(k => k >= 0 && k < KeywordIndexRemapping.Length && KeywordIndexRemapping[k] >= 0).Select(k => KeywordIndexRemapping[k]).Distinct().ToArray();
                if (FileInfoArray[n].KeywordSales != null)
                {
                    for (int n2 = 0; n2 < FileInfoArray[n].KeywordSales.Length; n2++)
                    {
                        int OldIndex = FileInfoArray[n].KeywordSales[n2].KeywordIndex;

                        // Indexes outside the old keyword range are left as they are. A merged
                        // keyword's sales move to the keyword it was merged into; a dropped one's become -1.
                        if ((OldIndex >= 0) && (OldIndex < KeywordIndexRemapping.Length))
                            FileInfoArray[n].KeywordSales[n2].KeywordIndex = KeywordIndexRemapping[OldIndex];
                    }
                }
            }

            // If every keyword was dropped or FileKeywords was empty, NewKeywords is still null
            // and FileKeywords becomes null.
            FileKeywords = NewKeywords;
            bKeywordsCleanedUp = true;
            bKeywordsCleanedUp2 = true;
            bDatabaseChanged = true;
        }

        /// <summary>
        /// Tests only the first case-insensitive occurrence for word boundaries. For example, "cats
        /// and cat" with "cat" matches inside "cats", finds the letter 's' after it, and returns
        /// false without looking further. A match at the start or end of the text skips the
        /// boundary check on that side.
        /// </summary>
        public bool FindKeywordInText(string Text, string Keyword)
        {
            if (Text != null)
            {
                int nPos = Text.IndexOf(Keyword, StringComparison.OrdinalIgnoreCase);

                if (nPos != -1)
                {
                    //Ensure that the keyword isn't a substring
                    //It means ensure that there are no letters/digits at this location before/after it
                    if (nPos > 0)
                    {
                        if (char.IsLetterOrDigit(Text[nPos - 1]))
                            return false;
                    }

                    if ((nPos + Keyword.Length) < Text.Length)
                    {
                        if (char.IsLetterOrDigit(Text[nPos + Keyword.Length]))
                            return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Null returns false, while an empty string returns true because the loop never runs.
        /// </summary>
        bool IsStringNumber(string S)
        {
            if (S != null)
            {
                for (int n = 0; n < S.Length; n++)
                    if (!char.IsDigit(S[n]))
                        return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts four characters, or nine that include a dash, made only of digits and dashes,
        /// such as "2015" or "2010-2015".
        /// </summary>
        bool IsYear(string Word)
        {
            if ((Word.Length == 4) || ((Word.Length == 9) && Word.Contains('-')))
            {
                for (int n = 0; n < Word.Length; n++)
                    if ((!char.IsDigit(Word[n])) && (Word[n] != '-'))
                        return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Both outputs stay 0 for an empty filter or when parsing fails before any assignment.
        /// Assignments made before a failure are kept: "2010-x" gives MinYear 2010 and MaxYear 0.
        /// Parts after a second dash are ignored.
        /// </summary>
        void GetYearFilter(string YearFilter, out int MinYear, out int MaxYear)
        {
            MinYear = 0;
            MaxYear = 0;

            if (YearFilter.Length == 0)
                return;

            try
            {
                if (YearFilter.Contains('-'))
                {
                    string[] Split = YearFilter.Split('-');
                    MinYear = Convert.ToInt32(Split[0]);
                    MaxYear = Convert.ToInt32(Split[1]);
                }
                else
                    MinYear = MaxYear = Convert.ToInt32(YearFilter);
            }
            catch (Exception)
            {
            }
        }

        public int ExtractYear(string Filename)
        {
            // Each backslash-separated part is tested in order, so "D:\Photos\2015\a.jpg" returns
            // 2015.
            string[] Parts = Filename.Split('\\');

            for (int n = 0; n < Parts.Length; n++)
            {
                if (IsYear(Parts[n]))
                {
                    int Year;

                    try
                    {
                        // A range such as "2010-2015" passes IsYear, but this conversion throws on
                        // it, so the loop moves on to the next part. If no part converts, the
                        // method returns 0.
                        Year = Convert.ToInt32(Parts[n]);
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    return Year;
                }
            }

            return 0;
        }
    }
}

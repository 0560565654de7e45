/*
 * Works per selected file group: the group's non-iStock members supply the keyword words, and each
 * iStock member receives those that iStock's keyword list already holds. Load shows the current
 * iStock keyword count for each iStock file and disables Sync when there are none. Sync replaces
 * that list with one result line per file, naming the words that could not be matched. The word
 * list is built once per group and reused for every iStock file in it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Gives the iStock copies of the selected files the keywords their copies at the other
    /// agencies carry, where iStock's keyword list knows the word. A keyword with a single term
    /// gets that term as well. Words iStock does not know are listed and left out.
    /// </summary>
    public partial class SyncISKWForm : Form
    {
        public Database DB;
        public List<int> Files;

        public SyncISKWForm()
        {
            InitializeComponent();
        }

        private void SyncISKWForm_Load(object sender, EventArgs e)
        {
            lsbFiles.Items.Clear();
            foreach (int FileUnique in Files)
            {
                foreach (int FileIndex in GetIStockFiles(FileUnique))
                {
                    lsbFiles.Items.Add("iStock " + DB.FileInfoArray[FileIndex].FileId.ToString() + ": " + GetIStockKeywordCount(FileIndex).ToString() + " keyword(s)");
                }
            }
            // Covers both an empty selection and groups with no iStock member.
            if (lsbFiles.Items.Count == 0)
            {
                lsbFiles.Items.Add("No iStock file selected");
                btnSync.Enabled = false;
            }
        }

        /// <summary>
        /// A group whose FilesIds is null yields an empty list.
        /// </summary>
        List<int> GetIStockFiles(int FileUnique)
        {
            List<int> Result = new List<int>();
            if (DB.FileUniqueList[FileUnique].FilesIds != null)
            {
                foreach (int FileIndex in DB.FileUniqueList[FileUnique].FilesIds)
                {
                    if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.iStockphoto)
                        Result.Add(FileIndex);
                }
            }
            return Result;
        }

        int GetIStockKeywordCount(int FileIndex)
        {
            int Count = 0;
            if (DB.iStockKeywords != null)
            {
                // Counts by testing every entry of iStock's keyword list against the file, so the
                // cost grows with the length of that list, not with the file's own keywords.
                for (int n = 0; n < DB.iStockKeywords.Length; n++)
                {
                    if (DB.HasIStockKeyword(FileIndex, n))
                        Count++;
                }
            }
            return Count;
        }

        /// <summary>
        /// The keywords of the group's files at the other agencies, each once.
        /// </summary>
        List<string> GetGroupKeywords(int FileUnique)
        {
            List<string> Words = new List<string>();
            if (DB.FileKeywords == null)
                return Words;
            // Walks the global keyword table and keeps a word when any non-iStock member of the
            // group appears in its FileIds. The Contains check drops a word that repeats under
            // another entry. For example, two entries both reading "sky" yield "sky" once, and a
            // word found only on the iStock copy is left out.
            for (int k = 0; k < DB.FileKeywords.Length; k++)
            {
                if (DB.FileKeywords[k].FileIds == null || Words.Contains(DB.FileKeywords[k].Word))
                    continue;
                foreach (int FileIndex in DB.FileUniqueList[FileUnique].FilesIds)
                {
                    if (DB.FileInfoArray[FileIndex].Agency != Database.AgencyType.iStockphoto && Array.IndexOf(DB.FileKeywords[k].FileIds, FileIndex) != -1)
                    {
                        Words.Add(DB.FileKeywords[k].Word);
                        break;
                    }
                }
            }
            return Words;
        }

        private void btnSync_Click(object sender, EventArgs e)
        {
            lsbFiles.Items.Clear();
            foreach (int FileUnique in Files)
            {
                List<int> IStockFiles = GetIStockFiles(FileUnique);
                if (IStockFiles.Count == 0)
                    continue;
                List<string> Words = GetGroupKeywords(FileUnique);
                foreach (int FileIndex in IStockFiles)
                {
                    int Added = 0;
                    List<string> Unknown = new List<string>();
                    foreach (string Word in Words)
                    {
                        // Without a tag id the word is only looked up, never added to iStock's list.
                        int KeywordIndex = DB.AddIStockKeyword(null, Word);
                        if (KeywordIndex == -1)
                        {
                            Unknown.Add(Word);
                            continue;
                        }
                        // Counts only words the file lacked; AddIStockDirectTerm below runs for
                        // every matched word, whether or not it was already present.
                        if (!DB.HasIStockKeyword(FileIndex, KeywordIndex))
                        {
                            DB.AddIStockKeyword(FileIndex, KeywordIndex);
                            Added++;
                        }
                        DB.AddIStockDirectTerm(FileIndex, KeywordIndex);
                    }
                    // For example, words sky, cloud and qwxz, with sky already set and qwxz
                    // unmatched, give "iStock 123: 1 keyword(s) added, not in iStock's list:
                    // qwxz".
                    string Line = "iStock " + DB.FileInfoArray[FileIndex].FileId.ToString() + ": " + Added.ToString() + " keyword(s) added";
                    if (Unknown.Count > 0)
                        Line += ", not in iStock's list: " + string.Join(", ", Unknown);
                    lsbFiles.Items.Add(Line);
                }
            }
        }
    }
}

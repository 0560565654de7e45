/*
 * Nested helper types for the main form. Files are fed one at a time into a root TagTreeNode
 * through AddFile, which adds up budget, estimated revenue and hours, and files each file under
 * child nodes chosen by tag values in a fixed axis order. ListOutput then walks the tree and
 * writes the high-earning branches, indented, into a ListView. ListViewSorter compares rows of
 * such a ListView by one column and takes the sort direction from the ListView itself.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Drawing2D;
using CefSharp.WinForms;
using CefSharp;
using Microsoft.Win32;

namespace CyteVia
{
    // Main form Class
    public partial class MainForm : Form
    {

        /// <summary>
        /// Zero-based, so index 0 is "Jan" and index 11 is "Dec".
        /// </summary>
        public static string[] MonthNames = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        public static System.Drawing.Font StarFont = new System.Drawing.Font("Arial", 10);
        /// <summary>
        /// Static brushes are created once and shared by every MainForm instance.
        /// </summary>
        private static SolidBrush RedStarBrush = new SolidBrush(Color.Red);
        private static SolidBrush YellowStarBrush = new SolidBrush(Color.Yellow);
        private static SolidBrush GreenStarBrush = new SolidBrush(Color.Green);

        class TagTreeNode
        {
            string Name;
            public List<TagTreeNode> Child = new List<TagTreeNode>();
            int FileCount;

            float Budget;
            float RevenueEst;
            float HoursSpent;

            /// <summary>
            /// Maps a depth index i to a tag axis: i=0 reads axis 1, i=1 reads axis 2, i=2 reads
            /// axis 0. The loop in AddFile stops at i=9, so only the first ten entries are reached.
            /// </summary>
            int[] TagPriority = { 1, 2, 0, 3, 4, 8, 9, 10, 11, 5, 6, 7 };
            public TagTreeNode(string InName)
            {
                Name = InName;
            }

            /// <summary>
            /// The file's totals are counted at this node first; then, for each tag from StartTag
            /// on, the file descends into a child for that tag's value, with the next index as its
            /// StartTag. With non-skipped tags at i=0 ("A") and i=1 ("B"), the root gets children A
            /// and B, and A gets child B, so one file appears on several paths.
            /// </summary>
            public void AddFile(Logic logic, int FileId, int StartTag)
            {
                if (logic.DB.FileUniqueList[FileId].Tags == null)
                {
                    return;
                }

                // Add File info
                FileCount++;
                RevenueEst += logic.DB.FileUniqueList[FileId].TotalEstimatedRevenue;
                HoursSpent += logic.DB.FileUniqueList[FileId].HoursSpent;
                Budget += logic.DB.FileUniqueList[FileId].Budget;


                // Only print 3 levels please
                if (StartTag >= 3)
                {
                    return;
                }

                for (int i = StartTag; i < logic.DB.FileUniqueList[FileId].Tags.Length; i++)
                {
                    if (i >= 10)
                    {
                        break;
                    }

                    int Axis = TagPriority[i];

                    int TagId = logic.DB.FileUniqueList[FileId].Tags[Axis];
                    string Name = logic.DB.Tags[Axis].Values[TagId];

                    // These values create no node, but the loop goes on to the next axis at the
                    // same level.
                    if (Name == "Not relevant" || Name == "None")
                    {
                        continue;
                    }

                    int index = -1;

                    // Check if a child with the name exists
                    for (int j = 0; j < Child.Count; j++)
                    {
                        // Children are matched by name alone, so equal values from different axes
                        // share one node.
                        if (Child[j].Name == Name)
                        {
                            index = j;
                            break;
                        }
                    }

                    if (index == -1)
                    {
                        Child.Add(new TagTreeNode(Name));
                        index = Child.Count - 1;
                    }

                    Child[index].AddFile(logic, FileId, i + 1);
                }
            }

            /// <summary>
            /// Profit per hour, e.g. revenue 10000, budget 2000 and 16 hours give 500. With no
            /// hours it returns 0, which ListOutput then filters out.
            /// </summary>
            float CalculateHourlyRate()
            {
                if (HoursSpent > 0)
                {
                    return (RevenueEst - Budget) / HoursSpent;
                }

                return 0f;
            }

            /// <summary>
            /// True when this node and every descendant have at most one child, so the subtree is a
            /// single chain or a leaf.
            /// </summary>
            public bool DegenerateTree()
            {
                if (Child.Count > 1)
                {
                    return false;
                }

                for(int i = 0; i < Child.Count; i++)
                {
                    if(Child[i].DegenerateTree() == false)
                    {
                        return false;
                    }
                }

                return true;
            }

            public void ListOutput(ListView List, string Prefix)
            {
                float HourlyRate = CalculateHourlyRate();
                {
                    // The node named "Root" is never printed itself, but its children are still
                    // walked.
                    if (Name != "Root")
                    {
                        // Filter out low performing classes
                        if (HourlyRate < 400)
                        {
                            // Returning here also hides every descendant, even ones with a higher
                            // rate.
                            return;
                        }

                        ListViewItem item = new ListViewItem(Prefix + Name);
                        item.SubItems.Add(string.Format("{0:0.##}", HourlyRate));
                        item.SubItems.Add("" + FileCount);

                        List.Items.Add(item);

                        Prefix += "    ";
                    }

                    // A chain of single children is not expanded, so only the top node of such a
                    // chain is listed.
                    if (DegenerateTree() == false)
                    {
                        for (int i = 0; i < Child.Count; i++)
                        {
                            Child[i].ListOutput(List, Prefix);
                        }
                    }
                }
            }
        }

        // Sorter for listview based on http://support.microsoft.com/kb/319401
        public class ListViewSorter : System.Collections.IComparer
        {
            public int ByColumn = 1;


            /// <summary>
            /// A trailing '%' is stripped from both cells so percentage columns can be compared as
            /// numbers.
            /// </summary>
            public int Compare(object o1, object o2)
            {
                ListViewItem Item2 = (ListViewItem)o2;

                string Text2 = Item2.SubItems[ByColumn].Text;
                if (Text2 != null && Text2.Length > 0 && Text2[Text2.Length - 1] == '%')
                {
                    Text2 = Text2.Substring(0, Text2.Length - 1);
                }

                string Text1 = ((ListViewItem)o1).SubItems[ByColumn].Text;
                if (Text1 != null && Text1.Length > 0 && Text1[Text1.Length - 1] == '%')
                {
                    Text1 = Text1.Substring(0, Text1.Length - 1);
                }


                int ret;

                // First column is text, rest is numbers (at least at the moment)
                if (ByColumn == 0)
                {
                    // Sort direction comes from the second item's ListView, so both items must
                    // belong to a ListView with Sorting set.
                    if (Item2.ListView.Sorting == SortOrder.Ascending)
                    {
                        // Culture-sensitive string comparison; swapping the arguments gives
                        // descending order.
                        ret = String.Compare(Text1, Text2);
                    }
                    else
                    {
                        ret = String.Compare(Text2, Text1);
                    }
                }
                else
                {
                    // Value2 holds o2's value and Value1 holds o1's, so the Ascending branch
                    // orders o1 before o2 by value. Convert.ToSingle uses the current culture and
                    // throws on an empty or non-numeric cell.
                    float Value2 = Convert.ToSingle(Text2);
                    float Value1 = Convert.ToSingle(Text1);

                    if (Item2.ListView.Sorting == SortOrder.Ascending)
                    {
                        ret = Value1.CompareTo(Value2);
                    }
                    else
                    {
                        ret = Value2.CompareTo(Value1);
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Delegate type for a method that takes an image and the index of a row.
        /// </summary>
        private delegate void SetImageCallback(System.Drawing.Image image, int RowIndex);

        /// <summary>
        /// The values are single bits, so states can be combined: for example, LAN with proxy is
        /// 0x6.
        /// </summary>
        public enum InternetConnectionState : int
        {
            INTERNET_CONNECTION_MODEM = 0x1,
            INTERNET_CONNECTION_LAN = 0x2,
            INTERNET_CONNECTION_PROXY = 0x4,
            INTERNET_RAS_INSTALLED = 0x10,
            INTERNET_CONNECTION_OFFLINE = 0x20,
            INTERNET_CONNECTION_CONFIGURED = 0x40
        }
    }
}

/*
 * Drives the main window's lists and chart requests after startup and after each statistics fetch.
 * LoadingDone receives the logic and analytics objects and adjusts menus and controls by backend
 * login. It then either validates the site-bound logins and fills the lists or shows the login
 * form. Fileset and theme lists are rebuilt into index maps (FileSetList, ThemeList) that turn
 * list-box rows back into database indices, so those maps must be rebuilt before a selection is
 * read. UpdateStats copies the current UI choices into a ChartParams value and hands it to a
 * background worker for charting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace CyteVia
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Must run before the other methods here, since they all read logic.DB through the logic
		/// field set first. When DB is null the menu and tab changes are skipped, but login
		/// handling, settings and the portfolio refresh still run.
		/// </summary>
		public void LoadingDone(Logic InLogic, Analytics InAnalytics, AutoLoginResult LoginResult, string LoginResponse)
		{
			logic = InLogic;
			analytics = InAnalytics;
			if (logic.DB != null)
			{
				// Index rebuilds run once on load, before any list or stat below is computed.
				logic.DB.CreateSaleDaysByFileIndex();
				logic.DB.UpdateFileIdToUniqueIdIndex();
				logic.DB.GetBackendLoginPassword(out string username, out string password);
				// A matching backend username turns on the extra context-menu commands, the extra
				// chart type and the hidden toolbar buttons. Every other account gets the trimmed
				// UI in the else branch.
				if (username == "owner@mail.example")
				{
					lstPortfolio.ContextMenu.MenuItems.Add("Copy Files to Folder", CopyFilesToFolder_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Match Filenames", MatchFilenames_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Open File", OpenFile_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Open Folder", OpenFolder_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Join Same Filesnames", JoinSameFilesnames_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Sync iStock Keywords", SyncIStockKeyword_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Sync Fotolia Keywords", SyncFotoliaKeyword_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Suggest Keywords", SuggestKeywords_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Create Theme", CreateTheme_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Export Ideas", ExportIdeas_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Export Ideas Page", ExportIdeasPage_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Import Files", ImportFiles_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Change File Type", ChangeFileType_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Add Files To Filesets", AddFilesToFilesets_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Manual Match Filenames", ManualMatchFilenames_Click);
					lstPortfolio.ContextMenu.MenuItems.Add("Auto Create Sets", AutocreateSets_Click);

					cmbChartType.Items.Add("Revenue Estimate History");
					btnThemeExplorer.Visible = true;
					btnGroupAnalysis.Visible = true;
					btnExploreFiles.Visible = true;
					btnCollectReferences.Visible = true;
					btnGenerateComposite.Visible = true;
					btnAddKeywords.Visible = true;
					btnShotList.Visible = true;
					btn1Star.Visible = true;
					btn2Star.Visible = true;
					btn3Star.Visible = true;
					btnShowPhoto.Visible = true;
					btnShowVideo.Visible = true;
				}
				else
				{
					// Removes the last seven sort options, the last tab of tabControl1 and the
					// last two tabs of tabControl2. This depends on those entries sitting at the
					// end of the designer order, so adding sort modes or tabs after them changes
					// what is removed. GetSortMode casts the position straight to
					// PortfolioSortMode, so the remaining entries must keep their enum positions.
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					cmbSortBy.Items.RemoveAt(cmbSortBy.Items.Count - 1);
					tabControl1.TabPages.RemoveAt(tabControl1.TabPages.Count - 1);
					tabControl2.TabPages.RemoveAt(tabControl2.TabPages.Count - 1);
					tabControl2.TabPages.RemoveAt(tabControl2.TabPages.Count - 1);
					lstPortfolio.ContextMenu.MenuItems.Add("Auto Create Sets", AutocreateSets_Click);
				}
			}
			if (Database.ThumbMemCache != null)
			{
				// Lets the thumbnail cache call back into the form when its loading completes.
				Database.ThumbMemCache.OnLoadDone = OnThumbnailLoadComplete;
			}
			// Only a successful auto-login parses the server response. Any other result opens the
			// login form and passes the result along.
			if (LoginResult == AutoLoginResult.LoggedIn)
			{
				ParseSiteBoundInfo(LoginResponse);
				LoginSucceeded();
			}
			else
			{
				ShowLoginForm(LoginResult, true);
			}
			LoadSettings();
			UpdateFilterButtonImage();
			// Portfolio refreshes are ignored while this flag is set, so it must be cleared before
			// the refresh.
			bIgnorePortfolioListRefresh = false;
			RefreshPortfolioList();
			RefreshPortfolioList();
		}

		/// <summary>
		/// Compares the online unique-file count with the account file limit and shows the account
		/// dialog when the count is over it. OK in that dialog runs the account button handler with
		/// null sender and args. Nothing happens until the unique-file list exists.
		/// </summary>
		public void CheckAccountLimits()
		{
			if (logic.DB.FileUniqueList != null)
			{
				if (logic.DB.GetUniqueFilesOnlineCount() > GetAccountFileLimit())
				{
					AccountInfoForm acc_form = new AccountInfoForm();
					acc_form.Setup(GetAccountFileLimit(), GetAccountImage());
					if (acc_form.ShowDialog() == DialogResult.OK)
					{
						btnAccount_Click(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Checks each agency in Database.SiteBoundInfo against the login stored in the database.
		/// An empty or null stored login is filled with the bound name and an empty password. A
		/// different name asks the user: Yes erases that agency's data and stores the bound name.
		/// No reopens the login form and returns false at once, so later pairs are not checked.
		/// Returns true once every pair is accepted.
		/// </summary>
		public bool ValidateSiteBoundInfo()
		{
			foreach (KeyValuePair<Database.AgencyType, string> pair in Database.SiteBoundInfo)
			{
				logic.DB.GetLoginPassword(pair.Key, out string username, out _);
				if (username != null && username.Length > 0)
				{
					if (username != pair.Value)
					{
						DialogResult res = MessageBox.Show(
							"Login name for " + pair.Key.ToString() + " doesn't match Database information. \nPress Yes to erase " + pair.Key.ToString() + " stats from database.\nPress No to login with different account.",
							"Login Mismatch for ", MessageBoxButtons.YesNo);

						if (res == DialogResult.Yes)
						{
							logic.DB.EraseAllAgencyData(pair.Key);
							logic.DB.SetLoginPassword(pair.Key, pair.Value, "");
						}
						else
						{
							ShowLoginForm(AutoLoginResult.LoggedIn, true);
							return false;
						}
					}
				}
				else
				{
					logic.DB.SetLoginPassword(pair.Key, pair.Value, "");
				}
			}
			return true;
		}

		public void LoginSucceeded()
		{
			// The lists are filled only when every site-bound login validates; otherwise
			// ValidateSiteBoundInfo has already reopened the login form.
			if (ValidateSiteBoundInfo())
			{
				DisplayFileSetList();
				// DisplayFileSetList puts All Files at row 0 whenever the fileset array exists, so
				// row 0 selects it.
				lsbPhotoSet.SelectedIndex = 0;
				RefreshPortfolioList();
				FillTimePeriodCombobox();
				TimePeriodFillYearMonth(logic.DB, cmbMonthFilter);
				DisplayThemes();

				// The account limit check runs from a timer rather than inline here.
				timerCheckAccountLimits.Start();
			}
		}

		private void btnFetchStats_Click(object sender, EventArgs e)
		{
			// Stops before any fetch if either required DLL is missing from the working directory,
			// and opens the download site instead.
			if (!File.Exists("CefSharp.dll") || !File.Exists("chrome_elf.dll"))
			{
				MessageBox.Show("Required CyteVia component is missing. Please download and install latest version from website");
				Process.Start("http://www.product-site.example");
				return;
			}
			// The flag marks a fetch in progress. A running graph update is asked to cancel, and
			// autosave is paused so it cannot run during the fetch.
			bFetchingStatistics = true;
			if (workerGraphUpdate.IsBusy)
			{
				workerGraphUpdate.CancelAsync();
			}
			timerDatabaseAutosave.Enabled = false;
			ProgressForm prog = new ProgressForm();
			// The flag is cleared and the save error checked right after this call, so the code
			// relies on UpdateStats returning only when the fetch has ended.
			prog.UpdateStats(logic, this);
			bFetchingStatistics = false;

			if (logic.DB.bDatabaseSaveError)
			{
				MessageBox.Show("Error occured while saving the Database. Please check amount of free disk space on system drive.\n\n" + logic.DB.DatabaseSaveErrorMsg,
					"Database Save Error", MessageBoxButtons.OK);
			}
			timerDatabaseAutosave.Enabled = true;

			CheckAccountLimits();
		}

		/// <summary>
		/// Re-enables the form and refreshes the tab, search, portfolio, time-period, month and
		/// theme views after an update. The stats timer is started only if it is not already
		/// running.
		/// </summary>
		public void UpdateFinished()
		{
			Enabled = true;
			tabControl1_SelectedIndexChanged(null, null);
			DoSearch();
			RefreshPortfolioList();
			RefreshPortfolioList();
			FillTimePeriodCombobox();
			TimePeriodFillYearMonth(logic.DB, cmbMonthFilter);
			DisplayThemes();

			if (!timerUpdateStats.Enabled)
			{
				timerUpdateStats.Start();
			}
		}

		/// <summary>
		/// These getters cast the combo-box position straight to an enum, so item order must match
		/// enum order; with no selection the value is -1.
		/// </summary>
		private PortfolioSortMode GetSortMode()
		{
			return (PortfolioSortMode)cmbSortBy.SelectedIndex;
		}

		private ChartType GetChartType()
		{
			return (ChartType)cmbChartType.SelectedIndex;
		}

		private AgencyChartType GetAgencyChartType()
		{
			return (AgencyChartType)cmbAgencyChartType.SelectedIndex;
		}

		private FileSetSortMode GetFileSetSortMode()
		{
			return (FileSetSortMode)cmbFileSetSortBy.SelectedIndex;
		}

		/// <summary>
		/// Splits the search text on single spaces into the words FilterFilesetName checks. Doubled
		/// spaces give empty words, which IndexOf finds in any name. Null means no filter.
		/// </summary>
		private void PrepareFilesetFilter()
		{
			if (txtSearchFileset.Text.Length > 0)
			{
				FilesetFilter = txtSearchFileset.Text.Split(' ');
			}
			else
			{
				FilesetFilter = null;
			}
		}

		/// <summary>
		/// A fileset passes only when every word appears anywhere in its name or as a whole
		/// keyword, ignoring case. Example: filter "sea dog" passes name "Seaside" with keywords
		/// "beach dog", since "sea" is in the name and " dog " is in " beach dog ".
		/// </summary>
		private bool FilterFilesetName(int FilesetIndex)
		{
			if (FilesetFilter == null)
			{
				return true;
			}
			// Padding with spaces lets the first and last keywords match as whole words.
			string KeywordsString = " " + logic.DB.FileSets[FilesetIndex].Keywords + " ";
			foreach (string field in FilesetFilter)
			{
				if ((logic.DB.FileSets[FilesetIndex].Name.IndexOf(field, StringComparison.CurrentCultureIgnoreCase) == -1)
					&& (KeywordsString.IndexOf(" " + field + " ", StringComparison.CurrentCultureIgnoreCase) == -1))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds FileSetList, which maps each list-box row to a database fileset index, then
		/// refills the list box. The previous selection is restored by fileset index rather than by
		/// row.
		/// </summary>
		private void DisplayFileSetList()
		{
			// The old row must be converted through the old FileSetList before that list is
			// replaced below.
			int PrevFilesetIndex = lsbPhotoSet.SelectedIndex;
			if (PrevFilesetIndex != -1)
			{
				PrevFilesetIndex = FileSetList[PrevFilesetIndex];
			}

			PrepareFilesetFilter();

			lsbPhotoSet.BeginUpdate();
			lsbPhotoSet.Items.Clear();
			if (logic.DB.FileSets != null)
			{
				FileSetList = new List<int>();

				// Index 0 is skipped here because it is inserted at the top after sorting.
				for (int i = 1; i < logic.DB.FileSets.Length; i++)
				{
					if (FilterFilesetName(i))
					{
						FileSetList.Add(i);
					}
				}

				// Name sorts ascending; count, revenue, estimate, ROI and RPI sort descending. ROI
				// is 0 when the budget is 0. Example: revenue 50 over budget 100 gives ROI 0.5.
				// RPI divides last-month revenue by file count, or gives 0 for no files.
				FileSetSortMode mode = GetFileSetSortMode();
				switch (mode)
				{
					case FileSetSortMode.SortName:
						FileSetList.Sort((f1, f2) =>
						{
							return String.Compare(logic.DB.FileSets[f1].Name, logic.DB.FileSets[f2].Name);
						});
						break;
					case FileSetSortMode.SortFileCount:
						FileSetList.Sort((f1, f2) =>
						{
							int nF1 = logic.DB.FileSets[f1].FilesIds != null ? logic.DB.FileSets[f1].FilesIds.Length : 0;
							int nF2 = logic.DB.FileSets[f2].FilesIds != null ? logic.DB.FileSets[f2].FilesIds.Length : 0;
							return nF2.CompareTo(nF1);
						});
						break;
					case FileSetSortMode.SortRevenue:
						FileSetList.Sort((f1, f2) =>
						{
							return logic.DB.FileSets[f2].Revenue.CompareTo(logic.DB.FileSets[f1].Revenue);
						});
						break;
					case FileSetSortMode.SortRevenueEstimate:
						FileSetList.Sort((f1, f2) =>
						{
							float nF1 = logic.DB.FileSets[f1].Revenue + logic.DB.EstimateFilesetFutureRevenue(f1);
							float nF2 = logic.DB.FileSets[f2].Revenue + logic.DB.EstimateFilesetFutureRevenue(f2);
							return nF2.CompareTo(nF1);
						});
						break;
					case FileSetSortMode.SortROI:
						FileSetList.Sort((f1, f2) =>
						{
							float nF1 = logic.DB.FileSets[f1].CalculatedBudget > 0 ? logic.DB.FileSets[f1].Revenue / logic.DB.FileSets[f1].CalculatedBudget : 0;
							float nF2 = logic.DB.FileSets[f2].CalculatedBudget > 0 ? logic.DB.FileSets[f2].Revenue / logic.DB.FileSets[f2].CalculatedBudget : 0;
							return nF2.CompareTo(nF1);
						});
						break;
					case FileSetSortMode.SortRPI:
						FileSetList.Sort((f1, f2) =>
						{
							float nF1 = (logic.DB.FileSets[f1].FilesIds != null) && (logic.DB.FileSets[f1].FilesIds.Length > 0) ?
								logic.DB.FileSets[f1].RevenueLastMonth / logic.DB.FileSets[f1].FilesIds.Length : 0;
							float nF2 = (logic.DB.FileSets[f2].FilesIds != null) && (logic.DB.FileSets[f2].FilesIds.Length > 0) ?
								logic.DB.FileSets[f2].RevenueLastMonth / logic.DB.FileSets[f2].FilesIds.Length : 0;
							return nF2.CompareTo(nF1);
						});
						break;
				}

				FileSetList.Insert(0, 0); // always show All Files on top

				for (int i = 0; i < FileSetList.Count; i++)
				{
					lsbPhotoSet.Items.Add(logic.DB.FileSets[FileSetList[i]].Name);
					// If the previously selected fileset has been filtered out, no row is
					// selected.
					if (PrevFilesetIndex != -1)
					{
						if (PrevFilesetIndex == FileSetList[i])
						{
							lsbPhotoSet.SelectedIndex = i;
						}
					}
				}
			}
			lsbPhotoSet.EndUpdate();
		}

		private ThemeSortMode GetThemeSortMode()
		{
			return (ThemeSortMode)cmbSortThemes.SelectedIndex;
		}

		/// <summary>
		/// Follows the fileset pattern: ThemeList maps rows to theme indices, filtered by a
		/// case-insensitive substring match on SearchString. Revenue sort keeps the array order.
		/// </summary>
		private void DisplayThemes()
		{
			if (logic.DB.Themes == null)
			{
				return;
			}
			int PrevThemeIndex = lsbThemes.SelectedIndex;
			if (PrevThemeIndex != -1)
			{
				PrevThemeIndex = ThemeList[PrevThemeIndex];
			}
			string FilterTheme = txtThemeSearch.Text;

			lsbThemes.BeginUpdate();
			lsbThemes.Items.Clear();
			if (logic.DB.FileSets != null)
			{
				ThemeList = new List<int>();

				for (int i = 0; i < logic.DB.Themes.Length; i++)
				{
					// An empty search box keeps every theme.
					if (FilterTheme.Length == 0 ||
						logic.DB.Themes[i].SearchString.IndexOf(FilterTheme, StringComparison.CurrentCultureIgnoreCase) != -1)
					{
						ThemeList.Add(i);
					}
				}

				ThemeSortMode mode = GetThemeSortMode();
				switch (mode)
				{
					case ThemeSortMode.SortName:
						ThemeList.Sort((int f1, int f2) =>
						{
							return string.Compare(logic.DB.Themes[f1].SearchString, logic.DB.Themes[f2].SearchString);
						});
						break;
					case ThemeSortMode.SortRevenue:
						break;
				}

				for (int i = 0; i < ThemeList.Count; i++)
				{
					lsbThemes.Items.Add(logic.DB.Themes[ThemeList[i]].SearchString);
					if (PrevThemeIndex != -1)
					{
						if (PrevThemeIndex == ThemeList[i])
						{
							lsbThemes.SelectedIndex = i;
						}
					}
				}
				lsbThemes.EndUpdate();
			}
		}

		/// <summary>
		/// Recomputes each keyword's revenue, last-month revenue, file count, estimated ROI and
		/// hourly rate over the files that count for the given fileset. Only online unique files
		/// count, up to the account's file limit.
		/// </summary>
		private void UpdateKeywordsStats(int FilesetIndex)
		{
			if (logic.DB.FileUniqueList == null || logic.DB.FileKeywords == null)
			{
				return;
			}

			int FilterFileLimit = GetAccountFileLimit();
			// Marks which FileInfoArray entries count; each counted unique file marks every file
			// id it lists.
			bool[] FilesUnique = new bool[logic.DB.FileInfoArray.Length];
			List<Logic.FileInfoRef> SortedList = new List<Logic.FileInfoRef>(logic.DB.FileUniqueList.Length);

			// Unique files are ranked by descending upload-date metric. For All Files this ranking
			// decides which files fit under the limit.
			float[] Metrics = logic.DB.CalculateUploadDateMetric(AgencyFilter);
			for (int i = 0; i < logic.DB.FileUniqueList.Length; i++)
			{
				Logic.FileInfoRef item = new Logic.FileInfoRef
				{
					FileUniqueIndex = i,
					Metric = Metrics[i],
					bExclude = false
				};
				SortedList.Add(item);
			}

			SortedList.Sort((Logic.FileInfoRef f1, Logic.FileInfoRef f2) =>
			{
				return f2.Metric.CompareTo(f1.Metric);
			});

			int FilesCount = 0;

			// For All Files (index 0), online unique files are taken in metric order. Offline ones
			// are skipped and use none of the limit. Example: with limit 2 and ranked A online, B
			// offline, C online, D online, A and C are counted.
			if (FilesetIndex == 0)
			{
				for (int i = 0; i < SortedList.Count; i++)
				{
					int UniqueFileIndex = SortedList[i].FileUniqueIndex;
					if (logic.DB.FileUniqueList[UniqueFileIndex].bOnline)
					{
						if (FilesCount >= FilterFileLimit)
						{
							break;
						}
						if (logic.DB.FileUniqueList[UniqueFileIndex].FilesIds != null)
						{
							for (int j = 0; j < logic.DB.FileUniqueList[UniqueFileIndex].FilesIds.Length; j++)
							{
								FilesUnique[logic.DB.FileUniqueList[UniqueFileIndex].FilesIds[j]] = true;
							}
						}
						FilesCount++;
					}
				}
			}
			else if (logic.DB.FileSets[FilesetIndex].FilesIds != null)
			{
				// A specific fileset uses its own FilesIds order, not the metric ranking, so the
				// stored order decides which files fall under the limit.
				for (int i = 0; i < logic.DB.FileSets[FilesetIndex].FilesIds.Length; i++)
				{
					int UniqueFileIndex = logic.DB.FileSets[FilesetIndex].FilesIds[i];
					if (logic.DB.FileUniqueList[UniqueFileIndex].bOnline)
					{
						if (FilesCount >= FilterFileLimit)
						{
							break;
						}
						if (logic.DB.FileUniqueList[UniqueFileIndex].FilesIds != null)
						{
							for (int j = 0; j < logic.DB.FileUniqueList[UniqueFileIndex].FilesIds.Length; j++)
							{
								FilesUnique[logic.DB.FileUniqueList[UniqueFileIndex].FilesIds[j]] = true;
							}
						}
						FilesCount++;
					}
				}
			}

			if (logic.DB.FileKeywords != null)
			{
				List<int> FilesUniqueIds = new List<int>();
				// The file-to-unique index is rebuilt before the lookups. Files mapped to a
				// negative unique id are left out of every total.
				logic.DB.UpdateFileIdToUniqueIdIndex();

				for (int i = 0; i < logic.DB.FileKeywords.Length; i++)
				{
					logic.DB.FileKeywords[i].Revenue = 0;
					logic.DB.FileKeywords[i].RevenueLastMonth = 0;
					logic.DB.FileKeywords[i].FileCount = 0;

					FilesUniqueIds.Clear();
					if (logic.DB.FileKeywords[i].FileIds != null)
					{
						for (int j = 0; j < logic.DB.FileKeywords[i].FileIds.Length; j++)
						{
							int FileIndex = logic.DB.FileKeywords[i].FileIds[j];
							if (FilesUnique[FileIndex] && Database.FileIdToUniqueIdIndex[FileIndex] >= 0)
							{
								logic.DB.FileKeywords[i].Revenue += logic.DB.FileInfoArray[FileIndex].Revenue;
								logic.DB.FileKeywords[i].RevenueLastMonth += logic.DB.FileInfoArray[FileIndex].RevenueLastMonth;
								FilesUniqueIds.Add(Database.FileIdToUniqueIdIndex[FileIndex]);
							}
						}
					}
					logic.DB.FileKeywords[i].FileCount = 0;
					float fTotalRevenue = 0;
					float fTotalBudget = 0;
					float fTotalHourly = 0;

					// iterate over all unique files from this Filelist
					foreach (int UniqueFileIndex in FilesUniqueIds.Distinct())
					{
						// Distinct makes a unique file reached through several file ids add its
						// revenue, budget and hours once. The Revenue sums above still add each
						// file id separately.
						fTotalRevenue += logic.DB.FileUniqueList[UniqueFileIndex].Revenue + logic.DB.EstimateFutureRevenue(UniqueFileIndex);
						fTotalBudget += logic.DB.FileUniqueList[UniqueFileIndex].Budget;
						fTotalHourly += logic.DB.FileUniqueList[UniqueFileIndex].HoursSpent;
						logic.DB.FileKeywords[i].FileCount++;
					}
					// ROI is total revenue plus future estimate over total budget, or 0 with no
					// budget. Example: 300 over 200 gives 1.5.
					if (fTotalBudget > 0)
					{
						logic.DB.FileKeywords[i].EstROI = fTotalRevenue / fTotalBudget;
					}
					else
					{
						logic.DB.FileKeywords[i].EstROI = 0;
					}

					if (fTotalHourly > 0)
					{
						// Hourly rate is profit over hours. Example: (300 - 200) / 50 hours gives
						// 2.
						logic.DB.FileKeywords[i].EstHourlyRate = (fTotalRevenue - fTotalBudget) / fTotalHourly;
					}
					else
					{
						logic.DB.FileKeywords[i].EstHourlyRate = 0;
					}
				}
			}
		}

		private void DisplayKeywordsList()
		{
			// No selection or row 0 means All Files; any other row is translated through
			// FileSetList.
			UpdateKeywordsStats(lsbPhotoSet.SelectedIndex > 0 ? FileSetList[lsbPhotoSet.SelectedIndex] : 0);

			// The sorter is detached while items are added and reattached with descending order at
			// the end, so sorting happens once.
			lstKeywords.ListViewItemSorter = null;
			lstKeywords.BeginUpdate();
			lstKeywords.Items.Clear();
			if (logic.DB.FileKeywords != null)
			{
				for (int i = 0; i < logic.DB.FileKeywords.Length; i++)
				{
					ListViewItem item = new ListViewItem(logic.DB.FileKeywords[i].Word);

					item.SubItems.Add(String.Format("{0:0.##}", logic.DB.FileKeywords[i].Revenue));
					item.SubItems.Add(logic.DB.FileKeywords[i].FileCount.ToString());

					// Per-file revenue is last-month revenue over counted files, or 0 when none
					// are counted.
					float fRevPerFile = logic.DB.FileKeywords[i].FileCount > 0 ? logic.DB.FileKeywords[i].RevenueLastMonth / logic.DB.FileKeywords[i].FileCount : 0;
					item.SubItems.Add(String.Format("{0:0.##}", fRevPerFile));
					item.SubItems.Add(String.Format("{0:0.#}%", logic.DB.FileKeywords[i].EstROI * 100.0f));
					item.SubItems.Add(String.Format("{0:0.##}", logic.DB.FileKeywords[i].EstHourlyRate));

					// Tag keeps the FileKeywords index, so a row still maps back after sorting.
					item.Tag = i;
					lstKeywords.Items.Add(item);
				}
			}
			lstKeywords.Sorting = SortOrder.Descending;
			lstKeywords.ListViewItemSorter = new ListViewSorter();
			lstKeywords.EndUpdate();
		}

		private void DisplayTagsList()
		{
		}

		private void lstPortfolio_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Adds a two-cell name and value row, with the description as the tooltip on both cells.
		/// </summary>
		void AddStat(string StatName, string StatDesc, string Value)
		{
			DataGridViewRow row = new DataGridViewRow();
			row.CreateCells(dataGridStats, StatName, Value);
			row.Cells[0].ToolTipText = StatDesc;
			row.Cells[1].ToolTipText = StatDesc;
			dataGridStats.Rows.Add(row);
		}

		/// <summary>
		/// Month is found by matching the first three characters of Text against MonthNames and
		/// defaults to the current month. Year is read from characters 4 to 7 of the sales-year
		/// box, so "Mar 2021" gives 2021. A non-numeric year throws, and the caller catches it.
		/// </summary>
		private void ParseMonthYear(string Text, out int Month, out int Year)
		{
			Year = DateTime.Now.Year;
			Month = DateTime.Now.Month;
			string MonthText = Text.Substring(0, 3);
			for (int i = 0; i < MonthNames.Length; i++)
			{
				if (MonthNames[i] == MonthText)
				{
					Month = i + 1;
					break;
				}
			}
			string YearText = cbSalesYear.Text.Substring(4, 4);
			Year = Convert.ToInt32(YearText);
		}

		/// <summary>
		/// Copies UI state into ChartParams for the background worker. If a previous update is
		/// still running, it is only asked to cancel and this call returns; a later call has to
		/// start the new update.
		/// </summary>
		private void UpdateStats()
		{
			if (bIgnoreUpdateStats)
			{
				return;
			}
			if (logic.DB.FileInfoArray == null)
			{
				return;
			}
			if (workerGraphUpdate.IsBusy)
			{
				workerGraphUpdate.CancelAsync();
				return;
			}
			ChartParams parms = default(ChartParams);
			// Tab 0 draws the chart and tab 1 the keyword sales.
			parms.bUpdateChartParams = (tabControl2.SelectedIndex == 0);
			parms.bUpdateKeywordSales = (tabControl2.SelectedIndex == 1);
			parms.type = GetChartType();
			parms.AgencyFilter = AgencyFilter;
			parms.SalesFilter = SalesFilter;
			// The underlined period link is the chosen one. If the yearly, monthly and weekly
			// links are not underlined, daily is used.
			if (lblGraphYearly.LinkBehavior == LinkBehavior.AlwaysUnderline)
			{
				parms.period = ChartPeriod.Yearly;
			}
			else if (lblGraphMonthly.LinkBehavior == LinkBehavior.AlwaysUnderline)
			{
				parms.period = ChartPeriod.Monthly;
			}
			else if (lblGraphWeekly.LinkBehavior == LinkBehavior.AlwaysUnderline)
			{
				parms.period = ChartPeriod.Weekly;
			}
			else
			{
				parms.period = ChartPeriod.Daily;
			}
			parms.Year = DateTime.Now.Year;
			parms.YearRange = DateTime.Now.Year;
			parms.Month = DateTime.Now.Month;
			// Outside daily view the year box holds one year ("2021") or a nine-character range
			// ("2015-2021"). Daily view expects an eight-character month and year.
			if (lblGraphDaily.LinkBehavior != LinkBehavior.AlwaysUnderline)
			{
				if (cbSalesYear.Text.Length == 4)
				{
					try
					{
						parms.Year = Convert.ToInt32(cbSalesYear.Text);
						parms.YearRange = parms.Year;
					}
					catch (Exception)
					{
						parms.Year = DateTime.Now.Year;
						parms.YearRange = DateTime.Now.Year;
					}
				}
				else if (cbSalesYear.Text.Length == 9)
				{
					int DashIndex = cbSalesYear.Text.IndexOf("-");
					if (DashIndex != -1)
					{
						try
						{
							string StartYear = cbSalesYear.Text.Substring(0, DashIndex);
							string EndYear = cbSalesYear.Text.Substring(DashIndex + 1);
							parms.Year = Convert.ToInt32(StartYear);
							// The range start is raised to the oldest upload year, and the range
							// is capped at 20 years. Example: "2000-2030" with oldest upload 2005
							// gives 2005 to 2024.
							if (parms.Year < logic.DB.OldestFileUploadDate.Year)
							{
								parms.Year = logic.DB.OldestFileUploadDate.Year;
							}
							parms.YearRange = Convert.ToInt32(EndYear);
							if (parms.YearRange - parms.Year > 19)
							{
								parms.YearRange = parms.Year + 19;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			else if (cbSalesYear.Text.Length == 8)
			{
				try
				{
					ParseMonthYear(cbSalesYear.Text, out parms.Month, out parms.Year);
				}
				catch (Exception)
				{
					parms.Year = DateTime.Now.Year;
					parms.Month = DateTime.Now.Month;
				}
				parms.YearRange = parms.Year;
			}
			parms.bPerAgency = lblShowAgenciesOn.LinkBehavior == LinkBehavior.AlwaysUnderline;
			parms.bShowSalesNumbers = lblSalesNumbersOn.LinkBehavior == LinkBehavior.AlwaysUnderline;
			// The year box position doubles as the sales-dynamics period. It is 0 when nothing is
			// selected or yearly view is on.
			parms.SalesDynamicsPeriod = cbSalesYear.SelectedIndex;
			if (parms.SalesDynamicsPeriod == -1)
			{
				parms.SalesDynamicsPeriod = 0;
			}
			if (lblGraphYearly.LinkBehavior == LinkBehavior.AlwaysUnderline)
			{
				parms.SalesDynamicsPeriod = 0;
			}
			if (lblLineChart.LinkBehavior == LinkBehavior.AlwaysUnderline)
			{
				parms.visualType = CharVisualType.Line;
			}
			else
			{
				parms.visualType = CharVisualType.Bar;
			}
			parms.agencyChartType = GetAgencyChartType();
			// Selected rows are read through logic.ListItemCache, while the no-selection case
			// reads lstPortfolio.Items. In both, Tag holds the file index.
			if (lstPortfolio.SelectedIndices.Count > 0)
			{
				parms.FileList = new int[lstPortfolio.SelectedIndices.Count];
				int[] SelectedIndices = new int[lstPortfolio.SelectedIndices.Count];
				lstPortfolio.SelectedIndices.CopyTo(SelectedIndices, 0);
				for (int i = 0; i < SelectedIndices.Length; i++)
				{
					parms.FileList[i] = (int)logic.ListItemCache[SelectedIndices[i]].Tag;
				}
				parms.bAllFiles = false;
			}
			else
			{
				parms.FileList = new int[lstPortfolio.Items.Count];
				for (int i = 0; i < lstPortfolio.Items.Count; i++)
				{
					parms.FileList[i] = (int)lstPortfolio.Items[i].Tag;
				}
				parms.bAllFiles = true;
			}

			// Only a single selection other than All Files sets SelectedFileset; otherwise it is
			// -1.
			if (lsbPhotoSet.SelectedIndices.Count == 1 && lsbPhotoSet.SelectedIndices[0] != 0)
			{
				parms.SelectedFileset = FileSetList[lsbPhotoSet.SelectedIndices[0]];
			}
			else
			{
				parms.SelectedFileset = -1;
			}

			// Several filesets are compared only when no portfolio files are selected.
			parms.bMultipleFilesets = lsbPhotoSet.SelectedIndices.Count > 1 && lstPortfolio.SelectedIndices.Count == 0;

			parms.FileSetNames = new string[lsbPhotoSet.SelectedIndices.Count];
			parms.FileSetIndexes = new int[lsbPhotoSet.SelectedIndices.Count];
			parms.FileSetFileList = new int[lsbPhotoSet.SelectedIndices.Count][];

			for (int i = 0; i < lsbPhotoSet.SelectedIndices.Count; i++)
			{
				int SelectedFilesetIndex = FileSetList[lsbPhotoSet.SelectedIndices[i]];
				parms.FileSetNames[i] = logic.DB.FileSets[SelectedFilesetIndex].Name;
				parms.FileSetIndexes[i] = SelectedFilesetIndex;
				// A fileset with no FilesIds falls back to every file currently in the portfolio
				// list.
				if (logic.DB.FileSets[SelectedFilesetIndex].FilesIds != null)
				{
					parms.FileSetFileList[i] = new int[logic.DB.FileSets[SelectedFilesetIndex].FilesIds.Length];
					for (int j = 0; j < logic.DB.FileSets[SelectedFilesetIndex].FilesIds.Length; j++)
					{
						parms.FileSetFileList[i][j] = logic.DB.FileSets[SelectedFilesetIndex].FilesIds[j];
					}
				}
				else
				{
					parms.FileSetFileList[i] = new int[lstPortfolio.Items.Count];
					for (int j = 0; j < lstPortfolio.Items.Count; j++)
					{
						parms.FileSetFileList[i][j] = (int)lstPortfolio.Items[j].Tag;
					}
				}
			}

			workerGraphUpdate.RunWorkerAsync(parms);
		}
	}
}

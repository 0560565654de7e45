/*
 * Keeps the per-agency login records, the sales history and the grouping of files into unique
 * groups and file sets consistent with each other. Sales live per day in SaleDays and point at
 * FileInfoArray by index. CreateSaleDaysByFileIndex turns them into a per-file list that the
 * revenue lookups read. FileUniqueList groups file indexes, FileSets refer to those groups by
 * index, and FileIdToUniqueIdIndex maps each file back to its group. So any method that adds,
 * removes or renumbers groups must remap FileSets and then rebuild that index. Mutating methods
 * set bDatabaseChanged.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.IO;

namespace CyteVia
{
	public partial class Database
	{
		/// <summary>
		/// Scans the first AgencyCount entries, so LoginInfo must hold at least that many, and
		/// returns true as soon as any one has both a login and a password.
		/// </summary>
		public bool HasValidLoginInfo()
		{
			if(LoginInfo!=null)
				for(int i=0; i<AgencyCount; ++i)
					if(LoginInfo[i].Login!=null && LoginInfo[i].Password!=null)
						return true;
			return false;
		}

		/// <summary>
		/// Only the first entry whose agency matches decides the result; if no entry matches, or
		/// LoginInfo is null, the result is false.
		/// </summary>
		public bool HasValidLoginInfo(AgencyType Agency)
		{
			if(LoginInfo!=null)
				for(int i=0; i<AgencyCount; ++i)
					if(LoginInfo[i].Agency==Agency)
						return LoginInfo[i].Login!=null && LoginInfo[i].Password!=null;
			return false;
		}

		/// <summary>
		/// Unlike HasValidLoginInfo, this also requires bEnableUpdates and walks the whole array
		/// rather than AgencyCount entries.
		/// </summary>
		public int NumberValidLogins()
		{
			if(LoginInfo!=null)
			{
				int n=0;
				for(int i=0; i<LoginInfo.Length; ++i)
					if(LoginInfo[i].Login!=null && LoginInfo[i].Password!=null && LoginInfo[i].bEnableUpdates)
						n++;
				return n;
			}
			return 0;
		}

		public void UpdateLastUpdateDate(AgencyType Agency)
		{
			bDatabaseChanged=true;
			for(int i=0; i<LoginInfo.Length; ++i)
				if(LoginInfo[i].Agency==Agency)
					LoginInfo[i].LastUpdateDate=DateTime.Now;
		}

		/// <summary>
		/// 1900-01-01 is the floor, so with no entries or no later dates the caller gets that value
		/// back rather than an error.
		/// </summary>
		public DateTime GetLatestUpdateDate()
		{
			DateTime Date=new DateTime(1900, 1, 1);
			for(int i=0; i<LoginInfo.Length; ++i)
				if(Date.CompareTo(LoginInfo[i].LastUpdateDate)<0)
					Date=LoginInfo[i].LastUpdateDate;
			return Date;
		}

		/// <summary>
		/// Upload dates in 1990 or earlier are skipped, so unset dates do not count as oldest; if
		/// no file qualifies the result stays at the current time.
		/// </summary>
		public void UpdateOldestFileUploadDate()
		{
			OldestFileUploadDate=DateTime.Now;

			if(FileInfoArray!=null)
				for(int i=0; i<FileInfoArray.Length; ++i)
					if(FileInfoArray[i].UploadDate.Year>1990 && OldestFileUploadDate.CompareTo(FileInfoArray[i].UploadDate)>0)
						OldestFileUploadDate=FileInfoArray[i].UploadDate;
		}

		bool ThumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Text is encoded as UTF-16 and encrypted with a fresh encryptor from the shared aesCSP,
		/// so its key and IV must not change between encrypting and decrypting; an empty string
		/// yields null instead of a block.
		/// </summary>
		byte[] EncryptString(string inString)
		{
			if(inString.Length>0)
			{
				byte[] inBytes=System.Text.Encoding.Unicode.GetBytes(inString);
				return aesCSP.CreateEncryptor().TransformFinalBlock(inBytes, 0, inBytes.Length);
			}
			return null;
		}

		/// <summary>
		/// Reverses EncryptString; null input returns an empty string, so a password that was
		/// stored as empty reads back as "".
		/// </summary>
		string DecryptBytes(byte[] inBytes)
		{
			if(inBytes!=null)
			{ 
				byte[] outBytes=aesCSP.CreateDecryptor().TransformFinalBlock(inBytes, 0, inBytes.Length);
				return System.Text.Encoding.Unicode.GetString(outBytes);
			}
			return "";
		}
#region Sales daily index
		/// <summary>
		/// A group counts as online when at least one member file is Online or Deleted; a group
		/// with no member ids is marked offline.
		/// </summary>
		public void UpdateFileUniqueOnlineStatus()
		{
			if(FileUniqueList!=null)
				for(int g=0; g<FileUniqueList.Length; ++g)
				{
					bool bOnline=false;
					if(FileUniqueList[g].FilesIds!=null)
						foreach(int i in FileUniqueList[g].FilesIds)
							if(FileInfoArray[i].Status==FileInfo.FileStatus.Online || FileInfoArray[i].Status==FileInfo.FileStatus.Deleted)
								bOnline=true;
					FileUniqueList[g].bOnline=bOnline;
				}
		}

		/// <summary>
		/// Builds, for each file index, one SaleDayIndexInfo slot per sale in three passes, with
		/// sales whose FileIndex lies outside FileInfoArray skipped. Example: file 3 sold twice on
		/// one day and once on another gives SaleDaysByFileIndex[3] three slots.
		/// </summary>
		public void CreateSaleDaysByFileIndex()
		{
			if(FileInfoArray!=null && SaleDays!=null)
			{
				SaleDaysByFileIndex=new SaleDayIndexInfo[FileInfoArray.Length][];
				// Pass one counts the slots per file. The counters are then reset and reused as
				// write cursors.
				int[] Cnt=new int[FileInfoArray.Length];

				foreach(SaleDayInfo DayInfo in SaleDays)
					if(DayInfo.Sales!=null)
					    foreach(SaleInfo Sale in DayInfo.Sales)
						    if(Sale.FileIndex>=0 && Sale.FileIndex<FileInfoArray.Length)
							    Cnt[Sale.FileIndex]++;

				for(int i=0; i<Cnt.Length; ++i)
				{
					SaleDaysByFileIndex[i]=new SaleDayIndexInfo[Cnt[i]];
					Cnt[i]=0;
				}

				// Pass two fills date and age. Because it visits SaleDays in the same order as
				// pass three, slot c of a file refers to the same sale in both.
				foreach(SaleDayInfo DayInfo in SaleDays)
				    if(DayInfo.Sales!=null)
					{
						// Age is the whole number of days between the sale day and now, e.g. a day
						// 10.5 days ago gives 10.
						int Age=DateTime.Now.Subtract(DayInfo.Date).Days;
					    foreach(SaleInfo Sale in DayInfo.Sales)
						    if(Sale.FileIndex>=0 && Sale.FileIndex<FileInfoArray.Length)
							{
								int c=Cnt[Sale.FileIndex]++;
								SaleDaysByFileIndex[Sale.FileIndex][c].Date=DayInfo.Date;
								SaleDaysByFileIndex[Sale.FileIndex][c].Age=Age;
								SaleDaysByFileIndex[Sale.FileIndex][c].Tmp=1;
							}
					}

				// Cursors are reset again so pass three walks the slots from the start.
				for(int i=0; i<Cnt.Length; ++i)
					Cnt[i]=0;

				for(int i=0; i<SaleDays.Length; ++i)
					if(SaleDays[i].Sales!=null)
					    foreach(SaleInfo Sale in SaleDays[i].Sales)
						    if(Sale.FileIndex>=0 && Sale.FileIndex<FileInfoArray.Length)
							{
								int c=Cnt[Sale.FileIndex]++;

								// A slot with SaleCount 0 takes the sale as is; a slot that
								// already holds one adds Count and TotalPrice onto it.
								if(SaleDaysByFileIndex[Sale.FileIndex][c].SaleCount==0)
								{
    								SaleDaysByFileIndex[Sale.FileIndex][c].Sales=Sale;
								}
								else
								{
    								SaleDaysByFileIndex[Sale.FileIndex][c].Sales.Count+=Sale.Count;
    								SaleDaysByFileIndex[Sale.FileIndex][c].Sales.TotalPrice+=Sale.TotalPrice;
								}

								SaleDaysByFileIndex[Sale.FileIndex][c].SaleCount++;
							}
			}
		}

		/// <summary>
		/// Removes sales of one file and type from every day, but keeps any whose Second equals
		/// IgnoreSecond. A FileIndex of -1 removes nothing, yet the changed flag is still set.
		/// </summary>
		public void ClearFileSales(int FileIndex, SaleInfo.SaleType SaleType, int IgnoreSecond)
		{
			bDatabaseChanged=true;
			if(FileIndex!=-1 && SaleDays!=null)
			    for(int i=0; i<SaleDays.Length; ++i)
			         if(SaleDays[i].Sales!=null)
						 {
							 // Days with no matching sale are left alone, so their Sales array is
							 // not rebuilt.
							 bool bUpdate=false;
							 for(int s=0; s<SaleDays[i].Sales.Length; ++s)
							 {
								 if(SaleDays[i].Sales[s].FileIndex==FileIndex && SaleDays[i].Sales[s].Type==SaleType && SaleDays[i].Sales[s].Second!=IgnoreSecond)
								 {
									 bUpdate=true;
									 break;
								 }
							 }
							 if(bUpdate)
							 {
								 SaleInfo[] KeptSales=null;
								 // A kept sale is one for another file, of another type, or at the
								 // ignored second; the array grows by one per kept sale.
								 for(int j=0; j<SaleDays[i].Sales.Length; ++j)
							         if(SaleDays[i].Sales[j].FileIndex!=FileIndex || SaleDays[i].Sales[j].Type!=SaleType || SaleDays[i].Sales[j].Second==IgnoreSecond)
								         if(KeptSales==null)
							             {
											 KeptSales=new SaleInfo[1];
											 KeptSales[0]=SaleDays[i].Sales[j];
							             }
								         else
							             {
			    						     int h=KeptSales.Length;
				    					     Array.Resize(ref KeptSales, h+1);
							                 KeptSales[h]=SaleDays[i].Sales[j];
							             }
								 // When every sale of the day was removed, KeptSales stays null and the
								 // day ends up with Sales set to null, not an empty array.
								 SaleDays[i].Sales=KeptSales;
							 }
						 }
		}

		/// <summary>
		/// Same removal as the overload above but looked up by agency file id through
		/// GetFileIndexById and with no second excluded; an id that is not found gives -1 and
		/// nothing is removed.
		/// </summary>
		public void ClearFileSales(int FileId, AgencyType Agency, SaleInfo.SaleType Type)
		{
			bDatabaseChanged=true;
			int FileIndex=GetFileIndexById(FileId, Agency);
			if(FileIndex!=-1 && SaleDays!=null)
			    for(int i=0; i<SaleDays.Length; ++i)
			         if(SaleDays[i].Sales!=null)
						 {
							 bool bUpdate=false;
							 for(int s=0; s<SaleDays[i].Sales.Length; ++s)
							 {
								 if(SaleDays[i].Sales[s].FileIndex==FileIndex && SaleDays[i].Sales[s].Type==Type)
								 {
									 bUpdate=true;
									 break;
								 }
							 }
							 if(bUpdate)
							 {
								 SaleInfo[] KeptSales=null;
								 for(int j=0; j<SaleDays[i].Sales.Length; ++j)
							         if(SaleDays[i].Sales[j].FileIndex!=FileIndex || SaleDays[i].Sales[j].Type!=Type)
								         if(KeptSales==null)
							             {
											 KeptSales=new SaleInfo[1];
											 KeptSales[0]=SaleDays[i].Sales[j];
							             }
								         else
							             {
			    						     int h=KeptSales.Length;
				    					     Array.Resize(ref KeptSales, h+1);
							                 KeptSales[h]=SaleDays[i].Sales[j];
							             }
								 // As above, a day whose sales were all removed gets null, not an
								 // empty array.
								 SaleDays[i].Sales=KeptSales;
							 }
						 }
		}

		/// <summary>
		/// Removes one agency's sales of one type from days no older than MaxAgeInMonths, where a
		/// sale's agency comes from the file it points at.
		/// </summary>
		public void ClearSales(AgencyType Agency, SaleInfo.SaleType Type, int MaxAgeInMonths=9999)
		{
			bDatabaseChanged=true;
			// Months are counted from the year 2000. Example: March 2024 is 3+24*12=291 and
			// December 2023 is 12+23*12=288, a difference of 3, so that day qualifies whenever
			// MaxAgeInMonths is 3 or more; days in the future give a negative difference and
			// always qualify.
			int CurrentMonth=DateTime.Now.Month+(DateTime.Now.Year-2000)*12;
			if(SaleDays!=null)
			    for(int i=0; i<SaleDays.Length; ++i)
		        {
		        	 if(SaleDays[i].Sales!=null)
					 {
						 int SaleMonth=SaleDays[i].Date.Month+(SaleDays[i].Date.Year-2000)*12;
						 if(CurrentMonth-SaleMonth<=MaxAgeInMonths)
						 {
						     bool bUpdate=false;
						     for(int s=0; s<SaleDays[i].Sales.Length; ++s)
						     {
							     if(SaleDays[i].Sales[s].Type==Type && FileInfoArray[SaleDays[i].Sales[s].FileIndex].Agency==Agency)
							     {
								     bUpdate=true;
								     break;
							     }
						     }
						     if(bUpdate)
						     {
							     SaleInfo[] KeptSales=null;
							     for(int j=0; j<SaleDays[i].Sales.Length; ++j)
							         if(SaleDays[i].Sales[j].Type!=Type || FileInfoArray[SaleDays[i].Sales[j].FileIndex].Agency!=Agency)
								         if(KeptSales==null)
							             {
											 KeptSales=new SaleInfo[1];
											 KeptSales[0]=SaleDays[i].Sales[j];
							             }
								         else
							             {
			    						     int h=KeptSales.Length;
				    					     Array.Resize(ref KeptSales, h+1);
							                 KeptSales[h]=SaleDays[i].Sales[j];
							             }
							     SaleDays[i].Sales=KeptSales;
						     }
						 }
					 }
				 }
		}

		#endregion

		/// <summary>
		/// The login is kept as text while the password is kept only in encrypted form and
		/// decrypted on each read.
		/// </summary>
		public void GetBackendLoginPassword(out string Login, out string Password)
		{
			Login=BackendLogin;
			Password=DecryptBytes(BackendPassword);
		}

		public void SetBackendLoginPassword(string Login, string Password)
		{
			BackendLogin=Login;
			BackendPassword=EncryptString(Password);
		}

		/// <summary>
		/// Creates the status object on first request and stores it in the entry, so later calls
		/// return the same object; returns null when no entry has this agency.
		/// </summary>
		public AgencyUpdateStatus GetAgencyUpdateStatus(AgencyType Agency)
		{
			for(int i=0; i<LoginInfo.Length; ++i)
				if(LoginInfo[i].Agency==Agency)
				{
					if(LoginInfo[i].UpdateStatus==null)
						LoginInfo[i].UpdateStatus=new AgencyUpdateStatus();
					return LoginInfo[i].UpdateStatus;
				}
			return null;
		}

		public void SetReferalRevenue(AgencyType Agency, float Revenue)
		{
			for(int i=0; i<LoginInfo.Length; ++i)
				if(LoginInfo[i].Agency==Agency)
					LoginInfo[i].ReferalRevenue=Revenue;
		}

		/// <summary>
		/// For Referred sales the referral revenue of every matching login entry is added first.
		/// Then the sales of that type on the agency's first Special file are added, converted to
		/// USD with the year of each sale day.
		/// </summary>
		public float GetSpecialRevenue(AgencyType Agency, SaleInfo.SaleType Type)
		{
			float Rev=0;
			if(Type==SaleInfo.SaleType.Referred)
				for(int i=0; i<LoginInfo.Length; ++i)
					if(LoginInfo[i].Agency==Agency)
						Rev+=LoginInfo[i].ReferalRevenue;
	
			if(FileInfoArray!=null)
			{
				int FileIndex=-1;
				for(int i=0; i<FileInfoArray.Length; ++i)
					if(FileInfoArray[i].Agency==Agency && FileInfoArray[i].Type==FileInfo.FileType.Special)
					{
						FileIndex=i;
						break;
					}
				// Reads SaleDaysByFileIndex, so CreateSaleDaysByFileIndex must have run after the
				// last change to SaleDays or the sum is stale.
				if(FileIndex>=0 && SaleDaysByFileIndex!=null && SaleDaysByFileIndex[FileIndex]!=null)
					for(int i=0; i<SaleDaysByFileIndex[FileIndex].Length; ++i)
						if(SaleDaysByFileIndex[FileIndex][i].SaleCount!=0 && SaleDaysByFileIndex[FileIndex][i].Sales.Type==Type)
							Rev+=GetSalePriceUSD(SaleDaysByFileIndex[FileIndex][i].Sales, SaleDaysByFileIndex[FileIndex][i].Date.Year);
			}

			return Rev;
		}

		public float GetRevenueAdjustment(AgencyType Agency)
		{
			for(int i=0; i<LoginInfo.Length; ++i)
					if(LoginInfo[i].Agency==Agency)
						return LoginInfo[i].RevenueAdjustment;
			return 0;
		}

		/// <summary>
		/// Resets every total, then adds each sale's USD price, valued with the year of its day, to
		/// every login entry whose agency owns the sold file.
		/// </summary>
		public void RecalculateAgenciesTotalRevenue()
		{
			for(int i=0; i<LoginInfo.Length; ++i)
				LoginInfo[i].TotalRevenue=0;
			if(SaleDays!=null)
			for(int i=0; i<SaleDays.Length; ++i)
				if(SaleDays[i].Sales!=null)
			    	foreach(SaleInfo Sale in SaleDays[i].Sales)
					{
						AgencyType Ag=FileInfoArray[Sale.FileIndex].Agency;
				        for(int j=0; j<LoginInfo.Length; ++j)
							if(LoginInfo[j].Agency==Ag)
				          		LoginInfo[j].TotalRevenue+=GetSalePriceUSD(Sale, SaleDays[i].Date.Year);
					}
		}

		public float GetTotalRevenue(AgencyType Agency)
		{
			foreach(AgencyLoginInfo LInfo in LoginInfo)
				if(LInfo.Agency==Agency)
					return LInfo.TotalRevenue;
			return 0;
		}

		/// <summary>
		/// Returns one agency's share of the summed totals as a fraction from 0 to 1, e.g. 30 out
		/// of 120 gives 0.25. A total of zero or less returns 0, and if several entries match, the
		/// last one is the numerator.
		/// </summary>
		public float GetShutterstockPercentage()
		{
			float SS=0;
			float Tot=0;
			for(int i=0; i<LoginInfo.Length; ++i)
			{
				if(LoginInfo[i].Agency==AgencyType.Shutterstock)
					SS=LoginInfo[i].TotalRevenue;
				Tot+=LoginInfo[i].TotalRevenue;
			}
			if(Tot>0)
				return SS/Tot;
			return 0;
		}

		public void SetChangedFlag()
		{
			bDatabaseChanged=true;
		}

		public void ClearChangedFlag()
		{
			bDatabaseChanged=false;
		}

		public bool IsDatabaseChanged()
		{
			return bDatabaseChanged;
		}

		/// <summary>
		/// Rebuilds the per-file sale index and the file-to-group map after the sales are cleared,
		/// so the derived lookups no longer show the erased data.
		/// </summary>
		public void EraseAllAgencyData(AgencyType AgencyType)
		{
			ClearSales(AgencyType);
			CreateSaleDaysByFileIndex();
			UpdateFileIdToUniqueIdIndex();
			bDatabaseChanged=true;
		}

		/// <summary>
		/// Builds the agency's public page address for the file from its FileId. One agency uses
		/// AssetNumber instead when it is nonzero, and two agencies pick a different pattern for
		/// video files. An index out of range or an agency without a case returns an empty string.
		/// </summary>
		public string GetFileLink(int FileIndex, bool bAlternative=false)
		{
			if(FileInfoArray!=null && FileIndex>=0 && FileIndex<FileInfoArray.Length)
			{
				string FileId=FileInfoArray[FileIndex].FileId.ToString();
				switch(FileInfoArray[FileIndex].Agency)
				{
				case AgencyType.Shutterstock:
					if(FileInfoArray[FileIndex].Type==FileInfo.FileType.Video)
						return @"https://www.shutterstock.com/video/clip-"+FileInfoArray[FileIndex].FileId.ToString();
					else
						return @"http://www.shutterstock.com/pic.mhtml?id="+FileInfoArray[FileIndex].FileId.ToString();
				case AgencyType.iStockphoto:
					if(FileInfoArray[FileIndex].AssetNumber!=0)
						FileId=FileInfoArray[FileIndex].AssetNumber.ToString();
					if(FileInfoArray[FileIndex].Type==FileInfo.FileType.Video)
						return @"http://www.istockphoto.com/search/2/film?phrase="+FileId;
					else
						return @"http://www.istockphoto.com/search/2/image?phrase="+FileId;
				case AgencyType.AdobeStock:
					return "https://stock.adobe.com/stock-photo/id/"+FileInfoArray[FileIndex].FileId.ToString();
				case AgencyType.Dreamstime:
					return "http://www.dreamstime.com/earning_det.php?imageid="+FileInfoArray[FileIndex].FileId.ToString();
				case AgencyType.A123RF:
					return "http://www.123rf.com/photo_"+FileInfoArray[FileIndex].FileId.ToString()+".html";
				case AgencyType.Depositphotos:
					return "http://depositphotos.com/view_item.php?id="+FileInfoArray[FileIndex].FileId.ToString();
				case AgencyType.Bigstock:
					return "http://www.bigstockphoto.com/image-"+FileInfoArray[FileIndex].FileId.ToString();
				}
			}
			return "";
		}

		/// <summary>
		/// FileIndex here is a group index into FileUniqueList. The listed file ids move out of
		/// that group into a new group appended at the end, and its index is returned. Example: a
		/// group [4,7,9] split by [7] becomes [4,9] plus a new group [7].
		/// </summary>
		public int SplitFiles(int FileIndex, int[] FilesToSplit)
		{
			int Cnt=0;
			// The first pass only counts the files that stay, so the second pass can fill an array
			// of exactly that size.
			for(int i=0; i<FileUniqueList[FileIndex].FilesIds.Length; ++i)
			{
				int f=FileUniqueList[FileIndex].FilesIds[i];

				bool bSplitMe=false;
				for(int j=0; j<FilesToSplit.Length; ++j)
					if(FilesToSplit[j]==f)
					{
						bSplitMe=true;
						break;
					}
				if(!bSplitMe)
					Cnt++;
			}

			int[] RemainingIds=new int[Cnt];
			Cnt=0;
			for(int i=0; i<FileUniqueList[FileIndex].FilesIds.Length; ++i)
			{
				int f=FileUniqueList[FileIndex].FilesIds[i];

				bool bSplitMe=false;
				for(int j=0; j<FilesToSplit.Length; ++j)
					if(FilesToSplit[j]==f)
					{
						bSplitMe=true;
						break;
					}
				if(!bSplitMe)
					RemainingIds[Cnt++]=f;
			}


			FileUniqueList[FileIndex].FilesIds=RemainingIds;
			UpdateUniqueFileRevenueTotals(FileIndex);
			
			// Only file sets that contain the shrunk group are recomputed; the new group is not
			// added to any file set.
			for(int i=0; i<FileSets.Length; ++i)
				if(FileSets[i].FilesIds!=null && Array.IndexOf(FileSets[i].FilesIds, FileIndex)!=-1)
				{
					UpdateFileSetRevenueTotals(i);
					UpdateBudgeting(i);
				}

			// Appending keeps every existing group index valid, so FileSets needs no remapping
			// here, unlike RemoveFileUnique and JoinFiles.
			Array.Resize(ref FileUniqueList, FileUniqueList.Length+1);
			FileUniqueList[FileUniqueList.Length-1].FilesIds=new int[FilesToSplit.Length];
			FileUniqueList[FileUniqueList.Length-1].bOnline=true;
			for(int i=0; i<FilesToSplit.Length; ++i)
				FileUniqueList[FileUniqueList.Length-1].FilesIds[i]=FilesToSplit[i];
			UpdateUniqueFileRevenueTotals(FileUniqueList.Length-1);

			UpdateFileIdToUniqueIdIndex();
			bDatabaseChanged=true;
			return FileUniqueList.Length-1;
		}

		

		/// <summary>
		/// Each file becomes its own group through one SplitFiles call, and the returned array
		/// lists the new group indexes in the order of FilesToUngroup.
		/// </summary>
		public int[] UngroupFiles(int FileIndex, int[] FilesToUngroup)
		{
			int[] NewIndexes=new int[FilesToUngroup.Length];
			for(int i=0; i<FilesToUngroup.Length; ++i)
				NewIndexes[i]=SplitFiles(FileIndex, new int[]{FilesToUngroup[i]});
			return NewIndexes;
		}

		/// <summary>
		/// Deletes one group and renumbers the later ones. NewIndexes maps old to new positions
		/// with -1 for the removed group, e.g. removing 2 of 5 gives [0,1,-1,2,3]. FileSets must
		/// not be null.
		/// </summary>
		public void RemoveFileUnique(int FileUnique)
		{
			FileUnique[] NewFileUniqueList=new FileUnique[FileUniqueList.Length-1];
			int[] NewIndexes=new int[FileUniqueList.Length];

			int n=0;
			for(int i=0; i<FileUniqueList.Length; ++i)
				if(FileUnique!=i)
				{
					NewFileUniqueList[n]=FileUniqueList[i];
					NewIndexes[i]=n;
					n++;
				}
				else
					NewIndexes[i]=-1;
			FileUniqueList=NewFileUniqueList;

			for(int j=0; j<FileSets.Length; ++j)
				if(FileSets[j].FilesIds!=null)
				{
					int n0=0;
					for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
						if(NewIndexes[FileSets[j].FilesIds[i]]>=0)
							n0++;

					// A set that lost a member is compacted and its revenue recomputed, with
					// budgeting redone only if it has a budget or hours. A set that lost nothing
					// is only renumbered in place.
					if(n0!=FileSets[j].FilesIds.Length)
					{
						int[] RemappedIds=new int[n0];
						n0=0;
						for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
							if(NewIndexes[FileSets[j].FilesIds[i]]>=0)
								RemappedIds[n0++]=NewIndexes[FileSets[j].FilesIds[i]];
						FileSets[j].FilesIds=RemappedIds;
						if(FileSets[j].Budget>0 || FileSets[j].HoursSpent>0)
							UpdateBudgeting(j);
						UpdateFileSetRevenueTotals(j);
					}
					else
						for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
							FileSets[j].FilesIds[i]=NewIndexes[FileSets[j].FilesIds[i]];
				}	
				

			UpdateFileIdToUniqueIdIndex();
			bDatabaseChanged=true;
		}

		/// <summary>
		/// Takes the file out of every group by moving the group's last id into its slot and
		/// shrinking, so the order of ids in the group changes. A group left empty is deleted
		/// through RemoveFileUnique.
		/// </summary>
		public void RemoveFile(int FileIndex)
		{
			for(int i=0; i<FileUniqueList.Length; ++i)
				if(FileUniqueList[i].FilesIds!=null)
					for(int j=0; j<FileUniqueList[i].FilesIds.Length; ++j)
						if(FileUniqueList[i].FilesIds[j]==FileIndex)
						{
							if(FileUniqueList[i].FilesIds.Length>1)
								FileUniqueList[i].FilesIds[j]=FileUniqueList[i].FilesIds[FileUniqueList[i].FilesIds.Length-1];
							Array.Resize(ref FileUniqueList[i].FilesIds, FileUniqueList[i].FilesIds.Length-1);
							if(FileUniqueList[i].FilesIds.Length==0)
								RemoveFileUnique(i);
							
							break;
						}

			bDatabaseChanged=true;
		}

		/// <summary>
		/// FilesToJoin holds group indexes. The first one keeps its place and takes the file ids
		/// and both revenue figures of the others, and the others are deleted. Fewer than two
		/// groups is a no-op.
		/// </summary>
		public void JoinFiles(int[] FilesToJoin)
		{
			if(FilesToJoin.Length<2)
				return;

			int MainIndex=FilesToJoin[0];
			for(int i=1; i<FilesToJoin.Length; ++i)
			{
				//Copy them all into the first one
				int Index=FilesToJoin[i];

				for(int j=0; j<FileUniqueList[Index].FilesIds.Length; ++j)
				{
					int FIndex=FileUniqueList[Index].FilesIds[j];
					if(FileUniqueList[MainIndex].FilesIds==null)
						FileUniqueList[MainIndex].FilesIds=new int[1];
					else
						Array.Resize(ref FileUniqueList[MainIndex].FilesIds, FileUniqueList[MainIndex].FilesIds.Length+1);
					FileUniqueList[MainIndex].FilesIds[FileUniqueList[MainIndex].FilesIds.Length-1]=FIndex;
				}
				FileUniqueList[MainIndex].Revenue+=FileUniqueList[Index].Revenue;
				FileUniqueList[MainIndex].RevenueLastMonth+=FileUniqueList[Index].RevenueLastMonth;
			}

			// The new list is shorter by one for each group merged away, e.g. joining 3 groups out
			// of 10 leaves 8.
			FileUnique[] NewFileUniqueList=new FileUnique[FileUniqueList.Length-FilesToJoin.Length+1];
			int[] NewIndexes=new int[FileUniqueList.Length];

			int n=0;
			for(int i=0; i<FileUniqueList.Length; ++i)
			{
				bool bDelete=false;
				for(int j=1; j<FilesToJoin.Length; ++j)
					if(FilesToJoin[j]==i)
					{
						bDelete=true;
						break;
					}
				if(!bDelete)
				{
					NewFileUniqueList[n]=FileUniqueList[i];
					NewIndexes[i]=n;
					n++;
				}
				else
					NewIndexes[i]=-1;
			}
			FileUniqueList=NewFileUniqueList;

			//Correct File Set references:

			for(int j=0; j<FileSets.Length; ++j)
				if(FileSets[j].FilesIds!=null)
				{
					int n0=0;
					for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
						if(NewIndexes[FileSets[j].FilesIds[i]]>=0)
							n0++;

					if(n0!=FileSets[j].FilesIds.Length)
					{
						int[] RemappedIds=new int[n0];
						n0=0;
						for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
							if(NewIndexes[FileSets[j].FilesIds[i]]>=0)
								RemappedIds[n0++]=NewIndexes[FileSets[j].FilesIds[i]];
						FileSets[j].FilesIds=RemappedIds;
						if(FileSets[j].Budget>0 || FileSets[j].HoursSpent>0)
							UpdateBudgeting(j);
						UpdateFileSetRevenueTotals(j);
					}
					else
						for(int i=0; i<FileSets[j].FilesIds.Length; ++i)
							FileSets[j].FilesIds[i]=NewIndexes[FileSets[j].FilesIds[i]];
				}	

			UpdateFileIdToUniqueIdIndex();
			bDatabaseChanged=true;
		}

		/// <summary>
		/// Maps each file index to the group that holds it, or -1 for a file in no group; if a file
		/// appeared in two groups, the later group wins.
		/// </summary>
		public void UpdateFileIdToUniqueIdIndex()
		{
			if(FileInfoArray!=null && FileUniqueList!=null)
			{
				FileIdToUniqueIdIndex=new int[FileInfoArray.Length];
				for(int i=0; i<FileIdToUniqueIdIndex.Length; ++i)
					FileIdToUniqueIdIndex[i]=-1;

				for(int m=0; m<FileUniqueList.Length; ++m)
					if(FileUniqueList[m].FilesIds!=null)
						for(int f=0; f<FileUniqueList[m].FilesIds.Length; ++f)
							FileIdToUniqueIdIndex[FileUniqueList[m].FilesIds[f]]=m;
			}
		}

		/// <summary>
		/// Strips at most one trailing comma, so "a,," becomes "a,".
		/// </summary>
		string RemoveTrailingComma(string Keyword)
		{
			if(Keyword!=null && Keyword.Length>0 && Keyword[Keyword.Length-1]==',')
				return Keyword.Substring(0, Keyword.Length-1);
			return Keyword;
		}

		/// <summary>
		/// Looks the word up without regard to case and returns its index, appending it if it is
		/// new; the changed flag is not set here.
		/// </summary>
		public int AddKeyword(string Keyword)
		{
			Keyword=RemoveTrailingComma(Keyword);
			int n=-1;
			if(FileKeywords!=null)
				for(int i=0; i<FileKeywords.Length; ++i)
					if(String.Compare(FileKeywords[i].Word, Keyword, true)==0)
					{
						n=i;
						break;
					}

			if(n==-1)
			{
				if(FileKeywords==null)
					FileKeywords=new Keyword[1];
				else
					Array.Resize(ref FileKeywords, FileKeywords.Length+1);
				n=FileKeywords.Length-1;
				FileKeywords[n].Word=Keyword;
			}
			return n;
		}

		public void AddKeyword(int FileIndex, string Keyword)
		{
			int n=AddKeyword(Keyword);
			AddKeyword(FileIndex, n);
		}

/// <summary>
/// Links a file to a keyword once only; the changed flag is set only when a new link is added.
/// </summary>
public void AddKeyword(int FileIndex, int KeywordIndex)
		{
			if(FileKeywords[KeywordIndex].FileIds!=null)
				for(int j=0; j<FileKeywords[KeywordIndex].FileIds.Length; ++j)
					if(FileKeywords[KeywordIndex].FileIds[j]==FileIndex)
						return;

			if(FileKeywords[KeywordIndex].FileIds==null)
				FileKeywords[KeywordIndex].FileIds=new int[1];
			else
				Array.Resize(ref FileKeywords[KeywordIndex].FileIds, FileKeywords[KeywordIndex].FileIds.Length+1);
			FileKeywords[KeywordIndex].FileIds[FileKeywords[KeywordIndex].FileIds.Length-1]=FileIndex;
			bDatabaseChanged=true;
		}

		/// <summary>
		/// Returns one more than the larger of StartId and the highest FileId of that agency.
		/// Example: StartId 100 with agency ids 50 and 120 gives 121.
		/// </summary>
		public long FindEmptyFileId(long StartId, AgencyType Agency)
		{
			long EmptyId=StartId;
			for(int i=0; i<FileInfoArray.Length; ++i)
				if(FileInfoArray[i].Agency==Agency && FileInfoArray[i].FileId>EmptyId)
					EmptyId=FileInfoArray[i].FileId;
			return EmptyId+1;
		}

		/// <summary>
		/// The word is trimmed and stripped of one trailing comma before a case-insensitive
		/// compare, the same way AddIStockKeyword normalizes it.
		/// </summary>
		public bool HasIStockKeyword(string Word)
		{
			Word=RemoveTrailingComma(Word).Trim();
			if(iStockKeywords!=null)
				for(int i=0; i<iStockKeywords.Length; ++i)
					if(String.Compare(iStockKeywords[i].Word, Word, true)==0)
						return true;
			return false;
		}

		/// <summary>
		/// A new keyword is created only when TagId is non-null, otherwise -1 is returned. An
		/// existing match is returned as is, and its TagId is not updated.
		/// </summary>
		public int AddIStockKeyword(string TagId, string Word)
		{
			Word=RemoveTrailingComma(Word).Trim();
			int n=-1;
			if(iStockKeywords!=null)
				for(int i=0; i<iStockKeywords.Length; ++i)
					if(String.Compare(iStockKeywords[i].Word, Word, true)==0)
					{
						n=i;
						break;
					}

			if(n==-1 && TagId!=null)
			{
				if(iStockKeywords==null)
					iStockKeywords=new iStockKeyword[1];
				else
					Array.Resize(ref iStockKeywords, iStockKeywords.Length+1);
				n=iStockKeywords.Length-1;
				iStockKeywords[n].TagId=TagId;
				iStockKeywords[n].Word=Word;
			}
			return n;
		}

		/// <summary>
		/// The file link is made only when a keyword index was found or created, and that index, or
		/// -1, is returned.
		/// </summary>
		public int AddIStockKeyword(int FileIndex, string TagId, string Word)
		{
			int n=AddIStockKeyword(TagId, Word);
			if(n!=-1)
				AddIStockKeyword(FileIndex, n);
			return n;
		}

		/// <summary>
		/// Only a keyword with exactly one term passes term 0 on to AddIStockTerm together with the
		/// file; with no terms or several, nothing happens.
		/// </summary>
		public void AddIStockDirectTerm(int FileIndex, int KeywordIndex)
		{
			if(iStockKeywords[KeywordIndex].Terms!=null && iStockKeywords[KeywordIndex].Terms.Length==1)
				AddIStockTerm(FileIndex, KeywordIndex, 0);
		}

		/// <summary>
		/// Links a file to the keyword once only, and marks that file's iStockKeywordsChanged so
		/// the change is recorded per file as well as in the database flag.
		/// </summary>
		public void AddIStockKeyword(int FileIndex, int KeywordIndex)
		{
			if(iStockKeywords[KeywordIndex].FileIds!=null)
				for(int j=0; j<iStockKeywords[KeywordIndex].FileIds.Length; ++j)
					if(iStockKeywords[KeywordIndex].FileIds[j]==FileIndex)
						return;

			if(iStockKeywords[KeywordIndex].FileIds==null)
				iStockKeywords[KeywordIndex].FileIds=new int[1];
			else
				Array.Resize(ref iStockKeywords[KeywordIndex].FileIds, iStockKeywords[KeywordIndex].FileIds.Length+1);
			iStockKeywords[KeywordIndex].FileIds[iStockKeywords[KeywordIndex].FileIds.Length-1]=FileIndex;
			FileInfoArray[FileIndex].iStockKeywordsChanged=true;
			bDatabaseChanged=true;
		}

		/// <summary>
		/// Terms are matched on FullWord without regard to case. A match only gets its TermId
		/// replaced, while a new word is appended; either way its index is returned.
		/// </summary>
		public int AddIStockTerm(int KeywordIndex, string TermId, string FullWord)
		{
			int n=-1;
			if(iStockKeywords[KeywordIndex].Terms!=null)
				for(int i=0; i<iStockKeywords[KeywordIndex].Terms.Length; ++i)
					if(String.Compare(iStockKeywords[KeywordIndex].Terms[i].FullWord, FullWord, true)==0)
					{
						n=i;
						break;
					}

			if(n==-1)
			{
				if(iStockKeywords[KeywordIndex].Terms==null)
					iStockKeywords[KeywordIndex].Terms=new iStockTerm[1];
				else
					Array.Resize(ref iStockKeywords[KeywordIndex].Terms, iStockKeywords[KeywordIndex].Terms.Length+1);
				n=iStockKeywords[KeywordIndex].Terms.Length-1;
				iStockKeywords[KeywordIndex].Terms[n].TermId=TermId;
				iStockKeywords[KeywordIndex].Terms[n].FullWord=FullWord;
			}
			else
				iStockKeywords[KeywordIndex].Terms[n].TermId=TermId;
			return n;
		}
	}

}

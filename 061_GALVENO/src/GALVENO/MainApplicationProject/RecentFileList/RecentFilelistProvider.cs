using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace GALVENO.MainApplicationProject.RecentFileList
{
	public class RecentFilelistProvider
	{
		/// <summary>
		/// Both the stored list and the list returned are capped at five.
		/// </summary>
		private const int MaxRecentFiles = 5;

		private IRecentFilesHolder recentFileHolder;

		public RecentFilelistProvider()
		{
			this.recentFileHolder = new XmlRecentFilesHolder();
		}

		public IEnumerable<ProjectFilesInfo> RecentProjects
		{
			get { return recentFileHolder.GetRecentFiles( MaxRecentFiles ); }
		}

		public void SetProductInfo(string companyName, string productName)
		{
			this.recentFileHolder.SetProductInfo(companyName, productName);
		}

		public void SetRecentFile(string projectPathName) 
		{
			ProjectFilesInfo projectFilesInfo = new ProjectFilesInfo();
			projectFilesInfo.FileNameUri = projectPathName;

			recentFileHolder.AddFileToRecentList(projectFilesInfo, MaxRecentFiles);
		}

		protected string RecentFileName
		{ 
			get {  return "RecentFileList.xml"; }
		}

		/// <summary>
		/// Loads the recent file list from the application directory
		/// </summary>
		public void Load()
		{
			try 
			{
				// The list file sits beside the program, in the application base directory.
				string recentFileList = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, RecentFileName);

				// When no file exists, the in-memory list stays as it is.
				if (File.Exists(recentFileList))
				{
					using (Stream fileStream = File.Open(recentFileList, FileMode.Open, FileAccess.Read))
					{
						this.recentFileHolder.Load(fileStream);

						fileStream.Close();
					}
				}
			}
			catch (Exception)
			{
				// there may be a problem with recent file list and the master application shoud not fail because of that
			}

		}

		/// <summary>
		/// Saves the recent file list to the application directory
		/// </summary>
		public void Save()
		{
			// FileMode.Create overwrites the earlier list. Unlike Load, a failure here is not
			// caught.
			using (Stream stream = File.Open(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, RecentFileName), FileMode.Create))
				this.recentFileHolder.Save(stream);
		}
	}
}

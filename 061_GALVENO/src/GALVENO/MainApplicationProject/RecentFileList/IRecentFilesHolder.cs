/*
 * Contract for a store of recent project entries: it keeps product info, adds entries under a size
 * cap, lists them, and saves or loads through streams the caller supplies.
 */
using System.Collections.Generic;
using System.IO;

namespace GALVENO.MainApplicationProject.RecentFileList
{
	public interface IRecentFilesHolder
	{

		string CompanyName { get; }

		string ProductName { get; }

		void SetProductInfo(string companyName, string productName);

		void AddFileToRecentList(ProjectFilesInfo recentFilesInfo, int maxRecentFiles);

		IEnumerable<ProjectFilesInfo> GetRecentFiles(int MaxFiles);

		void Save(Stream stream);

		void Load(Stream stream);
	}
}

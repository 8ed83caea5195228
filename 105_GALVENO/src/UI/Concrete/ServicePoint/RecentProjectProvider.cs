using System.Collections.Generic;
using System.Linq;
using GALVENO.MainApplicationProject.RecentFileList;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The recent projects of the single-check window, kept in 061's recent-file list beside the
	/// program, as the start application's MainViewController keeps them: read when the provider is
	/// made (the module resolves a new one each time), saved after each project is added.
	/// </summary>
	public class RecentProjectProvider : IRecentProjectProvider
	{
		private readonly RecentFilelistProvider recentFiles = new RecentFilelistProvider();

		public RecentProjectProvider()
		{
			this.recentFiles.Load();
		}

		public IEnumerable<string> RecentProjects => this.recentFiles.RecentProjects.Select(p => p.FileNameUri).ToList();

		public void SetRecentFile(string fileName)
		{
			this.recentFiles.SetRecentFile(fileName);
			this.recentFiles.Save();
		}
	}
}

using System;
using System.IO;
using System.Linq;
using GALVENO.MainApplicationProject.RecentFileList;
using Xunit;

namespace Tests
{
	public class RecentFilesTests
	{
		// 061's recent-file list as a program keeps it: the last five projects opened, newest first,
		// each once, saved beside the program and read by the next start. By hand: p1 to p6 opened,
		// then p3 again: p1 falls off the five, p3 stays where it was, so the list reads p6, p5, p4,
		// p3, p2.
		[Fact]
		public void RecentProjectsKeepTheLastFiveOnceAndComeBackAfterARestart()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RecentFileList.xml");
			var provider = new RecentFilelistProvider();
			provider.SetProductInfo("Company", "Product");
			foreach (string name in new[] { "p1", "p2", "p3", "p4", "p5", "p6", "p3" })
			{
				provider.SetRecentFile(Path.Combine(Path.GetTempPath(), name + ".ideaRcs"));
			}

			try
			{
				provider.Save();
				var restarted = new RecentFilelistProvider();
				restarted.Load();

				Assert.Equal(new[] { "p6", "p5", "p4", "p3", "p2" }, restarted.RecentProjects.Select(p => Path.GetFileNameWithoutExtension(p.FileName)));
				Assert.Equal(Path.Combine(Path.GetTempPath(), "p6.ideaRcs"), restarted.RecentProjects.First().FileNameAbsolutePath);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}

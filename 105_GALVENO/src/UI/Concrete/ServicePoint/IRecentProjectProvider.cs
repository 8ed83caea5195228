using System.Collections.Generic;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The single-check window's list of the projects opened last: the window shows it in its
	/// backstage and adds each project it opens or saves.
	/// </summary>
	public interface IRecentProjectProvider
	{
		/// <summary>Gets the paths of the projects opened last, the newest first.</summary>
		IEnumerable<string> RecentProjects { get; }

		/// <summary>Puts the project first in the list and keeps the list.</summary>
		void SetRecentFile(string fileName);
	}
}

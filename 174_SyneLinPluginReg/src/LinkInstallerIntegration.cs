/*
 * Carries two flags, two result strings and a list of error messages for callers to set and read,
 * with no logic beyond the starting values given here.
 */
using System.Collections.Generic;

namespace SyneLin.PluginReg
{
	#region Return
	internal class LinkInstallerIntegration
	{
		#region Konstruktor
		/// <summary>
		/// Inicjalizuje nową instancję <see cref="LinkInstallerIntegration"/> klasy.
		/// </summary>
		internal LinkInstallerIntegration()
		{
			// Both strings start empty instead of null, and the list starts empty, so readers can
			// use them before anything is assigned.
			ReturnAPS = string.Empty;
			ReturnLS = string.Empty;
			Errors = new List<string>();
		}
		#endregion

		#region Właściwości
		internal bool IsCheckLS { get; set; }
		internal bool IsCheckAPS { get; set; }
		internal string ReturnLS { get; set; }
		internal string ReturnAPS { get; set; }
		internal List<string> Errors { get; set; }
		#endregion
	}
	#endregion
}

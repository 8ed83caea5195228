/*
 * Holds configuration values behind IConfig. The constructor sets LType to zero, Disabled and
 * CModules to empty lists, both flags to false and Key to null.
 */
using System.Collections.Generic;

namespace SyneLin.LTools
{
	/// <summary>
	/// License configuration.
	/// </summary>
	internal class Config : IConfig
	{
		internal Config()
		{
			LType = 0;
			Disabled = new List<int>();
			CModules = new List<int>();
			UseCModules = false;
			ShowDlg = false;
			Key = null;
		}

		public int LType { get; set; }
		public List<int> Disabled { get; set; }
		public List<int> CModules { get; set; }
		public bool UseCModules { get; set; }
		public bool ShowDlg { get; set; }
		public string Key { get; set; }
		/// <summary>
		/// The constructor does not set this, so it starts as null.
		/// </summary>
		public string HaspKeyAddress { get; set; }
	}


}

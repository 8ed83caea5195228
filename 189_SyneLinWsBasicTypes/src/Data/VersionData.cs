using System;

namespace SyneLin.WsBasicTypes.Data
{
	/// <summary>
	/// One entry of a project's history of the program versions that saved it
	/// (VersionManager.SetActualVersion): when, from where, the version, and the licence it ran under.
	/// </summary>
	public class VersionData
	{
		/// <summary>Gets or sets the time of the entry.</summary>
		public DateTime Date { get; set; }

		/// <summary>Gets or sets where the entry was made.</summary>
		public string From { get; set; }

		/// <summary>Gets or sets the assembly version of the program.</summary>
		public string Vs { get; set; }

		/// <summary>Gets or sets the licence holder's name.</summary>
		public string Name { get; set; }

		/// <summary>Gets or sets the licence id.</summary>
		public string ID { get; set; }

		/// <summary>Gets or sets the licence type.</summary>
		public string NALicenseType { get; set; }

		/// <summary>Gets or sets the activation type.</summary>
		public string NAActivationType { get; set; }

		/// <summary>Gets or sets the licence code.</summary>
		public string NALicenseCode { get; set; }

		/// <summary>Gets or sets whether the licence is a student one (key 875).</summary>
		public bool Is { get; set; }
	}
}

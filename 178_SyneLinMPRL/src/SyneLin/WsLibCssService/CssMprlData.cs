using System;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// Points at a cross-section of the MPRL library: its form code, its element's name and table,
	/// and the table that the MPRL navigator picked (its id and version text).
	/// </summary>
	public class CssMprlData
	{
		/// <summary>The section's form code ("Angle", ...), the MPRL navigator's table filter.</summary>
		public string FormCode { get; set; }

		/// <summary>The element's name in its table.</summary>
		public string Name { get; set; }

		/// <summary>The element's table; empty means the built-in data.</summary>
		public Guid TableId { get; set; }

		/// <summary>The MPRL table picked in the navigator.</summary>
		public Guid GUID { get; set; }

		/// <summary>The picked table's version text.</summary>
		public string Description { get; set; }
	}
}

using System;
using GALVENO;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A table of the MPRL library as the client lists it: its id, design code, the extra data of
	/// the table (the material type's name for material tables) and the element picked in it.
	/// </summary>
	public class MprlTableInfo
	{
		public Guid Id { get; set; }

		/// <summary>The table's name, as the navigator shows it.</summary>
		public string Name { get; set; }

		public CountryCode CountryCode { get; set; }

		public string AddData { get; set; }

		public string ActualElement { get; set; }
	}
}

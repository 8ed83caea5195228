using System;
using SyneLin.MprlModel;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// Points at a fastener of the MPRL library: its name, its table, its kind and design code.
	/// </summary>
	public class FastenerMprlData
	{
		public string Name { get; set; }

		public Guid TableId { get; set; }

		public FastenerType Type { get; set; }

		public CodeType CountryCode { get; set; }
	}
}

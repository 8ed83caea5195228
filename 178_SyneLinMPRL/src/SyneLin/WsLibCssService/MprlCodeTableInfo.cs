using System;

namespace SyneLin.WsLibCssService
{
	/// <summary>A table of the MPRL library: its id, its name and the design code it belongs to.</summary>
	public class MprlCodeTableInfo
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public CodeType CountryCode { get; set; }
	}
}

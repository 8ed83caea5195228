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

		/// <summary>Whether the user has edited the assembly since it was taken from the MPRL.</summary>
		public bool UserEdit { get; set; }

		/// <summary>The fastener's table, as the MPRL navigator names it.</summary>
		public Guid GUID { get => TableId; set => TableId = value; }

		/// <summary>The fastener's kind, as the MPRL navigator names it.</summary>
		public FastenerType FastToolType { get => Type; set => Type = value; }

		/// <summary>The fastener's element in its table, as the MPRL navigator names it.</summary>
		public string Version { get => Name; set => Name = value; }
	}
}

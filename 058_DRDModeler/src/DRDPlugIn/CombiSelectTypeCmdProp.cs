using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The check types a combination may take (id: text and whether it is ULS), the chosen one
	/// and whether the combination is a ULS one, as the combination command's property keeps them.
	/// </summary>
	public class CombiSelectTypeCmdProp
	{
		public Dictionary<int, Tuple<string, bool>> CombiTypes { get; set; } = new Dictionary<int, Tuple<string, bool>>();

		public int ActualCombiType { get; set; }

		/// <summary>The chosen type (the editor's name for <see cref="ActualCombiType"/>).</summary>
		[IgnoreDataMember]
		public int CombiType { get => ActualCombiType; set => ActualCombiType = value; }

		public bool IsUls { get; set; }

		/// <summary>Whether the combination is a ULS one (the editor's name for <see cref="IsUls"/>).</summary>
		[IgnoreDataMember]
		public bool IsLoadSetULS { get => IsUls; set => IsUls = value; }

		/// <summary>Whether the combination's load cases are not combined within their group (the calculation case list reads it).</summary>
		public bool NotCombineInGroup { get; set; }
	}
}

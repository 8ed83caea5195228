/*
 * Defines part kinds that can be combined, and a position along a member.
 */
using Tekla.Structures.Model.Operations;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Flags lets values combine, so Plate | Beam gives 3.
	/// </summary>
	[System.Flags]
	internal enum PartType
	{
		Plate = 1,
		Beam = 2
	}

	enum ConnectedEndType
	{
		Start = 0,
		Middle = 1,
		End = 2
	}
}

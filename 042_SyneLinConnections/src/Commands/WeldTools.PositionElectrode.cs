using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// The weld rules that the library commands share (the piece WeldTools.cs, kept out, holds
	/// none of them).
	/// </summary>
	public static partial class WeldTools
	{
		/// <summary>
		/// Sets the kind of a weld by the member it joins: a closed tube is welded from outside only,
		/// so a double fillet on a hollow member becomes a single fillet.
		/// </summary>
		public static void SetWeldPosition(this IWeld weld, IConnectedBeam beam)
		{
			if (weld != null && beam != null && beam.IsHollowSection() && weld.WeldType.HasFlag(WeldTypeCode.DoubleFillet))
			{
				weld.WeldType = (weld.WeldType & ~WeldTypeCode.DoubleFillet) | WeldTypeCode.Fillet;
			}
		}

		/// <summary>
		/// Whether the code welds with an electrode of its own (the code's defaults name a weld
		/// material), so that a weld's material is not taken from the plates it joins.
		/// </summary>
		public static bool HasWeldSpecialElectrode(this SyneLin.WsLibCssService.CodeType code)
		{
			return ConModeler.ConnectionPlugIn.DataContract.WizardSettings.Default(code).DefaultWeldingMaterial?.IdMprl != null;
		}
	}
}

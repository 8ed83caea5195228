using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	/// <summary>
	/// The parameters of a base plate operation: the plate under the column, its offsets from the
	/// column's section, how it is sized (a ring plate by its radii), its fastening, the anchor
	/// grid it stands on and the foundation block with its grout or mortar joint.
	/// </summary>
	public interface IBasePlateParam
	{
		IConnectedBeam Column { get; }

		double OffsetTop { get; }

		double OffsetLeft { get; }

		double OffsetRight { get; }

		double OffsetBottom { get; }

		PlateSizeMethodTypes PlateSizeMethod { get; }

		double InnerRadius { get; }

		double OuterRadius { get; }

		IFastening Fastening { get; }

		string SelectUnderlyingAnchorGridName { get; }

		BasePlateContactType BasePlateContact { get; }

		double MortarJointThickness { get; }

		double FoundationBlockHeight { get; }

		string FoundationBlockOffset { get; }
	}
}

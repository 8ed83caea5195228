using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	/// <summary>
	/// The parameters of a plate-to-plate operation: the plate on the end of Member1 at the given
	/// position, its offsets from the member's section, how it is sized and fastened.
	/// </summary>
	public interface IPlate2PlateParam
	{
		int OperationId { get; }

		IConnectedBeam Member1 { get; }

		double PositionOnMember1 { get; }

		double OffsetTop { get; }

		double OffsetLeft { get; }

		double OffsetRight { get; }

		double OffsetBottom { get; }

		double HorizontalShift { get; }

		PlateSizeMethodTypes PlateSizeMethod { get; }

		ConnectionType ConnectionType { get; }

		IFastening Fastening { get; }
	}
}

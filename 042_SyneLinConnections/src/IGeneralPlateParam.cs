using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	/// <summary>
	/// The parameters of a general plate operation: the part it is made as, where it is placed
	/// (related to a member, a plate or a plate's edge, at a position) and its shape with the
	/// shape's parameters.
	/// </summary>
	public interface IGeneralPlateParam
	{
		string ConnectionPart { get; }

		ConnectionPartType Part { get; }

		PlateRelatedTo Related { get; }

		ConnectionPartType LocType { get; }

		PlateRelatedTo LocRelatedTo { get; }

		PositionCode LocLocation { get; }

		IConnectionPart LocPlate { get; }

		IConnectedBeam LocMember { get; }

		double LocXposition { get; }

		double LocYposition { get; }

		PlateShapeCode Shape { get; }

		double ShapeParam1 { get; }

		double ShapeParam2 { get; }

		double ShapeParam3 { get; }

		double ShapeParam4 { get; }
	}
}

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	/// <summary>
	/// The end plate operation's parameters as its command reads them, the members they name
	/// evaluated on the connection model.
	/// </summary>
	public interface IEndPlateParam
	{
		int OperationId { get; }

		IConnectedBeam Member1 { get; }

		double Thickness { get; }

		string PlateMaterialName { get; }

		double OffsetTop { get; }

		double OffsetLeft { get; }

		double OffsetRight { get; }

		double OffsetBottom { get; }

		double HorizontalShift { get; }

		PlateSizeMethodTypes PlateSizeMethod { get; }

		ConnectionType ConnectionType { get; }

		IFastening Fastening { get; }

		bool IsWeld { get; }

		WeldData MemberWeld { get; }

		WeldData MemberFlangesWeld { get; }
	}
}

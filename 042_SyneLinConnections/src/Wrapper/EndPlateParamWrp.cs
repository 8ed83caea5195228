using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// The end plate's data as its command's parameters (<see cref="IEndPlateParam"/>). The
	/// constructor's parameter names are those the command factory hands the engine and data by.
	/// </summary>
	public class EndPlateParamWrp : ConnectionParamWrapper<EndPlateData>, IEndPlateParam
	{
		public EndPlateParamWrp(IConnectionScriptEngine scriptEngine, EndPlateData data)
			: base(scriptEngine, data)
		{
		}

		public int OperationId => Data.OperationId;

		public IConnectedBeam Member1 => EvaluateValue<IConnectedBeam>(Data.Member1);

		public double Thickness => Data.Thickness;

		public string PlateMaterialName => Data.PlateMaterialName;

		public double OffsetTop => Data.OffsetTop;

		public double OffsetLeft => Data.OffsetLeft;

		public double OffsetRight => Data.OffsetRight;

		public double OffsetBottom => Data.OffsetBottom;

		public double HorizontalShift => Data.HorizontalShift;

		public PlateSizeMethodTypes PlateSizeMethod => Data.PlateSizeMethod;

		public ConnectionType ConnectionType => Data.ConnectionType;

		public IFastening Fastening => Data.Fastening;

		public bool IsWeld => Data.IsWeld;

		public WeldData MemberWeld => Data.MemberWeld;

		public WeldData MemberFlangesWeld => Data.MemberFlangesWeld;
	}
}

// Plain stand-in for the RobotOM COM interop of the Robot analysis program: the objects of a
// Robot model as the link reads them.
namespace RobotOM
{
	public interface IRobotNode
	{
		int Number { get; }
		int UniqueId { get; }
		double X { get; }
		double Y { get; }
		double Z { get; }
	}

	public interface IRobotBar
	{
		int Number { get; }
		string Name { get; }
		int UniqueId { get; }
		int StartNode { get; }
		int EndNode { get; }
		double Length { get; }
		int HasLabel(IRobotLabelType type);
		IRobotLabel GetLabel(IRobotLabelType type);
		void GetLocalMtx(out double x1, out double x2, out double x3, out double y1, out double y2, out double y3, out double z1, out double z2, out double z3);
	}

	public interface IRobotLabel
	{
		string Name { get; }
		int UniqueId { get; }
		object Data { get; }
	}

	public interface IRobotMaterialData
	{
		IRobotMaterialType Type { get; }
		double E { get; }
		double NU { get; }
		double RO { get; }
		double RE { get; }
		double RT { get; }
	}

	/// <summary>A bar's internal forces for one case at one relative position.</summary>
	public interface IRobotBarForceData
	{
		double FX { get; }
		double FY { get; }
		double FZ { get; }
		double MX { get; }
		double MY { get; }
		double MZ { get; }
	}

	public interface IRobotCollection
	{
		int Count { get; }
		object Get(int index);
	}
}

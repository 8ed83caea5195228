/*
 * Exposes a weld's type, material name, size, end offsets and intermittent length and gap as
 * read-only values; only the weld type can be changed, through SetWeldType.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
	public interface IWeldDataParam
	{
		WeldTypeCode WeldType { get; }
		string WeldMaterialName { get; }
		double Size { get; }
		double BeginOffset { get; }
		double EndOffset { get; }
		double IntermittentLength { get; }
		double IntermittentGap { get; }
		void SetWeldType(WeldTypeCode weldTypeCode);
	}
}

using SyneLin.Connections.Data.PlateEditor;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections
{
	/// <summary>
	/// The fastener layout of an operation: the rows and columns of its bolts or anchors (the
	/// negative side where the layout is not symmetric), the offsets of the first and last bolt and
	/// the plate editor's grids.
	/// </summary>
	public interface IFastening
	{
		NumberGroups Rows { get; }

		NumberGroups RowsNegative { get; }

		Symmetry RowsSymmetry { get; }

		NumberGroups Cols { get; }

		NumberGroups ColsNegative { get; }

		Symmetry ColsSymmetry { get; }

		double BoltStartOffest { get; }

		double BoltEndOffset { get; }

		AnchoringEditorData2 EditorData { get; }
	}
}

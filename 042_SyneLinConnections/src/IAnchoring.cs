using System.Collections.Generic;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections
{
	/// <summary>
	/// The fasteners of an operation laid out on grid lines (as <see cref="Data.AnchoringData"/> keeps
	/// them): the rows and columns written as number groups, the grid lines on each side of the plate
	/// and the plate editor's grids.
	/// </summary>
	public interface IAnchoring
	{
		string Rows { get; }

		string Cols { get; }

		List<double> HorizontalGridLinesTop { get; }

		List<double> HorizontalGridLinesBottom { get; }

		List<double> VerticalGridLinesLeft { get; }

		List<double> VerticalGridLinesRight { get; }

		AnchoringEditorData2 EditorData { get; }
	}
}

using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// Reads the vertices of a closed polygon by index.
	/// </summary>
	public interface IPolygonReader
	{
		int Count { get; }

		Point GetPointByIndex(int index);
	}
}

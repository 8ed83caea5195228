using CI.Geometry3D;
using System;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// SD Interface: ISelectionDataFastenerGrid
	/// </summary>
	public class FastenerGrid : Item
	{
		/// <summary>
		/// Only the coordinate system is checked for null; a null point list is stored as is.
		/// </summary>
		public FastenerGrid(object parent, IMatrix44 lcs, List<Point3D> gridPoints) : base(parent)
		{
			if (lcs == null)
				throw new ArgumentNullException(nameof(lcs));
			LCS = lcs;
			GridPoints = gridPoints;
		}

		/// <summary>
		/// Setters are protected so derived grids can replace the coordinate system or points after
		/// construction.
		/// </summary>
		public IMatrix44 LCS { get; protected set; }
		public List<Point3D> GridPoints { get; protected set; }

		/// <summary>
		/// The sorter's name for LCS.
		/// </summary>
		public IMatrix44 CoordinateSystem => LCS;
	}
}

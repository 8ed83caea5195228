using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld between two parts: its kind, throat size, lines and placement.
	/// </summary>
	public class Weld : ConnectionPartBase, IWeld, IOpenWeld
	{
		public Weld()
		{
		}

		public Weld(IWeldable part1, IWeldable part2)
		{
			ConnectedParts.Add(part1);
			ConnectedParts.Add(part2);
		}

		public IList<IWeldable> ConnectedParts { get; } = new List<IWeldable>();

		public WeldTypeCode WeldType { get; set; }

		public double Size { get; set; }

		public IWeldGeometry Geometry { get; set; }

		public WeldLinePlacemet Placement { get; set; }

		/// <summary>
		/// A weld made from the update parameters: a new weld that its command then sets up.
		/// </summary>
		public static IWeld Create(WeldUpdateParam newWeldParam)
		{
			return new Weld();
		}

		/// <summary>
		/// A weld of the same kind, size, placement and lines between the same parts.
		/// </summary>
		public virtual IWeld Clone()
		{
			var clone = new Weld();
			CopyTo(clone);
			return clone;
		}

		protected void CopyTo(Weld clone)
		{
			clone.Id = Id;
			clone.OCSId = OCSId;
			clone.Name = Name;
			clone.OperationId = OperationId;
			clone.LCS = LCS;
			clone.Material = Material;
			clone.WeldType = WeldType;
			clone.Size = Size;
			clone.Placement = Placement;
			foreach (var part in ConnectedParts)
			{
				clone.ConnectedParts.Add(part);
			}

			if (Geometry != null)
			{
				clone.Geometry = new WeldGeometry { Line1 = Geometry.Line1, Line2 = Geometry.Line2, RelatedPltEdge = Geometry.RelatedPltEdge };
			}
		}
	}
}

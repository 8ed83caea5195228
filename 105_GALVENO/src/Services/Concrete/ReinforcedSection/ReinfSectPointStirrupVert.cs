using System.Linq;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A point at a vertex of one of the section's stirrups.
	/// </summary>
	public class ReinfSectPointStirrupVert : ReinfSectPointBase
	{
		public ReinfSectPointStirrupVert(int stirrupID, int vertexInx)
		{
			this.StirrupID = stirrupID;
			this.VertexInx = vertexInx;
		}

		public int StirrupID { get; set; }

		public int VertexInx { get; set; }

		/// <inheritdoc/>
		public override Point OutPoint
		{
			get
			{
				var shear = this.Section?.ShearReinf;
				var stirrup = shear?.Stirrups.FirstOrDefault(s => s.Id == this.StirrupID);
				var line = stirrup == null ? null : shear.CreateStirrupShape(stirrup, false);
				if (line == null || this.VertexInx < 0 || this.VertexInx > line.Segments.Count)
				{
					return new Point(double.NaN, double.NaN);
				}

				return this.VertexInx == 0 ? line.StartPoint : line.Segments[this.VertexInx - 1].EndPoint;
			}
		}
	}
}

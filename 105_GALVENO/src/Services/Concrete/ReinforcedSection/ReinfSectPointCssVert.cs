using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A point given from a vertex of a component's outline (IdOpening below 1) or of one of its
	/// openings (IdOpening is the opening's number, from 1, as the editors show it and the covers
	/// take it): the entered point is the offset from that vertex.
	/// </summary>
	public class ReinfSectPointCssVert : ReinfSectPointBase
	{
		public ReinfSectPointCssVert(int idComponent, int idOpening, int indexVertex, Point inpPoint)
		{
			this.IdComponent = idComponent;
			this.IdOpening = idOpening;
			this.IndexVertex = indexVertex;
			this.InpPoint = inpPoint;
		}

		public int IdComponent { get; set; }

		public int IdOpening { get; set; }

		public int IndexVertex { get; set; }

		/// <summary>Gets or sets the entered point: the offset from the vertex.</summary>
		public Point InpPoint { get; set; }

		/// <inheritdoc/>
		public override Point OutPoint
		{
			get
			{
				var region = this.Section?.CrossSection?.Components.FirstOrDefault(c => c.Id == this.IdComponent)?.Geometry;
				IPolyLine2D line = this.IdOpening < 1 ? region?.Outline
					: region?.Openings != null && this.IdOpening <= region.Openings.Count ? region.Openings[this.IdOpening - 1] : null;
				if (line == null || this.IndexVertex < 0 || this.IndexVertex > line.Segments.Count)
				{
					return this.InpPoint;
				}

				Point vertex = this.IndexVertex == 0 ? line.StartPoint : line.Segments[this.IndexVertex - 1].EndPoint;
				return new Point(vertex.X + this.InpPoint.X, vertex.Y + this.InpPoint.Y);
			}
		}
	}
}

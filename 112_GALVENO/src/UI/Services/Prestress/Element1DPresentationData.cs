/*
 * Holds placement values for drawing a one-dimensional element, with the end coordinate derived
 * from start, length and the horizontal sign.
 */
using GALVENO.UI.Services.Prestress;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
	internal class Element1DPresentationData
	{
		IList<double> edges = new List<double>();

		public Element1DPresentationData()
		{
			StartPoint = 0;
			HorizontalOrientation = 1;
			VerticalOrientation = 1;
			ExcentricityStart = 0;
			ExcentricityEnd = 0;
			Length = 0;
		}

		public double StartPoint { get; set; }
		public int HorizontalOrientation { get; set; }
		public int VerticalOrientation { get; set; }
		/// <summary>
		/// Exposes the single list created with the object and has no setter, so callers fill it in
		/// place.
		/// </summary>
		public IList<double> Edges { get { return edges; } }

		public double ExcentricityStart { get; set; }
		public double ExcentricityEnd { get; set; }

		public double Length { get; set; }
		/// <summary>
		/// Horizontal orientation acts as a sign: for example, start 2, length 5 and orientation -1
		/// give an end of -3.
		/// </summary>
		public double EndPoint { get { return StartPoint + (Length * HorizontalOrientation); } }
	}
}

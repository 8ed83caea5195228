using System.Collections.Generic;
using System.Windows.Media;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// One element at the centre of an averaging ellipse, with the elements that lie inside the
	/// ellipse and the ellipse itself (radii and its placement matrix).
	/// </summary>
	internal class StrainCentre
	{
		public ElementWithMainValues Element { get; }

		public IList<ElementData> SurroundingElements { get; }

		public double Radius { get; }

		public double MinorRadius { get; }

		public Matrix TranslateRotateMatrix { get; }

		public StrainCentre(ElementWithMainValues element, IList<ElementData> surroundingElements, double radius, double minorRadius, Matrix translateRotateMatrix)
		{
			Element = element;
			SurroundingElements = surroundingElements;
			Radius = radius;
			MinorRadius = minorRadius;
			TranslateRotateMatrix = translateRotateMatrix;
		}
	}
}

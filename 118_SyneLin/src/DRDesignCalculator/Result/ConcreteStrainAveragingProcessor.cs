using CI.Geometry3D;
using SyneLin.DRDesignCalculator.DesignSoftware;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignCalculator.Result
{
	public class ConcreteStrainAveragingProcessor
	{
		/// <summary>
		/// Result values from calculation
		/// </summary>
		private readonly IEnumerable<ResultElement2D> ResultValues;

		/// <summary>
		/// Result values from calculation used for main values
		/// </summary>
		private readonly IEnumerable<ResultElement2D> ResultValuesForMain;

		/// <summary>
		/// Mapping to analytical model node IDs
		/// </summary>
		private readonly IDictionary<int, IPoint3D> MappedNodes;

		/// <summary>
		/// Mapping to analytical model point IDs
		/// </summary>
		private readonly IDictionary<int, IPoint3D> MappedPoints;

		/// <summary>
		/// Number of value types
		/// </summary>
		private int ValuesInx;

		/// <summary>
		/// Minimal stress of concrete
		/// </summary>
		public ResultElement2DNode MinValue { get; private set; }

		/// <summary>
		/// Maximal stress of concrete
		/// </summary>
		public ResultElement2DNode MaxValue { get; private set; }

		/// <summary>
		/// Central points for each concrete element
		/// </summary>
		private IDictionary<int, Point> CentrePointsDictionary { get; set; }

		/// <summary>
		/// Radius for averaging
		/// </summary>
		public double RadiusOfAveraging { get; }

		/// <summary>
		/// Limit strain for averaging 
		/// </summary>
		public double LimitStrainForAveraging { get; }

		public double MinimalRatioOfEllipseRadiuses { get; }

		public ConcreteStrainAveragingProcessor(IEnumerable<ResultElement2D> values, IEnumerable<ResultElement2D> valuesForMain,
		  IDictionary<int, IPoint3D> mappedNodes, IDictionary<int, IPoint3D> mappedPoints, double radiusOfAveraging, double minimalRatioOfEllipseRadiuses)
		{
			this.ResultValues = values;
			this.ResultValuesForMain = valuesForMain;
			this.MappedNodes = mappedNodes;
			this.MappedPoints = mappedPoints;
			this.RadiusOfAveraging = radiusOfAveraging;
			this.MinimalRatioOfEllipseRadiuses = minimalRatioOfEllipseRadiuses;

			// Fixed in the constructor. This class never reads it.
			this.LimitStrainForAveraging = -0.002;
		}

		/// <summary>
		/// Main method for averaging process
		/// </summary>
		public void AverageStrainValues()
		{
			ResultElement2DNode minValue, maxValue;
			// Both calls write to the same outputs, so only the ResultValues extremes remain.
			this.ResultValuesForMain.GetMinMaxValues(out minValue, out maxValue);
			this.ResultValues.GetMinMaxValues(out minValue, out maxValue);

			//Set extreme values (minimal and maximal)
			this.MinValue = minValue;
			this.MaxValue = maxValue;

			// Must run before the state lists are built, because their value arrays are sized from
			// ValuesInx.
			this.SetValuesInx();
			// Centre points must exist before CreateActualState and CreateCentreState look them up
			// by element Id.
			this.SetCentrePoints();

			//Create list of elements with their centre points and main values
			IList<ElementWithMainValues> elementsWithMainValues = this.CreateActualState();

			//Find surrounding elements within the ellipse of each element
			IList<StrainCentre> centreStates = this.CreateCentreState(elementsWithMainValues);

			//Set new average values for each element
			this.AverageConcreteStrain(centreStates);

			//Save all results to the original structure
			this.SaveResultsIntoTable(centreStates);
		}

		/// <summary>
		/// Sets number of data values
		/// </summary>
		private void SetValuesInx()
		{
			// Throws if ResultValues is empty or the first element has no nodes.
			var firstValueNode = this.ResultValues.FirstOrDefault().Nodes.FirstOrDefault();

			// Counts value slots up to the first exact zero in the first node. There is no upper
			// bound, so the first node must contain a zero somewhere.
			for (int valInx = 0; true; valInx++)
			{
				if (firstValueNode[valInx] == 0)
				{
					this.ValuesInx = valInx;
					return;
				}
			}
		}

		/// <summary>
		/// Set central points for all elements in input
		/// </summary>
		private void SetCentrePoints()
		{
			var tempDict = new Dictionary<int, Point>();

			foreach (var resultElement in this.ResultValues)
			{
				// Add throws on a duplicate element Id.
				tempDict.Add(resultElement.Element.Id, resultElement.Element.GetCentrePoint(this.MappedNodes, this.MappedPoints));
			}

			this.CentrePointsDictionary = tempDict;
		}

		/// <summary>
		/// Creates list of elements with centre points and main values
		/// </summary>
		/// <returns>List of elements with main values</returns>
		private IList<ElementWithMainValues> CreateActualState()
		{
			var returnList = new List<ElementWithMainValues>();

			foreach (var mainResult in this.ResultValuesForMain)
			{
				ResultElement2DNode firstNode = mainResult.Nodes[0];
				// Indices 5, 6 and 7 of the first node are read as the two principal values and
				// the angle. Only the first node of each element is used.
				MainValues mainValues = new MainValues(firstNode[5], firstNode[6], firstNode[7]);

				returnList.Add(new ElementWithMainValues(mainResult.Element.Id,
				  this.CentrePointsDictionary[mainResult.Element.Id],
				  mainResult.Element.GetArea(this.MappedNodes, this.MappedPoints), 1d,
				  mainValues, this.ValuesInx + 1));
			}

			return returnList;
		}

		/// <summary>
		/// Create new list with the list of elements in ellipse area and coresponding values
		/// </summary>
		/// <param name="input">List of elements with main values</param>
		/// <returns>List of centres with corresponding surrounding elements</returns>
		private List<StrainCentre> CreateCentreState(IList<ElementWithMainValues> input)
		{
			var returnList = new List<StrainCentre>();

			foreach (var actState in input)
			{
				double radius = this.RadiusOfAveraging;
				double ratio = this.GetRatioOfEllipseRadiuses(actState);
				double minorRadius = radius * ratio;

				//Rotation of the ellipse and moving to the centre of the element
				var transleteRotateMatrix = new Matrix();
				// The extra 90 degrees turns the major radius from the principal angle onto its
				// perpendicular. The ellipse therefore stretches across the first principal
				// direction.
				transleteRotateMatrix.Rotate(90d + actState.MainValues.Angle);
				transleteRotateMatrix.OffsetX = actState.CentrePoint.X;
				transleteRotateMatrix.OffsetY = actState.CentrePoint.Y;

				//Filters the list of the elements which lie within the ellipse
				var tempShellList = new List<ElementData>();

				foreach (ResultElement2D concreteElementRes in this.ResultValues)
				{
					// The centre element is excluded, so its own value never enters its average.
					if (concreteElementRes.Element.Id != actState.Id)
					{
						var nextElementCentre = this.CentrePointsDictionary[concreteElementRes.Element.Id];

						if (this.CheckIfIsInTheRange(transleteRotateMatrix, radius, minorRadius, nextElementCentre, out double kappa))
						{
							tempShellList.Add(new ElementData(concreteElementRes.Element.Id, nextElementCentre, concreteElementRes.Element.GetArea(this.MappedNodes, this.MappedPoints), kappa, this.ValuesInx + 1));
						}
					}
				}

				returnList.Add(new StrainCentre(actState, tempShellList, radius, minorRadius, transleteRotateMatrix));
			}

			// Neighbour values are copied from the first node of each result element, before any
			// averaging writes back.
			this.SetValuesToSurroundingElements(returnList);

			return returnList;
		}

		/// <summary>
		/// Calculates ratio of ellipse radiuses from main values of element
		/// </summary>
		/// <param name="element">Element with main values</param>
		/// <returns>Ratio of minor and major radius of ellipse</returns>
		private double GetRatioOfEllipseRadiuses(ElementWithMainValues element)
		{
			float maxMainValue = Math.Max(element.MainValues.Main1, element.MainValues.Main2);
			float minMainValue = Math.Min(element.MainValues.Main1, element.MainValues.Main2);

			// When the larger principal value is close to zero, the ellipse falls back to a
			// circle. Ratios with opposite signs are clamped to 0 on the next line.
			double ratio = Math.Abs(maxMainValue) > 1e-09f ? minMainValue / maxMainValue : 1d;
			double limitedRatio = Math.Min(1d, Math.Max(0d, ratio));

			// Maps the clamped ratio linearly onto [MinimalRatioOfEllipseRadiuses, 1]. Example:
			// with a minimum of 0.3 and a ratio of 0.5, the result is 0.3 + 0.7·0.5 = 0.65.
			return this.MinimalRatioOfEllipseRadiuses + (1d - this.MinimalRatioOfEllipseRadiuses) * limitedRatio;
		}

		/// <summary>
		/// Copies result values into surrounding elements
		/// </summary>
		/// <param name="centreState">List of centres with surrounding elements</param>
		private void SetValuesToSurroundingElements(IList<StrainCentre> centreState)
		{
			foreach (var quadElementCentreState in centreState)
			{
				var centreResultElement = this.ResultValues.FirstOrDefault(c => c.Element.Id == quadElementCentreState.Element.Id);

				for (int valInx = 0; valInx < this.ValuesInx; valInx++)
				{
					quadElementCentreState.Element.Values[valInx] = centreResultElement.Nodes[0][valInx];
				}

				foreach (var surroundingElement in quadElementCentreState.SurroundingElements)
				{
					var resultElement = this.ResultValues.FirstOrDefault(c => c.Element.Id == surroundingElement.Id);

					for (int valInx = 0; valInx < this.ValuesInx; valInx++)
					{
						surroundingElement.Values[valInx] = resultElement.Nodes[0][valInx];
					}
				}
			}
		}

		/// <summary>
		/// Final averaging process
		/// </summary>
		/// <param name="input">List of centres with surrounding elements</param>
		private void AverageConcreteStrain(IList<StrainCentre> input)
		{
			foreach (var groupedCentreState in input)
			{
				// An element with no neighbours inside its ellipse keeps a zero correction and
				// therefore its original values.
				if (groupedCentreState.SurroundingElements.Count != 0)
				{
					// Only the indices before the first zero value are averaged. This count comes
					// from SetValuesInx.
					for (int valInx = 0; valInx < this.ValuesInx; valInx++)
					{
						double allNumerator = 0d;
						double allDenominator = 0d;

						foreach (var surroundingElement in groupedCentreState.SurroundingElements)
						{
							double numerator = surroundingElement.Area * surroundingElement.Kappa * surroundingElement.Values[valInx];
							double denominator = surroundingElement.Area * surroundingElement.Kappa;

							allNumerator += numerator;
							allDenominator += denominator;
						}

						// The surrounding list is never empty here, but all kappas can still be 0
						// when every neighbour lies exactly on the boundary. The result is then
						// NaN.
						float avg = (float)(allNumerator / allDenominator);

						// Only the difference is stored. SaveResultsIntoTable adds it back, so
						// that step must read the same Values as this one.
						groupedCentreState.Element.Corrections[valInx] = avg - groupedCentreState.Element.Values[valInx];
					}
				}
			}
		}

		/// <summary>
		/// Save all new average values into input collection
		/// </summary>
		/// <param name="input">List with average values</param>
		private void SaveResultsIntoTable(IList<StrainCentre> input)
		{
			foreach (var focusGroup in input)
			{
				var resultFromTable = this.ResultValues.FirstOrDefault(c => c.Element.Id == focusGroup.Element.Id);

				for (int valTypeInx = 0; valTypeInx < this.ValuesInx; valTypeInx++)
				{
					// Every node of the element receives the same averaged value.
					foreach (ResultElement2DNode focusGroupResult in resultFromTable.Nodes)
					{
						float newValue = focusGroup.Element.Values[valTypeInx] + focusGroup.Element.Corrections[valTypeInx];
						focusGroupResult[valTypeInx] = newValue;
					}
				}
			}
		}

		/// <summary>
		/// Check if element is within the range of ellipse and calculates modification coeficient
		/// </summary>
		/// <param name="TransleteRotateMatrix">Matrix for affine transformation</param>
		/// <param name="Radius">Major radius of ellipse</param>
		/// <param name="MinorRadius">Minor radius of ellipse</param>
		/// <param name="testPoint">Test point for ellipse transformation</param>
		/// <param name="kappa">Modification coefitient for kappa averaging, number between 0.0 - 1.0</param>
		/// <returns>True if the point lies within the ellipse</returns>
		private bool CheckIfIsInTheRange(Matrix TransleteRotateMatrix, double Radius, double MinorRadius, Point testPoint, out double kappa)
		{
			//We know that ellipse is centred 0,0, so we need to move all surounding elements
			TransleteRotateMatrix.Invert();
			// Matrix is a struct passed by value, so Invert only changes this copy. The caller's
			// matrix stays a forward transform for every neighbour that is tested.
			var tstPoint = TransleteRotateMatrix.Transform(testPoint);

			var lenght = System.Math.Sqrt(tstPoint.X * tstPoint.X + tstPoint.Y * tstPoint.Y);
			var ellipseRadius = Radius;

			// A point at the ellipse centre has no direction, so the major radius is kept there. A
			// zero radius here would give NaN from the division.
			if (System.Math.Abs(lenght) > 1e-9)
			{
				double invLenghtY = tstPoint.Y / lenght;
				double invLenghtX = tstPoint.X / lenght;

				// Radius of the ellipse in the direction of the transformed point, from the polar
				// form ab / sqrt((a·sinθ)^2 + (b·cosθ)^2). The major radius lies along the local X
				// axis and the minor radius along Y. Example: with Radius 2 and MinorRadius 1, a
				// point straight along Y gives 1 and a point straight along X gives 2.
				ellipseRadius = Radius * MinorRadius / System.Math.Sqrt(System.Math.Pow(Radius * invLenghtY, 2) + System.Math.Pow(MinorRadius * invLenghtX, 2));
			}

			// The small tolerance keeps points lying exactly on the boundary inside, so they enter
			// with kappa close to 0.
			if (lenght <= ellipseRadius + 1e-10)
			{
				// Weight falls from 1 at the centre to 0 on the boundary, following 1 - (r/R)^2.
				// Example: a neighbour halfway to the ellipse edge gets kappa 0.75.
				kappa = -1 * System.Math.Pow(lenght / ellipseRadius, 2) + 1;
				return true;
			}

			kappa = 0d;
			return false;
		}
	}
}

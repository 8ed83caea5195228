/*
 * Draws the reinforcement volume from a nonlinear topology optimization as red lines across a 2D
 * scene, one line per element and direction. The drawing method first gathers each element's
 * positive stress per direction from the poly-curve results, then reads the element volumes and
 * keeps only those backed by positive stress and above a threshold. The kept volumes set the line
 * widths after rescaling between the smallest and largest kept volume. Helpers pick a tension or
 * compression value and place a cross mark at a transformed point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using GALVENO.PresentationStrategy;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		public static void DrawDesignNonlinearTopoReinforcementVolume(
		  Scene2D scene, IDRModel2D model, DRDResultTopoNonlinearOptimization result,
		  IList<MemberPart2D> parts, IList<int> densityIndexes, Matrix matrix, bool onlyCheckedParts,
		  double scale, out Scene2D sceneLegend)
		{
			// The legend output is set to null here and never assigned again.
			sceneLegend = null;
			if (scene == null) return;
			if (model == null || parts == null) return;
			if (result == null) return;

			Dictionary<int, IPoint3D> CI_Points = result.Model.Vertices.ToDictionary(x => x.Index, x => x.Position);
			double settedMaxValue = result.Model.Settings.MaxValue;
			// Volumes under 10% of the configured maximum are later zeroed and not drawn.
			double minReinforcementLimit = settedMaxValue * 0.1;
			double volumeMax = double.NegativeInfinity;
			double volumeMin = double.PositiveInfinity;

			var parts2Draw = parts;
			if (onlyCheckedParts) parts2Draw = parts.Where(part => part.Checked).ToList();

			int count = result.DirectionsCount;
			List<Vector> directions = new List<Vector>();
			if (count > 0)
			{
				// Directions are spread evenly over half a turn, since a line covers both senses;
				// for example, 4 directions give angles of 0, 45, 90 and 135 degrees.
				double step = Math.PI / count;
				for (int i = 0; i < count; i++)
				{
					double angle = step * i;
					Vector vec = new Vector(Math.Cos(angle), Math.Sin(angle));
					if (matrix != Matrix.Identity) vec = Vector.Multiply(vec, matrix);
					directions.Add(vec);
				}
			}

			double maxHorizontal = double.NaN;
		   // Each entry holds the element's transformed point, its length from
		   // CalcVolumeBackGround and its per-direction kept volumes.
		   List<Tuple<Point, double, List<float>>> list = new List<Tuple<Point, double, List<float>>>();
			Point ptO = new Point();
			foreach (var part in parts2Draw)
			{
				foreach (int densityIndex in densityIndexes)
				{
					Dictionary<int, IList<float>> minStrengths = new Dictionary<int, IList<float>>();
					foreach (var item in result.GetResultsWholeWholePolyCurve(part, densityIndex))
					{
						List<float> values = new List<float>();
						foreach (var nodeIter in item.Nodes)
						{
							var node = nodeIter as ResultReinforcementStressesElement2DNode;
							bool isFirst = values.Count == 0;
							for (int j = 0; j < count; j++)
							{
								float value = node.GetStress(j);
								if (isFirst) values.Add(Math.Max(value, 0f));
								else values[j] = Math.Max(value, Math.Max(values[j], 0f));
							}
						}
						minStrengths.Add(item.Element.Id, values);
					}

					foreach (var item in result.GetResultWholeElements(part, densityIndex))
					{
					   var val = CalcVolumeBackGround(item.Element, result.Model.Elements, CI_Points, ref ptO);
						// maxHorizontal starts as NaN so the first element's length seeds it.
						if (double.IsNaN(maxHorizontal)) maxHorizontal = val.Item2;
						else maxHorizontal = Math.Max(maxHorizontal, val.Item2);
						if (!matrix.IsIdentity) ptO = Point.Multiply(ptO, matrix);

						IList<float> vls = null;
						if (minStrengths.ContainsKey(item.Element.Id)) minStrengths.TryGetValue(item.Element.Id, out vls);
						else
						{
							vls = new List<float>();
							for (int i1 = 0; i1 < count; i1++)
								vls.Add(0f);
						}

						var resultReinforcementVolumeElement2D = item as ResultReinforcementVolumeElement2D;
						var val2 = new List<float>();
						for (int j = 0; j < count; j++)
						{
							var v1 = resultReinforcementVolumeElement2D.GetVolume(j);
							if (v1 < minReinforcementLimit)
							{
								val2.Add(0f);
								continue;
							}
							// A volume is drawn only where that direction carried positive stress.
							if (vls[j] <= 0f)
							{
								val2.Add(0f);
								continue;
							}
							volumeMax = Math.Max(volumeMax, v1);
							volumeMin = Math.Min(volumeMin, v1);
							val2.Add(v1);
						}
						list.Add(Tuple.Create(ptO, val.Item2, val2));
					}
				}
			}
			// Рисуем объёмная составляющая
			{

				double radius = maxHorizontal / 2;
				double step = radius / 50d;
				double range = volumeMax - volumeMin;
				double heightDiv = radius - step;
				// Guards the later division when every kept volume is the same.
				if (Helper.EqualDoubles(range, 1E-9))
				{
					range = 1;
				}

				foreach (var iter in list)
				{
					for (var i = 0; i < iter.Item3.Count(); i++)
					{
						double volume = iter.Item3[i];
						// Skips the zeroed directions.
						if (!Helper.EqualDoubles(volume, 1E-9))
						{
							var pt1 = iter.Item1 + directions[i] * (iter.Item2 / 2d);
							var pt2 = iter.Item1 + directions[i] * -(iter.Item2 / 2d);

							// Width rises linearly from step to radius before scaling; with min 2,
							// max 10, maxHorizontal 100 (radius 50, step 1) and scale 1, volume 6
							// gives (0.5 × 49 + 1) × 0.1 = 2.55.
							volume = (((volume - volumeMin) / range) * heightDiv + step) * scale / 10;
							var sceneDrwObject = DrawLine(scene, pt1, pt2, new Pen(Brushes.Red, volume), null);
						}
					}
				}
			}
		}

		private static double SelectTopoResultValue(TypeOfTopoResult typeOfTopoResult, MainValues val)
		{
			double result = 0;
			switch (typeOfTopoResult)
			{
				case TypeOfTopoResult.Tension:
					// With matching signs, tension is Max only when it is positive. With mixed
					// signs, it is Max only when Max is larger in magnitude, so Max 5 and Min -8
					// give 0.
					if (Math.Sign(val.Max) == Math.Sign(val.Min))
					{
						if (val.Max > 0d) result = val.Max;
					}
					else if (Math.Abs(val.Max) > Math.Abs(val.Min)) result = val.Max;
					break;

				case TypeOfTopoResult.Compression:
					// Compression returns Min whenever it is negative, whatever the sign of Max.
					if (Math.Sign(val.Max) == Math.Sign(val.Min))
					{
						if (val.Min < 0d) result = val.Min;
					}
					else if (val.Min < 0d) result = val.Min;
					break;

				case TypeOfTopoResult.Both:
					// A positive Max wins; otherwise the value larger in magnitude is returned.
					if (val.Max > 0f) result = val.Max;
					else if (Math.Abs(val.Max) > Math.Abs(val.Min)) result = val.Max;
					else result = val.Min;
					break;

				default:
					break;
			}
			return result;
		}

		public static void DrawPositionPoint(Scene2D scene, Point point, Matrix matrix)
		{
			double pointSize = -0.006;//субъективное значение подгонки размера
			// The mark is placed at the point after the matrix transform.
			Point ptN = Point.Multiply(point, matrix);
			// точка позиционирования 
			scene.AddMark(
				new Point(ptN.X, ptN.Y),
				Scene2D.MarkShape.Cross,
				pointSize,
				Colors.Red,
				RenderProperties.FromInt(3249));
		}
	}
}

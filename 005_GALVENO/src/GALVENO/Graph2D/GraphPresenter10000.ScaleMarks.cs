/*
 * Draws the vertical axis of a graph in the 0 to 10,000 mm presenter. DrawScaleMarks draws the
 * dashed axis line and, when the axis has no title, a unit label. It then scales the value span
 * into roughly 10 to 100, lets ComputeTickStep pick a step, and calls DrawTickLabels once above
 * and once below the origin. Lines and text go through DrawLine and DrawText, which drop anything
 * whose points lie beyond ±35970. DrawTitle places the axis title and reports whether it drew one.
 */
using System;
using System.Linq;
using System.Windows;
using App.Instances;

namespace GALVENO.Graph2D
{
	/// <summary>
	/// Graph表示処理(0～10,000mmの表示レンジに対応)
	/// </summary>
	public partial class GraphPresenter10000 : GraphPresenterBase
	{
		/// <summary>
		/// 縦軸の軸線と目盛の描画
		/// </summary>
		/// <param name="scene"></param>
		/// <param name="singleGraph"></param>
		private void DrawScaleMarks(CI.SceneDrw2D.Scene2D scene, SingleDataGraph2D10000 singleGraph)
		{
			// The axis runs at x = -4 from DisplayMax down to the negated DisplayMin, and tick
			// marks in DrawTickLabels start from this same x.
			var basePointTop = new Point(-4, singleGraph.Axis.DisplayMax);
			var basePointBottom = new Point(-4, -singleGraph.Axis.DisplayMin);
			DrawLine(scene, basePointTop, basePointBottom, DashPen);

			var txtAlgn = CI.SceneDrw2D.Scene2D.TextAlign.LEFT_CENTER;
			basePointTop.X = -6;

			double mgnf = 1.0;

			//---単位
			if (string.IsNullOrEmpty(singleGraph.Axis.Title))
			{
				// The unit label is drawn only when there is no title, using the converter at
				// magnification 1.
				if (singleGraph.Axis.Converter != null)
				{
					var unit = (string)singleGraph.Axis.Converter.Convert(mgnf, typeof(double), KeyNames.GetString(14), null);
					var text = string.Format(KeyNames.GetString(31), unit);
					DrawText(scene, text, graph.Config.TextSize, basePointTop, 0.0, txtAlgn);
				}
			}

			double range = 0.0;
			double maxAbs = Math.Max(Math.Abs(singleGraph.Axis.MaxValue), Math.Abs(singleGraph.Axis.MinValue));

			int digit = 0;
			// The span runs from the origin to whichever limit has the larger magnitude.
			range = maxAbs - singleGraph.Axis.Origin;
			bool drawTicks = true;

			//---桁合わせ
			if (range > 100.0)
			{
				// Scaling example: 3200 becomes 320 and then 32, giving digit 2. Going the other
				// way, 2.5 becomes 25, giving digit -1.
				do
				{
					range /= 10.0;
					digit++;
				} while (range >= 100.0);
			}
			else if (range > 0.0 && !(Math.Abs(range) < 1e-09))
			{
				if (range < 10.0)
				{
					do
					{
						range *= 10.0;
						digit--;
					} while (range <= 10.0);
				}
			}
			else
			{
				// A zero, negative or near-zero span leaves only the axis line and the unit label.
				drawTicks = false;
			}

			//---目盛線
			if (drawTicks)
			{
				// IEEERemainder rounds to the nearest ten, so 32 has remainder 2 and count is 3.
				int count = (int)((range - Math.IEEERemainder(range, 10.0)) / 10.0);
				double tick = count;
				double step = 0.0;
				ComputeTickStep(count, range, ref tick, ref step);
				// Continuing the example with a single graph, step 0.5 gives 10^2 × 0.5 × 10 =
				// 500.
				double interval = Math.Pow(10.0, digit) * step * 10.0;
				DrawTickLabels(scene, singleGraph, true, interval);
				DrawTickLabels(scene, singleGraph, false, interval);
			}
		}

		/// <summary>
		/// 目盛間隔の算出
		/// </summary>
		/// <param name="count">目盛の数</param>
		/// <param name="range">桁合わせ後の表示範囲</param>
		/// <param name="tick">目盛数</param>
		/// <param name="step">目盛間隔</param>
		private void ComputeTickStep(int count, double range, ref double tick, ref double step)
		{
			// With exactly one graph the steps are finer. For example, a count of 3 gives 0.5 here
			// but 1.0 below.
			if (graph.SingleGraphs.Count() == 1)
			{
				switch (count)
				{
					case 1:
					case 2:
					case 3:
						step = 0.5;
						// Only the ref tick value changes here. The step is not affected.
						if (Math.IEEERemainder(range, 10.0) > 0.5)
						{
							tick = tick + 0.5;
						}
						return;
					case 4:
					case 5:
					case 6:
					case 7:
						step = 1.0;
						return;
					default:
						step = 2.0;
						return;
				}
			}

			switch (count)
			{
				case 1:
					step = 0.5;
					if (Math.IEEERemainder(range, 10.0) > 0.5)
					{
						tick = tick + 0.5;
					}
					break;
				case 2:
				case 3:
					step = 1.0;
					break;
				case 4:
				case 5:
				case 6:
				case 7:
					step = 3.0;
					break;
				default:
					step = 5.0;
					break;
			}
		}

		/// <summary>
		/// 目盛の数値と目盛線の描画
		/// </summary>
		/// <param name="scene"></param>
		/// <param name="singleGraph"></param>
		/// <param name="isTop">原点より上側を描画するか</param>
		/// <param name="interval">目盛間隔</param>
		private void DrawTickLabels(CI.SceneDrw2D.Scene2D scene, SingleDataGraph2D10000 singleGraph, bool isTop, double interval)
		{
			double mgnf2 = 1.0;

			// Labels are scaled by the first point graph's magnification. Without one, they stay
			// at 1.
			if (singleGraph.FunctionGraphs.Any())
			{
				var functionGraph = singleGraph.FunctionGraphs.FirstOrDefault();
				if (functionGraph.Value.PointGraphs.Any())
				{
					mgnf2 = functionGraph.Value.PointGraphs.FirstOrDefault().Magnification;
				}
			}

			double value = singleGraph.Axis.Origin;
			var txtAlgn = CI.SceneDrw2D.Scene2D.TextAlign.LEFT_CENTER;
			double limit = 0.0;

			// With InvertMinValue, a negative MinValue becomes a positive lower limit.
			if (graph.Config.InvertMinValue)
			{
				limit = isTop ? singleGraph.Axis.MaxValue : -singleGraph.Axis.MinValue;
			}
			else
			{
				limit = isTop ? singleGraph.Axis.MaxValue : singleGraph.Axis.MinValue;
			}

			// Nothing is drawn when the side would need 1000 or more ticks.
			if (Math.Abs(limit - singleGraph.Axis.Origin) / interval < 1000.0)
			{
				double correct = 1.0;
				// A negative limit flips the sign of each label, so the lower side reads negative.
				if (limit < 0.0)
				{
					correct = -1.0;
				}

				// With origin 0, limit 1200 and interval 500, ticks are drawn at 0, 500 and 1000.
				// The limit itself gets no tick.
				while (value < Math.Abs(limit))
				{
					// The lower side mirrors each value below the origin.
					double y = isTop
						? (value - singleGraph.Axis.Origin) * singleGraph.Axis.Magnification * singleGraph.Axis.Scale
						: (-value - singleGraph.Axis.Origin) * singleGraph.Axis.Magnification * singleGraph.Axis.Scale;
					var labelPoint = new Point(-5.5, y);

					// A null converter yields null text. DrawText then skips the label, but the
					// tick line is still drawn.
					var text = (string)singleGraph.Axis.Converter?.Convert(mgnf2 * correct * value, typeof(double), singleGraph.Axis.ConverterParameter, null);
					DrawText(scene, text, graph.Config.TextSize, labelPoint, 0.0, txtAlgn);

					var pt1 = new Point(-4.0, labelPoint.Y);
					var pt2 = new Point(-5.3, labelPoint.Y);
					DrawLine(scene, pt1, pt2, DashPen);

					value += interval;
				}
			}
		}

		#region Helper関数

		/// <summary>
		/// 線描画ラッパー(描画範囲外の点は描画しない)
		/// </summary>
		/// <param name="scene"></param>
		private void DrawLine(CI.SceneDrw2D.Scene2D scene, Point startPoint, Point endPoint, CI.SceneDrw2D.Scene2D.Pen pen = null)
		{
			// The whole line is dropped if either endpoint is out of range. It is not clipped.
			if (IsOutOfRange(startPoint))
			{
				return;
			}

			if (IsOutOfRange(endPoint))
			{
				return;
			}

			scene.DrawLine(startPoint, endPoint, pen, null);
		}

		/// <summary>
		/// 描画範囲外の点かどうか
		/// </summary>
		private bool IsOutOfRange(Point point)
		{
			// Exactly ±35970 still counts as in range.
			if (point.X < -35970 || point.Y < -35970)
			{
				return true;
			}

			if (point.X > 35970 || point.Y > 35970)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 単一グラフのタイトル表示処理
		/// </summary>
		/// <param name="scene"></param>
		private bool DrawTitle(CI.SceneDrw2D.Scene2D scene, SingleDataGraph2D10000 singleGraph)
		{
			// タイトルが無ければ描画しない
			if (string.IsNullOrEmpty(singleGraph.Axis.Title))
			{
				return false;
			}

			var txtAlgn = CI.SceneDrw2D.Scene2D.TextAlign.LEFT_BOTTOM;
			var pointtarget = new Point(0,0);
			pointtarget.X = -5.0;
			// The title uses a fixed text size rather than Config.TextSize.
			DrawText(scene, singleGraph.Axis.Title, -0.0035, pointtarget, 0.0, txtAlgn);

			return true;
		}

		/// <summary>
		/// 文言描画ラッパー
		/// </summary>
		/// <param name="scene"></param>
		private void DrawText(CI.SceneDrw2D.Scene2D scene, string str
			, double textSize
			, Point basePoint
			, double deg
			, CI.SceneDrw2D.Scene2D.TextAlign txtAlg)
		{
			// Null strings are skipped silently. This is what lets a missing converter drop only
			// the label.
			if (str == null)
			{
				return;
			}

			if (IsOutOfRange(basePoint))
			{
				return;
			}

			scene.DrawString(str, textSize, basePoint, deg, txtAlg, null, null);
		}

		#endregion
	}
}

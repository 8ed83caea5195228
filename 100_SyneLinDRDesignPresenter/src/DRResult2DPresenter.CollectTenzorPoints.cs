/*
 * Turns the 2D results of one result case into tensor data: each result node gets a position and
 * one or two value/angle pairs. Each member part across the scenes is queried once, its result
 * elements are gathered, and each scene records which analysis members it shows. Every node's
 * entry then goes into the returned list and into centerPointsT under each scene showing its
 * member. maxVal tracks the largest first item from GetMainValuesOnPosition, and plusPoint is
 * threaded through those calls by ref.
 */
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignPresenter
{
	#region DRResult2DPresenter

	public static partial class DRResult2DPresenter
	{
		internal static IList<KeyValuePair<Point, IList<TenzorData>>> CollectTenzorPoints(IDictionary<Scene2D, IList<MemberPart2D>> mapScene2D, IDRDResultNonLinear result, int resultCaseIndex, int tensIndex, IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> centerPointsT, Matrix matrix, bool useOnlyDRelements, out double maxVal)
		{
			// NaN means no value yet; it stays NaN when no result node is visited.
			maxVal = double.NaN;
			// Distinct means a part shown in several scenes is queried only once; the links back
			// to scenes are restored below by searching mapScene2D.
			IEnumerable<MemberPart2D> allMemberPart2D = mapScene2D.SelectMany(p => p.Value).Distinct();
            if (useOnlyDRelements)
      		         {
				allMemberPart2D = allMemberPart2D.Where(mp => mp.Member is AnalysisModel.IFemElement2D).ToList();
			}


			List<ResultElement2D> resultElements2D = new List<ResultElement2D>();
			IDictionary<Scene2D, IList<AnalysisModel.IAnalysisElemBase>> mapScene2DAnalysis = new Dictionary<Scene2D, IList<AnalysisModel.IAnalysisElemBase>>();
			foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> sceneMemberPart2D in mapScene2D)
			{
				mapScene2DAnalysis.Add(sceneMemberPart2D.Key, new List<AnalysisModel.IAnalysisElemBase>());
				// centerPointsT is filled in place; every scene of mapScene2D gets a list here,
				// even one that ends up empty.
				centerPointsT.Add(sceneMemberPart2D.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
			}

			foreach (MemberPart2D item in allMemberPart2D)
			{
				IEnumerable<ResultElement2D> resultElem2D = result.GetResultElem2D(item, resultCaseIndex);
				if (resultElem2D != null)
				{
					resultElements2D.AddRange(resultElem2D);
				}
				// These are all scenes whose list holds this part, so each of them receives the
				// part's analysis members.
				var sceneMemberPart2D = mapScene2D.Where(kv => kv.Value.Contains(item));
				
				foreach (ResultElement2D resultElement in resultElem2D ?? Enumerable.Empty<ResultElement2D>())
				{
		
					foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> scene2D in sceneMemberPart2D)
					{
						mapScene2DAnalysis[scene2D.Key].Add(resultElement.Member);
					}
				}
			}
			// Model.Points is keyed by its own keys and Vertices by Id; dictVertex serves poly
			// nodes flagged IsPoly, and dict3DVertex feeds GetMainValuesOnPosition.
			var dictVertex = result.Model.Points.ToDictionary(kv => kv.Key, kv => new Point(kv.Value.X, kv.Value.Y));
			var dictVertexA = result.Model.Vertices.ToDictionary(vx => vx.Id, vx => new Point(vx.X, vx.Y));
			var dict3DVertex = result.Model.Vertices.ToDictionary(vx => vx.Id, vx => (IPoint3D)vx);

			var res = new List<KeyValuePair<Point, IList<TenzorData>>>();

			Point plusPoint = default(Point);

			foreach (ResultElement2D element in resultElements2D)
			{
				IList<Point> points = GetElementPoints(element.Member, dictVertex, dictVertexA);
				foreach (ResultElement2DNode resultElement in element.Members)
				{
					if (resultElement != null)
					{
						int vertexId = resultElement.VertexId;
						// This stays (0,0) when the member is neither element kind.
						Point plusCenterPoint = default(Point);
						AnalysisModel.IFemElement2D analysisMember = element.Member as AnalysisModel.IFemElement2D;
						if (analysisMember != null)
						{
							// The node position is the element point at the vertex's index in the
							// element, so points must follow the element's vertex order.
							plusCenterPoint = points[analysisMember.IndexOf(vertexId)];
						}
						else
						{
							AnalysisModel.IFemElement2DPoly finiteElement2DPoly = element.Member as AnalysisModel.IFemElement2DPoly;

							if (finiteElement2DPoly != null)
							{
								if (resultElement.IsPoly)
								{
									plusCenterPoint = dictVertex[vertexId];
								}
								else
								{
									// First throws when the vertex is not among PointIds.
									plusCenterPoint = points[finiteElement2DPoly.PointIds.IndexOf(finiteElement2DPoly.PointIds.First(p => p == vertexId))];
								}
							}
						}
						MainValues mainValues = new MainValues(resultElement.GetValue(5), resultElement.GetValue(6), resultElement.GetValue(7));
						// plusPoint is passed by ref and shared by all nodes, so each call sees
						// what the previous one left.
						var t = GetMainValuesOnPosition(element.Member, result.Model.Points, dict3DVertex, ref plusPoint);

						// The first node seeds maxVal, and later nodes keep the maximum.
						if (double.IsNaN(maxVal))
						{
							maxVal = t.Item1;
						}
						else
						{
							maxVal = Math.Max(maxVal,t.Item1);
						}

						if (!matrix.IsIdentity)
						{
							// Only the position is transformed; the angles are left as computed.
							plusCenterPoint = matrix.Transform(plusCenterPoint);
						}

						KeyValuePair<Point, IList<TenzorData>> tenzorPoint;
						// A tensIndex of 0 keeps only the first pair and 1 only the second; any
						// other value keeps both, so tensIndex -1 gives two TenzorData per point.
						if (tensIndex < 0 || tensIndex > 1)
						{
							List<TenzorData> tenzors = new List<TenzorData>();
							tenzors.Add(new TenzorData(mainValues.Value1, (double)GetTenzorAngle(mainValues.Angle1)));
							tenzors.Add(new TenzorData(mainValues.Value2, (double)GetTenzorAngle(mainValues.Angle2)));
							tenzorPoint = new KeyValuePair<Point, IList<TenzorData>>(plusCenterPoint, tenzors);
							res.Add(tenzorPoint);
						}
						else
						{
							List<TenzorData> tenzors = new List<TenzorData>();
							tenzors.Add((tensIndex == 0) ? new TenzorData(mainValues.Value1, (double)GetTenzorAngle(mainValues.Angle1)) : new TenzorData(mainValues.Value2, (double)GetTenzorAngle(mainValues.Angle2)));
							tenzorPoint = new KeyValuePair<Point, IList<TenzorData>>(plusCenterPoint, tenzors);
							res.Add(tenzorPoint);
						}

						foreach (KeyValuePair<Scene2D, IList<AnalysisModel.IAnalysisElemBase>> point in mapScene2DAnalysis)
						{
							// The same entry goes to every scene that shows this analysis member,
							// so a shared member appears in each of those scene lists as well as
							// once in res.
							if (point.Value.Contains(element.Member))
								centerPointsT[point.Key].Add(tenzorPoint);
						}
					}
				}
			}

			return res;
		}
	}
	#endregion
}

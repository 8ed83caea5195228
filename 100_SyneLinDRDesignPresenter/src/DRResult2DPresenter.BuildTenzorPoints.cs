/*
 * Builds tensor glyph points for a 2D result view. Each distinct member part is analyzed for one
 * load case, optionally only parts containing a strain gauge. The resulting elements are mapped
 * back to every scene listing that part. For each element, the principal values at its first node
 * become a point at the element's local symmetric coordinate, transformed if needed. Points are
 * returned as one flat list and also added to per-scene lists in the caller's scenePoints, while
 * minCoordinate reports the smallest first symmetric coordinate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		internal static IList<KeyValuePair<Point, IList<TenzorData>>> BuildTenzorPoints(IDictionary<Scene2D, IList<MemberPart2D>> memberParts, IDRDResultNonLinear result, int loadIndex, int tenzorMode, IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> scenePoints, Matrix transform, bool filterParts, out double minCoordinate)
		{
			// NaN means no point has been seen yet; it stays NaN if no result element has a node.
			minCoordinate = double.NaN;

			// Distinct makes a part shown in several scenes get analyzed only once.
			IEnumerable<MemberPart2D> allParts = memberParts
				.SelectMany(sceneParts => sceneParts.Value)
				.Distinct();

			IEnumerable<MemberPart2D> selectedParts = allParts;

			if (filterParts)
			{
				selectedParts = allParts.Where(part => part.ContainsStrainGauge).ToList();
			}

			List<ResultElement2D> resultElements = new List<ResultElement2D>();

			IDictionary<Scene2D, IList<IAnalysisElemBase>> sceneElements = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();

			foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> sceneParts in memberParts)
			{
				sceneElements.Add(sceneParts.Key, new List<IAnalysisElemBase>());
				// Entries are created with Add, so scenePoints should not already hold these scene
				// keys.
				scenePoints.Add(sceneParts.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
			}

			foreach (MemberPart2D part in selectedParts)
			{
				IList<ResultElement2D> elementResults = result.AnalyzeElement(part, loadIndex);

				if (elementResults != null)
				{
					resultElements.AddRange(elementResults);
				}

				// Every scene whose list contains this part receives all of its analyzed elements.
				IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> partScenes = memberParts.Where(sceneParts => sceneParts.Value.Contains(part));

				foreach (ResultElement2D resultElement in elementResults ?? Enumerable.Empty<ResultElement2D>())
				{
					foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> sceneParts in partScenes)
					{
						sceneElements[sceneParts.Key].Add(resultElement.Element);
					}
				}
			}

			ResultElement2DNode firstNode, secondNode;

			resultElements.GetLimitStressGradientMatrix(out firstNode, out secondNode);

			// Maps vertex index to position, which the element needs to compute its local
			// symmetric coordinate.
			Dictionary<int, IPoint3D> vertices = result.AnalysisModel.GetVertices().ToDictionary(vertex => vertex.Index, vertex => vertex.Position);

			IList<KeyValuePair<Point, IList<TenzorData>>> tenzorPoints = new List<KeyValuePair<Point, IList<TenzorData>>>();

			foreach (ResultElement2D resultElement in resultElements)
			{
				// Only the first node of each element is drawn, and elements without nodes produce
				// no point.
				ResultElement2DNode node = resultElement.Nodes.FirstOrDefault();

				if (node != null)
				{
					int vertexIndex = node.ResultVertex.Index;

					MainValues mainValues = new MainValues(
						node[0],
						node[1],
						node[2]);

					Tuple<double, double> symetricCoord = resultElement.Element.GetLocalPartSymetricCoord(result.AnalysisModel.Points, vertices, out Point point);

					// The first point seeds the minimum, so first coordinates 3.0 then 1.5 leave
					// minCoordinate at 1.5.
					if (double.IsNaN(minCoordinate))
					{
						minCoordinate = symetricCoord.Item1;
					}
					else
					{
						minCoordinate = System.Math.Min(minCoordinate, symetricCoord.Item1);
					}

					if (!transform.IsIdentity)
					{
						point = transform.Transform(point);
					}

					KeyValuePair<Point, IList<TenzorData>> normsPoint;

					// tenzorMode 0 keeps only the maximum, 1 keeps only the minimum, and any other
					// value, such as -1 or 2, keeps both.
					if(tenzorMode < 0 || tenzorMode > 1)
                    {
						var co = point;
						var tenzors = new List<TenzorData>();
						tenzors.Add(new TenzorData(mainValues.Maximum, (float)mainValues.MaximumAngle));
						tenzors.Add(new TenzorData(mainValues.Minimum, (float)mainValues.MinimumAngle));
						normsPoint = new KeyValuePair<Point, IList<TenzorData>>(co, tenzors);
						tenzorPoints.Add(normsPoint);
					}
                    else
                    {
						var co = point;
						var tenzors = new List<TenzorData>();
						tenzors.Add(tenzorMode == 0 ? new TenzorData(mainValues.Maximum, (float)mainValues.MaximumAngle) : new TenzorData(mainValues.Minimum, (float)mainValues.MinimumAngle));
						normsPoint = new KeyValuePair<Point, IList<TenzorData>>(co, tenzors);
						tenzorPoints.Add(normsPoint);
					}

					// The same pair stored in the flat list is added to each scene whose elements
					// include this one.
					foreach (var x in sceneElements)
					{
						if (x.Value.Contains(resultElement.Element))
						{
							scenePoints[x.Key].Add(normsPoint);
						}
					}
				}
			}

			return tenzorPoints;
		}
	}
}

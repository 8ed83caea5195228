/*
 * Draws the finite element mesh from a calculation result into 2D scenes, with optional node and
 * element number labels on walls. DrawMesh collects the distinct member parts from all scenes,
 * optionally keeping only checked ones. It then builds a lookup of result node positions,
 * transformed by the matrix unless it is identity. For each part with elements in the result, it
 * adds one closed outline per element to a path and draws that path in every scene holding the
 * part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.BasicTypes;
using CI.GiCL2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using AnalysisModel;
using System.Windows.Media;
using Point = System.Windows.Point;
using CI.DataModel;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// This class draws 2D mesh with result inforation
	/// </summary>
	public static partial class DRResult2DPresenter
    {
		/// <summary>
		/// Draw 2D mesh with line (beam) and plate elements (wall)
		/// </summary>
		/// <param name="scenes">Collection of memberparts. Parts and scenes are used for drawing.</param>
		/// <param name="model">2D model</param>
		/// <param name="result">Calculation result holding the finite element mesh</param>
		/// <param name="elementLabel">show element numbers label 1, 2,...</param>
		/// <param name="nodeLabel">Show node numbers label 1, 2,..</param>
		/// <param name="matrix">Matrix to transform visualized mesh</param>
		/// <param name="onlyCheckedParts">true if the analysis is took into account only checked parts</param>
		public static void DrawMesh(IDictionary<Scene2D, IList<MemberPart2D>> scenes, IDRModel2D model,
			IDRDResult result, bool elementLabel, bool nodeLabel, Matrix matrix, bool onlyCheckedParts)
		{
			if (scenes == null)
				return;

			var parts = scenes.SelectMany(kvp => kvp.Value).Distinct();
			IEnumerable<MemberPart2D> displayParts = parts;

			if (onlyCheckedParts)
				displayParts = parts.Where(k => k.IsChecked == true).ToList();

			if (model == null || displayParts == null)
				return;

			if (result == null)
				return;

			// An identity matrix skips the per-node transform, so labels and outlines use raw
			// result coordinates.
			bool usePaneMatrix = !Matrix.Equals(matrix, Matrix.Identity);

			// Keyed by each node's model key, so a duplicate key makes Add throw. An element that
			// names a node missing here makes the nodes[...] lookups below throw.
			Dictionary<int, Point> nodes = new Dictionary<int, Point>();
			foreach (IPoint3D point in result.FemModel.GetResultNodesCoordinates())
			{
				Point pt = new Point(point.X, point.Y);
				if (usePaneMatrix)
					pt = matrix.Transform(pt);
				nodes.Add((point as IModelItem).Key, pt);
			}

			// Shared across all parts, so a node where two walls meet gets a single label even if
			// both walls are drawn.
			HashSet<int> drawnNodes = new HashSet<int>();

			var thinElementsPenSmallThickness = new Scene2D.Pen(Colors.Black, -0.0001);
			var fontPattern = new Scene2D.FontPattern();
			fontPattern.Color = Colors.Blue;
			var fontPatternSelected = new Scene2D.FontPattern();
			fontPatternSelected.Color = Colors.Black;
			foreach (MemberPart2D part in displayParts)
			{
				// get list out of dictionary of all the member elements
				IList<IFemElement2D> intendedSortedElements = null;
				// A part with no entry in the result's element map draws nothing.
				if (!result.FemModel.PartElements.TryGetValue(part.Id, out intendedSortedElements))
				{
					continue;
				}

				// This query is lazy and is re-run on every loop over it below.
				var getscenes = scenes.Where(x => x.Value.Contains(part));

				bool isWall = part is Wall2D;

				Path2D path = new Path2D();
				foreach (var elem in intendedSortedElements)
				{
					// N1 to N3 are always used and N4 only for quads, so triangles give
					// three-corner outlines and quads give four.
					var line = new List<Point>();
					line.Add(nodes[elem.N1]);
					line.Add(nodes[elem.N2]);
					line.Add(nodes[elem.N3]);
					if (isWall && nodeLabel)
					{
						// A node label is added only the first time the node is seen, placed
						// top-centred at its transformed position in every scene holding the part.
						if (!drawnNodes.Contains(elem.N1))
						{
							bool firstAdd = drawnNodes.Add(elem.N1);
							foreach (var sceneAllItems in getscenes)
							{
								var scene = sceneAllItems.Key;
								int key = elem.N1;
								var cerkvicka = scene.AddText(key.ToString(), -0.0025, nodes[elem.N1], 0, Scene2D.TextAlign.TopCenter, fontPatternSelected);
							}
						}
						if (!drawnNodes.Contains(elem.N2))
						{
							bool firstAdd = drawnNodes.Add(elem.N2);
							foreach (var sceneAllItems in getscenes)
							{
								var scene = sceneAllItems.Key;
								int key = elem.N2;
								var cerkvicka = scene.AddText(key.ToString(), -0.0025, nodes[elem.N2], 0, Scene2D.TextAlign.TopCenter, fontPatternSelected);
							}
						}
						if (!drawnNodes.Contains(elem.N3))
						{
							bool firstAdd = drawnNodes.Add(elem.N3);
							foreach (var sceneAllItems in getscenes)
							{
								var scene = sceneAllItems.Key;
								int key = elem.N3;
								var cerkvicka = scene.AddText(key.ToString(), -0.0025, nodes[elem.N3], 0, Scene2D.TextAlign.TopCenter, fontPatternSelected);
							}
						}
					}

					if (elem.IsQuad)
					{
						line.Add(nodes[elem.N4]);
						if (isWall && nodeLabel)
						{
							if (!drawnNodes.Contains(elem.N4))
							{
								bool firstAdd = drawnNodes.Add(elem.N4);
								foreach (var sceneAllItems in getscenes)
								{
									var scene = sceneAllItems.Key;
									int key = elem.N4;
									var cerkvicka = scene.AddText(key.ToString(), -0.0025, nodes[elem.N4], 0, Scene2D.TextAlign.TopCenter, fontPatternSelected);
								}
							}
						}
					}
					// True closes the outline back to the first corner, so the last edge is drawn.
					var polyline = Path2D.Polyline.Create(line, true);
					path.AddPrimitive(polyline);

					if (isWall && elementLabel)
					{
						// The element number is centred on the outline's bounding box. For
						// example, a quad with corners (0,0), (2,0), (2,1) and (0,1) gets its
						// label at (1, 0.5).
						var b = polyline.BoundingRect();
						foreach (var sceneAllItems in getscenes)
						{

							var scene = sceneAllItems.Key;
							int key = elem.Id;
							var cerkvicka = scene.AddText(key.ToString(), -0.0025, b.Center, 0, Scene2D.TextAlign.Center, fontPattern);
						}
					}
				}

				// One path per part is drawn after all its elements are collected, with the same
				// pen in each scene that contains the part.
				foreach (var sceneAllItems in getscenes)
				{
					sceneAllItems.Key.AddPath(path, thinElementsPenSmallThickness);
				}
			}
		}
    }
}

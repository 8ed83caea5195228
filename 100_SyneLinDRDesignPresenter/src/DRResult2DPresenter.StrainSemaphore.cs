/*
 * Colours 2D member parts by a strain-zone factor from a non-linear result and returns a matching
 * legend scene. For each part with a concrete ULS diagram, each element's node values are averaged
 * into one factor. That factor is stored per element in every scene that shows the part. Node
 * positions are then taken from the result mesh, mapped through the matrix when it is not the
 * identity, and each scene is redrawn from the element lists and factor maps built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.Presentation2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		public static void DrawStrainSemaphore(IDictionary<Scene2D, IList<MemberPart2D>> scenes, SemaphoreType semaphoreType, double lowerLimitSatisfyCheck, IDRModel2D model,
		    IDRDResultNonLinear result, Matrix matrix, int increment, bool onlyCheckedParts, out Scene2D sceneLegend)
		{
		    // An increment of -1 is replaced by 1000 before being passed to the result queries.
		    if (increment == -1)
		        increment = 1000;
		    // The out parameter is assigned first so that every early return leaves it set.
		    sceneLegend = null;
			if (scenes == null)
				return;
			// A part that appears in several scenes is processed only once; the scene lookup
			// further down gives it to each of those scenes.
			var parts = scenes.SelectMany(s => s.Value).Distinct();
            var checkedParts = parts;
			if (onlyCheckedParts)
                checkedParts = parts.Where(p => p.SatisfyCheck999Checked).ToList();
			if(model == null || checkedParts == null)
				return;
			if (result == null)
				return;
			var elementDict = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();
			var colorsValuesDict = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();
			foreach (var key in scenes)
			{
			    elementDict.Add(key.Key, new List<IAnalysisElemBase>());
			    colorsValuesDict.Add(new Tuple<Scene2D, Dictionary<int, ElementValuesBase>>(key.Key, new Dictionary<int, ElementValuesBase>()));
			}
			foreach (var part in checkedParts)
			{
				// Parts whose material has no concrete ULS diagram are skipped and get no colour
				// in any scene.
				var ulsDiagram = result.Model.Diagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(d => d.Material == part.Material);
				if (ulsDiagram == null)
					continue;
				var diagramPoints = ulsDiagram.GetCharacteristicsDiagramPoints(lowerLimitSatisfyCheck);
				if (semaphoreType == SemaphoreType.TensionOnly)
				{
					// For tension only, a NaN maxStrain falls back to three times maxStrain2: for
					// example, 0.002 gives 0.006.
					if (double.IsNaN(diagramPoints.maxStrain))
						diagramPoints.maxStrain = 3d * diagramPoints.maxStrain2;
				}
				var elementResults = result.GetElementResults(part, increment);
				var strainResults = result.GetElementStrainResults(part, increment);
				var partScenesList = scenes.Where(k => k.Value.Contains(part)); //only the scenes holding the part
				foreach (var elementResult in elementResults)
				{
					foreach (var s2d in partScenesList)
						elementDict[s2d.Key].Add(elementResult.Element);
					// If there is no strain result for this element, meanStrain stays 0 for all
					// its nodes.
					var e = strainResults.FirstOrDefault(r => r.Element == elementResult.Element);
					var colorValue = 0.0;
					var color = new MainValues(0f, 0f, 0d);
					double meanStrain = 0;
					foreach (var node in elementResult.Nodes)
					{
						if (e != null)
						{
							var nodeResult = e.Nodes.FirstOrDefault(ni => ni.NodeId == node.NodeId);
							if (nodeResult != null)
								meanStrain += nodeResult.GetValue(0);
						}
						color.Add(new MainValues(node.GetValue(5), node.GetValue(6), node.GetValue(7)));
					}
					// The strain and the three colour components are averaged over the nodes: four
					// nodes with strains summing to 0.004 give 0.001.
					meanStrain /= elementResult.Nodes.Count();
					color.Multiply(1f / elementResult.Nodes.Count());
					// colorValue starts at 0, so Min keeps only negative factors for compression
					// and Max keeps only positive factors for tension.
					switch (semaphoreType)
					{
						case SemaphoreType.Full:
							if (color.B < 0.0)
							{
								colorValue = Math.Min(colorValue, GetStrainZoneFactor(diagramPoints, color.B, meanStrain, lowerLimitSatisfyCheck));
							}
							else if (color.R > 0.0 && colorValue >= 0.0)
							{
								colorValue = Math.Max(colorValue, GetStrainZoneFactor(diagramPoints, color.R, meanStrain, lowerLimitSatisfyCheck));
							}
							break;
						case SemaphoreType.TensionOnly:
							if (color.R > 0.0)
							{
								colorValue = Math.Max(colorValue, GetStrainZoneFactor(diagramPoints, color.R, meanStrain, lowerLimitSatisfyCheck));
							}
							break;
						case SemaphoreType.CompressionOnly:
							if (color.B < 0.0)
							{
								colorValue = Math.Min(colorValue, GetStrainZoneFactor(diagramPoints, color.B, meanStrain, lowerLimitSatisfyCheck));
							}
							break;
					}
					// The sign is dropped here, so every case ends up as a magnitude.
					colorValue = Math.Abs(colorValue);
					ElementValuesBase elemValues = null;
					var femElement = elementResult.Element as IFemElement2D;
					if (femElement != null)
					{
						elemValues = new ElementValues();
						// Every node of the element gets the same factor, so the element is
						// coloured uniformly.
						for (var i = 0; i < elementResult.Nodes.Count(); i++)
						{
							var nodeId = elementResult.Nodes.ElementAt(i).NodeId;
							var count = 0;
							// Each node is placed in the slot that matches its position among
							// Node1Id to Node4Id; a node that matches none stays at slot 0.
							if (femElement.Node1Id == nodeId)
								count = 0;
							else if (femElement.Node2Id == nodeId)
	                            count = 1;
	                        else if (femElement.Node3Id == nodeId)
								count = 2;
							else if (femElement.Node4Id == nodeId)
	                            count = 3;
							elemValues.SetValue(count, new NodeValue(nodeId, colorValue));
						}
					}
					else if (elementResult.Element is IFemElement2DPoly)
					{
					    // The first node goes into a separate slot and the others are shifted down
					    // by one: five nodes give capacity 4, node 0 is set by SetNode1Value and
					    // nodes 1 to 4 go to slots 0 to 3.
					    elemValues = new ElementPolyValues(elementResult.Nodes.Count() - 1);
	                    for (var i = 0; i < elementResult.Nodes.Count(); i++)
						{
							var nodeId = elementResult.Nodes.ElementAt(i).NodeId;
							if (i == 0)
								(elemValues as ElementPolyValues).SetNode1Value(new NodeValue(nodeId, colorValue));
							else
								elemValues.SetValue(i - 1, new NodeValue(nodeId, colorValue));
						}
					}

					foreach	(var s2d in colorsValuesDict)
					{
						// Values go only to scenes whose element list holds this element, and only
						// the first entry for each element id is kept.
						if (elementDict[s2d.Item1].Contains(elementResult.Element))
						{
						    if (!s2d.Item2.ContainsKey(elementResult.Element.Id))
						        s2d.Item2.Add(elementResult.Element.Id, elemValues);
	                    }
					}
				}
			}
			IDictionary<int, IPoint3D> allDictNodesByNum = null;
			IDictionary<int, IPoint3D> allDictScaledNodesByNum = null;
			// With an identity matrix the mesh coordinates are used as they are; otherwise X and Y
			// are transformed and Z is kept.
			if (matrix.IsIdentity)
			{
			    allDictNodesByNum = result.Mesh.GetNodesDictionary();
                allDictScaledNodesByNum = ((IEnumerable<IVertex>)result.Mesh.Vertices).ToDictionary(v => v.Id, v => (IPoint3D)v);
			}
			else
			{
                Func<IPoint3D, IPoint3D> f = nn =>
                {
	                var pt = matrix.Transform(new System.Windows.Point(nn.X, nn.Y));
	                return new CI.Geometry3D.Point3D(pt.X, pt.Y, nn.Z);
                };
                allDictNodesByNum = ((IEnumerable<IPoint3D>)result.Mesh.Nodes).ToDictionary(n => n.Id, f);
				allDictScaledNodesByNum = ((IEnumerable<IPoint3D>)result.Mesh.Vertices).ToDictionary(n => n.Id, f);
			}

			// Each scene is redrawn with its own element list and factor map but with the shared
			// node dictionaries.
			foreach	(var s2d in colorsValuesDict)
			{
			    MeshFigSemaphore.UpdateScene(s2d.Item1, allDictNodesByNum, allDictScaledNodesByNum, elementDict[s2d.Item1], s2d.Item2, lowerLimitSatisfyCheck, 1d);
			}

			// The legend title shows the value 1 formatted by the check converter, on the same
			// scale as the element factors.
			var unitConverter = new CheckValueConverter();
			sceneLegend = DRDesign2DPresenter.GenerateSceneSemaphoreLegend(lowerLimitSatisfyCheck, unitConverter,
				string.Format(Strings.CheckSemaphore, unitConverter.Convert(1d, typeof(string), Strings.CheckSemaphoreValueFormat, null)), string.Empty);
		}
	}
}

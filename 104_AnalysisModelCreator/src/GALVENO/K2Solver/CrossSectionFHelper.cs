/*
 * Flattens 3D nodes and region-grouped 2D elements into the block layout the cross-section solver
 * reads. Nodes become all X values followed by all Y values. Elements become four node-ID blocks
 * and three material blocks, each nElements long. Element order follows the enumeration order of
 * mapElements.
 */
using CI.Geometry2D;
using AnalysisModel;
using System;
using System.Linq;
using System.Collections.Generic;
using Materials = GALVENO.StructModel.Libraries.Material;
using CI.Geometry3D;

namespace GALVENO.K2Solver
{
	public static class CrossSectionFHelper
	{
		public static void AdaptMesh(IList<IPoint3D> nodes, IDictionary<IRegion2D, IList<IFemElement2D>> mapElements, IDictionary<IRegion2D, Materials.IMaterial> mapMaterials,
			out double[] csfNodes, out int[] csfElements, out double[] csfMat)
		{
			// Convert nodes
			ConvertNodes(nodes, out csfNodes);

			// Convert elements
			int nElements = mapElements.Values.Sum(list => list.Count());
			// Block layout example: with nElements = 3, element 0 stores its node IDs at indices
			// 0, 3, 6 and 9.
			csfElements = new int[4 * nElements];
			csfMat = new double[3 * nElements];

			int i = 0;
			foreach (KeyValuePair<IRegion2D, IList<IFemElement2D>> kvp in mapElements)
			{
				IRegion2D region = kvp.Key;
				IList<IFemElement2D> elements = kvp.Value;
				// Every region in mapElements needs an entry in mapMaterials, or the indexer
				// throws.
				Materials.IMaterial matInfo = mapMaterials[region];

				// Get element node IDs and material info
				for (int j = 0; j < elements.Count(); j++)
				{
					IFemElement2D element = elements[j];
					csfElements[i] = element.GetN1().GetId();
					csfElements[i + 1 * nElements] = element.GetN2().GetId();
					csfElements[i + 2 * nElements] = element.GetN3().GetId();
					// Triangles repeat their third node ID so every element fills four slots.
					csfElements[i + 3 * nElements] = element.IsPlaneTriangle() ? element.GetN3().GetId() : element.GetN4().GetId();

					csfMat[i + 0 * nElements] = matInfo.Young;
					csfMat[i + 1 * nElements] = matInfo.GetPoisson(null);
					csfMat[i + 2 * nElements] = matInfo.Yield;

					i++;
				}
			}
		}

		private static void ConvertNodes(IList<IPoint3D> nodes, out double[] csfNodes)
		{
			int nNodes = nodes.Count;
			csfNodes = new double[2 * nNodes];
			for (int i = 0; i < nNodes; i++)
			{
				// No rounding needed
				IPoint3D node = nodes[i];
				csfNodes[i] = node.X;
				// Z is dropped, because the section is treated as planar.
				csfNodes[i + nNodes] = node.Y;
			}
		}
	}
}

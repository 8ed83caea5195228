using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel;
using CI.Geometry3D;
using AnalysisModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{

    /// <summary>
    /// Creates steel analysis model from general part of data model.
    /// </summary>
    public partial class StructuralAnalysisDispatch
	{
		#region mesh loads

		/// <summary>
		/// Meshes point loads.
		/// </summary>
		/// <param name="pointLoadOnLines">Loads.</param>
		/// <param name="nup">Number of divisions of a line.</param>
		/// <param name="lineNodes">Existing nodes.</param>
		void AddPointOnLineSegments(IEnumerable<IPointLoadOnLine> pointLoadOnLines, int nup, IDictionary<ISegment3D, IList<BindedPointPosition>> lineNodes)
		{
			// The length and counter are passed by ref and carry over from one load to the next.
			double currentLength = 0;
			int loadNum = 0;

			foreach (var currPointLoad in pointLoadOnLines)
			{
				ISegment3D currentSegment = SegmentFromParameters(currPointLoad.FirstLine, currPointLoad.PositionOnLine, ref currentLength, ref loadNum);
				if (currentSegment != null)
				{
					AddBindedPosition(nup, currentSegment, currentLength, null, lineNodes);
				}
			}
		}

		/// <summary>
		/// Meshes load on lines.
		/// </summary>
		/// <param name="loadCases">Load cases.</param>
        /// <param name="nup">Number of divisions of a line.</param>
		/// <param name="lineNodes">Existing nodes.</param>
		void ApplyLineLoads(IEnumerable<ILoadCase> loadCases, int nup, IDictionary<ISegment3D, IList<BindedPointPosition>> lineNodes)
		{
			double currentLengthStart = 0;
			double currentLengthEnd = 0;
			int loadNum = 0;

			// Line loads of all load cases are flattened. Both the start and end positions get
			// nodes so the mesh has nodes where the load begins and ends.
			foreach(ILoadOnLine item in loadCases.SelectMany(lc => lc.Loads.OfType<ILoadOnLine>()))
			{
				IPolyLine3D polyLine = item.PolyLine;
				ISegment3D currentSegmentStart = SegmentFromParameters(polyLine, item.Position1, ref currentLengthStart, ref loadNum);
				ISegment3D currentSegmentEnd = SegmentFromParameters(polyLine, item.Position2, ref currentLengthEnd, ref loadNum);

				if (currentSegmentStart != null)
				{
					AddBindedPosition(nup, currentSegmentStart, currentLengthStart, null, lineNodes);
				}

				if (currentSegmentEnd != null)
				{
					AddBindedPosition(nup, currentSegmentEnd, currentLengthEnd, null, lineNodes);
				}
			}
		}
		
		/// <summary>
		/// Fills line nodes.
		/// </summary>
		/// <param name="spaceSize">Space size.</param>
		/// <param name="segment">Segment.</param>
		/// <param name="parameter">Parameter.</param>
        /// <param name="point">Point.</param>
		/// <param name="lineNodes">Line nodes.</param>
		void AddBindedPosition(int spaceSize, ISegment3D segment, double parameter, IPoint3D point, IDictionary<ISegment3D, IList<BindedPointPosition>> lineNodes)
		{
			// A segment seen for the first time is pre-filled with evenly spaced parameters from 0
			// to 1 before the requested position is merged, so every segment carries the base
			// division plus the load positions.
			if (lineNodes.ContainsKey(segment))
			{
				//line is already delivered 
				double delta = 0.0009;
				double len = LengthEvaluation.GetValue(segment);

                if (len > 1.0)
				{
					delta = delta / len;
				}

				bool inserted = false;
				IList<BindedPointPosition> bindedPoints = lineNodes[segment];
				// The list is kept sorted by parameter. A position within delta of an existing one
				// is dropped as a duplicate, otherwise it goes in before the first larger
				// parameter.
				for (int i = 0; i < bindedPoints.Count; ++i)
				{
					if (DoubleExtensions.DoublesAlmostEqual(parameter, bindedPoints[i].Parameter, delta))
					{
						inserted = true;
						break;
					}
					else
					if (parameter < bindedPoints[i].Parameter)
					{
						BindedPointPosition bindedPoint = new BindedPointPosition(parameter, point);
						bindedPoints.Insert(i, bindedPoint);
						inserted = true;
						break;
					}
				}

				// The parameter is larger than every stored one, so it is appended to keep the
				// order.
				if (!inserted)
				{
					BindedPointPosition bindedPoint = new BindedPointPosition(parameter, point);
					bindedPoints.Add(bindedPoint);
				}
			}
			else
			{
				IList<BindedPointPosition> bindedPoints = new List<BindedPointPosition>();
				// With spaceSize 4 the step is 0.25, giving 0, 0.25, 0.5, 0.75, 1. A spaceSize of
				// zero gives an infinite step, so only 0 is added.
				double paramStep = 1.0 / spaceSize;

				double currParam = 0.0;
				// The small margin above 1 keeps the end point even when summing steps leaves 1
				// slightly over by rounding.
				while (currParam <= 1.00001)
				{
					BindedPointPosition bindedPointPos = new BindedPointPosition(currParam, null);
					bindedPoints.Add(bindedPointPos);
					currParam += paramStep;
				}

				lineNodes.Add(segment, bindedPoints);
				// The recursion now finds the key, so it runs the merge branch only once.
				AddBindedPosition(spaceSize, segment, parameter, point, lineNodes);
			}
		}
		#endregion

		#region import
		/// <summary>
		/// Meshes the member2D.
		/// </summary>
		/// <param name="structElem">The structureal element.</param>
		/// <param name="analysisModel">Steel analysis model.</param>
		/// <param name="lineNodes">Existing point dictionary.</param>
		/// <param name="elementSize">Size of the element.</param>
		/// <param name="plateAdditionalHoles">Plate additional holes.</param>
		/// <param name="tubeFlags">Tube flags.</param>
		protected void MeshMember2D(IMember2D structElem, AnalysisModel.AnalysisModelK2 analysisModel, IDictionary<ISegment3D, IList<IPoint3D>> lineNodes, double elementSize, IDictionary<IRegion3D, IDictionary<IdeaMesher.RefinePoint, IList<IPoint3D>>> plateAdditionalHoles, IDictionary<int, double> tubeFlags)
		{
			foreach (IElement2D elem2D in structElem.Elements)
			{
				// list of nodes in the element
				IList<IPoint3D> a4Nodes = new List<IPoint3D>();
				AddPointsOnSegments(elem2D.Geometry.Outline, lineNodes, a4Nodes);

				// list of list of nodes on holes
				IList<IList<IPoint3D>> holesPoints = new List<IList<IPoint3D>>();
				foreach (IPolyLine3D ployLine in elem2D.Geometry.Openings)
				{
					IList<IPoint3D> a4 = new List<IPoint3D>();
					AddPointsOnSegments(ployLine, lineNodes, a4);
					holesPoints.Add(a4);
				}

				IList<IdeaMesher.RefinePoint> refPoints = null;
				if (plateAdditionalHoles != null)
				{
					refPoints = new List<IdeaMesher.RefinePoint>();
					IDictionary<IdeaMesher.RefinePoint, IList<IPoint3D>> extraPointsDict;
					// Additional holes found for this plate's region are meshed as extra hole
					// contours, each paired with its refinement point in the same order.
					if (plateAdditionalHoles.TryGetValue(elem2D.Geometry, out extraPointsDict))
					{
						foreach (var item in extraPointsDict)
						{
							var el = item.Value;
							holesPoints.Add(el);
							refPoints.Add(item.Key);
						}
					}
				}

				IList<IPolyLine3D> outerContours = new List<IPolyLine3D>();
				IList<IList<IPoint3D>> otherContours = new List<IList<IPoint3D>>();

				// List of other contours
				foreach (IPolyLine3D polyLine in elem2D.Lines)
				{
					// Lines almost equal to one already taken are skipped, so a shared contour is
					// meshed only once per element.
					if (IsNewPolyLine(polyLine, outerContours))
					{
                        // meshed contour is different from one in 2dModel because this contour is spliced in points which makes analysis more precise
						outerContours.Add(polyLine);
						List<IPoint3D> a4 = new List<IPoint3D>();
						AddPointsOnSegments(polyLine, lineNodes, a4);
						otherContours.Add(a4);
					}
				}

				// Add point nodes
				IList<IPoint3D> nodes = new List<IPoint3D>();
				foreach (IPoint3D point in elem2D.Points)
				{
					Node node = new Node(point as Point3D);
					nodes.Add(node);
				}

				// A thickness of zero is passed when the element has no tube flag.
				double thickness = 0;
				if (tubeFlags != null)
				{
					double flag;

					if (tubeFlags.TryGetValue(elem2D.Id, out flag))
					{
						thickness = flag;
					}
				}

				Pshell pshell = CreatePshellFromElement2D(elem2D, thickness, analysisModel);
				AdaptPShell(elem2D, pshell, analysisModel);

				analysisModel.Pshells.Add(pshell);

				int idMat = analysisModel.Pmat.NId;
				
				Matrix44 transformation = StructModelOperations.GetTransformation(elem2D.Geometry);
				Vector3D vector = new Vector3D(0, 0, 1);

				int cord2rId = -1;

				// A local coordinate system is created only when the plate normal differs from
				// global Z; otherwise cord2rId stays -1.
				if (!StructModelOperations.IsAlmostEqual(transformation.AxisZ, vector, 1E-6))
				{ // if transformation is unit matrix Cord2R is set to elements by default
					AnalysisModel.Cord2R cord2r = GetCord2r(elem2D);
					// The system is registered only when it has a positive id, yet its id is still
					// passed on.
					if (cord2r.NId > 0)
					{
						analysisModel.Pcord2rs.Add(cord2r);
					}

					cord2rId = cord2r.NId;
				}

				// Meshing runs after the shell and material are prepared so that the new elements
				// can take the shell id.
				PlaneMesher.CreateMesh(this, analysisModel.Nodes, a4Nodes, holesPoints, otherContours, refPoints, nodes, analysisModel.Pmat, transformation, elementSize, structElem.Id);
				PShellAdapter(elem2D.Id, pshell.NId, cord2rId, idMat, analysisModel);
			}
		}
		#endregion
		/// <summary>
		/// Rigids the plate.
		/// </summary>
		/// <param name="elem2D">The elem2d.</param>
		/// <param name="pshell">The pshell.</param>
		/// <param name="analysisModel">The analysis model.</param>
		protected void AdaptPShell(IElement2D elem2D, Pshell pshell, AnalysisModel.IAnalysisModel analysisModel)
		{
			if (this.rigidPlates != null)
			{
				// contains element id?
				if (this.rigidPlates.Contains(elem2D.Id))
				{
				  // Rigid plates get a copy of their material with a new id, so other shells that
				  // use the original material stay unchanged.
				  if (((AnalysisModel.AnalysisModelK2)analysisModel).GetPmats().ToDictionary(m => m.NId, m => m).TryGetValue(pshell.Pmat, out MaterialIso matK) == true)
                  {
                        MaterialIso newMat = new MaterialIso();
                        newMat.E = matK.E;
                        newMat.G = matK.G;
                        newMat.Nu = matK.Nu;
                        newMat.Density = matK.Density;
                        newMat.AlphaThermal = matK.AlphaThermal;
                        newMat.Fy = matK.Fy;
                        newMat.NId = lastMaterialId++;
                        ((AnalysisModel.AnalysisModelK2)analysisModel).GetPmats().Add(newMat);
                      // set material to large value for K2
                        double factor = 100000;
                      
                        // Tx and Ty are both scaled by the factor.
                        pshell.Tx = pshell.Tx * factor;
                        pshell.Ty = pshell.Ty * factor;

                        // Both faces use the copied material, which has the same properties as the
                        // original.
                        pshell.MatTop = newMat.NId;
                        pshell.MatBot = newMat.NId;
                    }
				}
			}
		}

		void ProcessPointList(IList<IPoint3D> pointsInGcs)
		{
		}

		bool IsNewPolyLine(IPolyLine3D contour, IList<IPolyLine3D> contours)
		{
			foreach (IPolyLine3D polyLine in contours)
			{
				// A tight tolerance of 1e-10 means only contours that match almost exactly count
				// as duplicates.
				if (DoubleExtensions.AlmostEqual(contour, polyLine, 1e-10))
				{
					return false;
				}
			}

			return true;
		}
	}
}

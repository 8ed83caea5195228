/*
 * Builds beam (rod) finite elements for each connected beam of a connection model and registers
 * them in a K2 analysis model. AddRodElements is the entry point. For each straight beam it takes
 * the zone length from the beam's welds in GetBeamWeldSizes, derives a section property in
 * CreateRodProperty, and splits the beam line into short rods near its begin node in CreateRods.
 * It then records the rods and the beam's end node in the model's lookup tables. The two static
 * methods overwrite the condition length on every condition of the model.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry3D;
using CI.Material;
using CI.StructuralElements;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		/// <summary>
		/// Gathers the distinct node numbers of the given 2D elements in first-seen order, using N4
		/// only for quadrangles, so two triangles sharing an edge give four numbers, not six.
		/// </summary>
		protected IList<int> AreaNodes(IList<IFemElement2D> femElems)
		{
			var result = new List<int>();
			foreach (var fem in femElems)
			{
				var nodeNums = new List<int>();
				nodeNums.Add(fem.N1);
				nodeNums.Add(fem.N2);
				nodeNums.Add(fem.N3);
				if (fem.IsQuadrangle)
					nodeNums.Add(fem.N4);
                foreach (var nodeNum in nodeNums)
                {
					if (!result.Contains(nodeNum))
						result.Add(nodeNum);
				}
			}
			return result;
		}

        public void AddRodElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IDictionary<GALVENO.StructModel.Libraries.Material.IMaterial, int> connectionMd = GenerateMaterialDictionary(connectionModel);
            // The solver setup needs the analysis model as AnalysisModelK2 and the next free
            // material id from the freshly built dictionary.
            SetNonLinearSolver(analysisModel as AnalysisModelK2, GetNextMaterial(connectionMd));
            foreach (KeyValuePair<int, IConnectedBeam> item in connectionModel.ConnectedBeams)
            {
                var connectedBeam = item.Value;
                if (IsValidBeam(connectedBeam))
                {
                    if (connectedBeam.BeamType != BeamType.BendBeam)
                    {
                        var representativeLine = connectedBeam.RepresentativeLine;
                        // The rod chain runs from the start of the first segment to the end of the
                        // last one, so a multi-segment line is replaced by one straight chord.
                        var beginNode = GetNode(representativeLine.Segments.First().FromPoint, analysisModel);
                        var endNode = GetNode(representativeLine.Segments.Last().ToPoint, analysisModel);

                        var connectionK2 = analysisModel as AnalysisModelK2;
                        double lengthConnectedZone = 0.1;
                        double sizeElementConnectedZone = 0.03;
                        // Both default values are overwritten here, because GetBeamWeldSizes
                        // assigns both out parameters.
                        GetBeamWeldSizes(connectionModel, connectedBeam, out lengthConnectedZone, out sizeElementConnectedZone);
                        var rodMaterial = CreateRodProperty(analysisModel, connectedBeam.CrossSection, connectionK2.MaterialIds);
                        int rodPropID = GetPropertyId(rodMaterial, analysisModel);
                        var rods = CreateRods(analysisModel, beginNode, endNode, lengthConnectedZone, sizeElementConnectedZone, rodPropID);
                        analysisModel.FiniteElements1D.AddRange(rods);
                        // Rods are stored under the member id; Add throws if two connected beams
                        // share a MemberId.
                        analysisModel.BeamRods.Add(connectedBeam.MemberId, rods);

                        Dictionary<int, Node> processedAreaNodeDictionary = new Dictionary<int, Node>();
                        // Only the end node is kept, under the fixed key 1; it is also the only
                        // node passed on for material and area dispatch below.
                        processedAreaNodeDictionary[1] = endNode;

                        connectionK2.BeamEndNodes.Add(connectedBeam.MemberId, processedAreaNodeDictionary);
                        endNode.Meshing = AddNodeMeshing(analysisModel, connectedBeam.Id);
                        CompleateMaterialAndAreaDispatchDictionary(processedAreaNodeDictionary.Select(n => n.Value).ToList(), analysisModel);
                        analysisModel.Geometry.Update();
                    }
                }
            }
            analysisModel.Geometry.Update();
        }

        /// <summary>
        /// Starts from a 0.02 zone length and a 0.01 element size. Welds that join this beam to a
        /// plate can raise the zone length to the largest throat thickness above the current value.
        /// Example: throats 0.015 and 0.025 leave 0.025 and that plate's element size. A plate id
        /// missing from zoneLengths makes TryGetValue write 0.
        /// </summary>
        void GetBeamWeldSizes(IConnectionModel connectionModel, IConnectedBeam connBeam, out double sizeOfWeldedPlate, out double sizeElementConnectedZone)
        {
            sizeOfWeldedPlate = 0.02;
            sizeElementConnectedZone = 0.01;
            foreach (KeyValuePair<int, IWeld> kv in connectionModel.Welds)
            {
                IConnectedBeam connB = null;
                IPlate plate = null;

                if (TryGetWeldedPlate(kv.Value, out connB, out plate))
                {
                    // Interfaces are compared by reference here, so only the same beam object
                    // matches.
                    if (connB == connBeam)
                    {
                        double size = Math.Abs(kv.Value.WeldParameters.ThroatThickness);
                        if (sizeOfWeldedPlate < size)
                        {
                            sizeOfWeldedPlate = size; 
                            zoneLengths.TryGetValue(plate.Id, out sizeElementConnectedZone);
                        }
                    }
                }
            }            
        }

        public IList<IFemElement1D> CreateRods(IAnalysisModel analysisModel, Node begNode, Node endNode, double lengthConnectedZone, double sizeElementConnectedZone, int rodPropID)
        {
            var listFem = new List<IFemElement1D>();

            // The limit is extended by one element so that the last step, landing on the original
            // zone length, still passes the <= test.
            lengthConnectedZone += sizeElementConnectedZone;
            var mat = CreateTransformMatrixByNodes(begNode, endNode);
            var nodes = new List<Node>();
            nodes.Add(begNode);
            // Example: zone 1.0 and element 0.5 give a limit of 1.5, so points are placed at 0.5,
            // 1.0 and 1.5 along the local x axis. With both end nodes this makes five nodes and
            // four rods. Accumulated floating-point steps can move the last point past the limit.
            for (var i = sizeElementConnectedZone; i <= lengthConnectedZone; i += sizeElementConnectedZone)
            {
                var pp = new CI.Geometry3D.Point3D(i, 0, 0);
                var rotatePP = mat.TransformPoint(pp);
                var nn = GetNode(rotatePP, analysisModel);
                nodes.Add(nn);
            }
            nodes.Add(endNode);

            //Create rods
            for (var i = 0; i < nodes.Count - 1; i++)
            {
                IFemElement1D fem1D = new FemElement1D(FemElement1DType.Beam);
                fem1D.N1 = nodes[i].Id;
                fem1D.N2 = nodes[i + 1].Id;
                fem1D.Length = GetLength(nodes[i], nodes[i + 1]);
                fem1D.PropertyId = rodPropID;
                // Ids come from the shared counter lastElemen1DId, which each new rod advances.
                fem1D.Id = lastElemen1DId++;
                // Every rod takes the matrix's Z axis at both ends, so the section orientation
                // stays constant along the chain.
                fem1D.LocalZx = mat.AxisZ.DirectionX;
                fem1D.LocalZy = mat.AxisZ.DirectionY;
                fem1D.LocalZz = mat.AxisZ.DirectionZ;
                fem1D.EndLocalZx = fem1D.LocalZx;
                fem1D.EndLocalZy = fem1D.LocalZy;
                fem1D.EndLocalZz = fem1D.LocalZz;
                listFem.Add(fem1D);
            }

            return listFem;
        }

        PhysicalType1DGeneral CreateRodProperty(IAnalysisModel analysisModel, GALVENO.StructModel.Libraries.CrossSection.ICrossSection csMat, IDictionary<GALVENO.StructModel.Libraries.Material.IMaterial, int> connectionMaterials)
        {
            var mat = new PhysicalType1DGeneral();
            CI.Geometry2D.ICssCharacteristics chr = csMat.Characteristics;
            mat.A = chr.Area;
            mat.Ix = chr.I1;
            mat.Iy = chr.I2;
            mat.Iz = chr.I3;
            // Shear areas are stored as ratios to the full area, not as areas.
            mat.Ay = chr.As2 / chr.Area;
            mat.Az = chr.As3 / chr.Area;

            GALVENO.StructModel.Libraries.CrossSection.ICssComponent mainCmp = csMat.Profile.Components[0];
            int id;
            // Only the first profile component's material is used; if it is absent from the
            // dictionary, TryGetValue leaves the id at 0.
            connectionMaterials.TryGetValue(mainCmp.Material, out id);
            
            mat.MaterialId = id;
            var splitId = GetPropertyId(mat, analysisModel);
            return mat;
        }

        public static void SetFullCondLength(IAnalysisModel analysisModel)
        {
            var ak2 = analysisModel as AnalysisModelK2;
            // Requires a K2 model and writes the settings value into every condition.
            foreach (var condition in ak2.ConditionManager)
                condition.CondLen = analysisModel.Settings.FullCondLength;
        }

        public static void SetReductedLength(IAnalysisModel analysisModel)
        {
            var ak2 = analysisModel as AnalysisModelK2;
            // Uses a fixed 0.5 instead of the settings value.
            foreach (var condition in ak2.ConditionManager)
                condition.CondLen = 0.5;
        }
    }
}

/*
 * Builds the data for connection stiffness and capacity checks and the geometry of concrete-block
 * supports. SetDataCapacity turns solver node deformations and load factors into a
 * load–deformation curve in a StiffnessChekData. Companion helpers derive capacity limits,
 * stiffness values and a Rigid/Semirigid/Pinned classification. The static methods find
 * force-weighted centres of compression and tension from foundation stresses or anchor forces, and
 * the contact areas A1 and A2 under base plates. Each method that reads solver results first
 * points analysisModel.Directory at the folder of the load case's file, then opens the
 * SolverK2Files, reads them and closes them.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.ConnectionBase;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using AnalysisModel;
using CI.ServiceTypes.AnalysisModel2;
using SyneLin.Connections;
using SyneLin.Connections.General;
using SyneLin.Connections.LinearStiffnessClassification;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Result;
using SyneLin.ConnectionCalculator;
using CI.Geometry3D;
using CI.GiCL2D;
using ConModeler.Conv2IDEACon;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.BeamJoint;
using AnalysisModelCreatorConnection;
using CI.Geometry2D.Characteristics;
using CI.Geometry2D;
using CI.ServiceTypes.ConnectionProject;
using CI.ResultsStorage.JobProperties;
using SyneLin.Connections.Commands;
using SyneLin.Connections.MaterialCheck;
using ResultsProvider;
using SyneLin.OpenModel.Connection;
using ResultsReader;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.DataModel;
using Point = System.Windows.Point;
using Media3D = System.Windows.Media.Media3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Presenter;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using CI.StructuralElements;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Appends one curve to stiff.Points for a single load case: first the origin, then one
        /// point per load factor. Each point's x is the deformation component selected by
        /// ComponentId, in beam local axes, after the frame deformation scaled by that factor is
        /// removed; its y is the design value times the factor. Nothing is added when the load case
        /// has no file path, SolverStatus fails, the beam has no mapped reference node, or there
        /// are no factors.
        /// </summary>
        private void SetDataCapacity(IConnectedBeam connectedBeam, StiffnessChekData stiff, int loadCaseId, IDictionary<int, string> nasPathsCapacity, IAnalysisModel analysisModel, float[] nodeDeformationFrame)
        {
            ISolverStatus status;
            string nasPath = string.Empty;
            if (nasPathsCapacity.TryGetValue(loadCaseId, out nasPath))
            {
                // The directory must be set before SolverStatus and before any result file is
                // read, because both work on the folder of this load case's file.
                analysisModel.Directory = Path.GetDirectoryName(nasPath);
                #region iName

                if (analysisModel.SolverStatus(out status))
                {
                    // The number of factors read here decides how many deformation vectors
                    // GetRefNodeDeformations is asked for.
                    var factors = GetLoadFactors(analysisModel);

                    IList<float[]> actNodeDeformations = new List<float[]>(factors.Count);
                    // GetRefNodeDeformations sets the same directory again and fills
                    // actNodeDeformations; it returns false when the beam has no reference node in
                    // MapBeamReferenceNode.
                    bool isOk = GetRefNodeDeformations(connectedBeam, loadCaseId, factors.Count, nasPathsCapacity, analysisModel, actNodeDeformations);
                    // The loop below indexes actNodeDeformations by factor index, so the reader
                    // must have supplied at least factors.Count vectors.
                    if (isOk && factors.Any())
                    {
                        // add start point
                        Point2D start = new Point2D(0, 0);
                        // The origin goes in first so the curve starts at zero load and zero
                        // deformation before the factor points are added.
                        stiff.Points.Add(start);

                        // Evaluated once per call; for a component outside Nx, Mx, My and Mz it is
                        // 0, so every point then has y = 0.
                        double edValue = GetEdvalue(stiff);
                        for (int i = 0; i < factors.Count; i++)
                        {
                            double factor = factors[i];
                            var vec = actNodeDeformations[i];
                            // Takes a copy of the first six entries, three translations followed
                            // by three rotations, so the subtraction below leaves the vector
                            // stored in the list unchanged.
                            var vecLinear = new float[] { vec[0], vec[1], vec[2], vec[3], vec[4], vec[5] };

                            // Removes the frame deformation scaled by the same load factor as this
                            // step, so each point uses the deformation left after the frame part
                            // is taken out.
                            SubtractLinear(vecLinear, nodeDeformationFrame, (float)factor);
                            // gcs -> lcs
                            var locDispls = connectedBeam.LCS.TransformToLCS(new Vector3D(vecLinear[0], vecLinear[1], vecLinear[2]));
                            var locRotation = connectedBeam.LCS.TransformToLCS(new Vector3D(vecLinear[3], vecLinear[4], vecLinear[5]));

                            // Example: edValue 120 and factors 0.25, 0.5 and 1.0 give y values 30,
                            // 60 and 120.
                            double mj = edValue*factor;
                            Point2D point2D = new Point2D(GetFinalValue(stiff.ComponentId, locDispls, locRotation), mj);
                            stiff.Points.Add(point2D);
                        }
                    }
                }

                #endregion iName
            }
        }

        /// <summary>
        /// Maps the load component to the matching local deformation: Nx takes the axial
        /// displacement along local x, and Mx, My and Mz take the rotation about local x, y and z.
        /// Any other component gives 0.
        /// </summary>
        private double GetFinalValue(StiffnessChekData.LoadComponent loadComponent, Vector3D locDispls, Vector3D locRotation)
        {
            switch (loadComponent)
            {
                case StiffnessChekData.LoadComponent.Nx:
                    return locDispls.DirectionX;
                case StiffnessChekData.LoadComponent.Mx:
                    return locRotation.DirectionX;
                case StiffnessChekData.LoadComponent.My:
                    return locRotation.DirectionY;
                case StiffnessChekData.LoadComponent.Mz:
                    return locRotation.DirectionZ;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Subtract def array from Vec array
        /// </summary>
        /// <param name="vec">Load deformation vector</param>
        /// <param name="nodeDeformationFrame">pattern vector</param>
        /// <param name="factor">factor to scale the nodeDeformationFrame</param>
        private void SubtractLinear(float[] vec, float[] nodeDeformationFrame, float factor)
        {
            // A new array holds the scaled values, so nodeDeformationFrame itself is never
            // changed; both arrays must hold at least six entries.
            var def = new float[6];

            for (int i = 0; i < 6; i++)
            {
                def[i] = nodeDeformationFrame[i] * factor;
            }

            for (int i = 0; i < 6; i++)
            {
                // SubtractDeformation is called once per index with the scaled frame, covering all
                // six translation and rotation entries.
                SubtractDeformation(vec, def, i);
            }
        }

        /// <summary>
        /// Sets the two capacity values on stiff. NMjrd is always the component's start value times
        /// the last load factor. NMcrd comes from the plastic resistance of the beam for My, Mz and
        /// Nx, and from the same product as NMjrd for Mx. NMcrd is then scaled by the material fy
        /// factor.
        /// </summary>
        private void SetCapacityLimits(IConnectedBeam connectedBeam, StiffnessChekData stiff, IList<double> factors)
        {
            // LastOrDefault returns 0 for an empty list, so NMjrd becomes 0 then. Example: MyStart
            // 20 and a last factor of 2.5 give NMjrd = 50.
            double valueInFactor = factors.LastOrDefault();
            switch (stiff.ComponentId)
            {
                case StiffnessChekData.LoadComponent.Mx:
                    stiff.NMcrd = stiff.MxStart * valueInFactor;
                    stiff.NMjrd = stiff.MxStart * valueInFactor;
                    break;
                case StiffnessChekData.LoadComponent.My:
                    stiff.NMcrd = AnalysisModelCreatorOperations.Mpl(connectedBeam, (int)TypeForceMomentEnum.My);
                    stiff.NMjrd = stiff.MyStart * valueInFactor;
                    break;
                case StiffnessChekData.LoadComponent.Mz:
                    stiff.NMcrd = AnalysisModelCreatorOperations.Mpl(connectedBeam, (int)TypeForceMomentEnum.Mz);
                    stiff.NMjrd = stiff.MzStart * valueInFactor;
                    break;
                case StiffnessChekData.LoadComponent.Nx:
                    stiff.NMcrd = AnalysisModelCreatorOperations.Npl(connectedBeam);
                    stiff.NMjrd = stiff.NxStart * valueInFactor;
                    break;
            }

            // Applied after the switch, so it scales NMcrd in every branch, including the Mx value
            // taken from MxStart. For a component the switch does not handle, the NMcrd value
            // already on stiff is scaled.
            double materialfyFactor = ConnectionSetupHelper.GetMaterialFyFactor(connectionSetup, connectionWsData.HeaderData);
            stiff.NMcrd *= materialfyFactor;
        }

        /// <summary>
        /// Gives the design value that scales each curve point: Nx uses stiff.Nx, while the moment
        /// components use their start values. Any other component gives 0.
        /// </summary>
        private double GetEdvalue(StiffnessChekData stiff)
        {
            switch (stiff.ComponentId)
            {
                case StiffnessChekData.LoadComponent.Nx:
                    return stiff.Nx;
                case StiffnessChekData.LoadComponent.Mx:
                    return stiff.MxStart;
                case StiffnessChekData.LoadComponent.My:
                    return stiff.MyStart;
                case StiffnessChekData.LoadComponent.Mz:
                    return stiff.MzStart;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns true for every value of IsBearingMember other than true.
        /// </summary>
        private bool GetBearingAnalysed(IConnectedBeam connectedBeam)
        {
            return connectedBeam.IsBearingMember != true;
        }

        /// <summary>
        /// Rigid is tested first, so a stiffness at or above rigid is Rigid even when the pinned
        /// limit is higher. Example with rigid 100 and pinned 10: stiffness 150 gives Rigid, 40
        /// gives Semirigid, and 10 or less gives Pinned, because the Semirigid test is strict.
        /// </summary>
        private string GetClassification(double stiffness, double rigid, double pinned)
        {
            if (stiffness >= rigid)
            {
                return Properties.Resources.Rigid;
            }
            else if (pinned < stiffness)
            {
                return Properties.Resources.Semirigid;
            }
            else
            {
                return Properties.Resources.Pinned;
            }
        }

        /// <summary>
        /// Calculate pinned stiffness for bending in the YZ plane
        /// </summary>
        private double CalcLimitY(double p, ICrossSection crossSection, double beamLength)
        {
            // Takes the material of the first cross-section component, so Components.Items must
            // not be empty. The limit is p·I·E/L; for example p 0.5, I 2e-5, E 2.1e11 and L 4 give
            // 525000.
            IMaterial steel = crossSection.Components.Items[0].Material;
            var momentOfInertiaY = crossSection.CssCharact.Ix;
            return p * momentOfInertiaY * steel.E / beamLength;
        }

        /// <summary>
        /// Calculate pinned stiffness for bending in the XZ plane
        /// </summary>
        private double CalcLimitZ(double p, ICrossSection crossSection, double beamLength)
        {
            // Same formula as CalcLimitY, built from CssCharact.Iy and the first component's E.
            IMaterial steel = crossSection.Components.Items[0].Material;
            var momentOfInertiaZ = crossSection.CssCharact.Iy;
            return p * momentOfInertiaZ * steel.E / beamLength;
        }

        /// <summary>
        /// Returns |force / deformation| only when deformation is nonzero within 1e-12 and force is
        /// nonzero within 0.001; otherwise the given default is returned. Example: force -50 and
        /// deformation 0.01 give 5000.
        /// </summary>
        private double CalcStiffness(double defaultStiffness, double deformation, double force)
        {
            if (!GALVENO.Extension.IsEqual(deformation, 0, 1e-12) && !GALVENO.Extension.IsEqual(force, 0, 0.001))
            {
                defaultStiffness = Math.Abs(force / deformation);
            }
            return defaultStiffness;
        }

        /// <summary>
        /// Get Forces on segments for checked beam
        /// </summary>
        /// <param name="connectedBeam">Selected Beam</param>
        /// <param name="connectionCalcCase">Calculation case</param>
        private void GetBeamLoad(IConnectedBeam connectedBeam, IConnectionCalcCase connectionCalcCase, ref double[] beamLoad)
        {
            // Only the first segment whose BeamSegmentId equals the beam Id is used. If none
            // matches, beamLoad keeps whatever array the caller passed in.
            foreach (InternalForceOnSegmentData item in connectionCalcCase.ForcesOnSegments)
            {
                if (connectedBeam.Id == item.BeamSegmentId)
                {
                    // A new array replaces the caller's reference, in the order N, Qy, Qz, Mx, My,
                    // Mz.
                    beamLoad = new double[6];
                    beamLoad[0] = Convert.ToDouble(item.N);
                    beamLoad[1] = Convert.ToDouble(item.Qy);
                    beamLoad[2] = Convert.ToDouble(item.Qz);
                    beamLoad[3] = Convert.ToDouble(item.Mx);
                    beamLoad[4] = Convert.ToDouble(item.My);
                    beamLoad[5] = Convert.ToDouble(item.Mz);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads numFactors deformation vectors of the beam's reference node for one load case into
        /// nodeDeformation. Returns true only when the path exists, SolverStatus succeeds and the
        /// beam is found in MapBeamReferenceNode.
        /// </summary>
        private bool GetRefNodeDeformations(IConnectedBeam connectedBeam, int loadCaseId, int numFactors, IDictionary<int, string> nasPathss, IAnalysisModel analysisModel, IList<float[]> nodeDeformation)
        {
            bool isOk = false;
            string nasPath;
            if (nasPathss.TryGetValue(loadCaseId, out nasPath))
            {
                analysisModel.Directory = Path.GetDirectoryName(nasPath);
                ISolverStatus status;
                #region iname
                if (analysisModel.SolverStatus(out status))
                {
                    var k2Files = new SolverK2Files();
                    // The deformation files stay open only inside this block and are closed
                    // whether or not the node is found.
                    k2Files.OpenDeformationFiles(analysisModel);
                    IPoint3D masterNode = null;
                    if (analysisModel.MapBeamReferenceNode.TryGetValue(connectedBeam.Id, out masterNode))
                    {
                        // The mapped point is cast to IModelItem to get the solver node Id, so
                        // every point in MapBeamReferenceNode must implement it.
                        k2Files.GetNodeDeformations(((IModelItem)masterNode).Id, numFactors, ref nodeDeformation);
                        isOk = true;
                    }

                    k2Files.CloseDeformationFiles();
                }
                #endregion
            }

            return isOk;
        }

        /// <summary>
        /// Single-vector form of GetRefNodeDeformations: it follows the same path, status and node
        /// checks, but reads one deformation into nodeDeformation by reference.
        /// </summary>
        private bool GetRefNodeDeformation(IConnectedBeam connectedBeam, int loadCaseId, IDictionary<int, string> nasPathss, IAnalysisModel analysisModel, ref float[] nodeDeformation)
        {
            bool isOk = false;
            string nasPath;
            if (nasPathss.TryGetValue(loadCaseId, out nasPath))
            {
                analysisModel.Directory = Path.GetDirectoryName(nasPath);
                ISolverStatus status;
                #region iname
                if (analysisModel.SolverStatus(out status))
                {
                    var k2Files = new SolverK2Files();
                    k2Files.OpenDeformationFiles(analysisModel);
                    IPoint3D masterNode = null;
                    if (analysisModel.MapBeamReferenceNode.TryGetValue(connectedBeam.Id, out masterNode))
                    {
                        k2Files.GetNodeDeformation(((IModelItem)masterNode).Id, ref nodeDeformation);
                        isOk = true;
                    }

                    k2Files.CloseDeformationFiles();
                }
                #endregion
            }

            return isOk;
        }

        /// <summary>
        /// Reads the deformation of the frame origin node that belongs to the beam's reference
        /// node, rather than of the reference node itself. Returns false when the path, solver
        /// status, node mapping or frame origin lookup fails; the files are closed in every case
        /// after they are opened.
        /// </summary>
        private bool GetFrameNodeDeformation(IConnectedBeam connectedBeam, int loadCaseId, IDictionary<int, string> nasPathss, IAnalysisModel analysisModel, ref float[] nodeDeformation)
        {
            bool isOk = false;
            string nasPath;
            if (nasPathss.TryGetValue(loadCaseId, out nasPath))
            {
                analysisModel.Directory = Path.GetDirectoryName(nasPath);
                ISolverStatus status;
                #region iname
                if (analysisModel.SolverStatus(out status))
                {
                    var k2Files = new SolverK2Files();
                    k2Files.OpenDeformationFiles(analysisModel);
                    IPoint3D masterNode = null;
                    if (analysisModel.MapBeamReferenceNode.TryGetValue(connectedBeam.Id, out masterNode))
                    {
                        int originNode;
                        if (GetFrameOrigin(analysisModel, masterNode, out originNode))
                        {
                            k2Files.GetNodeDeformation(originNode, ref nodeDeformation);
                            isOk = true;
                        }
                    }

                    k2Files.CloseDeformationFiles();
                }
                #endregion
            }

            return isOk;
        }

        /// <summary>
        /// Searches the RBE2 elements of the model, which requires analysisModel to be an
        /// AnalysisModelK2, for the first one whose GridNode is the master node. It takes that
        /// element's first entry in GridNodes and returns the begin node of the first 1D element
        /// ending there. originNode stays 0 when false is returned.
        /// </summary>
        private bool GetFrameOrigin(IAnalysisModel analysisModel, IPoint3D masterNode, out int originNode)
        {
            originNode = 0;
            foreach (Rbe2 rbe in ((AnalysisModelK2)analysisModel).Rbes)
            {
                if (rbe.GridNode == ((IModelItem)masterNode).Id)
                {
                    if (rbe.GridNodes.Any())
                    {
                        var grid = rbe.GridNodes[0];
                        foreach (IFemElement1D femElement1D in analysisModel.FemElements1D)
                        {
                            if (grid == femElement1D.IdEndNode)
                            {
                                originNode = femElement1D.IdBeginNode;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The reader's ResultSettings must be assigned before GetLoadFactors so that the factors
        /// follow the current result settings.
        /// </summary>
        private IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            var reader = conItemFEM.ResultManagerFEM.GetReader(TypeResults.ConnectionModal);
            reader.ResultSettings = resultData.ResultsSettings;
            return reader.GetLoadFactors(analysisModel);
        }

        /// <summary>
        /// Returns the force-weighted centre of the foundation stress over all base plates, with x
        /// and y taken in the given lcs. Example: values 1 at x = 0 and 3 at x = 2 give x = (0·1 +
        /// 2·3) / 4 = 1.5. The local z stays 0, and the result is transformed back to global
        /// coordinates.
        /// </summary>
        public static System.Windows.Media.Media3D.Point3D CenterCompression(IList<IPlate> basePlates, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            SolverK2Files k2Files = new SolverK2Files();
            // The stress files are opened once for all plates and closed only after every plate
            // has been read.
            k2Files.OpenFondationStressFiles(analysisModel);

            IPoint3D pos = new Point3D(0, 0, 0);
            double sumF = 0;
            foreach (IPlate basePlate in basePlates)
            {
                IDictionary<int, double> nodeValues = new Dictionary<int, double>();
                double eps;
                k2Files.ReadFoundationStressValuesNodes(analysisModel, basePlate.UniqueId, nodeValues, out eps);

                foreach (KeyValuePair<int, double> pair in nodeValues)
                {
                    // Every node value is added to the total; the position sum only grows for
                    // nodes found in MapedNodes.
                    sumF += pair.Value;

                    IPoint3D pt;
                    if (analysisModel.MapedNodes.TryGetValue(pair.Key, out pt))
                    {
                        var cfsNode = lcs.TransformToLCS(pt);
                        pos.X += cfsNode.X * pair.Value;
                        pos.Y += cfsNode.Y * pair.Value;
                    }
                }
            }

            k2Files.CloseFondationStressFiles();

            // When the summed value is zero within 1e-6, the centre is undefined, so the lcs
            // origin is returned instead of dividing.
            if (!CI.GiCL2D.Extension.IsEqual(sumF, 0, 0.000001))
            {
                pos.X /= sumF;
                pos.Y /= sumF;

                var gcsPt = lcs.TransformToGCS(pos);
                return new System.Windows.Media.Media3D.Point3D(gcsPt.X, gcsPt.Y, gcsPt.Z);
            }
            else
            {
                return new System.Windows.Media.Media3D.Point3D(lcs.Origin.X, lcs.Origin.Y, lcs.Origin.Z);
            }
        }

        /// <summary>
        /// Force-weighted centre of all anchors with positive BoltTensionForce. Anchors missing
        /// from the dictionary, or with zero or negative force, are ignored. When no tension
        /// remains, the lcs origin is returned.
        /// </summary>
        public static System.Windows.Media.Media3D.Point3D CenterTension(IList<IAnchorGrid> grids, Dictionary<int, BoltCheckResData> anchors, IMatrix44 lcs)
        {
            IPoint3D pos = new Point3D(0, 0, 0);
            double sumF = 0;
            foreach (IAnchorGrid grid in grids)
            {
                foreach (IConnector conn in grid.Fasteners)
                {
                    BoltCheckResData anchor;
                    if (anchors.TryGetValue(conn.UniqueId, out anchor))
                    {
                        // using only significant tension forces
                        var tensionForce = anchor.BoltTensionForce;
                        if (tensionForce > 0)
                        {
                            // PositionInGrid is a point in the grid's own plane, so it goes from
                            // grid local to global to the target lcs before it is weighted.
                            var orLcs = conn.PositionInGrid;
                            var gridLcs = new Point3D(orLcs.X, orLcs.Y, 0);
                            var gcs = grid.LCS.TransformToGCS(gridLcs);
                            var cfsNode = lcs.TransformToLCS(gcs);
                            pos.X += cfsNode.X * tensionForce;
                            pos.Y += cfsNode.Y * tensionForce;
                            sumF += tensionForce;
                        }
                    }
                }
            }

            if (!CI.GiCL2D.Extension.IsEqual(sumF, 0, 0.000001))
            {
                pos.X /= sumF;
                pos.Y /= sumF;

                var gcsPt = lcs.TransformToGCS(pos);
                return new System.Windows.Media.Media3D.Point3D(gcsPt.X, gcsPt.Y, gcsPt.Z);
            }
            else
            {
                return new System.Windows.Media.Media3D.Point3D(lcs.Origin.X, lcs.Origin.Y, lcs.Origin.Z);
            }
        }

        /// <summary>
        /// Counterpart of CenterTension for compression: only anchors with negative
        /// BoltTensionForce count, and their absolute values serve as weights. Example: forces -2
        /// at x = 0 and -6 at x = 4 give x = 3.
        /// </summary>
        public static System.Windows.Media.Media3D.Point3D CenterCompression(IList<IAnchorGrid> grids, Dictionary<int, BoltCheckResData> anchors, IMatrix44 lcs)
        {
            IPoint3D pos = new Point3D(0, 0, 0);
            double sumF = 0;
            foreach (IAnchorGrid grid in grids)
            {
                foreach (IConnector conn in grid.Fasteners)
                {
                    BoltCheckResData anchor;
                    if (anchors.TryGetValue(conn.UniqueId, out anchor))
                    {
                        // using only significant comp forces
                        var force = anchor.BoltTensionForce;
                        if (force < 0)
                        {
                            force = Math.Abs(force);

                            var orLcs = conn.PositionInGrid;
                            var gridLcs = new Point3D(orLcs.X, orLcs.Y, 0);
                            var gcs = grid.LCS.TransformToGCS(gridLcs);
                            var cfsNode = lcs.TransformToLCS(gcs);
                            pos.X += cfsNode.X * force;
                            pos.Y += cfsNode.Y * force;
                            sumF += force;
                        }
                    }
                }
            }

            if (!CI.GiCL2D.Extension.IsEqual(sumF, 0, 0.000001))
            {
                pos.X /= sumF;
                pos.Y /= sumF;

                var gcsPt = lcs.TransformToGCS(pos);
                return new System.Windows.Media.Media3D.Point3D(gcsPt.X, gcsPt.Y, gcsPt.Z);
            }
            else
            {
                return new System.Windows.Media.Media3D.Point3D(lcs.Origin.X, lcs.Origin.Y, lcs.Origin.Z);
            }
        }

        /// <summary>
        /// Converts every effective-area path back to a region and computes the common centroid of
        /// all of them. The centroid is mapped from lcs to global coordinates with its z set to 0.
        /// When the total area is 0.0001 or less, (0, 0, 0) is returned.
        /// </summary>
        public static Media3D.Point3D AeffCenterGravity(IDictionary<int, IList<Path2D>> aeffShapes, IMatrix44 lcs)
        {
            IList<IRegion2D> regions = new List<IRegion2D>();
            foreach (KeyValuePair<int, IList<Path2D>> pathPair in aeffShapes)
            {
                foreach (Path2D path in pathPair.Value)
                {
                    IRegion2D reg = ConvertorGeometry2DToPath2D.ConvertBack(path);
                    regions.Add(reg);
                }
            }

            Characteristics charact = new Region2DCharacteristics().Calculate(regions);
            if (charact.A > 0.0001)
            {
                IPoint3D pt = new Point3D(charact.Cgx, charact.Cgy, 0);
                var gcsPt = lcs.TransformToGCS(pt);
                return new Media3D.Point3D(gcsPt.X, gcsPt.Y, 0);
            }
            else
            {
                return new Media3D.Point3D(0, 0, 0);
            }
        }

        /// <summary>
        /// Passes all arguments unchanged to SetCheckResultsConcreteBlockEN.
        /// </summary>
        public void SetCheckResultsConcreteBlock(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, IConnectionSetup connectionSetup, IDictionary<int, IDictionary<int, double>> nsdSumaForcesBls)
        {
            SetCheckResultsConcreteBlockEN(checkData, calcCasesFiltered, connectionCalculator, connectionSetup, nsdSumaForcesBls);
        }

        #region AxialStiffnessClassification

        /// <summary>
        /// a2 starts as the discretized area of the block outline. Only when basePlateBlock is not
        /// null and contactStressBorder is empty is it replaced by the sum of the SupportingArea of
        /// each base plate, computed with the block's offset and depth.
        /// </summary>
        public static void CalculateA2(IConcreteBlock agridBlock, IPlate basePlateBlock, IList<IPlate> basePlates, IDictionary<int, IList<IRegion2D>> contactStressBorder, out double a2)
        {
            #region Calculate Ac

            a2 = GeomOperation.GetAreaDiscretized(agridBlock.Geometry.Outline);
            if ((basePlateBlock != null) && (contactStressBorder.Count == 0)) // block has no baseplate
            {
                a2 = 0;
                foreach (IPlate basePlate in basePlates)
                {
                    a2 += CheckDispatcher.SupportingArea(basePlate, agridBlock.Offset, agridBlock.Depth);
                }
            }

            #endregion Calculate Ac
        }

        /// <summary>
        /// Aeff2 is the area where the contact regions, offset by dcb, overlap the block outline in
        /// the base plate plane. dcb is the smallest distance from any contact border to the
        /// foundation outline, capped at twice the block depth. With no contact regions, dcb is
        /// simply 2 × Depth.
        /// </summary>
        [Obsolete]
        public static void CalculateA2ByBasicOffseting(IConcreteBlock agridBlock, IList<IRegion2D> contactStressBorderRegions, IPlate defaultBasePlate,
            out double Aeff2)
        {
            Region2DCharacteristics region2DCharacteristics = new Region2DCharacteristics();
            ClipperController clipper = new ClipperController(5, 1e+08, false);
            OffsetController offset = new OffsetController(5, 1e+08, false);

            var basePlateLcs = defaultBasePlate.LCS;

            // The foundation outline is built once and converted to 3D on every pass of the loop,
            // always in the base plate LCS.
            var foundationGeometryPolyline = CreateFoundationGeometry(defaultBasePlate, agridBlock);

            // calculate MAIN distance
            double dcb = double.MaxValue;
            foreach (var borderRegion in contactStressBorderRegions)
            {
                var contactStressBorder3D = GeometryTools.ConvertTo3D(borderRegion.Outline, basePlateLcs);
                var baseBlock3D = GeometryTools.ConvertTo3D(foundationGeometryPolyline, basePlateLcs);

                dcb = Math.Min(dcb, GeometryTools.GetDistanceBetweenPolylines3D(contactStressBorder3D, baseBlock3D));
            }

            dcb = Math.Min(dcb, 2 * agridBlock.Depth);

            // create offset
            var regions = CreateOffset(contactStressBorderRegions, dcb, ref clipper, ref offset);

            var agrid2D = GeometryTools.ConvertTo2D(agridBlock.Geometry.Outline, basePlateLcs);

            // The clipper was already used for the offset, so it is cleared before the offset
            // regions and the block outline are added for the intersection.
            clipper.Clear();
            clipper.Add(regions, ClipperLib.PolyType.ptSubject);
            clipper.Add(agrid2D, ClipperLib.PolyType.ptClip);
            var agridUnion = clipper.Intersection().ToArray();

            // When the intersection is empty, the whole block outline is used, so Aeff2 then
            // equals the block area.
            if (agridUnion == null || agridUnion.Length == 0)
                agridUnion = new IRegion2D[] { new Region2D(agrid2D) };

            Aeff2 = region2DCharacteristics.Calculate(agridUnion).A;
        }

        /// <summary>
        /// Returns the base plate of the first grid that refers to this same block instance and has
        /// a plate; returns null when none does.
        /// </summary>
        public static IPlate BasePlateBlock(IConcreteBlock concreteBlock, IList<IAnchorGrid> grids)
        {
            foreach (var grid in grids)
            {
                if (concreteBlock == grid.ConcreteBlock && grid.BasePlate != null)
                {
                    return grid.BasePlate;
                }
            }

            return null;
        }

        /// <summary>
        /// a1 is the total area of every contact region across all keys. For each key, the regions
        /// are also converted to paths and stored in aeffShapes under the same key, so aeffShapes
        /// must not already hold any of those keys, because Add is used.
        /// </summary>
        public static void CalculateA1(IDictionary<int, IList<IRegion2D>> contactStressBorder, out double a1, IDictionary<int, IList<Path2D>> aeffShapes)
        {
            // Calculate A1
            a1 = 0;
            Region2DCharacteristics regionCharacteristics = new Region2DCharacteristics();

            foreach (KeyValuePair<int, IList<IRegion2D>> item in contactStressBorder)
            {
                foreach (var region in item.Value)
                {
                    a1 += regionCharacteristics.Calculate(region).A;
                }

                var paths = new List<Path2D>(item.Value.Count);
                foreach (var region in item.Value)
                {
                    paths.Add(ConvertorGeometry2DToPath2D.Convert(region, false));
                }

                aeffShapes.Add(item.Key, paths);
            }
        }

        /// <summary>
        /// Calculated supporting area
        /// </summary>
        /// <param name="basePlate">Base plate</param>
        /// <param name="offsets">Offsets</param>
        /// <param name="height">Height</param>
        /// <returns>Supporting area</returns>
        public static double SupportingArea(IPlate basePlate, Offset offsets, double height)
        {
            // grout's offset
            double offsetMax = Math.Min(Math.Min(offsets.Left, offsets.Right), Math.Min(offsets.Top, offsets.Bottom));
            // The uniform offset is the smallest of the four block offsets, capped at twice the
            // height. Example: offsets 100, 80, 120, 90 and height 30 give min 80, capped to 60.
            double offsetMaxExt = 2 * height;
            offsetMax = Math.Min(offsetMax, offsetMaxExt);
            Offset offsetMaxAll = new Offset(offsetMax, offsetMax, offsetMax, offsetMax);

            // The outline is cloned so that the later offsetting does not alter the plate's
            // original geometry.
            var lcsIn = CI.Geometry3D.GeomOperation.Clone(basePlate.OriginalGeometry.Outline); // original outline
            var lcsOrigin = new CI.Geometry3D.Matrix44(basePlate.LCS as CI.Geometry3D.Matrix44);

            var ring = (basePlate.Parameters as IBasePlateParam);
            // For ring plates, a square of side twice the larger radius is offset with the block's
            // own offsets rather than the uniform capped value, and its area is returned.
            if (ring != null && ring.PlateSizeMethod == PlateSizeMethodTypes.RingPlate)
            {
                var outerDiameter = Math.Max(ring.InnerRadius, ring.OuterRadius);
                var regionGCS = GeomOperation.ConvertTo3D(new Rectangle2D(2 * outerDiameter, 2 * outerDiameter));
                CalculatorOperations.ConvertToGCS(regionGCS.Outline, lcsOrigin);
                CalculatorOperations.AdaptOffsetLine(offsets, regionGCS.Outline, lcsOrigin);

                return GeomOperation.GetAreaDiscretized(regionGCS.Outline);
            }
            // calculate BasePlate (offset)
            CalculatorOperations.AdaptOffsetLine(offsetMaxAll, lcsIn, lcsOrigin);

            // For any other plate, the area is taken from the original outline after it has been
            // offset by the uniform value on all four sides.
            return GeomOperation.GetAreaDiscretized(lcsIn);
        }

        #endregion AxialStiffnessClassification
    }
}

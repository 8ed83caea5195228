/*
 * Finds the effective contact area under base plates from foundation stress results, detects
 * whether plates or welds moved, and fills per-plate check results for contact stress, local
 * deformation of hollow beams and plastic strain. For contact areas, GetContactStressBorder picks
 * subsoil ids and calls AddContactBorders for each. AddContactBorders clips every triangle or quad
 * element to the part stressed at or above a limit, unions the pieces and intersects them with the
 * plate outline. Each result-filling method gets a load case's path from nasPaths and points
 * AnalysisModel.Directory at its folder. It continues only when SolverStatus succeeds, then opens
 * the matching SolverK2Files set, reads from it and closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using CI.Geometry2D;
using GALVENO.Results;
using CI.Geometry3D;
using AnalysisModel.SolverResultA3DB;
using AnalysisModel.SolverResultK2;
using AnalysisModel;
using CI.Geometry3D.Loads;
using CI.Mathematics;
using System.Windows;

using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using SyneLin.WsBasicTypes;
using ConModeler.ConnectionPlugIn.Tools.Helpers;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn;
using AnalysisModelCreatorConnection;
using SyneLin.WsCommon.Helpers;
using SyneLin.WsCommon.Units;
using SyneLin.WsLibCssService;
using CI.ServicesCommon.Units;
using System.Windows.Media;
using CI.SteelSetup.Eng;
using ResultsProvider;
using SyneLin.WsBasicTypes.Load;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
        #region Private methods
        #region Interpolate

        /// <summary>
        /// Appends to poly the part of segment p0→p1 whose stress is at least sigmaMin, assuming
        /// stress varies along the segment as the interpolation factor gives. Nothing is added when
        /// both ends are below the limit. Consecutive calls on edges that share a vertex give a
        /// chained outline, because a point equal to the last one added is not added again.
        /// </summary>
        private static void Interpolate(ref Point p0, ref Point p1, double sigma0, double sigma1, double sigmaMin, Polygon2D poly)
        { 
            // Whole edge is inside: keep both ends.
            if (sigma0 >= sigmaMin && sigma1 >= sigmaMin)
            {
                // Skip p0 when it is already the last point, which happens when the previous edge
                // ended at this vertex.
                if (poly.Count == 0 || poly[poly.Count - 1] != p0)
                {
                    poly.Add(p0);
                }
                poly.Add(p1);
            }
            else if (sigma0 >= sigmaMin)
            {
                // Only p0 is inside. The factor scales the vector p0→p1, so it is the fraction
                // along the edge where stress reaches sigmaMin. For example, sigma0 = 10, sigma1 =
                // 0 and sigmaMin = 5 would give a point halfway along if the interpolation is
                // linear.
                double factor = CI.Mathematics.Tools.Interpolate(sigma0, 0, sigma1, 1, sigmaMin, false);

                Vector vector = (p1 - p0) * factor;
                Point p = p0 + vector;
                if (poly.Count == 0 || poly[poly.Count - 1] != p0)
                {
                    poly.Add(p0);
                }
                poly.Add(p);
            }
            else if (sigma1 >= sigmaMin)
            {
                // Only p1 is inside, so the kept part runs from the crossing point to p1; the same
                // factor formula places the crossing.
                double factor = CI.Mathematics.Tools.Interpolate(sigma0, 0, sigma1, 1, sigmaMin, false);

                Vector vector = (p1 - p0) * factor;
                Point p = p0 + vector;
                // Here the duplicate test is against the crossing point p, since p0 itself is not
                // part of the kept piece.
                if (poly.Count == 0 || poly[poly.Count - 1] != p)
                {
                    poly.Add(p);
                }
                poly.Add(p1);
            }
        }
        #endregion

        #region GetContactStressBorder
        /// <summary>
        /// Returns, per base plate UniqueId, the regions in the plate's local 2D frame where
        /// foundation stress is at least effectiveAreaStressCoeff times the limit read from the
        /// results. If crtId maps to a block in MapCrtBlock, that one subsoil id is used for every
        /// plate, and each plate gets its own key. Otherwise each plate's subsoils come from
        /// MapSubsoil, and a plate with no entry there gets no key at all.
        /// </summary>
        public static IDictionary<int, IList<IRegion2D>> GetContactStressBorder(SolverK2Files resFiles, IAnalysisModel analysisModel, int crtId, IList<IPlate> basePlates, double effectiveAreaStressCoeff)
        {
            IDictionary<int, IList<IRegion2D >> contactBorders = new Dictionary<int, IList<IRegion2D>>();

            int subsoilID;
            if (analysisModel.MapCrtBlock.TryGetValue(crtId, out subsoilID))
            {
                foreach (var plate in basePlates)
                {
                    // Same subsoilID for every plate; each plate's result differs only because
                    // AddContactBorders clips the union by that plate's own outline.
                    AddContactBorders(contactBorders, resFiles, analysisModel, subsoilID, plate, effectiveAreaStressCoeff);
                }
            }
            else
            {
                foreach (var plate in basePlates)
                {
                    IList<int> subsolIDarr = null;
                    if (analysisModel.MapSubsoil.TryGetValue(plate.UniqueId, out subsolIDarr))
                    {
                        foreach (int subsolID in subsolIDarr)
                        {
                            // A plate with several subsoils calls this repeatedly, and
                            // AddContactBorders appends the later regions to the list already
                            // stored for the plate.
                            AddContactBorders(contactBorders, resFiles, analysisModel, subsolID, plate, effectiveAreaStressCoeff);
                        }
                    }
                }
            }            
            return contactBorders;
        }
        #endregion

        #region AddContact borders

        /// <summary>
        /// Adds the effective contact regions of one subsoil under one plate to contactBorders. It
        /// always leaves a key for basePlate.UniqueId, with an empty list when the stress limit
        /// read is zero. Nodal stresses are read into resNodes keyed by node id. They must cover
        /// every node of the subsoil's elements, because the element helpers index resNodes
        /// directly and a missing id throws.
        /// </summary>
        private static void AddContactBorders(IDictionary<int, IList<IRegion2D>> contactBorders, SolverK2Files resFiles, IAnalysisModel analysisModel, int subsoilID, IPlate basePlate, double effectiveAreaStressCoeff)
        {
            double lim_pf;
            List<IPolygon2D> polyInsideAeff = new List<IPolygon2D>();

            IDictionary<int, double> resNodes = new Dictionary<int, double>();

            // Fills resNodes and returns the stress limit lim_pf used to build sigmaMin.
            resFiles.ReadFoundationStressValuesNodes(analysisModel, subsoilID, resNodes, out lim_pf);
            if (lim_pf == 0)
            {
                // Fill contactBorders whit empty region because
                // we have zero deformation (pf) but plate is in model
                if (!contactBorders.ContainsKey(basePlate.UniqueId))
                {
                    contactBorders.Add(basePlate.UniqueId, new List<IRegion2D>());
                }
                return;
            }
            polyInsideAeff.Clear();
            IList<IFemElement2D> elements;
            if (analysisModel.MapStructuralElem2D.TryGetValue(subsoilID, out elements))
            {
                // Threshold for the effective area, e.g. lim_pf = 200 and coeff = 0.5 give
                // sigmaMin = 100; only element parts with nodal stress ≥ 100 count.
                double sigmaMin = lim_pf * effectiveAreaStressCoeff;
                // Element nodes are transformed with the plate LCS so they share a frame with the
                // plate outline converted below.
                var lcs = basePlate.LCS;
                // Each element adds its clipped polygons to polyInsideAeff; the union below does
                // not depend on the order they were added.
                for (int i = elements.Count - 1; i >= 0; i--)
                {
                    var el = elements[i];
                    // Quads may yield several polygons (one per sub-triangle), triangles at most
                    // one; null means no part of the element reaches sigmaMin.
                    if (el.IsQuad4)
                    {
                        IList<IPolygon2D> polyInside = GetQuadInsideAeff(el, resNodes, sigmaMin, lcs, analysisModel);
                        if (polyInside != null)
                        {
                            polyInsideAeff.AddRange(polyInside);
                        }
                    }
                    else
                    {
                        IPolygon2D polyInside = GetTriaInsideAefff(el, resNodes, sigmaMin, lcs, analysisModel);
                        if (polyInside != null)
                        {
                            polyInsideAeff.Add(polyInside);
                        }
                    }
                }
            }


            // --------- Clipper Union 
            ClipperController con = new ClipperController(5, 100000000, false);
            // All element pieces go in as subjects so the union merges touching pieces into larger
            // regions.
            con.Add(polyInsideAeff, ClipperLib.PolyType.ptSubject);
            var unionRegion = con.Union().ToArray();

            //  -------  Clipper clip by the basePlate
            con.Clear();
            // Plate outline in the same local 2D frame as the element points, used as the clip
            // polygon so contact regions never extend past the plate.
            Region2D plateRegion = new Region2D(GeomOperation.ConvertTo2D(basePlate.LCS, basePlate.Geometry.Outline));
            con.Add(plateRegion, ClipperLib.PolyType.ptClip);
            con.Add(unionRegion, ClipperLib.PolyType.ptSubject);
            var subsoilRegion = con.Intersection().ToArray();

            // --------- Create output data
            IList<IRegion2D> plItem;
            // Append when the plate already has regions from another subsoil; otherwise store the
            // new list.
            if (contactBorders.TryGetValue(basePlate.UniqueId, out plItem))
            {
                foreach (var pl in subsoilRegion)
                {
                    plItem.Add(pl);
                }
            }
            else
            {
                contactBorders.Add(basePlate.UniqueId, subsoilRegion.ToList());
            }
        }
        #endregion

        #region GetQuadInsideAeff
        /// <summary>
        /// Clips one quad element to its part with stress ≥ sigmaMin in the plate's local 2D frame.
        /// It returns null when no part qualifies and a single closed quad when all four corners
        /// qualify. In the mixed case the quad is split into four triangles meeting at its centre,
        /// whose stress is the mean of the corners. For example, corners 4, 8, 0, 0 give 3. Each
        /// triangle is clipped separately and null pieces are dropped.
        /// </summary>
        private static IList<IPolygon2D> GetQuadInsideAeff(IFemElement2D femElem, IDictionary<int, double> resNodes, double sigmaMin, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            // stress in the verticies
            double sigma0 = resNodes[femElem.IdNode0];
            double sigma1 = resNodes[femElem.IdNode1];
            double sigma2 = resNodes[femElem.IdNode2];
            double sigma3 = resNodes[femElem.IdNode3];
            if (sigma0 < sigmaMin && sigma1 < sigmaMin && sigma2 < sigmaMin && sigma3 < sigmaMin)
            {
                return null;
            }
            // Node ids are resolved through MapedNodes and only X and Y of the local coordinates
            // are kept, dropping the out-of-plane component.
            var p0 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode0]);
            var p1 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode1]);
            var p2 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode2]);
            var p3 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode3]);

            Point node0 = new Point(p0.X, p0.Y);
            Point node1 = new Point(p1.X, p1.Y);
            Point node2 = new Point(p2.X, p2.Y);
            Point node3 = new Point(p3.X, p3.Y);

            if (sigma0 >= sigmaMin && sigma1 >= sigmaMin && sigma2 >= sigmaMin && sigma3 >= sigmaMin)
            {
                // Closed polygon: the first node is repeated at the end, hence capacity 5.
                Polygon2D poly = new Polygon2D(5);
                poly.Add(node0);
                poly.Add(node1);
                poly.Add(node2);
                poly.Add(node3);
                poly.Add(node0);
                return new IPolygon2D[] { poly };
            }
            // calculation of polygon laying within Contact Aeff
            Point point;
            point = GetCentreOfGravity(ref node0, ref node1, ref node2, ref node3);
            var sigmaCoG = (sigma0 + sigma1 + sigma2 + sigma3) / 4;

            IPolygon2D[] output = new IPolygon2D[4];
            // The first three triangles run edge n→n+1 then centre. The fourth is passed as node0,
            // centre, node3 with matching stresses, so it covers the edge between node3 and node0.
            output[0] = GetQuadPartInsideAeff(ref node0, ref node1, ref point, sigma0, sigma1, sigmaCoG, sigmaMin);
            output[1] = GetQuadPartInsideAeff(ref node1, ref node2, ref point, sigma1, sigma2, sigmaCoG, sigmaMin);
            output[2] = GetQuadPartInsideAeff(ref node2, ref node3, ref point, sigma2, sigma3, sigmaCoG, sigmaMin);
            output[3] = GetQuadPartInsideAeff(ref node0, ref point, ref node3, sigma0, sigmaCoG, sigma3, sigmaMin);

            output = output.Where(p => (p != null)).ToArray();
            if (output.Length > 0)
            {
                return output;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region GetTriaInsideAeff
        /// <summary>
        /// Triangle version of the quad clipping: null when all three corners are below sigmaMin,
        /// the whole closed triangle when all are at or above it, otherwise the clipped part from
        /// GetTriaInsideAeff (one f fewer in the name).
        /// </summary>
        private static IPolygon2D GetTriaInsideAefff(IFemElement2D femElem, IDictionary<int, double> resNodes, double sigmaMin, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            // stress in the verticies
            double sigma0 = resNodes[femElem.IdNode0];
            double sigma1 = resNodes[femElem.IdNode1];
            double sigma2 = resNodes[femElem.IdNode2];
            if (sigma0 < sigmaMin && sigma1 < sigmaMin && sigma2 < sigmaMin)
            {
                return null;
            }
            var p0 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode0]);
            var p1 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode1]);
            var p2 = lcs.TransformToLCS(analysisModel.MapedNodes[femElem.IdNode2]);

            Point node0 = new Point(p0.X, p0.Y);
            Point node1 = new Point(p1.X, p1.Y);
            Point node2 = new Point(p2.X, p2.Y);

            // all verticies are above Pf limit
            if (sigma0 >= sigmaMin && sigma1 >= sigmaMin && sigma2 >= sigmaMin)
            {
                // Closed triangle with the first node repeated, hence capacity 4.
                Polygon2D poly = new Polygon2D(4);
                poly.Add(node0);
                poly.Add(node1);
                poly.Add(node2);
                poly.Add(node0);
                return poly;
            }
            else
            {
                return GetTriaInsideAeff(ref node0, ref node1, ref node2, sigma0, sigma1, sigma2, sigmaMin);
            }
        }

        #endregion
        #endregion

        #region Properties
        public IConnectionModel ConnectionModel { get; set; }
        /// <summary>
        /// Gets or sets design code.
        /// </summary>
        public CodeType DesignCode { get; set; }
        /// <summary>
        /// Used in CAN and CSA. 7.1 or 7.2
        /// </summary>
        public AmericanSubcode DesignSubcode { get; set; }
        /// <summary>
        /// Gets or sets Analysis Check.
        /// </summary>
        public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }
        /// <summary>
        /// Gets Nas Paths Dictionary.
        /// </summary>
        public IDictionary<int, string> NasPaths
        {
            // Map from load case id to a result path; result methods use the path's directory as
            // the analysis model directory for that load case.
            get
            {
                return nasPaths;
            }
        }
        #endregion

        #region counter for add command
        private int addid = 1;
        #endregion


        #region Constructors
        public CheckDispatcher(IConnectionSetup connectionSetup, CheckResultsData checkData, IConItemChecks conItemChecks, IConItemFEM conItemFEM)
        {
            // Load case paths are read from conItemFEM once here; the result methods look load
            // case ids up in this dictionary.
            nasPaths = conItemFEM.NasPaths;

            this.connectionSetup = connectionSetup;
            this.checkData = checkData;
            this.conItemChecks = conItemChecks;
            this.conItemFEM = conItemFEM;

        }
        #endregion

        /// <summary>
        /// Sets result data into checking
        /// </summary>
        /// <param name="resultData">Results data</param>
        /// <param name="connectionWsData">Connection data</param>
        public void SetResultsProperty(GALVENO.Results.Presenter.IResultsData resultData, ConnectionDataContract connectionWsData)
        {
            // Only stores both references for later checking; nothing is validated here.
            this.resultData = resultData;
            this.connectionWsData = connectionWsData;
        }

        /// <summary>
        /// Reports whether any of the first 50 elements of the 2D element group with this id has a
        /// node displaced more than 0.001 from zero. A plate with 120 elements is judged on
        /// elements 0–49. Only nodes 0–2 are looked at, even for quads. Every such node id must be
        /// in nodesDxyz, or the indexer throws. Returns false when the id has no element group.
        /// </summary>
        public static bool PlateDeformed(int uniqueId, IDictionary<int, IPoint3D> nodesDxyz, IAnalysisModel analysisModel)
        {
            int limit = 50;
            IPoint3D pointZero = new Point3D(0, 0, 0);
            double distanceLimit = 0.001; // 1mm

            IList<IFemElement2D> elements;
            if (analysisModel.MapStructuralElem2D.TryGetValue(uniqueId, out elements))
            {
                // Caps the scan at limit elements to bound the cost on large meshes.
                int eLim = elements.Count < limit ? elements.Count : limit;
                int cntNonZeros = 0;
                for (int i = 0; i < eLim; i++)
                {
                    var el = elements[i];
                    var p0 = nodesDxyz[el.IdNode0];
                    var p1 = nodesDxyz[el.IdNode1];
                    var p2 = nodesDxyz[el.IdNode2];
                    var d0 = GeomOperation.Distance(pointZero, p0);
                    var d1 = GeomOperation.Distance(pointZero, p1);
                    var d2 = GeomOperation.Distance(pointZero, p2);
                    if (d0 > distanceLimit || d1 > distanceLimit || d2 > distanceLimit)
                    {
                        cntNonZeros++;
                    }
                }
                if (cntNonZeros > 0)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Gets P2P plate names
        /// </summary>
        /// <param name="wld">Weld.</param>
        /// <param name="connectionModel">Model of connection.</param>
        /// <returns>String name.</returns>
        public static string WeldTitle(IWeld wld, IConnectionModel connectionModel)
        {
            // Builds "name1 >< name2" from the first two connected parts. A part that is not an
            // IPlate adds nothing, so with only the second part a plate the title starts with " ><
            // ". ConnectedParts must have at least two entries.
            string title = string.Empty;
            var plate1 = wld.ConnectedParts[0] as IPlate;
            var plate2 = wld.ConnectedParts[1] as IPlate;

            if (plate1 != null)
            {
                title = plate1.GetPlateName(connectionModel);
            }
            if (plate2 != null)
            {
                title = title + " >< " + plate2.GetPlateName(connectionModel);
            }

            return title;
        }

        /// <summary>
        /// Reports whether any quad weld element of this weld has a displacement over 0.01 at its
        /// own four nodes or at nodes linked to them through nodeTree. Non-quad elements are
        /// skipped. It returns at the first node that exceeds the limit. Own node ids must exist in
        /// nodesDxyz; linked ones may be missing.
        /// </summary>
        public static bool WeldDeformed(int uniqueId, IDictionary<int, IPoint3D> nodesDxyz, IDictionary<int, IList<int>> nodeTree, IAnalysisModel analysisModel)
        {
            IPoint3D pointZero = new Point3D(0, 0, 0);
            double distanceLimit = 0.01; // 1cm

            IList<IFemElement2D> elements;
            if (analysisModel.MapWeldElements.TryGetValue(uniqueId, out elements))
            {
                for (int i = 0; i < elements.Count; i++)
                {
                    var el = elements[i];
                    if (el.IsQuad4)
                    {
                        var p0 = nodesDxyz[el.IdNode0];
                        var p1 = nodesDxyz[el.IdNode1];
                        var p2 = nodesDxyz[el.IdNode2];
                        var p3 = nodesDxyz[el.IdNode3];
                        var d0 = GeomOperation.Distance(pointZero, p0);
                        var d1 = GeomOperation.Distance(pointZero, p1);
                        var d2 = GeomOperation.Distance(pointZero, p2);
                        var d3 = GeomOperation.Distance(pointZero, p3);

                        if (d0 > distanceLimit || d1 > distanceLimit || d2 > distanceLimit || d3 > distanceLimit)
                        {
                            return true;
                        }
                        // Corner displacements alone were small, so nodes linked to each corner
                        // are checked too.
                        if (NodeDisplacement(el.IdNode0, nodeTree, nodesDxyz, distanceLimit))
                        {
                            return true;
                        }
                        if (NodeDisplacement(el.IdNode1, nodeTree, nodesDxyz, distanceLimit))
                        {
                            return true;
                        }
                        if (NodeDisplacement(el.IdNode2, nodeTree, nodesDxyz, distanceLimit))
                        {
                            return true;
                        }
                        if (NodeDisplacement(el.IdNode3, nodeTree, nodesDxyz, distanceLimit))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any node listed under idNode0 in nodeTree is displaced more than limit from
        /// zero. A missing tree entry or missing displacement is skipped rather than treated as an
        /// error.
        /// </summary>
        private static bool NodeDisplacement(int idNode0, IDictionary<int, IList<int>> nodeTree, IDictionary<int, IPoint3D> nodesDxyz, double limit)
        {
            IPoint3D pointZero = new Point3D(0, 0, 0);
            IList<int> nodesitems;
            if (nodeTree.TryGetValue(idNode0, out nodesitems))
            {
                foreach (int item in nodesitems)
                {
                    IPoint3D nodePos;
                    if (nodesDxyz.TryGetValue(item, out nodePos)) // Z nodeDisplacements
                    {
                        var d = GeomOperation.Distance(pointZero, nodePos);
                        if (d > limit)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// For each plate that is in the model's contact list, reads the maximum contact stress of
        /// the plate's LoadCaseId from that case's results. It writes ContactStress only when the
        /// value is above 1000; otherwise any earlier value is kept. Cases without a path or with a
        /// failing solver status are skipped.
        /// </summary>
        public void SetCheckResultsContactStress(Dictionary<int, PlateCheckResData> plateCheckDatas)
        {
            var contactList = AnalysisModelCreatorOperations.GetContactList(conItemFEM.AnalysisModel);

            foreach (var plateLcItem in plateCheckDatas)
            {
                if (contactList.Contains(plateLcItem.Key))
                {
                    int loadcaseId = plateLcItem.Value.LoadCaseId;
                    string pathTmp = string.Empty;
                    if (nasPaths.TryGetValue(loadcaseId, out pathTmp))
                    {
                        // Results are read relative to AnalysisModel.Directory, so it must be
                        // switched to this load case's folder before checking the status and
                        // opening files.
                        conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(pathTmp);
                        ISolverStatus status;
                        if (conItemFEM.AnalysisModel.SolverStatus(out status))
                        {
                            SolverK2Files resFiles = new SolverK2Files();
                            resFiles.OpenContactStressFiles(conItemFEM.AnalysisModel);

                            double gg = resFiles.GetMaxContactStress(conItemFEM.AnalysisModel, plateLcItem.Key);
                            if (gg > 1000)
                            {
                                plateLcItem.Value.ContactStress = gg;
                            }
                            resFiles.CloseContactStressFiles();
                        }
                    }
                }
            }

        }

        #region SetCheckResultsLocalDeformation

        /// <summary>
        /// Sets local deformation results when beam is hollow.
        /// </summary>
        /// <param name="plateCheckDatas">Results.</param>
        public void SetCheckResultsLocalDeformation(Dictionary<int, PlateCheckLocalDeformation> plateCheckDatas, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, double limitCssStrain)
        {
            // Does nothing unless the setup enables the limit deformation check. ConnectionModel
            // must be assigned before this call because it is a settable property, not a
            // constructor argument.
            if (connectionSetup.LimitDeformationCheck)
            {
                foreach (var calcCase in calcCasesFiltered)
                {
                    string configName = calcCase.Value.Name;

                    //loadcase id
                    int loadcaseId = calcCase.Key;
                    string pathTmp = string.Empty;

                    if (nasPaths.TryGetValue(loadcaseId, out pathTmp))
                    {

                        conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(pathTmp);
                        ISolverStatus status;
                        if (conItemFEM.AnalysisModel.SolverStatus(out status))
                        {
                            // One set of local deformation files per load case, opened before any
                            // beam is read and closed after all beams.
                            SolverK2Files resFiles = new SolverK2Files();
                            resFiles.OpenLocalDeformationFiles(conItemFEM.AnalysisModel);
                            foreach (var beamPair in ConnectionModel.Beams)
                            {
                                if (beamPair.Value.BeamType == BeamType.Infinite)
                                    continue;
                                // Limit scales with the smaller cross-section bound. For example,
                                // a 200 × 100 section with limitCssStrain 0.03 gives minDepthWidth
                                // 100 and limit 3.
                                double minDepthWidth = Math.Min(beamPair.Value.CrossSection.Bounds.Height, beamPair.Value.CrossSection.Bounds.Width);
                                double limit = minDepthWidth * limitCssStrain;


                                // Only hollow sections that are not infinite beams are checked;
                                // other beams get no entry.
                                if (beamPair.Value.IsHollowSection())
                                {
                                    SetCheckLocalDeformationnPlateUncoiled(beamPair.Value, configName, loadcaseId, resFiles, plateCheckDatas, limit, minDepthWidth);
                                }
                            }
                            resFiles.CloseLocalDeformationFiles();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets local deformation of the hollow beam.
        /// </summary>
        /// <param name="beam">Beam.</param>
        /// <param name="loadCaseName">Loadcase name.</param>
        /// <param name="loadCaseId">Loadcase id.</param>
        /// <param name="resFiles">Result files.</param>
        /// <param name="plateCheckDatas">Results.</param>
        /// <param name="limitDeformation">Design limit.</param>
        /// <param name="cssSize">Cross-section size.</param>
        private void SetCheckLocalDeformationnPlateUncoiled(IConnectedBeam beam, string loadCaseName, int loadCaseId, SolverK2Files resFiles, Dictionary<int, PlateCheckLocalDeformation> plateCheckDatas, double limitDeformation, double cssSize)
        {
            // Keeps one result entry per hollow beam, keyed by the UniqueId of its first plate and
            // shared by all its plates and load cases. The entry is created on first use with
            // CheckStatus true. Items holds every plate id of the beam. Afterwards each plate's
            // maximum local deformation is compared with the stored one, so the entry ends as the
            // envelope over plates and load cases.
            PlateCheckLocalDeformation plateData;
            IPlate plate = beam.Plates.Values.FirstOrDefault<IPlate>();
            if (!plateCheckDatas.TryGetValue(plate.UniqueId, out plateData))
            {
                // Create check data
                plateData = new PlateCheckLocalDeformation();
                plateData.Name = beam.Name;
                plateData.Id = plate.UniqueId;
                plateData.Thickness = plate.Thickness;
                plateData.MaterialName = plate.Material.Name;
                plateData.Csize = cssSize;
                plateData.CheckStatus = true;

                plateCheckDatas.Add(plate.UniqueId, plateData);
                foreach (var item in beam.Plates)
                    plateData.Items.Add(item.Value.UniqueId);
            }

            foreach (var item in beam.Plates)
            {
                float maxLocalDef = 0.0f;
                resFiles.GetMaxLocalDeformationValues(conItemFEM.AnalysisModel, item.Value.UniqueId, ref maxLocalDef);

                // Using <= means a tie replaces the stored load case with the later one.
                if (plateData.MaxDeformation <= maxLocalDef)
                {
                    plateData.LoadCaseId = loadCaseId;
                    plateData.LoadCase = loadCaseName;
                    plateData.MaxDeformation = maxLocalDef;
                    // Ratio guarded against a zero size. For example, a 2.5 deformation over a 100
                    // size gives 0.025.
                    plateData.MaxDeformationRatio = cssSize > 0 ? maxLocalDef / cssSize : 0;
                    plateData.LimitDeformation = limitDeformation;

                    // Failure is never reset to true, so one exceeding load case fails the beam
                    // for good.
                    if (plateData.MaxDeformation > plateData.LimitDeformation)
                    {
                        plateData.CheckStatus = false;
                    }
                }
            }

        }
        #endregion
        #region SetCheckResultsStrain
        /// <summary>
        /// Sets strain check results of plates.
        /// </summary>
        public void SetCheckResultsStrain(Dictionary<int, PlateCheckResData> plateCheckDatas, IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
        {
            // Code bridge and dissipative zones are built once and reused for every load case. The
            // zones map plate UniqueId to its dissipative setting. The flag passed in is true when
            // the analysis check is eMaxCapacity.
            double limitPlasticStrain = connectionSetup.LimitPlasticStrain;
            ICodeBridge codebridge = CreateCodeBridge();
            var disspZones = AnalysisModelCreatorOperations.DisspativeParts(ConnectionModel, AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity);
            foreach (var calcCase in calcCasesFiltered)
            {
                string loadCaseName = calcCase.Value.Name;

                // loadcase id
                int loadcaseId = calcCase.Key;
                string pathTmp = string.Empty;

                if (nasPaths.TryGetValue(loadcaseId, out pathTmp))
                {

                    conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(pathTmp);
                    ISolverStatus status;
                    if (conItemFEM.AnalysisModel.SolverStatus(out status))
                    {
                        SolverK2Files resFiles = new SolverK2Files();
                        // Criteria files stay open while every beam plate and every standalone
                        // plate of this load case is processed, and are closed at the end.
                        resFiles.OpenCriteriaFiles(conItemFEM.AnalysisModel);
                        //foreach one beam
                        foreach (var beamPair in ConnectionModel.Beams)
                        {
                            if (beamPair.Value.BeamType == BeamType.Infinite)
                                continue;
                            // Flange thickness is taken per beam and passed for every plate of
                            // that beam.
                            var flangeThickness = AnalysisModelCreatorOperations.GetFlangeThickness(beamPair.Value);

                            // Uncoiled beams are checked as one item, and the dissipative lookup
                            // uses the beam's first plate.
                            if (beamPair.Value.IsUncoiled)
                            {
                                SetCheckResultsStrainPlateUncoiled(beamPair.Value, loadCaseName, loadcaseId, resFiles, plateCheckDatas, limitPlasticStrain);
                                IPlate plate = beamPair.Value.Plates.Values.FirstOrDefault<IPlate>();
                                Tuple<IPlate, DissipativeZoneSetting> tupel;
                                if (disspZones.TryGetValue(plate.UniqueId, out tupel))
                                {
                                    CapacityAdaptation(plateCheckDatas, plate, tupel, codebridge);
                                }
                            }
                            else
                            {
                                // plates in beam
                                foreach (var plateItem in beamPair.Value.Plates)
                                {
                                    IPlate plate = plateItem.Value;
                                    // Component name is the beam name, a dash and the short part
                                    // type name with sequence of the plate.
                                    string componentName = beamPair.Value.Name + "-" + ConnectedBeamTools.GetPartTypeNameShortWithSequence(plate);

                                    SetCheckResultsStrainPlate(plate, flangeThickness, componentName, loadCaseName, loadcaseId, resFiles, plateCheckDatas, limitPlasticStrain);

                                    Tuple<IPlate, DissipativeZoneSetting> tupel;
                                    if (disspZones.TryGetValue(plate.UniqueId, out tupel))
                                    {
                                        // Capacity adaptation runs right after this plate's strain
                                        // result has been set, and only for plates in a
                                        // dissipative zone.
                                        CapacityAdaptation(plateCheckDatas, plate, tupel, codebridge);
                                    }
                                }
                            }
                        }
                        // Standalone plates in ConnectionModel.Parts are checked with their own
                        // thickness and name; parts that are not IPlate are ignored.
                        foreach (var part in ConnectionModel.Parts)
                        {
                            IPlate plate = part.Value as IPlate;
                            if (plate != null)
                            {
                                SetCheckResultsStrainPlate(plate, plate.Thickness, plate.Name, loadCaseName, loadcaseId, resFiles, plateCheckDatas, limitPlasticStrain);
                                Tuple<IPlate, DissipativeZoneSetting> tupel;
                                if (disspZones.TryGetValue(plate.UniqueId, out tupel))
                                {
                                    CapacityAdaptation(plateCheckDatas, plate, tupel, codebridge);
                                }
                            }
                        }

                        resFiles.CloseCriteriaFiles();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the code bridge for DesignCode, built on the analysis model's MeshSetupData. Any
        /// code not listed, including EN, falls back to CodeBridgeEN.
        /// </summary>
        private ICodeBridge CreateCodeBridge()
        {
            ICodeBridge codebridge = null;

            if (this.DesignCode == CodeType.Russian)
            {
                codebridge = new CodeBridgeRUS(conItemFEM.AnalysisModel.MeshSetupData); ;
            }
            else if (this.DesignCode == CodeType.Aus)
            {
                codebridge = new CodeBridgeAUS(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else if (this.DesignCode == CodeType.Can)
            {
                codebridge = new CodeBridgeCAN(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else if (this.DesignCode == CodeType.American)
            {
                // Only the American branch writes the design code and subcode into the shared
                // MeshSetupData before building its bridge, so the setup object keeps these values
                // after this call.
                conItemFEM.AnalysisModel.MeshSetupData.DesignCode = (int)this.DesignCode;
                conItemFEM.AnalysisModel.MeshSetupData.DesignSubcode = (int)this.DesignSubcode;
                codebridge = new CodeBridgeAISC(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else if (this.DesignCode == CodeType.ChineseGB)
            {
                codebridge = new CodeBridgeCHN(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else if (this.DesignCode == CodeType.India)
            {
                codebridge = new CodeBridgeIND(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else if (this.DesignCode == CodeType.HongKong)
            {
                codebridge = new CodeBridgeHKG(conItemFEM.AnalysisModel.MeshSetupData);
            }
            else
            {
                codebridge = new CodeBridgeEN(conItemFEM.AnalysisModel.MeshSetupData);
            }

            return codebridge;
        }
        #endregion
    }
}

/*
 * Runs the EN concrete-block bearing check. For each anchored concrete block it reads the solver's
 * foundation-stress results for every filtered calculation case. It then derives each base plate's
 * effective bearing area by iterating plate-bending width against design bearing strength, and
 * turns the summed foundation force into a stress utilization. It keeps the worst case per block
 * in checkData. The per-case force totals go into nsdSumaForcesBls. GetCrtCompressionCenter and
 * the triangle/quad helpers work on the same foundation-stress data.
 */
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn.Service.Tools;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using GALVENO.Results;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Builders;
using SyneLin.Connections.Commands;
using SyneLin.Connections.IdeaFactories;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Method which sets the check results for concrete blocks
        /// </summary>
        /// <param name="checkData"></param>
        /// <param name="calcCasesFiltered"></param>
        /// <param name="connectionCalculator"></param>
        /// <param name="connectionSetup"></param>
        public void SetCheckResultsConcreteBlockEN(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered,
            SyneLin.ConnectionCalculator.ICalculator connectionCalculator, IConnectionSetup connectionSetup, IDictionary<int, IDictionary<int, double>> nsdSumaForcesBls)
        {
            // Each key is a concrete block and its value is the anchor grids seated on it; the
            // base plates of those grids are the plates checked against this block.
            var concreteBlocksAnchored = ConnectionModelHelper.AnchoringBlocks(ConnectionModel);
            // concrete blocks check
            // do concrete blocks exist
            checkData.ConcreteBlocks = new Dictionary<int, ConcreteBlockCheckResData>();
            foreach (KeyValuePair<IConcreteBlock, IList<IAnchorGrid>> anchCBlock in concreteBlocksAnchored)
            {
                // Blocks without geometry are skipped entirely, so they get neither a result entry
                // in checkData.ConcreteBlocks nor a force dictionary in nsdSumaForcesBls.
                if (anchCBlock.Key.Geometry != null)
                {
                    IDictionary<int, double> dictCBlockPerCase = new Dictionary<int, double>();
                    // Dictionary.Add throws if nsdSumaForcesBls already holds this block's
                    // UniqueId, so the caller must pass a dictionary without entries for these
                    // blocks.
                    nsdSumaForcesBls.Add(anchCBlock.Key.UniqueId, dictCBlockPerCase);
                    double clearence = anchCBlock.Key.Depth;
                    double beta = connectionSetup.JointBetaFactor;
                    var effAreaStressCoeff = connectionSetup.EffectiveAreaStressCoeff;
                    var res = new ConcreteBlockCheckResData();

                    // optimalisation
                    res.Name = anchCBlock.Key.Name;
                    // The result is registered before any case is evaluated, so a block whose
                    // every case is skipped still appears, keeping its default values and getting
                    // CheckStatus set after the case loop.
                    checkData.ConcreteBlocks.Add(anchCBlock.Key.UniqueId, res);
                    foreach (KeyValuePair<int, ConnectionCalcCase> kvp in calcCasesFiltered)
                    {
                        var ccase = kvp.Value;
                        var loadCaseName = kvp.Value.Name;
                        var calcCaseId = kvp.Key;

                        var hashMapCase = string.Empty;
                        // Cases without an entry in nasPaths are skipped; the stored path only
                        // supplies the folder the analysis model reads its results from.
                        if (nasPaths.TryGetValue(calcCaseId, out hashMapCase))
                        {
                            // The directory is switched per case so that SolverStatus and the
                            // foundation-stress files below refer to this case's solver output.
                            conItemFEM.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(hashMapCase);
                            if (conItemFEM.AnalysisModel.SolverStatus(out AnalysisModel.ISolverStatus solverStatus))
                            {
                                // init
                                // open results
                                SolverK2Files solverK2Files = new SolverK2Files();
                                solverK2Files.OpenFondationStressFiles(conItemFEM.AnalysisModel);
                                // The try/finally guarantees CloseFondationStressFiles runs even
                                // when the case is abandoned by the continue below or a
                                // calculation throws.
                                try
                                {
                                double aeff = 0; //effective area for whole concrete block
                                double aeffBottom = 0; //effective area for whole concrete block
                                double addBearingWidth = 0; // absolute offset
                                IDictionary<int, IList<Path2D>> offsetBasePlates = new Dictionary<int, IList<Path2D>>(); // effective area for exports

                                var basePlates = ConnectionModelHelper.BasePlates(anchCBlock.Value);
                                IList<int> basePlatesIDs = basePlates.Select(g => g.UniqueId).ToList();
                                var basePlateB = BasePlateBlock(anchCBlock.Key, anchCBlock.Value);
                                // Retrieve the contact stress border for all base plates
                                // which use the current concrete block.
                                var aeffShapesStress = GetContactStressBorder(solverK2Files, conItemFEM.AnalysisModel, anchCBlock.Key.UniqueId, basePlates, effAreaStressCoeff);

                                // No contact-stress border for any base plate means nothing to
                                // check in this case; the result keeps whatever an earlier case
                                // produced.
                                if(aeffShapesStress.Count == 0)
                                {
                                    continue;
                                }

                                var aeffShapes = new List<IRegion2D>();

                                // calculate effective area for all base plates
                                // It is based on FEM FOUNDATION_STRESSES and fixed compression stress limit the base plate
                                foreach (var basePlate in basePlates)
                                {
                                    IList<Path2D> effAreaShapes = new List<Path2D>();
                                    // The indexer throws KeyNotFoundException if the border
                                    // dictionary is non-empty but lacks an entry for one of the
                                    // block's base plates.
                                    var aeffShapeStress = aeffShapesStress[basePlate.UniqueId];

                                    var aeff1 = 0.1; // check param for calculation
                                    var aeffBottom1 = 0.1; // check param for calculation
                                    // CalculateAeffSE appends this plate's exported shapes to
                                    // effAreaShapes and its bottom (spread) regions to aeffShapes,
                                    // which CommonArea uses later.
                                    CalculateAeffSE(connectionCalculator, connectionSetup, basePlate, anchCBlock.Key, aeffShapeStress, out aeff1, out aeffBottom1, out addBearingWidth, effAreaShapes, aeffShapes);
                                    // When the first plate yields no area at all, the plate of the
                                    // first connected part of the first anchor grid is tried
                                    // instead, still using the original plate's stress border.
                                    if (aeff1 <= 0 && aeffBottom1 <= 0 && anchCBlock.Value.FirstOrDefault().ConnectedParts.Any())
                                    {
                                        // try to calculate for second base plate
                                        var basePl = anchCBlock.Value.FirstOrDefault().ConnectedParts.FirstOrDefault().Plate;
                                        CalculateAeffSE(connectionCalculator, connectionSetup, basePl, anchCBlock.Key, aeffShapeStress, out aeff1, out aeffBottom1, out addBearingWidth, effAreaShapes, aeffShapes);
                                    }

                                    // Areas are simply added over all plates; the top area aeff
                                    // stays a plain sum, while aeffBottom is corrected for
                                    // overlaps just below.
                                    aeff += aeff1;
                                    aeffBottom += aeffBottom1;
                                    // Keyed by plate UniqueId, so a plate listed twice would make
                                    // Add throw.
                                    offsetBasePlates.Add(basePlate.UniqueId, effAreaShapes);
                                }

                                // The bottom area is capped twice: by the union area of all spread
                                // regions and by a2 from CalculateA2. The smaller value wins, so
                                // aeffBottom can only shrink here.
                                if(basePlates.Any())
                                {
                                    // correct effective area when some of the base plates are overlapped
                                    double cArea = CommonArea(aeffShapes);
                                    // Example: two spread regions of 100 each overlapping by 20
                                    // give a summed aeffBottom of 200 but a union of 180, so 180
                                    // is used.
                                    aeffBottom = Math.Min(aeffBottom, cArea);

                                    // correct effective area when the stress border is larger than the base plate
                                    double a2;
                                    CalculateA2(anchCBlock.Key, basePlateB, basePlates, aeffShapesStress, out a2);
                                    aeffBottom = Math.Min(aeffBottom, a2);
                                }

                                // calculate stress check
                                // Nsd and sigmaConc

                                double nsd = 0;
                                // The foundation resultant is read for all base plates of this
                                // block together, not plate by plate.
                                double nsd1 = solverK2Files.GetSummaForceFoundation(conItemFEM.AnalysisModel, basePlatesIDs, anchCBlock.Key.UniqueId);

                                double nsdPrevious;
                                // The running total per case is kept in the dictionary shared
                                // through nsdSumaForcesBls; a case id already present adds to its
                                // stored sum, otherwise the new value is stored.
                                if (dictCBlockPerCase.TryGetValue(calcCaseId, out nsdPrevious))
                                {
                                    nsd = nsdPrevious + nsd1;
                                    dictCBlockPerCase[calcCaseId] = nsd;
                                }
                                else
                                {
                                    nsd = nsd1;
                                    dictCBlockPerCase.Add(calcCaseId, nsd1);
                                }

                                var sigmaConcrete = 0.0;
                                var crtCompressionArea = 0.0;
                                var kj = 0.0;
                                var fjd = 0.0;

                                // With a near-zero effective area, stress, kj, fjd and utilization
                                // all stay 0, so such a case can only become governing if no other
                                // case exceeds 0.
                                if (aeff > 1e-6)
                                {
                                    // Example: nsd = 300000 over aeff = 60000 gives sigmaConcrete
                                    // = 5; with fjd = 20 the utilization is 5 / 20 = 0.25.
                                    sigmaConcrete = nsd / aeff;
                                    // kj is derived from the ratio of the loaded area aeff to the
                                    // spread area aeffBottom.
                                    kj = CalculatorConcreteBlock.ConcentrationFactorInitial(aeff, aeffBottom);
                                  
                                    // fjd
                                    fjd = connectionCalculator.Fjd(beta, kj, anchCBlock.Key.Material, connectionSetup.AlphaCC);

                                    crtCompressionArea = sigmaConcrete / fjd;
                                }

                                // update result only if it is greater
                                if (res.UnityCheckStress <= crtCompressionArea)
                                {
                                    res.UnityCheckStress = crtCompressionArea;
                                    res.Fjd = fjd;
                                    res.Nsd = nsd;
                                    res.AverageStress = sigmaConcrete;
                                    res.Aeff = aeff;

                                    res.LoadCase = loadCaseName;
                                    res.LoadCaseId = calcCaseId;
                                    res.Kj = kj;
                                    // The stored dictionary is this case's instance, so the
                                    // exported effective-area shapes always belong to the
                                    // governing case.
                                    res.EffAreaOfBasePlates = offsetBasePlates;
                                    // addBearingWidth holds the value from the last plate
                                    // processed in the loop above, not a per-plate value.
                                    res.AddBearingWidth = addBearingWidth;

                                    res.GammaC = connectionCalculator.GammaC();
                                    res.Fck = anchCBlock.Key.Material.Fc;
                                    res.Betaj = beta;
                                    res.AlphaCC = connectionSetup.AlphaCC;
                                }
                                }
                                finally
                                {
                                solverK2Files.CloseFondationStressFiles();
                                }
                            }
                        }
                    }
                    // Evaluated once after all cases, from the worst utilization found; a block
                    // with no evaluated case keeps the default utilization.
                    res.CheckStatus = res.UnityCheckStress <= 1;
                }
            }
        }

        /// <summary>
        /// Returns the area of the union of all regions, so overlapping parts are counted once; an
        /// empty list returns 0.
        /// </summary>
        private double CommonArea(IList<IRegion2D> aeffShapeBottom)
        {
            double aeff = 0d;
            ClipperController clipper = new ClipperController(5.0, 100000000, false);
            clipper.Clear();

            foreach (IRegion2D item in aeffShapeBottom)
            {
                clipper.Add(item, ClipperLib.PolyType.ptSubject);
            }

            Region2DCharacteristics res = new Region2DCharacteristics();

            foreach (var basePlate in clipper.Union())
            {
                // Clipper's union may return several disjoint regions, whose areas are summed.
                aeff += res.Calculate(basePlate).A;
            }
            return aeff;
        }

        /// <summary>
        /// Get the yield stress from the base plate's material independent of the API version.
        /// Equals to the initial material yield stress limit.
        /// </summary>
        private static double GetFyk(IMaterial steel)
        {
            // Late binding reads a property named fy from whatever concrete material type is
            // passed; if that type has no such member, the runtime binder throws at this call.
            dynamic dynamicSteel = steel;
            return (double)dynamicSteel.fy;
        }

        internal static IPolyLine2D CreateFoundationGeometry(IPlate basePlate, IConcreteBlock concretBlock)
        {
            // The block's outline is passed through GeomOperation.Clone before conversion and is
            // then expressed in the base plate's LCS, so it can be clipped against plate-local 2D
            // shapes.
            var poly = GeomOperation.Clone(concretBlock.Geometry.Outline);
            
            // base plate local coordinate system
            return poly.ConvertTo2D(basePlate.LCS);
        }

        /// <summary>
        /// Each region is offset on its own with square joins, then the results are united. With
        /// zero or one region no union is done and the list is returned as built.
        /// </summary>
        public static IList<IRegion2D> CreateOffset(IList<IRegion2D> geometryAc0, double offset, ref ClipperController clipper, ref OffsetController offsetCtrl)
        {
            List<IRegion2D> offsetGeometry = new List<IRegion2D>(geometryAc0.Count);

            foreach (var region2D in geometryAc0)
            {
                // The offset controller is cleared per region so paths from the previous region do
                // not enter the next offset.
                offsetCtrl.Clear();

                IRegion2D offsetAeff = offsetCtrl.BuildOffset(region2D, offset, ClipperLib.JoinType.jtSquare);
                offsetGeometry.Add(offsetAeff);
            }

            if (offsetGeometry.Count > 1)
            {
                // union
                clipper.Clear();
                // The union merges offset regions that have grown into each other, so later area
                // calculations do not count their overlap twice.
                clipper.Add(offsetGeometry, ClipperLib.PolyType.ptSubject);
                offsetGeometry = clipper.Union().ToList();
            }

            return offsetGeometry;
        }

        #region EffArea
        /// <summary>
        /// Earlier variant of CalculateAeffSE. It differs in how the spread offset is found: depth
        /// times the tangent of the bearing angle, capped by the larger foundation bounding-box
        /// side. It also falls back to the whole foundation when the spread region misses it.
        /// </summary>
        [Obsolete]
        private bool CalculateAeff(SyneLin.ConnectionCalculator.ICalculator connectionCalculator, IConnectionSetup connectionSetup, IPlate basePlate, IConcreteBlock concreteBlock, IList<IRegion2D> contactStressBorder,
            out double aeff, out double aeffBottom, out double addBearingWidth, IList<Path2D> effAreaShapes, IList<IRegion2D> effAreaShapesBottom)
        {
            aeff = aeffBottom = addBearingWidth = 0;

            // network connections

            bool dir = AnalysisModelCreatorOperations.CommonDirrection(basePlate, concreteBlock);
            // signD is +1 when the plate and block share a direction and −1 otherwise; it is
            // passed to the contact-shape builder.
            short signD = (short)(dir ? 1 : -1);

            // euWc are the contact shapes on the plate that the bearing width is offset from in
            // each iteration.
            var euWc = SyneLin.ConnectionCalculator.CalculatorGeneral.CreateContactShapeToPlate(this.ConnectionModel, basePlate, signD, false);
            double t = basePlate.Thickness;
            double fyk = GetFyk(basePlate.Material);

            IMatSteel mat = basePlate.Material as IMatSteel;
            // A steel material replaces the generic fy with its thickness-dependent yield
            // strength.
            if (mat != null)
            {
                fyk = mat.GetFy(basePlate.Thickness);
            }

            double gM0 = connectionCalculator.SafetyFactorFy();

            double bearingAngle = connectionSetup.BearingAngle;

            double offsetPrev = 0;

            ClipperController clipper = new ClipperController(5.0, 100000000, false);
            OffsetController offsetCtrl = new OffsetController(5.0, 100000000, false);

            List<IRegion2D> offsetEuWc = new List<IRegion2D>(euWc.Count);

            var plateOutline2D = basePlate.Geometry.Outline.ConvertTo2D(basePlate.LCS);
            IPolyLine2D foundationGeometry = CreateFoundationGeometry(basePlate, concreteBlock);

            Rect rect = foundationGeometry.Bounds;
            double rectSize = Math.Max(rect.Width, rect.Height);

            Region2DCharacteristics res = new Region2DCharacteristics();

            // Without a stress border the whole plate outline is taken as the compressed area.
            if (contactStressBorder == null || contactStressBorder.Count == 0)
            {
                contactStressBorder = new IRegion2D[] { new Region2D(plateOutline2D) };
            }

            IList<IRegion2D> aeffShapesFinal = contactStressBorder;

            bool addFilling = true;

            // Fixed-point iteration of at most 10 steps. The bearing width depends on fjd, fjd
            // depends on the area, and the area depends on the bearing width.
            for (int i = 0; i < 10; i++)
            {
                // From the second pass on, the shapes from the previous pass are trimmed to the
                // plate outline before their area is taken as ac0.
                if (i != 0)
                {
                    clipper.Clear();
                    clipper.Add(aeffShapesFinal, ClipperLib.PolyType.ptSubject);
                    clipper.Add(plateOutline2D, ClipperLib.PolyType.ptClip);
                    aeffShapesFinal = clipper.Intersection().ToArray();
                }

                var mech = res.Calculate(aeffShapesFinal);
                double ac0 = mech.A;

                // Example: depth 400 and a bearing angle of 0.5 rad give 400 × tan(0.5) ≈ 218.5.
                // The value is reduced to the larger foundation bounding-box side if it exceeds
                // it.
                double offset = (concreteBlock.Depth) * Math.Tan(bearingAngle);
                if (offset > rectSize)
                {
                    offset = rectSize;
                }

                //create offset for eWc, uWc (for resoults of difusion angle)
                var geometryAc0 = CreateOffset(aeffShapesFinal, offset, ref clipper, ref offsetCtrl);

                // intersect with found. to lower the size of block (concrete var cant be smaller than found. area)
                clipper.Clear();
                clipper.Add(geometryAc0, ClipperLib.PolyType.ptSubject);
                clipper.Add(foundationGeometry, ClipperLib.PolyType.ptClip);
                var aeffShape1 = clipper.Intersection().ToArray();

                // At the least the bare plate area
                if (aeffShape1 == null || aeffShape1.Length == 0)
                {
                    aeffShape1 = new IRegion2D[1] { new Region2D(foundationGeometry) };
                }

                mech = res.Calculate(aeffShape1);
                double a0 = mech.A;

                // value for difusion
                double concentrationFactor = CalculatorConcreteBlock.ConcentrationFactorInitial(ac0, a0);

                // fjd
                double fjd = connectionCalculator.Fjd(connectionSetup.JointBetaFactor, concentrationFactor, concreteBlock.Material, connectionSetup.AlphaCC);

                // Plate-bending width beyond the contact shapes. Example: t = 20, fy = 235, fjd =
                // 10 and a factor of 1.0 give 20 × √(235 / 30) ≈ 56.0.
                double widthOutofBasePlate = t * Math.Sqrt(fyk / (3.0 * fjd * gM0));

                offsetEuWc.Clear();
                // create buffer
                foreach (var region in euWc)
                {
                    clipper.Clear();

                    // Miter joins keep rectangular corners sharp, so the grown shapes stay
                    // rectangular around rectangular contact shapes.
                    IRegion2D offsetEu = offsetCtrl.BuildOffset(region, widthOutofBasePlate, ClipperLib.JoinType.jtMiter);

                    if (offsetEu != null)
                    {
                        offsetEuWc.Add(offsetEu);
                    }
                }

                clipper.Clear();
                clipper.Add(offsetEuWc, ClipperLib.PolyType.ptSubject);
                var tmpAeffShapes = clipper.Union().ToArray();

                clipper.Clear();
                clipper.Add(tmpAeffShapes, ClipperLib.PolyType.ptSubject);
                // Clipping is done against the original stress border, not the trimmed one, so the
                // area never extends into regions with no registered contact stress.
                clipper.Add(contactStressBorder, ClipperLib.PolyType.ptClip);
                // intersect with Aeff by shapes from SolverK2... it does not make sense to extend Aeff there is no stress
                aeffShapesFinal = clipper.Intersection().ToArray();
                // If the grown shapes miss the stress border entirely, the unclipped shapes are
                // kept for the next pass. The flag stays false, so no areas or shapes are
                // returned.
                if (aeffShapesFinal.Count == 0)
                {
                    aeffShapesFinal = tmpAeffShapes;
                    addFilling = false;
                }

                // Converged when the width changes by at most 0.001 from the previous pass; the
                // first pass compares with 0, so it stops only for a near-zero width.
                if (widthOutofBasePlate.IsEqual(offsetPrev, 0.001))
                {
                    // final selection
                    addBearingWidth = widthOutofBasePlate;
                    if (addFilling)
                    {
                        // aeff is the area ac0 measured at the start of the converged pass, while
                        // the exported shapes are the ones just recomputed in that pass.
                        aeff = ac0;
                        aeffBottom = a0;
                        foreach (IRegion2D curve in aeffShapesFinal)
                        {
                            effAreaShapes.Add(ConvertorGeometry2DToPath2D.Convert(curve, false));
                        }

                        foreach (IRegion2D curve in aeffShape1)
                        {
                            effAreaShapesBottom.Add(curve);
                        }
                    }

                    return addFilling;
                }

                offsetPrev = widthOutofBasePlate;
            }

            // Without convergence in 10 passes all outputs remain 0 and nothing is added to the
            // shape lists.
            return false;
        }

        /// <summary>
        /// Calculates the center of the compression in global coordinates.
        /// This value is a weighted sum of the node positions in the concrete block's LCS, where the weight equals to
        /// the foundation stress.
        /// </summary>
        /// <param name="basePlates">List of base plates in the selected concrete block.</param>
        /// <param name="lcs">Concrete block's LCS.</param>
        /// <param name="analysisModel">The current analysis model.</param>
        public static System.Windows.Media.Media3D.Point3D GetCrtCompressionCenter(IList<IPlate> basePlates, IMatrix44 lcs, AnalysisModel.IAnalysisModel analysisModel)
        {
            // The stress files stay open for the whole loop and are closed after it.
            SolverK2Files solverK2Files = new SolverK2Files();
            solverK2Files.OpenFondationStressFiles(analysisModel);

            IPoint3D sumCrtCenter = new Point3D(0, 0, 0);
            double sumCrt = 0;

            foreach (IPlate basePlate in basePlates)
            {
                IDictionary<int, double> nodeStress = new Dictionary<int, double>();
                // Fills nodeStress with foundation-stress values keyed by node id for this plate;
                // the returned thickness is not used.
                solverK2Files.ReadFoundationStressValuesNodes(analysisModel, basePlate.UniqueId, nodeStress, out var thickness);

                foreach (KeyValuePair<int, double> kvp in nodeStress)
                {
                    // Every stress value counts toward the total weight, including nodes that have
                    // no mapped coordinates below.
                    sumCrt += kvp.Value;

                    // Only mapped nodes add to the weighted coordinates; unmapped ones dilute the
                    // average towards the LCS origin.
                    if (analysisModel.MapedNodes.TryGetValue(kvp.Key, out var nodeCoords))
                    {
                        var localNode = lcs.TransformToLCS(nodeCoords);

                        // Only local X and Y are accumulated; local Z stays 0, so the centre lies
                        // in the block LCS's XY plane.
                        sumCrtCenter.X += localNode.X * kvp.Value;
                        sumCrtCenter.Y += localNode.Y * kvp.Value;
                    }
                }
            }

            solverK2Files.CloseFondationStressFiles();

            // A total stress within 1e-6 of zero has no meaningful centre, so the LCS origin is
            // returned instead.
            if (!sumCrt.IsEqual(0, 1e-6))
            {
                sumCrtCenter.X = sumCrtCenter.X / sumCrt;
                sumCrtCenter.Y = sumCrtCenter.Y / sumCrt;

                var valuePoint = lcs.TransformToGCS(sumCrtCenter);

                return new System.Windows.Media.Media3D.Point3D(valuePoint.X, valuePoint.Y, valuePoint.Z);
            }
            else
            {
                return new System.Windows.Media.Media3D.Point3D(lcs.Origin.X, lcs.Origin.Y, lcs.Origin.Z);
            }
        }

        /// <summary>
        /// Calculates effective area of the base plate, which defines the active area of concrete
        /// used for the problem's non-linear solution.
        /// The calculation considers the plastic design asumptions for the base plate thickness estimation.
        /// </summary>
        /// <param name="connectionCalculator"></param>
        /// <param name="connectionSetup"></param>
        /// <param name="basePlate"></param>
        /// <param name="concreteBlock"></param>
        /// <param name="contactStressBorder">The value registered by the stress analysis.</param>
        /// <param name="aeff"></param>
        /// <param name="aeffBottom"></param>
        /// <param name="addBearingWidth"></param>
        /// <param name="effAreaShapes"></param>
        /// <param name="effAreaShapesBottom"></param>
        /// <returns></returns>
        private bool CalculateAeffSE(SyneLin.ConnectionCalculator.ICalculator connectionCalculator, IConnectionSetup connectionSetup, IPlate basePlate, IConcreteBlock concreteBlock, IList<IRegion2D> contactStressBorder,
            out double aeff, out double aeffBottom, out double addBearingWidth, IList<Path2D> effAreaShapes, IList<IRegion2D> effAreaShapesBottom)
        {
            // The iteration scheme matches CalculateAeff: find ac0, spread it over the foundation,
            // get fjd, derive the plate-bending width, grow the contact shapes and clip them to
            // the stress border, repeating until the width settles.
            aeff = aeffBottom = addBearingWidth = 0;

            // network connections

            bool dir = AnalysisModelCreatorOperations.CommonDirrection(basePlate, concreteBlock);
            short signD = (short)(dir ? 1 : -1);

            // euWc are the contact shapes on the plate, grown by the bearing width in every pass.
            var euWc = SyneLin.ConnectionCalculator.CalculatorGeneral.CreateContactShapeToPlate(this.ConnectionModel, basePlate, signD, false);
            double t = basePlate.Thickness;
            double fyk = GetFyk(basePlate.Material);

            IMatSteel mat = basePlate.Material as IMatSteel;
            if (mat != null)
            {
                // Steel materials override the generic fy with the thickness-dependent value.
                fyk = mat.GetFy(basePlate.Thickness);
            }

            // gammaC1 holds the steel safety factor from SafetyFactorFy and divides fjd in the
            // width formula.
            double gammaC1 = connectionCalculator.SafetyFactorFy();

            double offsetPrev = 0;

            ClipperController clipper = new ClipperController(5.0, 100000000, false);
            OffsetController offsetCtrl = new OffsetController(5.0, 100000000, false);

            List<IRegion2D> offsetEuWc = new List<IRegion2D>(euWc.Count);

            var plateOutline2D = basePlate.Geometry.Outline.ConvertTo2D(basePlate.LCS);
            IPolyLine2D foundationGeometry = CreateFoundationGeometry(basePlate, concreteBlock);

            Region2DCharacteristics res = new Region2DCharacteristics();

            // Clearance of the concrete block.
            double depth = concreteBlock.Depth;

            // An empty or missing stress border falls back to the full plate outline.
            if (contactStressBorder == null || contactStressBorder.Count == 0)
            {
                contactStressBorder = new IRegion2D[] { new Region2D(plateOutline2D) };
            }

            IList<IRegion2D> contactStressBorderFinal = contactStressBorder;

            bool addFilling = true;

            // At most 10 passes; see the convergence test below.
            for (int i = 0; i < 10; i++)
            {
                // Later passes trim the previous result to the plate outline before measuring ac0.
                if (i != 0)
                {
                    clipper.Clear();
                    clipper.Add(contactStressBorderFinal, ClipperLib.PolyType.ptSubject);
                    clipper.Add(plateOutline2D, ClipperLib.PolyType.ptClip);
                    contactStressBorderFinal = clipper.Intersection().ToArray();
                }

                var areaProperties = res.Calculate(contactStressBorderFinal);
                double ac0 = areaProperties.A;

                // The spread offset is the smallest 3D distance from any stress-border outline to
                // the foundation outline, capped at half the block depth.
                var concentrationMaxDistance = depth * 0.5;
                double offset = double.MaxValue;
                // If the trimmed border is empty, the loop does not run and the offset is just the
                // cap. Example: depth 400 with a border 150 from the block edge gives 150; at 250
                // it is capped to 200.
                foreach (IRegion2D item in contactStressBorderFinal)
                {
                    var contactStressBorder3D = item.Outline.ConvertTo3D(basePlate.LCS);
                    var foundationGeometry3D = foundationGeometry.ConvertTo3D(basePlate.LCS);
                    offset = Math.Min(offset, GeometryTools.GetDistanceBetweenPolylines3D(contactStressBorder3D, foundationGeometry3D));
                }

                offset = Math.Min(offset, concentrationMaxDistance);
                //create offset for eWc, uWc (for resoults of difusion angle)
                var geometryAc0 = CreateOffset(contactStressBorderFinal, offset, ref clipper, ref offsetCtrl);

                // intersect with found. to lower the size of block (concrete var cant be smaller than found. area)
                clipper.Clear();
                clipper.Add(geometryAc0, ClipperLib.PolyType.ptSubject);
                clipper.Add(foundationGeometry, ClipperLib.PolyType.ptClip);
                // Unlike CalculateAeff there is no fallback here, so an empty intersection gives
                // a0 = 0.
                var aeffShape1 = clipper.Intersection().ToArray();

                areaProperties = res.Calculate(aeffShape1);
                double a0 = areaProperties.A;

                // value for difusion
                double concentrationFactor = CalculatorConcreteBlock.ConcentrationFactorInitial(ac0, a0);

                // fjd
                double fjd = connectionCalculator.Fjd(connectionSetup.JointBetaFactor, concentrationFactor, concreteBlock.Material, connectionSetup.AlphaCC);

                // Example: t = 20, fy = 235, fjd = 10, gammaC1 = 1.0 gives 20 × √(235 / 30) ≈
                // 56.0.
                double widthOutofBasePlate = t * Math.Sqrt(fyk / (3.0 * fjd * gammaC1));

                offsetEuWc.Clear();
                // create buffer
                foreach (var region in euWc)
                {
                    clipper.Clear();

                    IRegion2D offsetEu = offsetCtrl.BuildOffset(region, widthOutofBasePlate, ClipperLib.JoinType.jtMiter);
                    if (offsetEu != null)
                    {
                        offsetEuWc.Add(offsetEu);
                    }
                }

                clipper.Clear();
                clipper.Add(offsetEuWc, ClipperLib.PolyType.ptSubject);
                var tmpAeffShapes = clipper.Union().ToArray();

                clipper.Clear();
                clipper.Add(tmpAeffShapes, ClipperLib.PolyType.ptSubject);
                // The clip uses the untrimmed stress border, so growth is limited to regions where
                // the solver registered contact stress.
                clipper.Add(contactStressBorder, ClipperLib.PolyType.ptClip);
                // intersect with Aeff by shapes from SolverK2... it does not make sense to extend Aeff there is no stress
                contactStressBorderFinal = clipper.Intersection().ToArray();
                // No overlap with the stress border clears addFilling for the rest of the loop, so
                // this call will return false with zero areas.
                if (contactStressBorderFinal.Count == 0)
                {
                    contactStressBorderFinal = tmpAeffShapes;
                    addFilling = false;
                }

                // Convergence within 0.001 of the previous width; the first pass compares with 0.
                if (widthOutofBasePlate.IsEqual(offsetPrev, 0.001))
                {
                    // final selection
                    addBearingWidth = widthOutofBasePlate;
                    if (addFilling)
                    {
                        // aeff is the area measured at the start of this pass and aeffBottom its
                        // spread over the foundation.
                        aeff = ac0;
                        aeffBottom = a0;
                        foreach (IRegion2D curve in contactStressBorderFinal)
                        {
                            effAreaShapes.Add(ConvertorGeometry2DToPath2D.Convert(curve, false));
                        }

                        foreach (IRegion2D curve in aeffShape1)
                        {
                            effAreaShapesBottom.Add(curve);
                        }
                    }

                    return addFilling;
                }

                offsetPrev = widthOutofBasePlate;
            }

            // Reached only if the width never settles within 10 passes; outputs stay 0.
            return false;
        }

        /// <summary>
        /// Centroid of the closed quadrilateral pt0→pt1→pt2→pt3 from edge integrals. Example: the
        /// unit square (0,0),(1,0),(1,1),(0,1) gives f = 6, cxTmp = cyTmp = 3, centre (0.5, 0.5).
        /// </summary>
        private static Point GetCentreOfGravity(ref Point pt0, ref Point pt1, ref Point pt2, ref Point pt3)
        {
            double x0 = pt1.X - pt0.X;
            double x1 = pt2.X - pt1.X;
            double x2 = pt3.X - pt2.X;
            double x3 = pt0.X - pt3.X;
            double y0 = pt1.Y - pt0.Y;
            double y1 = pt2.Y - pt1.Y;
            double y2 = pt3.Y - pt2.Y;
            double y3 = pt0.Y - pt3.Y;

            // The bracketed sum equals twice the signed area, so f is six times the signed area;
            // for a degenerate quad f is 0 and the division yields NaN or infinity.
            var f = 3 * (pt0.X * y0 - pt0.Y * x0 + pt1.X * y1 - pt1.Y * x1 + pt2.X * y2 - pt2.Y * x2 + pt3.X * y3 - pt3.Y * x3);

            var cxTmp = y0 * (3 * pt0.X * pt0.X + 3 * pt0.X * x0 + x0 * x0) + y1 * (3 * pt1.X * pt1.X + 3 * pt1.X * x1 + x1 * x1) + y2 * (3 * pt2.X * pt2.X + 3 * pt2.X * x2 + x2 * x2) + y3 * (3 * pt3.X * pt3.X + 3 * pt3.X * x3 + x3 * x3);
            var cyTmp = -x0 * (3 * pt0.Y * pt0.Y + 3 * pt0.Y * y0 + y0 * y0) - x1 * (3 * pt1.Y * pt1.Y + 3 * pt1.Y * y1 + y1 * y1) - x2 * (3 * pt2.Y * pt2.Y + 3 * pt2.Y * y2 + y2 * y2) - x3 * (3 * pt3.Y * pt3.Y + 3 * pt3.Y * y3 + y3 * y3);

            var cx = cxTmp / f;
            var cy = cyTmp / f;

            return new Point(cx, cy);
        }

        /// <summary>
        /// Returns the part of triangle p0-p1-p2 whose stress is at least sigmaMin: null if no
        /// vertex reaches it, the whole triangle if every vertex does, and a clipped polygon
        /// otherwise.
        /// </summary>
        private static IPolygon2D GetQuadPartInsideAeff(ref Point p0, ref Point p1, ref Point p2, double sigma0, double sigma1, double sigma2, double sigmaMin)
        {
            // no filling
            if (sigma0 < sigmaMin && sigma1 < sigmaMin && sigma2 < sigmaMin)
            {
                return null;
            }

            // full
            if (sigma0 >= sigmaMin && sigma1 >= sigmaMin && sigma2 >= sigmaMin)
            {
                // The first point is repeated to close the triangle, so four points are added.
                Polygon2D pol = new Polygon2D(4);
                pol.Add(p0);
                pol.Add(p1);
                pol.Add(p2);
                pol.Add(p0);

                return pol;
            }

            // tria
            return GetTriaInsideAeff(ref p0, ref p1, ref p2, sigma0, sigma1, sigma2, sigmaMin);
        }

        /// <summary>
        /// Builds the above-threshold part of a partly stressed triangle; the three Interpolate
        /// calls walk the edges p0→p1, p1→p2, p2→p0 in order, so points are appended along the
        /// boundary.
        /// </summary>
        private static IPolygon2D GetTriaInsideAeff(ref Point p0, ref Point p1, ref Point p2, double sigma0, double sigma1, double sigma2, double sigmaMin)
        {
            Polygon2D pol = new Polygon2D(5);
            Interpolate(ref p0, ref p1, sigma0, sigma1, sigmaMin, pol);
            Interpolate(ref p1, ref p2, sigma1, sigma2, sigmaMin, pol);
            Interpolate(ref p2, ref p0, sigma2, sigma0, sigmaMin, pol);

            pol.Close();

            // A result with near-zero area is treated as no filling and returned as null.
            if (pol.Area.IsZero(1e-6))
            {
                return null;
            }

            return pol;
        }
        #endregion
    }
}

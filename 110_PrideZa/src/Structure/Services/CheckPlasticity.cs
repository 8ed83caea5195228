/*
 * Collects solver results for each load case into a PlasticityAnalysisResults. For each load case
 * that has a result directory, the code points the shared analysis model at that directory and
 * queries the solver status. It then records either a load factor or, after a singular stop, a
 * message that names the first deformed part. The MNA path also adds the reaction resultant to the
 * applied line, point and surface loads, which are integrated here from the loading model and
 * turned into global axes through plate or element local systems. Plate strains and stresses come
 * from criteria files that are opened once per load case, and every step depends on
 * AnalysisModel.Directory being assigned before the reads.
 */
namespace PrideZa.Structure.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AnalysisModel;
    using GALVENO.Results;
    using PrideZa.AnalysisModelCreatorStructure;
    using PrideZa.Structure.Results;
    using CI.Geometry3D;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using CI.DataModel;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using ConModeler;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Structure;

    internal static class CheckPlasticity
    {
        /// <summary>
        /// Returns results of plasticity analysis or null if no analysis or plate results were evaluated.
        /// </summary>
        internal static PlasticityAnalysisResults EvaluateMna(object model, FemResults femResults)
        {
            PlasticityAnalysisResults PlasticityAnalysisResults = new PlasticityAnalysisResults();
            EvaluateAnalysis(model, femResults, PlasticityAnalysisResults);
            EvaluatePlates(model, femResults, PlasticityAnalysisResults);
            // Null is returned when either dictionary is empty, so a run with load-case results
            // but no plate results still yields null.
            if (PlasticityAnalysisResults.Analysis.Count == 0 || PlasticityAnalysisResults.Plates.Count == 0)
                return null;
            return PlasticityAnalysisResults;
        }

        /// <summary>
        /// Returns results of plasticity analysis or null if no analysis results were evaluated.
        /// </summary>
        internal static PlasticityAnalysisResults EvaluateGmnia(object model, FemResults femResults)
        {
            PlasticityAnalysisResults PlasticityAnalysisResults = new PlasticityAnalysisResults();
            EvaluateAnalysisGmnia(model, femResults, PlasticityAnalysisResults);
            EvaluatePlatesGmnia(model, femResults, PlasticityAnalysisResults);
            // Unlike EvaluateMna, only the analysis dictionary decides here, so an empty plate
            // dictionary still returns the results.
            if (PlasticityAnalysisResults.Analysis.Count == 0)
                return null;
            return PlasticityAnalysisResults;
        }

        /// <summary>
        /// Returns names of parts causing singularity.
        /// </summary>
        public static string SingularParts(object model, FemResults femResults)
        {
            // The search stops at the first hit, in this order: plates of beams in members, then
            // plates of connections, then welds. An empty string means nothing was found. A model
            // that is not an ISteelStructureModel gives null here, and the first member access
            // below then throws.
            ISteelStructureModel steelStructure = model as ISteelStructureModel;
            var reader = femResults.SolverManager.GetReader(GALVENO.Results.TypeResults.AnalysisModelDisp);
            reader.ResultSettings = femResults.ResultsData.ResultsSettings;
            // Displacements are read once, for whatever directory is currently set on the analysis
            // model, with no result location and index 0. The same dictionary is reused for every
            // plate and weld test below.
            var dispDict = reader.NodesDxyzConnection(femResults.AnalysisModel, (GALVENO.Results.IResultsLocation)null, 0);
            foreach (IMemberInSubstructureModel memberInSubstrure in steelStructure.Geometry.MembersInSubstructure)
            {
                foreach (IConnectedBeam beam in memberInSubstrure.Beams.Values)
                {
                    foreach (KeyValuePair<int, IPlate> plate in beam.Plates)
                    {
                        if (ConnectionPlugIn.CheckDispatcher.PlateDeformed(plate.Value.UniqueId, dispDict, femResults.AnalysisModel))
                        {
                            return Properties.Resources.PartType_Beam + " - " + beam.Name;
                        }
                    }
                }
            }
            foreach (IConnInSubstructModel connection in steelStructure.Geometry.Connections)
            {
                foreach (IPlate plate in connection.Parts.Values)
                {
                    if (ConnectionPlugIn.CheckDispatcher.PlateDeformed(plate.UniqueId, dispDict, femResults.AnalysisModel))
                    {
                        // Connection plates are named by GetPlateName rather than by a beam
                        // caption, because they belong to no beam.
                        return ConnectedBeamTools.GetPlateName(plate);
                    }
                }
            }
            // welds (incl. UniqueId issues)
            var rbe3Tree = StructureAnalysisOperations.Rbe3Tree(femResults.AnalysisModel);
            foreach (IConnInSubstructModel connection in steelStructure.Geometry.Connections)
            {
                foreach (KeyValuePair<int, IWeld> weld in connection.Welds)
                {
                    IWeld w = weld.Value;
                    // Null entries and welds flagged FilletCWeld are skipped. HasFlag is true when
                    // all bits of the tested flag are set, so a weld carrying FilletCWeld together
                    // with other flags is skipped too.
                    if (w == null || w.WeldType.HasFlag(WeldTypeCode.FilletCWeld))
                        continue;
                    if (w.WeldType.HasFlag(WeldTypeCode.Contact))
                    {
                        // for contact welds, both connected plates may be critical
                        int beamId = StructureAnalysisOperations.GetProperWeldPlateId(w.UniqueId, true);
                        // The true and false arguments select the two sides of the weld. Both
                        // sides are evaluated before the result is combined, so each WeldDeformed
                        // call runs even when the first one already reports a critical weld.
                        int platedId = StructureAnalysisOperations.GetProperWeldPlateId(w.UniqueId, false);
                        bool criticalBeam = ConnectionPlugIn.CheckDispatcher.WeldDeformed(beamId, dispDict, rbe3Tree, femResults.AnalysisModel);
                        bool criticalPlate = ConnectionPlugIn.CheckDispatcher.WeldDeformed(platedId, dispDict, rbe3Tree, femResults.AnalysisModel);
                        if (criticalBeam || criticalPlate)
                            return "TODO weld caption";
                    }
                    else
                    {
                        // Welds other than contact welds test only one side: the FilletPWeld flag
                        // selects the true side, and any other weld type uses the false side.
                        bool isBeam = w.WeldType.HasFlag(WeldTypeCode.FilletPWeld);
                        int weldPlateId = StructureAnalysisOperations.GetProperWeldPlateId(w.UniqueId, isBeam);
                        bool critical = ConnectionPlugIn.CheckDispatcher.WeldDeformed(weldPlateId, dispDict, rbe3Tree, femResults.AnalysisModel);
                        if (critical)
                            return "TODO weld caption";
                    }
                }
            }
            // Callers append this result after the singularity text and a colon, so an empty
            // string leaves the message ending in ": ".
            return string.Empty;
        }

        /// <summary>
        /// Follows the same steps as EvaluateAnalysis but over GmniaNasDirectories, and it never
        /// fills Sum. Load cases without a directory, or whose SolverStatus call returns false, get
        /// no entry at all. Adding by load-case id throws if two load cases share an id.
        /// </summary>
        private static void EvaluateAnalysisGmnia(object model, FemResults femResults, PlasticityAnalysisResults plasticityAnalysisResults)
        {
            ISteelStructureModel steelStructure = model as ISteelStructureModel;
            plasticityAnalysisResults.Analysis = new Dictionary<int, AnalysisResult>();
            foreach (ILoadCase lc in steelStructure.Loading.LoadCases)
            {
                string nasPath;
                if (femResults.GmniaNasDirectories.TryGetValue(lc.Id, out nasPath))
                {
                    // The shared model is pointed at this load case's directory before the status
                    // query and the result reads. After the loop it stays on the last matched
                    // directory.
                    femResults.AnalysisModel.Directory = nasPath;
                    ISolverStatus status;
                    if (femResults.AnalysisModel.SolverStatus(out status))
                    {
                        AnalysisResult analysisResult = new AnalysisResult(lc.Id);
                        plasticityAnalysisResults.Analysis.Add(analysisResult.LoadCaseId, analysisResult);
                        if (status.StopReason == StopReasonType.Singularity)
                        {
                            // A singular stop records zero applied load and a message made of the
                            // resource text, a colon and the caption from SingularParts.
                            // SingularParts reads displacements from the directory that was just
                            // set.
                            analysisResult.AppliedLoadPercentage = 0;
                            var singularParts = SingularParts(model, femResults);
                            analysisResult.Message = Properties.Resources.Singularity + ": " + singularParts;
                        }
                        else
                        {
                            // The load factor from the solver reader is stored as it is, with no
                            // scaling.
                            analysisResult.AppliedLoadPercentage = GetLoadFactor(femResults);
                            analysisResult.Message = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each load case with an MNA directory and a readable solver status, this stores an
        /// AnalysisResult keyed by load-case id. A singular stop gets zero load and a part message.
        /// Any other stop gets the load factor and a force sum. A duplicate load-case id makes Add
        /// throw.
        /// </summary>
        private static void EvaluateAnalysis(object model, FemResults femResults, PlasticityAnalysisResults plasticityAnalysisResults)
        {
            ISteelStructureModel steelStructure = model as ISteelStructureModel;
            plasticityAnalysisResults.Analysis = new Dictionary<int, AnalysisResult>();
            foreach (ILoadCase lc in steelStructure.Loading.LoadCases)
            {
                string nasPath = String.Empty;
                if (femResults.MnaNasDirectories.TryGetValue(lc.Id, out nasPath))
                {
                    femResults.AnalysisModel.Directory = nasPath;
                    ISolverStatus status;
                    if (femResults.AnalysisModel.SolverStatus(out status))
                    {
                        AnalysisResult analysisResult = new AnalysisResult(lc.Id);
                        plasticityAnalysisResults.Analysis.Add(analysisResult.LoadCaseId, analysisResult);
                        if (status.StopReason == StopReasonType.Singularity)
                        {
                            var singularParts = SingularParts(model, femResults);
                            analysisResult.AppliedLoadPercentage = 0;
                            analysisResult.Message = Properties.Resources.Singularity + ": " + singularParts;
                        }
                        else
                        {
                            analysisResult.AppliedLoadPercentage = GetLoadFactor(femResults);

                            // load resultant
                            var r1 = ReactionResultant(femResults.AnalysisModel);
                            var r2 = LoadResultant(lc, steelStructure);
                            // Sum is constructed from the reaction resultant of the current
                            // directory, and the applied load resultant of the same load case is
                            // then added to it.
                            analysisResult.Sum = new Vector3D(r1);
                            analysisResult.Sum += r2;
                        }
                    }
                }
            }
        }

        #region Resultants

        /// <summary>
        /// Adds the resultants of line loads, point loads on lines and surface loads. An empty list
        /// contributes a freshly constructed vector, so a load case without loads of some kind is
        /// still handled.
        /// </summary>
        private static Vector3D LoadResultant(ILoadCase lc, ISteelStructureModel steelStructureModel)
        {
            Vector3D loadResultant = new Vector3D();
            Vector3D loadResolution1, loadResolution2, loadResolution3;
            loadResolution1 = LoadResultant(lc.LoadsOnLine, steelStructureModel);
            loadResolution2 = LoadResultant(lc.PointLoadsOnLine, steelStructureModel);
            loadResolution3 = LoadResultant(lc.LoadsOnSurface, steelStructureModel);
            loadResultant = loadResultant + loadResolution1 + loadResolution2 + loadResolution3;
            return loadResultant;
        }

        private static Vector3D LoadResultant(IList<ILoadOnSurface> loadsOnSurface, ISteelStructureModel steelStructureModel)
        {
            var result = new Vector3D();
            foreach (var load in loadsOnSurface)
            {
                // Each component is the uniform pressure times the outline area. For example, an
                // area of 0.5 with Fz of -4 gives a z force of -2.
                var area = GeomOperation.GetArea(load.Geometry.Outline);
                Vector3D loadVector = new Vector3D(area * load.Fx, area * load.Fy, area * load.Fz);
                if (load.Direction == LoadDirection.Local)
                {
                    // The local system comes from the beam plate whose geometry equals the load
                    // region. PlateSubstructure returns null when nothing matches, and such a
                    // load is then left out of the resultant.
                    var plate = PlateSubstructure(steelStructureModel, load.ReferencedGeometry);
                    if (plate != null)
                    {
                        // The force vector is built in the plate's local axes and converted to
                        // global axes through the plate LCS before it is added.
                        Vector3D transfLoad = plate.LCS.TransformToGCS(loadVector);
                        result += transfLoad;
                    }
                }
                else
                {
                    // Global surface loads are added unchanged.
                    result += loadVector;
                }
            }
            return result;
        }

        /// <summary>
        /// Only beam plates inside members are searched, not connection parts. The first plate
        /// whose geometry Equals the given region is returned, and null means no match.
        /// </summary>
        private static IPlate PlateSubstructure(ISteelStructureModel structure, IRegion3D geometry)
        {
            foreach (IMemberInSubstructureModel memberInSubstructure in structure.Geometry.MembersInSubstructure)
            {
                foreach (KeyValuePair<int, IConnectedBeam> beam in memberInSubstructure.Beams)
                {
                    foreach (KeyValuePair<int, IPlate> plate in beam.Value.Plates)
                    {
                        if (geometry.Equals(plate.Value.Geometry))
                            return plate.Value;
                    }
                }
            }
            return null;
        }

        private static Vector3D LoadResultant(IList<IPointLoadOnLine> pointLoadsOnLine, ISteelStructureModel steelStructureModel)
        {
            Vector3D result = new Vector3D();
            // These are declared outside the loop and passed by ref, so each call receives the
            // values left by the previous load.
            Double segmentRelativePosition = 0;
            Int32 segmentIndex = 0;
            foreach (IPointLoadOnLine load in pointLoadsOnLine)
            {
                // The segment that holds the load's relative position decides which 1D element
                // supplies the local axes.
                var segment = GeomOperation.GetSegmentAtPosition(load.GeometryPolyLine, load.RelativePosition,
                    ref segmentRelativePosition, ref segmentIndex);
                var elem1D = GetElem1D(segment, steelStructureModel);
                if (load.Direction == LoadDirection.Local)
                {
                    // A local point load whose segment matches no element is left out of the
                    // resultant.
                    if (elem1D != null)
                    {
                        // The local system is taken at position 0.01 of the element for every
                        // load, not at the load's own position along it.
                        Vector3D transfLoad = ((elem1D.GetLcsOnPosition(0.01)) as Matrix44).
                            TransformToGCS(new Vector3D(load.Fx, load.Fy, load.Fz));
                        result += transfLoad;
                    }
                }
                else
                {
                    // Global point loads are summed component by component, with no
                    // transformation.
                    result.DirectionX += load.Fx;
                    result.DirectionY += load.Fy;
                    result.DirectionZ += load.Fz;
                }
            }
            return result;
        }

        /// <summary>
        /// Integrates trapezoidal line loads segment by segment between the begin and end
        /// positions, converts local loads to global axes through the matching element, and sums
        /// the results.
        /// </summary>
        private static Vector3D LoadResultant(IList<ILoadOnLine> loadsOnLine, ISteelStructureModel steelStructureModel)
        {
            Vector3D result = new Vector3D();
            Double segmentRelativePosition1 = 0;
            Int32 segmentIndex1 = 0;
            Double segmentRelativePosition2 = 0;
            Int32 segmentIndex2 = 0;
            foreach (ILoadOnLine load in loadsOnLine)
            {
                GeomOperation.GetSegmentAtPosition(load.GeometryPolyLine, load.RelativeBeginPosition,
                    ref segmentRelativePosition1, ref segmentIndex1);
                GeomOperation.GetSegmentAtPosition(load.GeometryPolyLine, load.RelativeEndPosition,
                    ref segmentRelativePosition2, ref segmentIndex2);
                // Segments from the begin index to the end index are both included. When both
                // positions fall on one segment, the loop runs once and both fractions apply to
                // it.
                for (int i = segmentIndex1; i <= segmentIndex2; i++)
                {
                    var segment = load.GeometryPolyLine[i];
                    var elem1D = GetElem1D(segment, steelStructureModel);

                    // resultant of load in local coordinates of member
                    var relRes = GeomOperation.GetLength(segment);
                    // The first segment starts at the begin fraction and the last segment ends at
                    // the end fraction. Whole segments in between use 0 to 1.
                    var beg = i == segmentIndex1 ? segmentRelativePosition1 : 0.0;
                    var end = i == segmentIndex2 ? segmentRelativePosition2 : 1.0;
                    // Example: a segment of length 2 with beg 0.25 and end 1.0 gives a loaded
                    // length of 1.5.
                    relRes *= end - beg;
                    // The force is the loaded length times the mean of the begin and end
                    // intensities. The same Bimp and Eimp are averaged on every segment, not
                    // interpolated per segment. For example, a loaded length of 1.5 with Bimp.Z of
                    // -10 and Eimp.Z of -20 gives fz = 1.5 × (-30) × 0.5 = -22.5.
                    double fx = relRes * (load.Bimp.X + load.Eimp.X) * 0.5;
                    double fy = relRes * (load.Bimp.Y + load.Eimp.Y) * 0.5;
                    double fz = relRes * (load.Bimp.Z + load.Eimp.Z) * 0.5;
                    if (load.Direction == LoadDirection.Local)
                    {
                        // A local line load on a segment that matches no element adds nothing.
                        if (elem1D != null)
                        {
                            Vector3D transfLoad = ((elem1D.GetLcsOnPosition(0.01)) as Matrix44).
                                TransformToGCS(new Vector3D(fx, fy, fz));
                            result += transfLoad;
                        }
                    }
                    else
                    {
                        result.DirectionX += fx;
                        result.DirectionY += fy;
                        result.DirectionZ += fz;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the 1D element whose LineSegment is the same object as the given segment. On
        /// interface types, == compares references, so an equal but separate segment does not
        /// match. Every model item is cast to IMember1D, so any other kind of item throws.
        /// </summary>
        private static IElement1D GetElem1D(ISegment3D sg, ISteelStructureModel steelStructureModel)
        {
            foreach (IMemberInSubstructureModel memberInSubstructure in steelStructureModel.Geometry.MembersInSubstructure)
            {
                foreach (IModelItem modelItem in memberInSubstructure.DesignMember.DesignMember.Members)
                {
                    foreach (IElement1D elm1D in ((IMember1D)modelItem).Elements1D)
                    {
                        if (elm1D.LineSegment == sg)
                            return elm1D;
                    }
                }
            }
            return null;
        }

        /// <summary> Resultant of reactions. </summary>
        internal static Vector3D ReactionResultant(IAnalysisModel analysisModel)
        {
            // The reaction files are opened, read and closed in that order. The first three
            // entries of the returned array are taken as the X, Y and Z components.
            SolverK2Files resFiles = new SolverK2Files();
            resFiles.OpenReactionFiles(analysisModel);
            float[] res = resFiles.ReactionResultant(analysisModel);
            resFiles.CloseReactionFiles();
            return new Vector3D(res[0], res[1], res[2]);
        }

        #endregion

        #region Strains & stresses

        /// <summary>
        /// For each load case with an MNA directory and a readable status, this records one strain
        /// and one stress value per plate id. It visits plates of beams in members, then member
        /// parts, then connection parts.
        /// </summary>
        internal static void EvaluatePlates(object model, FemResults femResults, PlasticityAnalysisResults plasticityAnalysisResults)
        {
            ISteelStructureModel m = model as ISteelStructureModel;
            plasticityAnalysisResults.Plates = new Dictionary<int, PlateResult>();
            foreach (ILoadCase lc in m.Loading.LoadCases)
            {
                string nasPath = string.Empty;
                if (femResults.MnaNasDirectories.TryGetValue(lc.Id, out nasPath))
                {
                    femResults.AnalysisModel.Directory = nasPath;
                    ISolverStatus status;
                    if (femResults.AnalysisModel.SolverStatus(out status))
                    {
                        // A new criteria reader is opened for each load case and closed after all
                        // its plates are read, so every plate lookup in between uses this load
                        // case's files.
                        SolverK2Files resFiles = new SolverK2Files();
                        resFiles.OpenCriteriaFiles(femResults.AnalysisModel);
                        foreach (IMemberInSubstructureModel memberInSubstrure in m.Geometry.MembersInSubstructure)
                        {
                            // Because results are added by load-case id, a plate reached twice
                            // within one load case makes the dictionary Add throw.
                            SetPlasticityAnalysisResults(memberInSubstrure.Beams.Values, resFiles, lc,
                                femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            foreach (IPlate plate in memberInSubstrure.Parts.Values)
                            {
                                if (plate != null)
                                    SetPlasticityAnalysisResults(plate, resFiles, lc, femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            }
                        }
                        foreach (IConnInSubstructModel connection in m.Geometry.Connections)
                        {
                            foreach (IPlate plate in connection.Parts.Values)
                            {
                                if (plate != null)
                                    SetPlasticityAnalysisResults(plate, resFiles, lc, femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            }
                        }
                        resFiles.CloseCriteriaFiles();
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same plate pass as EvaluatePlates, but for the directories in
        /// GmniaNasDirectories.
        /// </summary>
        internal static void EvaluatePlatesGmnia(object model, FemResults femResults, PlasticityAnalysisResults plasticityAnalysisResults)
        {
            ISteelStructureModel m = model as ISteelStructureModel;
            plasticityAnalysisResults.Plates = new Dictionary<int, PlateResult>();
            foreach (ILoadCase lc in m.Loading.LoadCases)
            {
                string nasPath = string.Empty;
                if (femResults.GmniaNasDirectories.TryGetValue(lc.Id, out nasPath))
                {
                    femResults.AnalysisModel.Directory = nasPath;
                    ISolverStatus status;
                    if (femResults.AnalysisModel.SolverStatus(out status))
                    {
                        SolverK2Files resFiles = new SolverK2Files();
                        resFiles.OpenCriteriaFiles(femResults.AnalysisModel);
                        foreach (IMemberInSubstructureModel memberInSubstrure in m.Geometry.MembersInSubstructure)
                        {
                            SetPlasticityAnalysisResults(memberInSubstrure.Beams.Values, resFiles, lc,
                                femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            foreach (IPlate plate in memberInSubstrure.Parts.Values)
                            {
                                if (plate != null)
                                    SetPlasticityAnalysisResults(plate, resFiles, lc, femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            }
                        }
                        foreach (IConnInSubstructModel connection in m.Geometry.Connections)
                        {
                            foreach (IPlate plate in connection.Parts.Values)
                            {
                                if (plate != null)
                                    SetPlasticityAnalysisResults(plate, resFiles, lc, femResults.AnalysisModel, plasticityAnalysisResults.Plates);
                            }
                        }
                        resFiles.CloseCriteriaFiles();
                    }
                }
            }
        }

        private static void SetPlasticityAnalysisResults(ICollection<IConnectedBeam> beams, SolverK2Files resFiles,
            ILoadCase lc, IAnalysisModel analysisModel, IDictionary<int, PlateResult> plasticityAnalysisResults)
        {
            foreach (IConnectedBeam beam in beams)
            {
                foreach (IPlate plate in beam.Plates.Values)
                {
                    SetPlasticityAnalysisResults(plate, resFiles, lc, analysisModel, plasticityAnalysisResults);
                }
            }
        }
        /// <summary>
        /// Keeps the strain that goes with the highest stress, not the highest strain, over all
        /// given ids. Example: plate A with strain 0.02 and stress 300 and plate B with strain 0.05
        /// and stress 250 give 0.02 and 300. Both outputs stay 0 if no stress exceeds 0.
        /// </summary>
        private static void GetMaxValues(IAnalysisModel analysisModel, SolverK2Files resFiles, IList<int> plateIds, out double maxStraind, out double maxStressd)
        {
            maxStraind = 0;
            maxStressd = 0;
            Single maxStrain = 0, maxStress = 0;
            for (int i = 0; i < plateIds.Count; i++)
            {
                // maxStrain and maxStress are passed by ref and reused across iterations, so each
                // call receives the values left by the previous id.
                resFiles.GetMaxCriteriaValues(analysisModel, plateIds[i], ref maxStrain, ref maxStress);
                if (maxStressd < maxStress)
                {
                    maxStraind = maxStrain;
                    maxStressd = maxStress;
                }
            }
        }

        private static void SetPlasticityAnalysisResults(IPlate plate, SolverK2Files resFiles,
            ILoadCase lc, IAnalysisModel analysisModel, IDictionary<int, PlateResult> plasticityAnalysisResults)
        {
            // Wrapping the single id in an array makes that id the parent key in SetPlateResults.
            var ids = new[] { plate.UniqueId };
            SetPlateResults(resFiles, lc, analysisModel, plasticityAnalysisResults, ids);
        }


        private static void SetPlateResults(SolverK2Files resFiles, ILoadCase lc, IAnalysisModel analysisModel, IDictionary<int, PlateResult> plasticityAnalysisResults, IList<int> plateIds)
        {
            // For an empty id list, FirstOrDefault gives 0, which would then become the dictionary
            // key.
            var parentId = plateIds.FirstOrDefault();
            double maxStrain;
            double maxStress;
            GetMaxValues(analysisModel, resFiles, plateIds, out maxStrain, out maxStress);

            PlateResult existingResult;
            // An existing entry for the plate gets this load case added. Adding the same load-case
            // id twice throws.
            if (plasticityAnalysisResults.TryGetValue(parentId, out existingResult))
            {
                existingResult.Strains.Add(lc.Id, maxStrain);
                existingResult.Stresses.Add(lc.Id, maxStress);
            }
            else
            {
                // This is the first load case seen for this plate, so both per-load-case
                // dictionaries are created before the values are stored.
                PlateResult plateResult = new PlateResult();
                plateResult.Strains = new Dictionary<int, double>();
                plateResult.Stresses = new Dictionary<int, double>();
                plateResult.Id = parentId;
                plateResult.Strains.Add(lc.Id, (double)maxStrain);
                plateResult.Stresses.Add(lc.Id, (double)maxStress);
                plasticityAnalysisResults.Add(parentId, plateResult);
            }
        }

        #endregion

        /// <summary> Load factor </summary>
        private static double GetLoadFactor(FemResults femResults)
        {
            // The load factor is read for the directory currently set on the analysis model, so
            // the caller must assign Directory first.
            var resReader = femResults.SolverManager.GetReader(GALVENO.Results.TypeResults.AnalysisModelLoadFactor);
            resReader.ResultSettings = femResults.ResultsData.ResultsSettings;
            return resReader.GetLoadFactor(femResults.AnalysisModel);
        }
    }
}

/*
 * Builds one full structural analysis model for a set of calculation cases through the DRD
 * dispatcher, then derives separate per-case models from it, each in its own directory. Initialize
 * or InitializeForCases must run first, after ModelDR2D is set. They store the solver model, the
 * load-case map, the SLS material map, the support constraints and a starting constraint Id.
 * CreateModel and CreateSlsModel then copy the stored model into a fresh AnalysisModelK2, add one
 * case's load cases and per-operation support constraints, and calibrate operation Ids.
 * ReleaseModel and Dispose free the stored model's unmanaged resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using static SyneLin.DRDesignCalculator.AnalysisModelCreator.StructuralAnalysisDispatchDRD;


namespace Singletons
{
    /// <summary>
    /// CreateModel
    /// </summary>
    internal class AnalysisModelBuilder : IDisposable
	{
        /// <summary>
        /// Set by the first Dispose call, so any later call does nothing.
        /// </summary>
        private bool isDisposed;
	    /// <summary>
	    /// Source that each per-case model's nonconformity object is copied from in CreateModel and
	    /// CreateSlsModel.
	    /// </summary>
	    private readonly DRModel2DNonConformities drModel2DNonConformities;

        /// <summary>
        /// Passed to the dispatcher as the project directory. ReleaseModel deletes this whole
        /// directory.
        /// </summary>
        private readonly string projectDirFullPath;
        /// <summary>
        /// AnalysisModel settings
        /// </summary>
        private DRDAnalysisModelSetup drdAnalysisModelSetup;

	    /// <summary>
	    /// Counter for new support constraint Ids. It is seeded from the dispatcher's
	    /// ActiveCaseIndex and incremented once per constraint that CreateSupportSpc creates. It is
	    /// never reset, so Ids keep rising across every model this builder produces.
	    /// </summary>
	    private int analysisOperationsId;
        /// <summary>
        /// Pairs of a design support and its template constraint. CreateSupportSpc turns each pair
        /// into one constraint per operation.
        /// </summary>
        private IList<Tuple<Support2D, AnalysisModel.SinglePointConstraint>> mapDrSupport2dSpc;

        /// <summary>
        /// The full model stays null until Initialize or InitializeForCases runs. ModelDR2D must
        /// also be assigned before either of them is called.
        /// </summary>
        public AnalysisModelBuilder(IList<DRCalcCase> calcCases, AnalysisModel.IAnalysisModel analysisModel, string projectDirFullPath, DRModel2DNonConformities drModel2DNonConformities)
        {
            this.CalcCases = calcCases;
            this.drModel2DNonConformities = drModel2DNonConformities;
            this.projectDirFullPath = projectDirFullPath;
            this.AnalysisModelFull = null;
        }

        /// <summary>
        /// Must hold a DRModel2D instance, because both build methods cast to that type and would
        /// throw InvalidCastException otherwise.
        /// </summary>
        internal IDRModel2D ModelDR2D { get; set; }

		internal IList<DRCalcCase> CalcCases{ get; }

		internal AnalysisModel.AnalysisModelK2 AnalysisModelFull { get; set; }

        /// <summary>
        /// Keyed by calculation case. Each value lists the solver load cases built for that case,
        /// and their Ids later serve as operation Ids.
        /// </summary>
        internal IDictionary<DRCalcCase, IList<AnalysisModel.SolverLoadCase>> MapAnalysisLoadCase { get; set; }

        /// <summary>
        /// Keyed by material Id, then by SLS model type. It starts as an empty dictionary.
        /// </summary>
        private IDictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteSLS>>
            _mapConcreteMaterialSLS =
                new Dictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType,
                    MaterialNonlinearityConcreteSLS>>();

        internal IDictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteSLS>>
            MapMaterialNonlinearityConcreteSLS
        {
            get { return _mapConcreteMaterialSLS; }
            set { _mapConcreteMaterialSLS = value; }
        }

        /// <summary>
        /// Builds the linear model for all CalcCases. It must run before CreateModel.
        /// </summary>
        internal void Initialize(System.Threading.CancellationTokenSource sourceMain = null)
        {
            this.CreateAnalysisModel(sourceMain);
        }

        /// <summary>
        /// Builds the SLS model. The current MapMaterialNonlinearityConcreteSLS is passed in, so it
        /// is empty unless it was set or filled by an earlier build. Then the map is replaced by
        /// the dispatcher's result.
        /// </summary>
        internal void InitializeForCases(System.Threading.CancellationTokenSource sourceMain = null)
        {
            this.CreateAnalysisModelForCases(sourceMain);
        }

	    private void CreateAnalysisModel(System.Threading.CancellationTokenSource sourceMain = null)
	    {
	        // Reads ModelDR2D.CalculationSetup, so ModelDR2D must be set by now.
	        this.SetDefaultDrd();
	        StructuralAnalysisDispatchDRD structuralAnalysisDispatchDrd = 
	            StructuralAnalysisDispatchDRD.CreateStructuralAnalysisDispatcher(
	                this.projectDirFullPath, 
	                (DRModel2D)this.ModelDR2D, 
	                this.drdAnalysisModelSetup,
	                this.drModel2DNonConformities,
	                sourceMain,
	                StructuralAnalysisDispatchDRD.SLSModelType.FullDisloctations);

	        // Every calculation case goes into one model, and the per-case models later copy from
	        // it.
	        structuralAnalysisDispatchDrd.BuildLinearAnalysisModel(this.CalcCases);

	        // These captured results are the only state that CreateModel, CreateSlsModel and
	        // CreateSupportSpc read. Later builds overwrite all of them.
	        this.AnalysisModelFull = structuralAnalysisDispatchDrd.SolverModel;
            this.MapAnalysisLoadCase = structuralAnalysisDispatchDrd.LoadCaseMap;
	        this.MapMaterialNonlinearityConcreteSLS = structuralAnalysisDispatchDrd.Model2D;
	        this.analysisOperationsId = structuralAnalysisDispatchDrd.ActiveCaseIndex;
            this.mapDrSupport2dSpc = structuralAnalysisDispatchDrd.SupportConstraints;
	    }

	    private void CreateAnalysisModelForCases(System.Threading.CancellationTokenSource sourceMain = null)
	    {
	        // Same setup as the linear build, so both paths start from a fresh setup that carries
	        // the model's calculation setup.
	        this.SetDefaultDrd();
	        StructuralAnalysisDispatchDRD structuralAnalysisDispatchDrd = 
	            StructuralAnalysisDispatchDRD.CreateStructuralAnalysisDispatcher(
	                this.projectDirFullPath, 
	                (DRModel2D)this.ModelDR2D, 
	                this.drdAnalysisModelSetup,
	                this.drModel2DNonConformities,
	                sourceMain,
	                StructuralAnalysisDispatchDRD.SLSModelType.FullDisloctations);

	        // Unlike the linear build, this also takes the material map held before the call.
	        structuralAnalysisDispatchDrd.BuildSlsAnalysisModel(this.CalcCases, this.MapMaterialNonlinearityConcreteSLS);

	        this.AnalysisModelFull = structuralAnalysisDispatchDrd.SolverModel;
            this.MapAnalysisLoadCase = structuralAnalysisDispatchDrd.LoadCaseMap;
	        this.MapMaterialNonlinearityConcreteSLS = structuralAnalysisDispatchDrd.Model2D;
	        this.analysisOperationsId = structuralAnalysisDispatchDrd.ActiveCaseIndex;
            this.mapDrSupport2dSpc = structuralAnalysisDispatchDrd.SupportConstraints;
	    }

		internal IAnalysisModel CreateModel(string dirSubProjectFullPath, DRCalcCase drCalcCase, DRModel2DNonConformities drModel2DNonConformities, System.Threading.CancellationTokenSource sourceMain)
	    {
	        // Removing the old directory means the new model starts in an empty directory at this
	        // path.
	        if (Directory.Exists(dirSubProjectFullPath))
			{
				Directory.Delete(dirSubProjectFullPath, true);
			}

	        AnalysisModel.AnalysisModelK2 analysisModel = new AnalysisModelK2(dirSubProjectFullPath);

            drModel2DNonConformities.CopyFrom(this.drModel2DNonConformities);
            // Copies the shared data first, because the load cases and constraints added next
            // depend on nothing else.
            this.FillAnalysisModel(analysisModel);
            // Cancellation is checked after each costly stage. A cancelled build disposes the new
            // model and throws OperationCanceledException.
            this.CheckCancellation(sourceMain, analysisModel);

            // After this step the model holds only the chosen case's load cases.
            analysisModel.SolverLoadCases.Clear();
            List<int> drdAnalysisOperationsId = new List<int>();
            // The indexer throws KeyNotFoundException if drCalcCase was not among the cases given
            // to the last build.
            foreach (AnalysisModel.SolverLoadCase solverLoadCase in this.MapAnalysisLoadCase[drCalcCase])
            {
                analysisModel.SolverLoadCases.Add(this.CreateSolverLoadCse(solverLoadCase));
                // Each load case Id becomes an operation Id for the support constraints below. For
                // example, load cases 3 and 4 give every support two constraints.
                drdAnalysisOperationsId.Add(solverLoadCase.Id);
            }
            this.CheckCancellation(sourceMain, analysisModel);

            // Each support is repeated for every operation collected above, with a fresh
            // constraint Id for each copy.
            foreach (Tuple<Support2D, AnalysisModel.SinglePointConstraint> support2DSpc in this.mapDrSupport2dSpc)
            {
                this.CreateSupportSpc(support2DSpc.Item1, support2DSpc.Item2, drdAnalysisOperationsId, ref analysisModel);
            }

			//INFO: creationg AnalysisModel with 120 operation
			StructuralAnalysisDispatchDRD.ClibrateOperationId(drdAnalysisOperationsId.ConvertAll(x => StructuralAnalysisDispatchDRD.IndexToSubCaseType(x)), true, analysisModel, drdAnalysisModelSetup);

	        // Logs are filled only after the load cases, constraints and operation calibration are
	        // in place.
	        analysisModel.FillLogs();
	        analysisModel.FillOperationLogs();
            this.CheckCancellation(sourceMain, analysisModel);
	        return analysisModel;
	    }

		/// <summary>
		/// Follows the same steps as CreateModel. It also adds the SLS concrete nonlinearities
		/// chosen by sLSModelType and calibrates with false instead of true.
		/// </summary>
		internal IAnalysisModel CreateSlsModel(string dirSubProjectFullPath, DRCalcCase drCalcCase, SLSModelType sLSModelType, DRModel2DNonConformities drModel2DNonConformities, System.Threading.CancellationTokenSource sourceMain)
	    {
	        if (Directory.Exists(dirSubProjectFullPath))
	        {
	            Directory.Delete(dirSubProjectFullPath, true);
	        }

	        AnalysisModel.AnalysisModelK2 analysisModel = new AnalysisModelK2(dirSubProjectFullPath);

            drModel2DNonConformities.CopyFrom(this.drModel2DNonConformities);
            this.FillAnalysisModel(analysisModel);
            this.CheckCancellation(sourceMain, analysisModel);

            analysisModel.SolverLoadCases.Clear();
            List<int> drdAnalysisOperationsId = new List<int>();
            // Throws KeyNotFoundException if drCalcCase has no entry in the load-case map.
            foreach (AnalysisModel.SolverLoadCase solverLoadCase in this.MapAnalysisLoadCase[drCalcCase])
            {
                analysisModel.SolverLoadCases.Add(this.CreateSolverLoadCse(solverLoadCase));
                drdAnalysisOperationsId.Add(solverLoadCase.Id);
            }
            this.CheckCancellation(sourceMain, analysisModel);

            // The full model's SLS materials decide which material Ids are looked up in the map.
            foreach (AnalysisModel.IMaterialNonlinearityConcreteSLS materialSls in this.AnalysisModelFull.MaterialNonlinearitiesConcreteSLS)
            {
                // A material is added only if the map has both its Id and the requested model
                // type. Otherwise it is skipped, with no error raised.
                if (this.MapMaterialNonlinearityConcreteSLS.TryGetValue(materialSls.Id, out IDictionary<SLSModelType, MaterialNonlinearityConcreteSLS> mapSlsModelType)
                    && mapSlsModelType.TryGetValue(sLSModelType, out MaterialNonlinearityConcreteSLS materialNonlinearity))
                {
                    // A clone is added, so the per-case model never holds the map's own instance.
                    analysisModel.MaterialNonlinearitiesConcreteSLS.Add(materialNonlinearity.Clone() as MaterialNonlinearityConcreteSLS);
                }
            }
            this.CheckCancellation(sourceMain, analysisModel);

            // Constraints are created last, with one per support and operation, exactly as in
            // CreateModel.
            foreach (Tuple<Support2D, AnalysisModel.SinglePointConstraint> support2DSpc in this.mapDrSupport2dSpc)
            {
                this.CreateSupportSpc(support2DSpc.Item1, support2DSpc.Item2, drdAnalysisOperationsId, ref analysisModel);
            }

	        //INFO: creationg AnalysisModel with 70 operation
            StructuralAnalysisDispatchDRD.ClibrateOperationId(drdAnalysisOperationsId.ConvertAll(x => StructuralAnalysisDispatchDRD.IndexToSubCaseType(x)), false, analysisModel, drdAnalysisModelSetup);

	        analysisModel.FillLogs();
	        analysisModel.FillOperationLogs();
            this.CheckCancellation(sourceMain, analysisModel);
	        return analysisModel;
        }

		/// <summary>
		/// Replaces any earlier setup each time a build runs. CreateModel and CreateSlsModel pass
		/// the latest one to the calibration step.
		/// </summary>
		private void SetDefaultDrd()
        {
	        this.drdAnalysisModelSetup = StructuralAnalysisDispatchDRD.CreateStructuralAnalysisModelSetup();
            this.drdAnalysisModelSetup.CalculationSetup = this.ModelDR2D.CalculationSetup;
        }

        /// <summary>
        /// Clones each reinforcement net and points its element map at the given element objects,
        /// matched by Id. An Id with no match maps to null. A key already present in the target
        /// throws.
        /// </summary>
        private void SetNetsReinforcement(IDictionary<int, AnalysisModel.INetReinforcement> netsReinforcementSource, IDictionary<int, AnalysisModel.INetReinforcement> netsReinforcementTarget, IEnumerable<AnalysisModel.IFemElement2D> femElements2D)
		{
			// Every net in the source is copied, and its element map is rebuilt from the given
			// list.
			foreach (KeyValuePair<int, AnalysisModel.INetReinforcement> net in netsReinforcementSource)
			{
				AnalysisModel.NetReinforcement nr = (net.Value as AnalysisModel.NetReinforcement).Clone() as AnalysisModel.NetReinforcement;
				// The loop reads a ToList snapshot of the source map. Writing into the clone's map
				// therefore cannot disturb the enumeration, even if both maps refer to the same
				// dictionary.
				foreach (KeyValuePair<int, AnalysisModel.IFemElement2D> f in net.Value.FemElements2D.ToList())
				{
					// The elements come from the given list, so a copy's nets refer to the
					// copy's own element instances.
					nr.FemElements2D[f.Key] = femElements2D.FirstOrDefault(x => f.Value.Id == x.Id);
				}

				// The target is keyed the same as the source.
				netsReinforcementTarget.Add(net.Key, nr);
			}
		}

		/// <summary>
		/// Fills a new model from AnalysisModelFull. Most items are cloned, and the maps that link
		/// items are rebuilt so they refer to the copy's own objects. The order matters: nodes
		/// before coordinate systems, and 2D elements before nets and shell maps.
		/// </summary>
		private void FillAnalysisModel(AnalysisModel.AnalysisModelK2 analysisModel)
		{
            // Generals, AnalysisSetup and SolverSetup are assigned by reference, so the per-case
            // model and the full model share these objects.
            analysisModel.Generals = this.AnalysisModelFull.Generals;
            analysisModel.AnalysisSetup = this.AnalysisModelFull.AnalysisSetup;
            analysisModel.SolverSetup = this.AnalysisModelFull.SolverSetup;
            // MeshSetup is cloned, so a change to the copy's mesh setup does not reach the full
            // model.
            analysisModel.MeshSetup = (this.AnalysisModelFull.MeshSetup as ICloneable).Clone() as IMeshSetup;

            // Each material collection is filled with per-item clones in the source order.
            this.AnalysisModelFull.Materials.ForEach(x => analysisModel.Materials.Add(x.Clone() as AnalysisModel.MaterialIso));
            this.AnalysisModelFull.MaterialDiagrams.ForEach(x => analysisModel.MaterialDiagrams.Add(x.Clone() as IMaterialDiagram));
            this.AnalysisModelFull.MaterialTemperatureDependentDiagrams.ForEach(x => analysisModel.MaterialTemperatureDependentDiagrams.Add(x.Clone() as IMaterialTemperatureDependentDiagram));
            this.AnalysisModelFull.MaterialNonlinearities.ForEach(x => analysisModel.MaterialNonlinearities.Add(x.Clone() as IMaterialNonlinearity));
            this.AnalysisModelFull.MaterialNonlinearitiesConcrete.ForEach(x => analysisModel.MaterialNonlinearitiesConcrete.Add(x.Clone() as IMaterialNonlinearityConcrete));
            this.AnalysisModelFull.Materials30.ForEach(x => analysisModel.Materials30.Add(x.Clone() as IMaterial30));
            this.AnalysisModelFull.MaterialsAnisotropic.ForEach(x => analysisModel.MaterialsAnisotropic.Add(x.Clone() as IMaterialAnisotropic));
            this.AnalysisModelFull.MaterialsHeatTransferIsotropic.ForEach(x => analysisModel.MaterialsHeatTransferIsotropic.Add(x.Clone() as IMaterialHeatTransferIsotropic));
            this.AnalysisModelFull.MaterialsThermalTemperatureDependence.ForEach(x => analysisModel.MaterialsThermalTemperatureDependence.Add(x.Clone() as IMaterialThermalTemperatureDependence));
            // Map entries are added as they are, not cloned. Add throws ArgumentException if the
            // target already holds a key.
            this.AnalysisModelFull.MapMaterials.ForEach(x => analysisModel.MapMaterials.Add(x.Key, x.Value));
            this.AnalysisModelFull.MapMaterialBetaIds.ForEach(x => analysisModel.MapMaterialBetaIds.Add(x.Key, x.Value));


            // Nodes are copied before the coordinate systems, which look up their origin among
            // these copied nodes.
            this.AnalysisModelFull.Nodes.ForEach(x => analysisModel.Nodes.Add((x as AnalysisModel.Node).Clone() as IPoint3D));
            this.AnalysisModelFull.Vertices.ForEach(x => analysisModel.Vertices.Add((x as AnalysisModel.Vertex).Clone() as IVertex));
            this.AnalysisModelFull.FemElements1D.ForEach(x => analysisModel.FemElements1D.Add(x.Clone() as IFemElement1D));
            this.AnalysisModelFull.PhysicalTypes1DGeneral.ForEach(x => analysisModel.PhysicalTypes1DGeneral.Add(x.Clone() as PhysicalType1DGeneral));
            foreach (ICord2R cord2r in this.AnalysisModelFull.Cords2R)
            {
                ICord2R newCord2R = cord2r.Clone() as ICord2R;
                // The origin is matched to a copied node by Id, so the copy's coordinate system
                // refers to the copy's node.
                newCord2R.Point = analysisModel.Nodes.FirstOrDefault(x => (x as IModelItem).Id == (newCord2R.Point as IModelItem).Id);
                if (newCord2R.Point == null)
                {
                    // If no copied node has that Id, the origin point itself is cloned. This cast
                    // requires the origin to be a Point3D.
                    newCord2R.Point = (cord2r.Point as CI.Geometry3D.Point3D).Clone() as IPoint3D;
                }
                // Axis points are always cloned, never matched to nodes.
                newCord2R.AxisZ = (cord2r.AxisZ as CI.Geometry3D.Point3D).Clone() as IPoint3D;
                newCord2R.AxisX = (cord2r.AxisX as CI.Geometry3D.Point3D).Clone() as IPoint3D;

                analysisModel.Cords2R.Add(newCord2R);
            }
            this.AnalysisModelFull.Pshells.ForEach(x => analysisModel.Pshells.Add(x.Clone() as AnalysisModel.Pshell));
            // Both 2D element lists must be copied before the net and shell maps below look them
            // up.
            this.AnalysisModelFull.FemElements2D.ForEach(x => analysisModel.FemElements2D.Add(x.Clone() as IFemElement2D));
            this.AnalysisModelFull.FemElements2DPoly.ForEach(x => analysisModel.FemElements2DPoly.Add(x.Clone() as IFemElement2DPoly));
            this.AnalysisModelFull.ConcreteReinforcementBondParameters.ForEach(x => analysisModel.ConcreteReinforcementBondParameters.Add(x.Clone() as IConcreteReinforcementBond));
            this.AnalysisModelFull.ConcreteReinforcementBondElementParameters.ForEach(x => analysisModel.ConcreteReinforcementBondElementParameters.Add(x.Clone() as IConcreteReinforcementBondElement));
            this.AnalysisModelFull.ConcreteReinforcementBushElementParameters.ForEach(x => analysisModel.ConcreteReinforcementBushElementParameters.Add(x.Clone() as IConcreteReinforcementBushElement));

	        // Nets are set after FemElements2D is copied, so they refer to the copy's elements.
	        this.SetNetsReinforcement(this.AnalysisModelFull.NetsReinforcement, analysisModel.NetsReinforcement, analysisModel.FemElements2D);
            this.SetNetsReinforcement(this.AnalysisModelFull.NetsReinforcement_70, analysisModel.NetsReinforcement_70, analysisModel.FemElements2D);

            // Each map is rebuilt by filtering the copy's element collection by the source Ids, so
            // the result follows the collection's order. For example, source Ids [5, 2] over a
            // collection ordered 2 then 5 give [2, 5]. Ids with no copied element are dropped.
            this.AnalysisModelFull.ShellIdToFemElements.ForEach(x => analysisModel.ShellIdToFemElements.Add(x.Key, analysisModel.FemElements2DPoly.Where(y => x.Value.Select(e => e.Id).Contains(y.Id)).ToList()));
            this.AnalysisModelFull.BeamIdToFemElements.ForEach(x => analysisModel.BeamIdToFemElements.Add(x.Key, analysisModel.FemElements1D.Where(y => x.Value.Select(e => e.Id).Contains(y.Id)).ToList()));
            this.AnalysisModelFull.ShellIdToFemElements_70.ForEach(x => analysisModel.ShellIdToFemElements_70.Add(x.Key, analysisModel.FemElements2D.Where(y => x.Value.Select(e => e.Id).Contains(y.Id)).ToList()));

            // This makes a new dictionary, but the value objects are the same ones the full model
            // holds.
            analysisModel.MapNameToElementsIds = this.AnalysisModelFull.MapNameToElementsIds.ToDictionary(x => x.Key, x => x.Value);

            // These entries are added as they are, without cloning.
            this.AnalysisModelFull.MapEdgeReinforcements.ForEach(x => analysisModel.MapEdgeReinforcements.Add(x));
            // Each union set gets a new list that holds the same items.
            this.AnalysisModelFull.ElementsUnionSet.ForEach(x => analysisModel.ElementsUnionSet.Add(x.Key, x.Value.ToList()));
            this.AnalysisModelFull.MapSectionIdToPosition.ForEach(x => analysisModel.MapSectionIdToPosition.Add(x));
            this.AnalysisModelFull.TensionStiffeningParameters.ForEach(x => analysisModel.TensionStiffeningParameters.Add(x));
            // Rigid elements, MPCs, bushes, springs and gaps are cloned item by item. The related
            // id maps are added as they are.
            this.AnalysisModelFull.Rbe2s.ForEach(x => analysisModel.Rbe2s.Add(x.Clone() as Rbe2));
            this.AnalysisModelFull.Rbe3s.ForEach(x => analysisModel.Rbe3s.Add(x.Clone() as IRbe3));
            this.AnalysisModelFull.Mpcs.ForEach(x => analysisModel.Mpcs.Add(x.Clone() as IMpc));
            this.AnalysisModelFull.NodeIdToStrainGageRosette.ForEach(x => analysisModel.NodeIdToStrainGageRosette.Add(x));
            this.AnalysisModelFull.StrainGageRosetteId_70.ForEach(x => analysisModel.StrainGageRosetteId_70.Add(x));
            this.AnalysisModelFull.PBushes.ForEach(x => analysisModel.PBushes.Add(x.Clone() as IPBush));
            this.AnalysisModelFull.PBush20s.ForEach(x => analysisModel.PBush20s.Add(x.Clone() as IPBush20));
            this.AnalysisModelFull.FemElements1D_70.ForEach(x => analysisModel.FemElements1D_70.Add(x.Clone() as IFemElement1D));
            this.AnalysisModelFull.ShellIdToEmbedmentZones.ForEach(x => analysisModel.ShellIdToEmbedmentZones.Add(x));
            this.AnalysisModelFull.Springs.ForEach(x => analysisModel.Springs.Add(x.Clone() as ISpring));
            this.AnalysisModelFull.PGaps.ForEach(x => analysisModel.PGaps.Add(x.Clone() as IPGap));
            this.AnalysisModelFull.PGapIdToMapBeamIdStartNodeId.ForEach(x => analysisModel.PGapIdToMapBeamIdStartNodeId.Add(x));
            this.AnalysisModelFull.CGaps.ForEach(x => analysisModel.CGaps.Add(x.Clone() as ICGap));
        }

		/// <summary>
		/// Copies a load case by cloning each load item. Name and Id are kept, so the Id still
		/// matches the operation Id collected from the original.
		/// </summary>
		private AnalysisModel.SolverLoadCase CreateSolverLoadCse(AnalysisModel.SolverLoadCase solverLoadCase)
        {
			AnalysisModel.SolverLoadCase resultLoadCse = new AnalysisModel.SolverLoadCase();

			solverLoadCase.ForceInNodes.ForEach(fm => resultLoadCse.ForceInNodes.Add(fm.Clone() as AnalysisModel.ForceInNode));
	        solverLoadCase.MomentInNodes.ForEach(fm => resultLoadCse.MomentInNodes.Add(fm.Clone() as AnalysisModel.MomentInNode));
	        solverLoadCase.LoadSurfaces.ForEach(fm => resultLoadCse.LoadSurfaces.Add(fm.Clone() as AnalysisModel.LoadSurface));
	        solverLoadCase.LoadGravities.ForEach(fm => resultLoadCse.LoadGravities.Add(fm.Clone() as AnalysisModel.LoadGravity));
	        solverLoadCase.InitialStrainNodes.ForEach(fm => resultLoadCse.InitialStrainNodes.Add(fm.Clone() as AnalysisModel.InitialStrainNode));
	        solverLoadCase.IPloads.ForEach(fm => resultLoadCse.IPloads.Add(fm.Clone() as IPload1));
	        solverLoadCase.ITloads.ForEach(fm => resultLoadCse.ITloads.Add(fm.Clone() as ITload1));

			resultLoadCse.Name = solverLoadCase.Name;
			resultLoadCse.Id = solverLoadCase.Id;

			return resultLoadCse;
        }

        /// <summary>
        /// Adds one copy of spc to the model for each operation, each with its own Id taken from
        /// analysisOperationsId. For example, with the counter at 100, two supports over three
        /// operations get Ids 101 to 106. Supports with a positive ShellId are also indexed per
        /// operation and shell.
        /// </summary>
        private void CreateSupportSpc(Support2D support2D, AnalysisModel.SinglePointConstraint spc, IList<int> drdOperationAnalysisId, ref AnalysisModel.AnalysisModelK2 analysisModelFull, IList<GALVENO.StructModel.Structure.SupportDirrection> supportDirections = null)
        {
            foreach (int operationId in drdOperationAnalysisId)
            {
                // The copy is built from spc, and then its operation, Id and node are set
                // explicitly.
                AnalysisModel.SinglePointConstraint newSpc = new AnalysisModel.SinglePointConstraint(spc);
                newSpc.OperationId = operationId;
                newSpc.Id = ++this.analysisOperationsId;
                newSpc.NodeId = spc.NodeId;
                int shellId = support2D.ShellId;

                analysisModelFull.SinglePointConstraints.Add(newSpc);

                // A ShellId of zero or less leaves the constraint only in SinglePointConstraints.
                // Point and line supports are indexed, and other Support2D types are not.
                if (shellId > 0)
                {
                    if (support2D is SyneLin.DRDesign.PointSupport2D)
                    {
                        // The per-operation dictionaries are created the first time an operation
                        // is seen.
                        if (!analysisModelFull.PointSupportSpcs.TryGetValue(operationId, out IDictionary<int, AnalysisModel.ISinglePointConstraint> pointSpcs))
                        {
                            pointSpcs = new Dictionary<int, AnalysisModel.ISinglePointConstraint>();
                            analysisModelFull.PointSupportSpcs.Add(operationId, pointSpcs);
                        }

                        // Each shell can hold only one point constraint per operation, so a second
                        // point support on the same shell throws ArgumentException.
                        pointSpcs.Add(shellId, newSpc);
                    }
                    else if (support2D is SyneLin.DRDesign.LineSupport2D)
                    {
                        if (!analysisModelFull.LineSupportSpcs.TryGetValue(operationId, out IDictionary<int, IList<AnalysisModel.ISinglePointConstraint>> lineSpcs))
                        {
                            lineSpcs = new Dictionary<int, IList<AnalysisModel.ISinglePointConstraint>>();
                            analysisModelFull.LineSupportSpcs.Add(operationId, lineSpcs);
                        }

                        if (!lineSpcs.TryGetValue(shellId, out IList<AnalysisModel.ISinglePointConstraint> shellSpcs))
                        {
                            shellSpcs = new List<AnalysisModel.ISinglePointConstraint>();
                            lineSpcs.Add(shellId, shellSpcs);
                        }

                        // Line supports collect every constraint for a shell and operation in one
                        // list.
                        shellSpcs.Add(newSpc);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the stored model and deletes the project directory, but only when a model is
        /// held. CreateModel and CreateSlsModel need a fresh Initialize call afterwards, because
        /// AnalysisModelFull is null.
        /// </summary>
        public void ReleaseModel()
        {
            if (this.AnalysisModelFull != null)
            {
                this.AnalysisModelFull.ReleaseUnmanagedResources();
                this.AnalysisModelFull = null;

                if (Directory.Exists(this.projectDirFullPath))
                {
                    Directory.Delete(this.projectDirFullPath, true);
                }
            }
        }

        #region IDisposable

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            this.Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the stored model like ReleaseModel does, but leaves the project directory in
        /// place.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Any repeat call is ignored once isDisposed is set.
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    // Dispose managed resources here...

                    if (this.AnalysisModelFull != null)
                    {
                        this.AnalysisModelFull.ReleaseUnmanagedResources();

                        this.AnalysisModelFull = null;
                    }
                }

                this.isDisposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when sourceMain is null. Otherwise a requested cancellation disposes the
        /// model being built, then throws OperationCanceledException.
        /// </summary>
        private void CheckCancellation(System.Threading.CancellationTokenSource sourceMain, AnalysisModel.IAnalysisModel analysisModel)
        {
            if (sourceMain != null)
            {
                if (sourceMain.IsCancellationRequested)
                {
                    // The partly built model is disposed here, because the throw means the caller
                    // never receives it.
                    analysisModel.Dispose();
                    System.Threading.CancellationToken token = sourceMain.Token;
                    token.ThrowIfCancellationRequested();
                }
            }
        }

	}
}

/*
 * Builds the displacement table for the selected concrete members, with one row for each
 * finite-element node. The constructor reads the solver results from the store and walks every
 * member's structural elements in global order, then each element's finite elements, filling
 * DataCollection from the list it builds. The analysis type picks which result export and which
 * load-case name map are used. The named load case is set on the analysis model before the solver
 * files are loaded, so each node deformation read belongs to that case. The solver files are
 * closed once the walk ends.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.States;
using Redux;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Structure.Results;
using PrideZa.Structure;


namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    class ConcreteDisplacementResultTableData
    {
        public int SectionId { get; set; }
        public string Group { get; set; }
        public double PositionX { get; set; }
        public double DisplacementX { get; set; }
        public double DisplacementY { get; set; }
        public double DisplacementZ { get; set; }
        public double DisplacementXYZ { get; set; }
    }

    /// <summary>
    /// Read-only view model whose rows are filled once, in the constructor, from the store's
    /// current state.
    /// </summary>
    class ConcreteDisplacementResultsViewModel : ResultItemsViewModel<ConcreteDisplacementResultTableData>
    {
        private IStore<SMemberState> store;

        public string Header { get; internal set; }
        public ConcreteDisplacementResultsViewModel(IStore<SMemberState> store, AnalysisModel.SolverAnalysisType solverAnalysisType, IList<IDesignMemberInSubStructure> realMembers, int selectedLoadCaseId, string header)
            : base()
        {
            this.store = store;
            Header = header;
            // The store field must be set first, because the collection builder reads its state.
            var results = GetConcreteDisplacementResultsCollection(solverAnalysisType, realMembers, selectedLoadCaseId);
            DataCollection = GetDataCollection(results);
        }

        /// <summary>
        /// Returns an empty list when there is no result export or no analysis model; otherwise it
        /// returns one row per distinct node id, in the order the nodes are first met.
        /// </summary>
        private List<ConcreteDisplacementResultTableData> GetConcreteDisplacementResultsCollection(AnalysisModel.SolverAnalysisType solverAnalysisType, IList<IDesignMemberInSubStructure> realMembers, int selectedLoadCaseId)
        {
            var state = store.GetState();
            List<ConcreteDisplacementResultTableData> concreteDisplacementResults = new List<ConcreteDisplacementResultTableData>();
            var results = state.Results?.ToSMemberCheckResults()?.ExportConcreteResults();
            string loadCaseName = default;
            state.Results.Solver.NlaLoadCaseNames.TryGetValue(selectedLoadCaseId, out loadCaseName);
            // The concrete export and the NLA name map are the defaults, and image processing
            // replaces both.
            if (solverAnalysisType == SolverAnalysisType.ImageProcessing)
            {
                results = state.Results?.ToSMemberCheckResults()?.ExportIpResult();
                state.Results.Solver.IpLoadCaseNames.TryGetValue(selectedLoadCaseId, out loadCaseName);
            }

            if (results == null)
                return concreteDisplacementResults;

            IAnalysisModel analysisModel = state.Results.Solver.AnalysisModel;
            if (analysisModel == null)
                return concreteDisplacementResults;

            // The current load case must be set before the solver files are loaded from the model.
            analysisModel.SetCurrentLoadCase(loadCaseName);
            var solverFiles = new SolverK2Files();
            solverFiles.Load(analysisModel);

            // The position is not reset between members, so it runs along the whole chain: if the
            // first member's finite elements have lengths 2 and 3, the next member starts at 5.
            double position = 0.0;
            foreach (var member in realMembers)
            {
                foreach (IMember1D member1D in member.DesignMember.GetMembers())
                {
                    foreach (IElement1D element in member1D.ElemsInGlobalOrder)
                    {
                        string group = realMembers.GetElementName(element.Id);

                        var femElems = analysisModel.Elements.GetFemElementsByStructId(element.Id);
                        foreach (var femElem in femElems)
                        {
                            // Adjacent finite elements share a node, so a node already in the list
                            // is skipped and keeps the group and position of its first appearance.
                            if (!concreteDisplacementResults.Any(item => item.SectionId == femElem.BeginNodeId))
                            {
                                // Only the first deformation vector returned for the node is used,
                                // and the XYZ column is its magnitude.
                                GALVENO.Results.DeformationVector vector = solverFiles.GetNodeDeformations(femElem.BeginNodeId)[0];
                                concreteDisplacementResults.Add(new ConcreteDisplacementResultTableData()
                                {
                                    SectionId = femElem.BeginNodeId,
                                    Group = group,
                                    PositionX = position,
                                    DisplacementX = vector.Dx,
                                    DisplacementY = vector.Dy,
                                    DisplacementZ = vector.Dz,
                                    DisplacementXYZ = new Vector3D(vector.Dx, vector.Dy, vector.Dz).Magnitude
                                });
                                // The position advances once per element, after the end node.
                            }
                            // For a chain of connected elements, usually only the end node is new
                            // here, and it gets a row one element length further on: position 2
                            // plus length 3 gives 5.
                            if (!concreteDisplacementResults.Any(item => item.SectionId == femElem.EndNodeId))
                            {
                                GALVENO.Results.DeformationVector vector = solverFiles.GetNodeDeformations(femElem.EndNodeId)[0];
                                concreteDisplacementResults.Add(new ConcreteDisplacementResultTableData()
                                {
                                    SectionId = femElem.EndNodeId,
                                    Group = group,
                                    PositionX = position + femElem.Length,
                                    DisplacementX = vector.Dx,
                                    DisplacementY = vector.Dy,
                                    DisplacementZ = vector.Dz,
                                    DisplacementXYZ = new Vector3D(vector.Dx, vector.Dy, vector.Dz).Magnitude
                                });
                            }
                            // Runs for every finite element, even when both its nodes were already
                            // listed.
                            position += femElem.Length;
                        }
                    }
                }
            }
            solverFiles.Close();
            return concreteDisplacementResults;
        }
    }
}

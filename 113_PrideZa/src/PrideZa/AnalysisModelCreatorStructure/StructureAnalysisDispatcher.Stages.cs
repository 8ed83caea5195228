/*
 * Swaps the shell properties of 2D elements on substructure members for a new shell property and
 * material built from the old ones, then puts the original property ids back, and gathers the
 * members, supports and constraints the structure analysis works on. UpdateStartStage fills an
 * element id to original property id map that UpdateFinalStage later reads, so they must run in
 * that order on the same analysis model with the same map. GetCreatedStructMembers and SetEigb
 * each hand their work to a new ConnectionAnalysisDispatch. The private helpers read the model's
 * boundaries and nodes to add subcase constraints, look up points or pick a beam's plate.
 */
using AnalysisModel;
using AnalysisModelCreator;
using GALVENO;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AnalysisModelCreatorStructure
{

    public partial class StructureAnalysisDispatcher
    {
        /// <summary>
        /// Restores the original properties of 2D elements
        /// </summary>
        /// <param name="analysisModel">Model containing 2dElements</param>
        /// <param name="mapPshells">Map element id -> original property id</param>
        public void UpdateFinalStage(IAnalysisModel analysisModel, IDictionary<int, int> mapPshells)
        {

            var collection = analysisModel.FemElements2D;
            // ToDictionary throws if two 2D elements share an Id; the dictionary gives a direct
            // lookup for each saved entry below.
            Dictionary<int, IFemElement2D> map = collection.ToDictionary(b => b.Id, b => b);

            using (var kv = mapPshells.GetEnumerator())
            {
                while (kv.MoveNext())
                {
                    // Map entries whose element id is not in this model are skipped without error.
                    // Example: entry 12 -> 4 sets element 12's BaseProperty back to 4.
                    if (map.TryGetValue(kv.Current.Key, out IFemElement2D element2D))
                    {
                        element2D.BaseProperty = kv.Current.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Update stiffenss of connected members substructures
        /// </summary>
        /// <param name="mapPshells">map of element id -> original property id</param>
        public void UpdateStartStage(IGeometricalModel model, IAnalysisModel analysisModel, ref IDictionary<int, int> mapPshells)
        {
            // The ref parameter is replaced rather than cleared, so any map the caller passed in
            // is dropped and the caller's variable ends up referring to the one filled here.
            mapPshells = new Dictionary<int, int>();

            foreach (IMemberInSubstructureModel membersInSubstructureModel in model.MembersInSubstructure)
            {
                foreach (var partId in membersInSubstructureModel.MemberIds)
                {
                    if (analysisModel.StructureTools.GetAfectedElementsOnBarStructureIfExist(partId.Value.Id, out IList<IFemElement2D> element2Ds))
                    {
                        if (element2Ds.Any())
                        {
                            // Only the first affected element is read to find the old shell
                            // property and material, yet every element of the part is switched to
                            // the single property derived from it below.
                            if (GetAffectedPShellConstitutiveMAt(analysisModel, element2Ds.FirstOrDefault(), out Pshell oldPshell, out MaterialIso oldMaterial))
                            {
                                MaterialIso newMaterial = CreateMaterialFromOldMaterial(analysisModel, oldMaterial);
                                Pshell newPshell = CreatePshellFromOldPshell(analysisModel, oldPshell);

                                //Assing materil to newly create pshell
                                newPshell.Matrial = newMaterial.Id;
                                newPshell.BaseProperty = newMaterial.Id;

                                foreach (var elem in element2Ds) // update all elements with seme pshell - PShell -> new PShell
                                {
                                    // The previous property id is recorded before it is
                                    // overwritten, and UpdateFinalStage writes these values back.
                                    // Example: element 12 with BaseProperty 4 and a new property
                                    // with Id 9 records 12 -> 4 and now points to 9.
                                    mapPshells[elem.Id] = elem.BaseProperty;
                                    elem.BaseProperty = newPshell.Id;
                                }
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Gets from the AnalysisModel the 2D elements whose location theyre on (StructMembers). Returns the struct members in the list.
        /// </summary>
        /// <param name="model">the connection model containing the strut members and collumn members.</param>
        /// <param name="analysisModel">the analysisModel.</param>
        /// <param name="structMembers2D">the list that whill be filled with the connected structure members(CollumMembers and StrutMembers).</param>
        public static void GetCreatedStructMembers(IGeometricalModel model, IAnalysisModel analysisModel, IList<IMember2D> structMembers2D)
        {
            // The dispatcher is created fresh on each call and is given the analysis model's Model
            // before any mapping call uses it.
            var connectionAnalysisDispatch = new ConnectionAnalysisDispatch();
            connectionAnalysisDispatch.UpdateAnalysisModel(analysisModel.Model);

            // Four passes append to the caller's list without clearing it or removing duplicates:
            // connected beams of members, member ids of connections, member ids of members, then
            // connected beams and beam segment stubs of connections. Only the keys of each
            // returned map are kept; the double values are dropped.
            foreach (IMemberInSubstructureModel member in model.MembersInSubstructure)
            {
                IDictionary<IMember2D, double> structMembers = connectionAnalysisDispatch.MapMember2DToStructElementIds(member.ConnectedBeams, member.StructuralType, null);
                structMembers2D.AddRange(structMembers.Keys);
            }
            foreach (IConnInSubstructModel connInSub in model.ConnInSubstructure)
            {
                connectionAnalysisDispatch.UpdateBarStructureConnectionObjectPart(connInSub);
                IDictionary<IMember2D, double> structMembers = connectionAnalysisDispatch.MapMember2DToMemberIds(connInSub.MemberIds, connInSub.StructuralType, null);
                structMembers2D.AddRange(structMembers.Keys);
            }
            foreach (IMemberInSubstructureModel member in model.MembersInSubstructure)
            {
                connectionAnalysisDispatch.UpdateBarStructureConnectionObjectPart(member);
                IDictionary<IMember2D, double> structMembers = connectionAnalysisDispatch.MapMember2DToMemberIds(member.MemberIds, member.StructuralType, null);
                structMembers2D.AddRange(structMembers.Keys);
            }
            foreach (IConnInSubstructModel connInSub in model.ConnInSubstructure)
            {
                IEnumerable<ConnectedBeam> cBeams = connInSub.ConnectedBeams.Values.OfType<ConnectedBeam>();
                // ToDictionary keyed on StructuralId throws if two connected beams of this
                // connection share one. Beams and stubs are mapped in separate calls, so a beam
                // and a stub may share an id.
                IDictionary<IMember2D, double> structMembers = connectionAnalysisDispatch.MapMember2DToStructElementIds(cBeams.ToDictionary(g => g.StructuralId, g => g as IConnectedBeam), connInSub.StructuralType, null);
                structMembers2D.AddRange(structMembers.Keys);

                IEnumerable<BeamSegmentStub> cBeamSgs = connInSub.ConnectedBeams.Values.OfType<BeamSegmentStub>();
                structMembers = connectionAnalysisDispatch.MapMember2DToStructElementIds(cBeamSgs.ToDictionary(g => g.StructuralId, g => g as IConnectedBeam), connInSub.StructuralType, null);
                structMembers2D.AddRange(structMembers.Keys);
            }
        }

        /// <summary>
        /// Delegates to a new ConnectionAnalysisDispatch, so no state is kept between calls.
        /// </summary>
        public void SetEigb(IAnalysisModel analysisModel, IElementsList elementsList)
        {
            new ConnectionAnalysisDispatch().SetEigb(analysisModel, elementsList);
        }

        /// <summary>
        /// Returns true as soon as any substructure member has at least one supported node in the
        /// structure's structural model. A null or empty list counts as none, and false means no
        /// member had any.
        /// </summary>
        protected bool Protezy()
        {
            foreach (IMemberInSubstructureModel member in structure.MembersInSubstructure)
            {
                IList<IPointSupportNode> list = member.NodesWithSupport(structure.StructuralModel);

                if (list != null && list.Any())
                {
                    return true;
                }
            }
            return false;
        }

        private void AddConstrainSubcaseCopy(IAnalysisModel analysisModel, int subCase)
        {
            int num = 1;
            // New ids continue from the last boundary's Id plus one, or start at 1 when there are
            // no boundaries. This relies on the last boundary holding the highest id. Example:
            // five boundaries whose last Id is 5, two of them Type 1, give copies with ids 6 and
            // 7.
            if (analysisModel.Boundaries.Any())
            {
                num = analysisModel.Boundaries[analysisModel.Boundaries.Count - 1].Id + 1;
            }

            // Copies are gathered first and added after the loop, because adding to Boundaries
            // while enumerating it would change the collection being enumerated.
            IList<SinglePointConstraint> newConstraints = new List<SinglePointConstraint>();
            foreach (ISinglePointConstraint item in analysisModel.Boundaries)
            {
                if (item.Type == 1L)
                {
                    // The lookup only checks that the constraint's node exists; the returned point
                    // is not used.
                    if (analysisModel.Nodes.get_NodeWithId(item.AtNodeId, out var point))
                    {
                        // The clone keeps the original's other settings; only the subcase and id
                        // differ from the source constraint.
                        SinglePointConstraint singlePointConstraint = (item as SinglePointConstraint).Clone();
                        singlePointConstraint.SubCaseId = subCase;
                        singlePointConstraint.AtNodeId = item.AtNodeId;
                        singlePointConstraint.Id = num++;
                        newConstraints.Add(singlePointConstraint);
                    }
                }
            }

            analysisModel.Boundaries.AddRange(newConstraints);
        }

        private void AddConstrainSubcase(IAnalysisModel analysisModel, int subCase)
        {
            IList<Node> nodeList = new List<Node>();
            foreach (ISinglePointConstraint item in analysisModel.Boundaries)
            {
                if (item.Type == 1L)
                {
                    if (analysisModel.Nodes.get_NodeWithId(item.AtNodeId, out var point))
                    {
                        // Only constraints whose Fixity flag at index 1 is set contribute their
                        // node. No copy is made here; the nodes go to NodeSupport for the subcase,
                        // and a node carrying several such constraints is listed once per
                        // constraint.
                        if ((item as SinglePointConstraint).Fixity[1])
                        {
                            nodeList.Add(point as Node);
                        }
                    }
                }
            }
            NodeSupport.UpdateSupportConstraintsList(nodeList, analysisModel, subCase);
        }

        /// <summary>
        /// Unknown ids are skipped, so the result keeps the input order but may be shorter than
        /// locBeamNodesId.
        /// </summary>
        private IList<IPoint3D> SelectNodes(IList<int> locBeamNodesId, IAnalysisModel analysisModel)
        {
            IList<IPoint3D> list = new List<IPoint3D>();
            foreach (int item in locBeamNodesId)
            {
                if (analysisModel.Nodes.get_NodeWithId(item, out var point))
                {
                    list.Add(point);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the first plate, in the enumeration order of the beam's IntersectionShape, whose
        /// PartLocation contains every bit of partType. A null beam or no match gives null. As with
        /// any enum HasFlag, a partType of zero matches the first plate.
        /// </summary>
        private IPlate BeamPlate(IConnectedBeam beam, ConnectionPartType partType)
        {
            if (beam != null)
            {
                foreach (KeyValuePair<int, IPlate> item in beam.IntersectionShape)
                {
                    if (item.Value.PartLocation.HasFlag(partType))
                    {
                        return item.Value;
                    }
                }
            }
            return null;
        }
    }
}

/*
 * Turns the 2D member parts of the design model into shells and finite elements of the analysis
 * model, then sets concrete nonlinearity integration widths and refreshes the nonlinear result
 * settings of calculation cases. BuildMemberElements meshes the regions, merges new mesh nodes
 * into the shared point list, creates one shell per part whose material has an isotropic entry,
 * attaches standard or polygonal elements to it, and records the highest point id in nodeCounter.
 * Its out map of element values is the input ApplyConcreteNonlinearity expects, so the two run in
 * that order.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using AnalysisModel;
    using GALVENO;
    using CI.Geometry3D;
    using SyneLin.DRDesign;
    using SyneLin.DRDesign.Nonconformity.Issues;
    using Singletons;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The <see cref="StructuralAnalysisDispatchDRD"/> is data container for loading model to K2 model.
    /// (Converts geometry of <see cref="IDRModel2D"/> to analysis model <see cref="AnalysisModelK2"/>)
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Creates the shells and the finite elements of the member parts
        /// </summary>
        /// <param name="meshSize">The size of elements</param>
        /// <param name="memberPart2DElements">collection of map member part to its elements</param>
        /// <param name="wallShellIds">map of the walls to the ids of their shells</param>
        /// <param name="numberOfElements">number of the elements on the part.</param>
        /// <param name="preferQuadElements">Prefer quad elements</param>
        /// <param name="usePolyElements">Are the polygonal elements used where they are available?</param>
        /// <exception cref="CmException">The mesh could not be created</exception>
        private void BuildMemberElements(double meshSize, out IDictionary<MemberPart2D, double> memberPart2DElements, out IDictionary<MemberPart2D, int> wallShellIds, int numberOfElements, bool preferQuadElements, bool usePolyElements)
        {
            MaterialIso iso = default(MaterialIso);
            // A matching command-line argument, compared by ordinal rules ignoring case, forces
            // polygonal elements on whatever the caller passed.
            if (Environment.GetCommandLineArgs().Contains(ResourceStrings.GetText(11621), StringComparer.OrdinalIgnoreCase))
            {
                usePolyElements = true;
            }

            // Create2DRegions also fills memberPart2DElements; a null result means meshing failed,
            // so wallShellIds is set to null to satisfy the out contract, the regions are logged
            // as a topology issue, and the method throws.
            IDictionary<MemberPart2D, MeshInputModel> map = Create2DRegions(meshSize, model2D.GetDRDRegions(), out memberPart2DElements, numberOfElements, preferQuadElements);
            if (map == null)
            {
                wallShellIds = null;
                nonConformities.Log(typeof(IssueMesherTopologyError), model2D.GetDRDRegions());
                throw new CmException(ResourceStrings.GetText(11638));
            }
            
            wallShellIds = new Dictionary<MemberPart2D, int>();
            foreach (KeyValuePair<MemberPart2D, MeshInputModel> entry in map)
            {
                // The index is rebuilt for each entry so nodes added by earlier parts are seen,
                // and shared nodes with an id already present are not added twice.
                IDictionary<int, IPoint3D> pointIndex = analysisModel.Points.ToDictionary((IPoint3D i) => i.Id, (IPoint3D i) => i);
                analysisModel.Points.AddRange(from i in entry.Value.Nodes
                    where !pointIndex.ContainsKey(i.Id)
                    select i);
                Pshell pshell = new Pshell();
                pshell.Id = Tracer.NextId();
                // A part whose material has no isotropic entry gets no shell, no elements and no
                // wall entry, and is left out of memberPartValues, although its nodes have already
                // been added and a shell id has been drawn.
                if (isoMaterials.TryGetValue(entry.Key.Material, out iso))
                {
                    pshell.Material = iso.Id;
                    pshell.MaterialBending = iso.Id;

                    double thickness = entry.Key.Thickness;
                    // Bearing plates take their thickness from an attached DRDRegion3D when there
                    // is one; otherwise the part's own thickness is kept.
                    if (entry.Key is BearingPlate2D)
                    {
                        DRDRegion3D attribute = ((Model2DBase)entry.Key).GetAttribute<DRDRegion3D>();
                        if (attribute != null)
                        {
                            thickness = attribute.Thickness;
                        }
                    }

                    pshell.Thickness = thickness;
                    pshell.BendingStiffnessRatio = 1.0;
                    pshell.ShearThicknessRatio = 0.8333;
                    analysisModel.Shells.Add(pshell);
                    bool shellRegistered = Tracer.Register(pshell, pshell.Id);
                    // Only walls are recorded in wallShellIds, so the map stays empty when no part
                    // is a Wall2D.
                    if (entry.Key is Wall2D)
                    {
                        wallShellIds.Add(entry.Key, pshell.Id);
                    }

                    // Polygonal elements replace the standard ones only when both the flag is set
                    // and the mesh produced them; otherwise the standard elements are used, and
                    // any polygonal elements are added alongside them.
                    if (usePolyElements && entry.Value.Element2DPolyReinforcement != null)
                    {
                        using (IEnumerator<IFemElement2DPoly> polyEnumerator = entry.Value.Element2DPolyReinforcement.Elements.GetEnumerator())
                        {
                            while (polyEnumerator.MoveNext())
                            {
                                IFemElement2DPoly polyElement = polyEnumerator.Current;
                                // Element ids come from bondCalculator while shell ids come from
                                // Tracer, so each element is linked to its shell only through
                                // ShellId.
                                polyElement.Id = bondCalculator.NextId();
                                polyElement.ShellId = pshell.Id;
                                analysisModel.Element2DPolys.Add(polyElement);
                                bool element2DPolyCollection = bondCalculator.Register(polyElement as AnalysisElemBase, polyElement.Id);
                            }
                        }

                        analysisModel.Element2DPolyGroups.Add(entry.Key.Id, entry.Value.Element2DPolyReinforcement.Elements.ToList());
                    }
                    else if (entry.Value.Element2DReinforcement != null)
                    {
                        using (IEnumerator<IFemElement2D> elementEnumerator = entry.Value.Element2DReinforcement.GetEnumerator())
                        {
                            while (elementEnumerator.MoveNext())
                            {
                                IFemElement2D element = elementEnumerator.Current;
                                element.Id = bondCalculator.NextId();
                                element.ShellId = pshell.Id;
                                analysisModel.Element2Ds.Add(element);
                                bool element2DCollection = bondCalculator.Register(element as AnalysisElemBase, element.Id);
                            }
                        }

                        // When both kinds exist, the standard elements are grouped here and the
                        // polygonal ones are also passed to RegisterElements, a call the poly-only
                        // branch does not make.
                        analysisModel.Element2DGroups.Add(entry.Key.Id, entry.Value.Element2DReinforcement);
                        if (entry.Value.Element2DPolyReinforcement != null)
                        {
                            List<IAnalysisElemBase> addedPolyElements = new List<IAnalysisElemBase>();
                            using (IEnumerator<IFemElement2DPoly> addedPolyEnumerator = entry.Value.Element2DPolyReinforcement.Elements.GetEnumerator())
                            {
                                while (addedPolyEnumerator.MoveNext())
                                {
                                    IFemElement2DPoly addedPolyElement = addedPolyEnumerator.Current;
                                    addedPolyElement.Id = bondCalculator.NextId();
                                    addedPolyElement.ShellId = pshell.Id;
                                    analysisModel.Element2DPolys.Add(addedPolyElement);
                                    bool element2DCollection2 = bondCalculator.Register(addedPolyElement as AnalysisElemBase, addedPolyElement.Id);
                                    addedPolyElements.Add(addedPolyElement);
                                }
                            }

                            analysisModel.RegisterElements(addedPolyElements);
                            analysisModel.Element2DPolyGroups.Add(entry.Key.Id, entry.Value.Element2DPolyReinforcement.Elements.ToList());
                        }
                    }

                    memberPartValues.Add(entry);
                }
            }

            // nodeCounter holds the highest point id, or 0 when there are no points, so ids
            // assigned later can continue after the existing nodes.
            nodeCounter = ((analysisModel.Points.Count > 0) ? analysisModel.Points.Max((IPoint3D i) => i.Id) : 0);
        }

        /// <summary>
        /// Sets the integration width of the concrete nonlinearities from the size of the elements.
        /// </summary>
        /// <param name="memberPart2DElements">collection of map member part to its elements</param>
        private void ApplyConcreteNonlinearity(IDictionary<MemberPart2D, double> memberPart2DElements)
        {
            double elementLength = 0.1;
            // With a null or empty map the length falls back to 0.1; otherwise it is the square
            // root of the largest value in the map.
            elementLength = ((memberPart2DElements == null || memberPart2DElements.Count <= 0) ? 0.1 : Math.Sqrt(memberPart2DElements.Values.Max()));
            double bandWidth = analysisSetup.MeshLength;
            double meshHeight = analysisSetup.MeshHeight2;
            _ = analysisSetup.ConnectionLength;
            // The mesh length is clamped between the min and max factors times the element length;
            // for example mesh length 0.5, element length 0.1 and factors 2 and 4 give max(0.5,
            // 0.2) = 0.5, then min(0.5, 0.4) = 0.4, so the limit is 0.2. Because the upper bound
            // is applied last, it wins if the factors cross.
            bandWidth = Math.Max(bandWidth, analysisSetup.MinBandWidthFactor * elementLength);
            bandWidth = Math.Min(bandWidth, analysisSetup.MaxBandWidthFactor * elementLength);
            double limit = bandWidth / 2.0;
            // Every concrete nonlinearity in the model gets the same half band width, whatever
            // material or part it belongs to.
            analysisModel.MaterialNonlinearityConcretes.ForEach(delegate (IMaterialNonlinearityConcrete p)
            {
                p.NlConstitutiveLaw.IntegrationWidth = limit;
            });
        }

        /// <summary>
        /// Actualizes the nonlinear calculation of the calculation case.
        /// </summary>
        /// <param name="calcCase">The calculation case.</param>
        private void ProcessCalcCase(DRCalcCase calcCase)
        {
            ActualizeDRDNlResCalculation(calcCase.NlResCalculation);
        }
        
        /// <summary>
        /// Actualizes the nonlinear calculation of the calculation cases.
        /// </summary>
        /// <param name="calcCases">The calculation cases.</param>
        private void ProcessCalcCases(IList<DRCalcCase> calcCases)
        {
            // Cases are handled one at a time in list order, each passing its own NlResCalculation
            // to ActualizeDRDNlResCalculation.
            using (IEnumerator<DRCalcCase> caseEnumerator = calcCases.GetEnumerator())
            {
                while (caseEnumerator.MoveNext())
                {
                    DRCalcCase calcCase = caseEnumerator.Current;
                    ProcessCalcCase(calcCase);
                }
            }
        }
    }
}

/*
 * Adds buckling, eigenvalue and line-support data to a finite element analysis model, and measures
 * mesh edges on a plate. AddBucklingSubCase adds one load case, sorts the model's support nodes
 * into five node lists held in shared fields, then passes each list to setLoadToCBcond with the
 * same case number. SetEigb builds an Eigb settings object and stores it on the model.
 * AddLineSupport lays nodes along a support line, puts a torsion spring on each node and joins
 * neighbouring nodes with CBush elements. GetMinimalDistanceBetweenNodes scans the edges of the
 * elements the plate intersects.
 */
using AnalysisModel;
using CI.Geometry3D;
using CI.StructuralElements;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        #region Methods

        /// <summary>
        /// Clears the five shared node lists first, so nodes collected by an earlier call never
        /// carry over into this one.
        /// </summary>
        public void AddBucklingSubCase(IAnalysisModel analysisModel)
        {
            IPoint3D iterPoint;
            // The same number is used for the new load case and for every setLoadToCBcond call
            // below, so these have to stay in step.
            int bucklingNumber = 2;

            SolverLoadCase solverLoadCase = new SolverLoadCase();
            solverLoadCase.SetLoadCase(bucklingNumber);

            // The array holds only one case, so exactly one load case is added to the model.
            foreach (var item in new SolverLoadCase[] { solverLoadCase })
                analysisModel.LoadCases.Add(item);

            freeNodes.Clear();
            rollerNodes.Clear();
            guidedNodes.Clear();
            fixedEndNodes.Clear();
            hingeNodes.Clear();

            //ziskanie podpor z povodneho modelu
            ISinglePointConstraint pointConstraint;
            using (IEnumerator<ISinglePointConstraint> enumeratorConstraint = analysisModel.SupportPointConstraints.GetEnumerator())
            {
                while (enumeratorConstraint.MoveNext())
                {
                    // Only constraints whose GroupID is 1 are sorted. The code expects each entry
                    // to be a SinglePointConstraint whose MemberSize is a PBush20.
                    pointConstraint = enumeratorConstraint.Current as SinglePointConstraint;
                    if ((pointConstraint as SinglePointConstraint).GroupID == 1)
                    {
                        // A constraint is skipped when getNodeByPoint finds no model node at its
                        // point. The matched node is returned through iterPoint.
                        if (getNodeByPoint(analysisModel.Node, pointConstraint.RelatedFirstGeometry as IPoint3D, out iterPoint))
                        {
                            // The prefix of this text picks the list, and the first prefix that
                            // matches wins. Z+ goes to the fixed-end list, Z- to hinge, X+ to
                            // roller and X- to guided.
                            string textMemberSize = ((pointConstraint as SinglePointConstraint).MemberSize as PBush20).Base.Run12Text;
                            if (textMemberSize.StartsWith(@"!SUBTYPE=BodyAnchorChairs:Z+"))
                            {
                                fixedEndNodes.Add(iterPoint as Node);
                            }
                            else if (textMemberSize.StartsWith(@"!SUBTYPE=BodyAnchorChairs:Z-"))
                            {
                                hingeNodes.Add(iterPoint as Node);
                            }
                            else if (textMemberSize.StartsWith(@"!SUBTYPE=BodyAnchorChairs:X+"))
                            {
                                rollerNodes.Add(iterPoint as Node);
                            }
                            else if (textMemberSize.StartsWith(@"!SUBTYPE=BodyAnchorChairs:X-"))
                            {
                                guidedNodes.Add(iterPoint as Node);
                            }
                            else if (textMemberSize.StartsWith(@""))
                            {
                                freeNodes.Add(iterPoint as Node);
                            }
                        }
                    }
                }
            }

            //ziskanie supportu NODOV bez podpor z povodneho modelu
            CBcond cbCondition;
            // The model must be an AnalysisModelK2 to reach its CBconds. This second pass covers
            // nodes that have a CBcond but no support constraint.
            using (IEnumerator<CBcond> enumeratorCBcond = (analysisModel as AnalysisModelK2).CBconds.GetEnumerator())
            {
                while (enumeratorCBcond.MoveNext())
                {
                    cbCondition = enumeratorCBcond.Current;
                    if (getNodeByPoint(analysisModel.Node, cbCondition.RelatedGeometry as IPoint3D, out iterPoint))
                    {
                        // A node already placed in any list by the constraint pass is not added
                        // again. Every other CBcond node becomes free.
                        if (!fixedEndNodes.Contains(iterPoint) &&
                            !hingeNodes.Contains(iterPoint) &&
                            !rollerNodes.Contains(iterPoint) &&
                            !guidedNodes.Contains(iterPoint) &&
                            !freeNodes.Contains(iterPoint))
                        {
                            freeNodes.Add(iterPoint as Node);
                        }
                    }
                }
            }

            //zakladne CB cond
            setLoadToCBcond(fixedEndNodes, analysisModel, bucklingNumber);
            // Called once per list, with the fixed-end list first and the free list last. Every
            // call uses the same case number.
            setLoadToCBcond(hingeNodes, analysisModel, bucklingNumber);
            setLoadToCBcond(rollerNodes, analysisModel, bucklingNumber);
            setLoadToCBcond(guidedNodes, analysisModel, bucklingNumber);
            setLoadToCBcond(freeNodes, analysisModel, bucklingNumber);
        }

        /// <summary>
        /// Replaces any Eigb already on the model with a new one. The assert only runs in debug
        /// builds.
        /// </summary>
        public void SetEigb(IAnalysisModel analysisModel, IElementsList elementsList)
        {
            AnalysisModelK2 amk2 = analysisModel as AnalysisModelK2;
            System.Diagnostics.Debug.Assert(amk2 != null);
            Eigb eigb = new Eigb();

            // The print option is set to the number of displacement axes only when that collection
            // exists and is not empty.
            if ((analysisModel.DispLoadCaseAxis) != null)
            {
                if ((analysisModel.DispLoadCaseAxis.Count) > 0)
                    eigb.SetPrintOpt((analysisModel.DispLoadCaseAxis.Count));
            }

            // Stress storage options are set only when an element list is given; a null list
            // leaves the defaults.
            if (elementsList != null)
                eigb.StoreStressOpt(elementsList.IndexOfStoreElements);

            (analysisModel as AnalysisModelK2).Eigb = eigb;
        }

        /// <summary>
        /// Add support line in the plate
        /// </summary>
        /// <param name="analysisModel">Analysis model</param>
        /// <param name="plate">Affected plate</param>
        /// <param name="supportLine">Support line</param>
        /// <param name="supportDataTorsion">Support data for toursion</param>
        /// <param name="supportDataShear">Support data for shear</param>
        /// <param name="lineSupportType">Line support type</param>
        /// <param name="discreteSpacing">Support discrete spacing</param>
        public void AddLineSupport(IAnalysisModel analysisModel, IPlate plate, IPolyLine3D supportLine, ISupportGeneral supportDataTorsion, ISupportGeneral supportDataShear, SupportType lineSupportType, double discreteSpacing)
        {
            // Object for checking if we intersect plate plane
            IList<IFemElement2D> intersectedElements;

            // if we are able to find plate plane
            if (DispatchHelper.GetIntersectedElements(analysisModel.FEMesh, plate.PlateGeometry, out intersectedElements))
            {
                // Nothing at all is added when the support line's plate has no intersected mesh
                // elements.
                var dispatch = this;

                // the transformation matrix from local plate coordinates to global model coordinates
                IMatrix44 lcs = dispatch.CreatePlateToModelTransformationMatrix(analysisModel, plate.PlateGeometry);

                // get the mesh size in the main plate
                double meshSize = GetMaxEdgeLengthOfIntersectedElements(analysisModel, plate);

                // create the cord from the supportLine and the plate outline
                Cord2R supportLineCord2R = new Cord2R();
                // Only the first segment of the support line and of the plate outline are used.
                // PointA and PointB come from the support line, and PointC is the end of the
                // outline's first segment.
                supportLineCord2R.PointA = supportLine.Segments.First().StartPoint;
                supportLineCord2R.PointB = supportLine.Segments.First().EndPoint;
                // The id of this coordinate system is later given to the line nodes and to each
                // CBush as MatCoordinateSystemIdA.
                supportLineCord2R.PointC = plate.Region.Outline.Segments.First().EndPoint;
                supportLineCord2R.Id = GetNewCord2RId();

                analysisModel.Cord2r.Add(supportLineCord2R);
                // Node spacing is wider than the mesh. For example, a largest intersected edge of
                // 0.02 gives a spacing of 0.03, unless the support is discrete.
                double realMeshSize = meshSize * 1.5;

                // the support type is discrete so the real mesh size is equal the discrete spacing
                if (lineSupportType == SupportType.Discrete)
                {
                    // For a discrete support the spacing is taken as given, so a discreteSpacing
                    // of 0.1 places nodes 0.1 apart whatever the mesh size.
                    realMeshSize = discreteSpacing;
                }

                // create node on the line support
                IList<Node> lineNodes = AnalysisUtils.CreateLineNodes(analysisModel, supportLine, realMeshSize, supportLineCord2R.Id);
                // Works on the nodes just created, together with the plate-to-model matrix cast to
                // Matrix44.
                dispatch.LineNodesAndLCS(lineNodes, plate, lcs as Matrix44, 0, false, analysisModel);

                // torsion and shear property according to the type of support
                const int EXACTINFSPRNGCOEFF = 6;
                const double LINSPRNGLIMIT = 0;
                const double NONLINSPRNGLIMIT = 1e+9;
                // The rotational stiffness is only used for a Spring support. Any type not listed
                // leaves the limit at 0, which is the same as Free.
                double local_k_a = supportDataTorsion.GetKvRot();
                double torsionLimit = 0;

                switch (supportDataTorsion.Type)
                {
                    case SupportTypeInDirrection.Fixed: torsionLimit = NONLINSPRNGLIMIT; break;
                    case SupportTypeInDirrection.Free: torsionLimit = LINSPRNGLIMIT; break;
                    case SupportTypeInDirrection.Spring: torsionLimit = local_k_a; break;
                    default: break;
                }

                // Torsion springs are created only when the line has at least two nodes, and then
                // one is made for every node.
                if (lineNodes.Count > 1)
                {
                    for (int i = 0; i < lineNodes.Count; i++)
                    {
                        int suc = dispatch.CreateTorsionSpringTri(analysisModel, lineNodes.ElementAt(i), torsionLimit, EXACTINFSPRNGCOEFF);
                    }
                }

                const double INF_SPR_X_DISP_ROT = 0;

                // The shear limit is chosen the same way as the torsion limit: 1e9 for Fixed, 0
                // for Free and the Kux stiffness for Spring.
                double local_k_u = supportDataShear.GetKux();
                double springTranslationBlockedDirection = 0;

                switch (supportDataShear.Type)
                {
                    case SupportTypeInDirrection.Fixed: springTranslationBlockedDirection = NONLINSPRNGLIMIT; break;
                    case SupportTypeInDirrection.Free: springTranslationBlockedDirection = INF_SPR_X_DISP_ROT; break;
                    case SupportTypeInDirrection.Spring: springTranslationBlockedDirection = local_k_u; break;
                    default: break;
                }

                const int connectionId = 999_000;

                // create spring for shear behavior
                IPBush20 conSpring = new PBush20();
                // The property takes the current lastPropertyId and the field then moves on, so
                // the next property gets a new id.
                conSpring.SetPropertyId(lastPropertyId++);
                conSpring.SetConnectionPropertyId(connectionId);
                conSpring.SetLimits(springTranslationBlockedDirection);
                analysisModel.PBush20Properties.Add(conSpring);

                // create cbush element
                for (int i = 0; i < lineNodes.Count() - 1; i++)
                {
                    // One element joins each pair of neighbouring nodes, so 5 nodes give 4
                    // elements and a single node gives none. All of them share the one spring
                    // property created above.
                    CBush cBush = new CBush();
                    cBush.SetAttachedGNodeA(lineNodes.ElementAt(i));
                    cBush.SetAttachedGNodeB(lineNodes.ElementAt(i + 1));
                    cBush.Id = dispatch.GetNewElementId();
                    cBush.MatCoordinateSystemIdA = supportLineCord2R.Id;
                    cBush.MaterialProperty = conSpring;
                    // The element length is the straight distance between its two nodes.
                    cBush.Length = lineNodes.ElementAt(i).DistanceTo(lineNodes.ElementAt(i + 1));
                    analysisModel.FEMesh.AddElement(cBush);
                }
            }
        }

        /// <summary>
        /// Return the minimal distance between the nodes on the plate
        /// </summary>
        /// <param name="analysisModel">Analysis model</param>
        /// <param name="plate">Plate for which we find the minimal distance</param>
        /// <returns>Length of the minimal distance between nodes on plate</returns>
        public double GetMinimalDistanceBetweenNodes(IAnalysisModel analysisModel, IPlate plate)
        {
            IList<IFemElement2D> intersectedElements;

            // Returns -1 when the plate intersects no mesh elements. It returns Double.MaxValue
            // when every edge found is zero length.
            if (DispatchHelper.GetIntersectedElements(analysisModel.FEMesh, plate.PlateGeometry, out intersectedElements))
            {
                // ToDictionary throws if two nodes share an Id. Each element's node ids must exist
                // in the model, or the lookups below throw.
                var nodeDict = analysisModel.Node.ToDictionary(n => n.Id, n => n);
                var minDistance = Double.MaxValue;
                foreach (var elem in intersectedElements)
                {
                    // When IsElement2D is true, four corner nodes are read and the closed loop
                    // 1-2-3-4-1 is measured. Otherwise three nodes and the loop 1-2-3-1 are used.
                    if (IsElement2D(elem))
                    {
                        var point1 = nodeDict[elem.NodeA];
                        var point2 = nodeDict[elem.NodeB];
                        var point3 = nodeDict[elem.NodeC];
                        var point4 = nodeDict[elem.NodeD];

                        var first_2nd = point1.DistanceTo(point2);
                        var second_3rd = point2.DistanceTo(point3);
                        var third_4th = point3.DistanceTo(point4);
                        var fourth_1st = point4.DistanceTo(point1);
                        var shortestEdge = Math.Min(Math.Min(Math.Min(first_2nd, second_3rd), third_4th), fourth_1st);

                        if (shortestEdge < minDistance)
                        {
                            // Only the element's single shortest edge is tested, and it is dropped
                            // when within 1e-9 of zero. So edges of 0.5, 0.4, 0 and 0.4 add
                            // nothing, even though 0.4 is nonzero.
                            if (!MathD.IsZero(shortestEdge, 1e-9))
                                minDistance = shortestEdge;
                        }
                    }
                    else
                    {
                        // Three-node elements follow the same rule as above, only with three
                        // edges.
                        var point1 = nodeDict[elem.NodeA];
                        var point2 = nodeDict[elem.NodeB];
                        var point3 = nodeDict[elem.NodeC];

                        var first_2nd = point1.DistanceTo(point2);
                        var second_3rd = point2.DistanceTo(point3);
                        var third_4th = point3.DistanceTo(point1);
                        var shortestEdge = Math.Min(Math.Min(first_2nd, second_3rd), third_4th);

                        if (shortestEdge < minDistance)
                        {
                            if (!MathD.IsZero(shortestEdge, 1e-9))
                                minDistance = shortestEdge;
                        }
                    }
                }

                return minDistance;
            }

            return -1;
        }

        /// <summary>
        /// Post-increment returns the current id and then advances the counter, so the first call
        /// returns the field's starting value.
        /// </summary>
        public int LastElemen1DId()
        {
            return lastElemen1DId++;
        }

        #endregion Methods
    }
}

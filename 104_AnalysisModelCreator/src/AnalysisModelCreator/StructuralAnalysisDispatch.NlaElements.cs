/*
 * Builds the finite-element elements of a structural 1D member for linear or nonlinear analysis,
 * and gathers the materials that reinforced cross-sections need. AddFemElementsNLA walks pairs of
 * neighbouring generated nodes and keeps only the spans that lie on the member geometry with
 * imperfections applied. Each kept span gets a physical type, a transformation matrix and an
 * orientation, and all kept spans are then grouped under the member's id. FindReinforcedSection
 * supplies the reinforced section for a position along the member. The methods share state kept in
 * the partial class: the element id counter lastElemen1DId, imperfectionMap and
 * physicalTypesByKey.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatch
    {
        /// <summary>
        /// Add Finite Element elements for NLA.
        /// </summary>
        /// <param name="analysisModel"></param>
        /// <param name="genNodes"></param>
        /// <param name="structElem"></param>
        public void AddFemElementsNLA(IAnalysisModel analysisModel, IList<Node> genNodes, IElement1D structElem, IEnumerable<IInitialImperfectionOfPoint> initialImperfections,
            IList<ReinfSetionBox> reinfSections, IAnalysisModelSetupNLA setupNLA, double dmLength, double posFromStart, bool nla)
        {
            // Collects the elements created for this member so they can be registered together as
            // one Member1D at the end.
            IList<IFemElement1D> newEmr1Ds = new List<IFemElement1D>();
            // Node positions are measured on the geometry with initial imperfections applied, not
            // on structElem.Segment itself, and length is the length of that adjusted geometry.
            var member1DCoord = ApplyInitialImperfections(structElem.Segment, initialImperfections);
            double length = GeometryOperations.GetLength(member1DCoord);
            // Each pair of neighbouring nodes is a candidate element; with fewer than two nodes no
            // element is created, but an empty member group is still added.
            for (int i = 0; i < genNodes.Count - 1; i++)
            {
                IFemElement1D fEle = new AnalysisModel.FemElement1D(AnalysisModel.FemElement1DType.Rigid);

                //create FEM elements on contact with two points
                IPoint3D p1 = genNodes[i];
                IPoint3D p2 = genNodes[i + 1];

                double relPosStart = 0;
                double relPosEnd = 0;

                //check positions of FEM element points
                bool isPointOnSegmentP1 = GeometryOperations.IsPointOnSegment(member1DCoord, p1, ref relPosStart, 1e-05, 0.0001, false);
                bool isPointOnSegmentP2 = GeometryOperations.IsPointOnSegment(member1DCoord, p2, ref relPosEnd, 1e-05, 0.0001, false);

                //create only FEM elements that are part of existing elements
                if (isPointOnSegmentP1 && isPointOnSegmentP2)
                {
                    //add points
                    fEle.AddNegativePoint((p1 as IModelItem).Id);
                    fEle.AddPositivePoint((p2 as IModelItem).Id);

                    //relative position of the middle of the FEM element
                    double averageOffset = (relPosStart + relPosEnd) * 0.5;

                    ImperfectionRecord imperfectionRecord = null;
                    // If no records exist for this member, or none covers the midpoint,
                    // imperfectionRecord stays null and is passed on as null.
                    if (imperfectionMap.ReleasesByElement != null)
                    {
                        if (imperfectionMap.ReleasesByElement.Any())
                        {
                            IList<ImperfectionRecord> records;
                            if (imperfectionMap.ReleasesByElement.TryGetValue(structElem, out records))
                            {
                                imperfectionRecord = records.FirstOrDefault(rec => rec.IsInRange(averageOffset));
                            }
                        }
                    }

                    // add Physical type to FEM elements using definition of Physical Type in Calc model
                    // physical type is usually general for nla
                    if (nla)
                    {
                        // The position passed on is the midpoint distance plus posFromStart, in
                        // the same frame as dmLength, which scales relative section ranges. For
                        // example, averageOffset 0.3, length 5 and posFromStart 10 give 11.5.
                        object reinfSectionBox = FindReinforcedSection(reinfSections, averageOffset * length + posFromStart, dmLength);
                        if (reinfSectionBox == null)
                        {
                            // Without a matching reinforced section, the element's own
                            // cross-section component is used, so the object parameter carries
                            // either kind.
                            reinfSectionBox = structElem.PhysicalType1DComponent;
                        }

                        // The as cast yields null for a model that is not an AnalysisModelK2.
                        var physicalType = AddPhysicalType1DGeneral(analysisModel as AnalysisModelK2, reinfSectionBox, setupNLA, physicalTypesByKey, imperfectionMap, imperfectionRecord);
                        fEle.AddProperty(physicalType.Id);
                    }
                    else
                    {
                        // In the linear path, the physical type is built from the member's
                        // component, and the value returned by GetOrAddPhysicalType1DComp is
                        // attached as the property.
                        var physicalType = AddPhysicalType1D(structElem.PhysicalType1DComponent, analysisModel.GetK2Model(), analysisModel);
                        fEle.AddProperty(GetOrAddPhysicalType1DComp(physicalType, analysisModel));
                    }

                    IMatrix44 rotationMatrix = null;

                    if (initialImperfections != null)
                    {
                        if (initialImperfections.Any())
                        {
                            IPoint3D startPoint = null;
                            // At relative position zero, the exact segment start point is used
                            // instead of interpolating, and likewise at one for the end.
                            // GetPointAt evaluates structElem.Segment at relative positions
                            // measured on the adjusted geometry.
                            if (GeometryOperations.IsZero(relPosStart, 1e-09))
                            {
                                startPoint = structElem.Segment.StartPoint;
                            }
                            else
                            {
                                startPoint = new Point3D();
                                GeometryOperations.GetPointAt(structElem.Segment, relPosStart, ref startPoint);
                            }

                            IPoint3D endPoint = null;
                            if (GeometryOperations.IsEqual(relPosEnd, 1.0, 1.0e-10))
                            {
                                endPoint = structElem.Segment.EndPoint;
                            }
                            else
                            {
                                endPoint = new Point3D();
                                GeometryOperations.GetPointAt(structElem.Segment, relPosEnd, ref endPoint);
                            }

                            // add rotation matrix
                            // asume that all initial imperfections have same local coordinate system for an element (in case of defined SLBA imperfections, we do not know the direction)
                            var initImpTrafo = GetMeberImpTransformationMatrix(structElem, startPoint, endPoint);
                            // The first transformation comes from the segment points, this one
                            // from the actual FEM nodes. The frame is built at genNodes[i] from
                            // this matrix's third vector and two difference vectors derived from
                            // both.
                            var initMatStart = GetMeberImpTransformationMatrix(structElem, genNodes[i], genNodes[i + 1]);
                            Vector3D diffMats = Vector3D.Substraction(initImpTrafo.GetFirstVector3D(), initMatStart.GetThirdVector3D());
                            Vector3D diffMatsZ = Vector3D.Substraction(initMatStart.GetThirdVector3D(), diffMats);
                            Vector3D axisZ = initMatStart.GetThirdVector3D();
                            rotationMatrix = AnalysisModelHelper.GetMatrixPoints(genNodes[i], axisZ.GetReferenceCoordinates(), diffMats.GetReferenceCoordinates(), diffMatsZ.GetReferenceCoordinates());
                        }
                    }
                    // When imperfections are null or empty the matrix is still null here, so the
                    // frame is taken directly from the two nodes.
                    if (rotationMatrix == null)
                        rotationMatrix = GetMeberImpTransformationMatrix(structElem, genNodes[i], genNodes[i + 1]);
                    AddProperty(rotationMatrix, fEle, genNodes[i], genNodes[i + 1]);

                    // set orientation of the FEM element
                    fEle.OrientationX = rotationMatrix.GetSecondVector3D().DirectionX;
                    fEle.OrientationY = rotationMatrix.GetSecondVector3D().DirectionY;
                    fEle.OrientationZ = rotationMatrix.GetSecondVector3D().DirectionZ;
                    AnalysisModelHelper.SetSectionRotation(fEle, rotationMatrix, structElem.PhysicalType1DComponent, analysisModel.Setup);

                    newEmr1Ds.Add(fEle);
                    // This entry is fEle itself. Its id comes from the shared counter, which grows
                    // only for created elements, so ids stay consecutive across calls.
                    newEmr1Ds[newEmr1Ds.Count - 1].SetId(lastElemen1DId);
                    // add element to the elements of analysis model
                    analysisModel.Elements1D.Add(fEle);
                    // save info about relative parameters
                    fEle.SetProperties1D(Vector3D.Substraction(p1, p2));

                    lastElemen1DId++;
                }
            }

            // all elements along bar are grouped to element Member1D
            int emember1Did = structElem.Id;
            // The group is keyed by the structural member's id and holds only the spans created
            // above.
            analysisModel.Members1D.AddElement1DMember(emember1Did, newEmr1Ds);
        }

        /// <summary>
        /// Sums the lengths of each part's relative-distance coordinates; an empty list returns 0.
        /// </summary>
        private double TotalMemberLength(List<IMember1D> parts)
        {
            double length = 0;
            foreach (IMember1D part in parts)
            {
                length += GeometryOperations.GetLength(part.GetRelativeDistCoord());
            }
            return length;
        }

        /// <summary>
        /// Get the reinforced section by position along the bar.
        /// </summary>
        /// <param name="reinfSections"></param>
        /// <param name="posAlongElementg"></param>
        /// <param name="lengthMemberg"></param>
        /// <returns></returns>
        private IReinforcedSection FindReinforcedSection(IList<ReinfSetionBox> reinfSections, double posAlongElementg, double lengthMemberg)
        {
            // Sections are checked in list order and the first range containing the position wins.
            // Bounds are inclusive, so a position on a shared boundary goes to the earlier
            // section.
            foreach (var reinSection in reinfSections)
            {
                double startPos = 0;
                if (reinSection.IsPosRelative())
                {
                    // Relative bounds are scaled by lengthMemberg. For example, start 0.25, end
                    // 0.5 and length 8 give 2 to 4, so position 4 matches and 4.01 does not.
                    startPos = reinSection.GetStart() * lengthMemberg;
                }
                else
                {
                    startPos = reinSection.GetStart();
                }

                double endPos = 0;
                if (reinSection.IsPosRelative())
                {
                    endPos = reinSection.GetEnd() * lengthMemberg;
                }
                else
                {
                    endPos = reinSection.GetEnd();
                }

                if (startPos <= posAlongElementg && posAlongElementg <= endPos)
                {
                    // The box's CalcModelBoxes is returned, not the box itself.
                    return reinSection.CalcModelBoxes;
                }
            }

            // A null result makes AddFemElementsNLA fall back to the member's own cross-section.
            return null;
        }

        private void AssignReinforcement(IAnalysisModel analysisModel, IContainerStorage containerStorage)
        {
            // The HashSet keeps each cross-section once, although many elements share one; both
            // components of every element in every Member1D are collected.
            HashSet<ICrossSection> cssToProcess = new HashSet<ICrossSection>();
            foreach (var member1d in containerStorage.GetContainer<IMember1D>().Items.Values)
            {
                foreach (var elem in member1d.Elements1D)
                {
                    cssToProcess.Add(elem.PhysicalType1DComponent);
                    cssToProcess.Add(elem.PhysicalType1DComponent2);
                }
            }

            var reinforcedSections = containerStorage.GetContainer<IReinforcedSection>();
            HashSet<IMaterial> materials = new HashSet<IMaterial>();
            foreach (ICrossSection cs in cssToProcess)
            {
                foreach (var cssCmp in cs.ModelComponents.Values)
                {
                    materials.Add(cssCmp.Material);
                }

                // Reinforced sections are matched to the cross-section with == on the interface
                // type, which compares references.
                foreach (var reinfSection in reinforcedSections.Items.Values.Where(x => x.CrossSection == cs))
                {
                    foreach (var rrGr in reinfSection.ReinforcementGroups.Values)
                    {
                        foreach (var rebar in rrGr.EnumerateBarBases())
                        {
                            materials.Add(rebar.Material);
                        }
                    }
                }
            }

            // The set holds the section component materials and all rebar materials. The same set
            // is passed to all three calls, with materials added first, and each as cast gives
            // null for a model that is not AnalysisModelK2.
            AddMaterials(analysisModel as AnalysisModelK2, materials);
            // add cross section
            AddCrossSection(analysisModel as AnalysisModelK2, materials);
            // add material for CrossSection
            AddMaterialCrossSections(analysisModel as AnalysisModelK2, materials);
        }
    }
}

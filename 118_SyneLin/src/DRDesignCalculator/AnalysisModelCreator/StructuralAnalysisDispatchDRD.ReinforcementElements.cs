/*
 * Builds one concrete-to-reinforcement bush element for the start (arrFunc 1) or end of a tendon
 * polygon at the given node and registers it with the bond calculator and the analysis model. It
 * takes the tendon end's reinforcement positions, finds the concrete segment at that polygon end
 * and its member part, measures the node's distance to that part's line, and averages a
 * per-position concrete test into a bond position. That value feeds ComputeCrackIndex, whose
 * result decides whether the element is added to the model.
 */
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        [Obsolete]
        private void BuildReinforcementElement(int arrFunc, Node node, IConcreteReinforcementBondElement bondElements, BondPlacementContext bondPlacement, DirectionOfConcreting stirrup, List<Tuple<ReinforcementShapeData3D, double>> positionsTuple, IDictionary<ISegment2D, IList<int>> segmentIndicesInPolygon, Dictionary<ISegment2D, MemberPart2D> dictOfLinesInConcreteSectionInput, ITendon2D tendon, IPolygon2D polygon, DRCalcCase lc)
        {
            // For Lower and Upper concreting, each reinforcement shape contributes the Y of its
            // first point (first segment, parameter 0) when arrFunc is 1, otherwise the last point
            // of its last segment (parameter 1).
            List<double> listOfPositions = new List<double>();
            if (stirrup == (DirectionOfConcreting.Lower) || stirrup == (DirectionOfConcreting.Upper))
            {
                if (positionsTuple.Count() > 0)
                {
                    foreach (Tuple<ReinforcementShapeData3D, double> r in positionsTuple)
                    {
                        IPoint3D middlePoint = null;
                        r.Item1.ReinforcementShape.Segments.ElementAt(arrFunc == 1 ? 0 : r.Item1.ReinforcementShape.Segments.Count() - 1).GetPointOnSegment(arrFunc == 1 ? 0 : 1, ref middlePoint);
                        listOfPositions.Add(middlePoint.Y);
                    }
                }
            }

            // A single zero offset keeps the averaging loop below from dividing by zero when no
            // positions were collected, including for Left and Right concreting.
            if (listOfPositions.Count() == 0)
            {
                listOfPositions.Add(0.0);
            }

            ISegment2D highestConcreteSegment = null;
            // The concrete segment at the start is the one whose index list holds 0; at the end it
            // is the one holding polygon.Count() - 2, the index of the last segment of the
            // polygon.
            if (arrFunc == 1)
            {
                if (segmentIndicesInPolygon.Any(item => { return item.Value.Any(i => { return i == 0; }); }))
                {
                    var entry = segmentIndicesInPolygon.First(item =>
                     {
                         return item.Value.Any(i => i == 0);
                     });
                    highestConcreteSegment = entry.Key;
                }
            }
            else
            {
                if (segmentIndicesInPolygon.Any(item => { return item.Value.Any(i => { return i == polygon.Count() - 2; }); }))
                {
                    var entry = segmentIndicesInPolygon.First(item =>
                     {
                         return item.Value.Any(i => i == polygon.Count() - 2);
                     });
                    highestConcreteSegment = entry.Key;
                }
            }

            MemberPart2D highestReinforcementMemberPart = null;
            if (highestConcreteSegment != null)
            {
                if (dictOfLinesInConcreteSectionInput.ContainsKey(highestConcreteSegment))
                {
                    highestReinforcementMemberPart = dictOfLinesInConcreteSectionInput[highestConcreteSegment];
                }
            }

            MemberPart2D mostSimilarSegment = null;
            Point nodPos = new Point(node.OriginalNodeCoordinateY, node.OriginalNodeCoordinateZ);

            double positionOfBond = 0;
            BondPlacementContext ccLocal = bondPlacement;
            Point np = nodPos;

            // When no member part is mapped to that segment, the first mapped part is used
            // instead, so dictOfLinesInConcreteSectionInput must not be empty or First() throws.
            if (highestReinforcementMemberPart != null)
            {
                mostSimilarSegment = highestReinforcementMemberPart;
            }
            else
            {
                mostSimilarSegment = dictOfLinesInConcreteSectionInput.First().Value;
            }

            // b2 is the node's distance to the chosen part's line and b3 is the second value the
            // context returns for that part.
            double b2 = ccLocal.DistanceFromPointToLineOfPart(np, mostSimilarSegment, out double b3);
            double positionOfPolygon = 0;

            // Only Left and Right concreting with a found end segment use an angle: the angle from
            // the +X axis to the segment direction at the end polygon point; otherwise it stays 0.
            if ((stirrup == DirectionOfConcreting.Right || stirrup == DirectionOfConcreting.Left) && highestConcreteSegment != null)
            {
                Point hpp = arrFunc == 1 ? polygon.Element(0)
                      : polygon.Element(polygon.Count() - 2);
                Vector segmentVector = highestConcreteSegment.PositionOfPoint(ref hpp, arrFunc == 1 ? 0 : 1);
                positionOfPolygon = Vector.AngleBetween(new Vector(1, 0), segmentVector);
            }

            // For Right and Lower concreting the distance is taken from the other side, for
            // example b3 = 0.5 and b2 = 0.1 give 0.4.
            if (stirrup == DirectionOfConcreting.Right || stirrup == DirectionOfConcreting.Lower)
            {
                b2 = b3 - b2;
            }

            IMaterialDiagramConcrete concreteMaterial = lc.Materials.OfType<IMaterialDiagramConcrete>().FirstOrDefault((m) =>
            {
                return m is MaterialDiagramConcreteManderCC
|| m is MaterialDiagramConcrete;
            });
            // Each position shifts the distance up for Left and Upper and down otherwise, and the
            // concrete test results are averaged; without a matching concrete material every
            // position counts 1, so the average is 1.
            foreach (double dd in listOfPositions)
            {
                double aaaa = b2;
                if (stirrup == DirectionOfConcreting.Left || stirrup == DirectionOfConcreting.Upper)
                {
                    aaaa += dd;
                }
                else
                {
                    aaaa -= dd;
                }

                if (concreteMaterial != null)
                {
                    positionOfBond += concreteMaterial
                    .TestYAndZCoordinatesBelowTheUpperLowerLineOfConcrete(b3, aaaa, positionOfPolygon);
                }
                else
                {
                    positionOfBond += 1;
                }
            }

            positionOfBond /= listOfPositions.Count();

            // The bush element copies the start or end bond element and its indexed bond values
            // from bondElements, matching arrFunc.
            ConcreteReinforcementBushElement cbe = new ConcreteReinforcementBushElement();
            cbe.BondElement = arrFunc == 1 ? bondElements.StartBondElement : bondElements.EndBondElement;
            IList<Tuple<int, double>> tuplesOfBond = arrFunc == 1 ? bondElements.StartBondElements : bondElements.EndBondElements;
            for (int i = 0; i < tuplesOfBond.Count(); i++)
            {
                cbe.BondElements.Add(tuplesOfBond[i].Item1, tuplesOfBond[i].Item2);
            }

            // The node, element and bond data are recorded here, before the crack index check, so
            // they are kept even when the element is not added to the model below.
            concreteReinforcementTuples.Add(Tuple.Create(node, (IConcreteReinforcementBushElement)cbe, bondElements));

            // The local axis points outward along the end polygon segment, for example points
            // (0,0) and (2,0) give (-1,0) at the start; Normalize makes it unit length before it
            // becomes the second vector of the local system with Z as the first.
            Vector inputLocalAxis = new Vector();
            if (arrFunc == 1)
            {
                inputLocalAxis = polygon.Element(0) - polygon.Element(1);
            }
            else
            {
                inputLocalAxis = polygon.Element(polygon.Count() - 1) - polygon.Element(polygon.Count() - 2);
            }

            inputLocalAxis.Normalize();

            cbe.LocalCoordinateSystem = CreateLocalCoordinateSystem(node, new Vector3D(0, 0, 1), new Vector3D(inputLocalAxis.X, inputLocalAxis.Y, 0));

            cbe.InputLongitudinalToAssumedCrackAngle = 0;

            // Bond condition code is 1 by default and 0 when the end segment belongs to an outside
            // Wall2D.
            int code = 1;

            DRMaterial dirConcrMainMat = tendon.MainMaterial;
            if (highestReinforcementMemberPart != null && highestReinforcementMemberPart is Wall2D)
            {
                if ((highestReinforcementMemberPart as Wall2D).IsOutside)
                {
                    if (!materialPairs.TryGetValue(tendon.MainMaterial, out dirConcrMainMat))
                    {
                        dirConcrMainMat = tendon.MainMaterial;
                    }
                    code = 0;
                }
            }

            IMaterialDiagramPrestressSteel prestressSteel = lc.Materials.OfType<IMaterialDiagramPrestressSteel>().FirstOrDefault(t => t is IMaterialDiagramPrestressSteel);

            // A crack index of -100 makes the method skip giving the element an id and registering
            // it.
            cbe.InputLongitudinalToAssumedCrackAngle = ComputeCrackIndex(lc, mostSimilarSegment, positionOfBond, arrFunc == 1 ? true : false, tendon, 1);
            if (cbe.InputLongitudinalToAssumedCrackAngle != -100)
            {
                // Values below 1 are replaced by the index of the first bush element already in
                // the model, if there is one; otherwise the computed value stays.
                if (cbe.InputLongitudinalToAssumedCrackAngle < 1)
                {
                    IConcreteReinforcementBushElement firstBush = analysisModel.ConcreteReinforcementBushElements.FirstOrDefault();
                    if (firstBush != null)
                    {
                        cbe.InputLongitudinalToAssumedCrackAngle = firstBush.InputLongitudinalToAssumedCrackAngle;
                    }
                }
                // The new id links the bond calculator entry, the model's element list and the
                // bond condition code for this element.
                cbe.Id = bondCalculator.GetNewId();
                bool bReinf = bondCalculator.AddElement(cbe, cbe.Id);
                analysisModel.ConcreteReinforcementBushElements.Add(cbe);
                analysisModel.BondConditions.Add(cbe.Id, code);
            }
        }
    }
}

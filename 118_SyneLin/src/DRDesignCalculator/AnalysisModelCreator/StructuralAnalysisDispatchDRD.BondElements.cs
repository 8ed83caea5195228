/*
 * Builds the concrete-to-reinforcement bond elements for a time-dependent analysis and adds each
 * one to the analysis model. CreateBondElement connects the back and bar bond nodes, and
 * normalizes two sets of nodal forces into bond weights. It then asks CalculateBondAverage for a
 * shrinkage percent averaged over the rib shrink lengths, which feeds the element's bond load
 * case. The element takes its id and node references from the shared bondCalculator before it is
 * appended to analysisModel.Elements.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using AnalysisModel;
    using GALVENO;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using IdeaMesher;
    using SyneLin.DRDesign;
    using Singletons;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Creates the bond element.
        /// </summary>
        /// <param name="tnFix">The tn fix.</param>
        /// <param name="tnShrinkageFree">The tn shrinkage free.</param>
        /// <param name="freeNodeBackBond">The free node back bond.</param>
        /// <param name="freeNodeBarBond">The free node bar bond.</param>
        /// <param name="generalReinforcement">The general reinforcement.</param>
        /// <param name="directionConcreting">The direction concreting.</param>
        /// <param name="memberPart">The member part.</param>
        /// <param name="memberPart2DDictionary">The member part2 d dictionary.</param>
        /// <param name="ribShrinkLenght">The rib shrink lenght.</param> 
        /// <param name="reinforcement2D">The reinforcement2 d.</param>
        /// <param name="drdCalcCase">The drd calc case.</param>
        /// <param name="freeElementLoad">The free element load.</param>
        /// <param name="nodesNormVectThick">The nodes norm vect thick.</param>
        /// <returns>AnalysisModel.ConcreteReinforcementBondElement.</returns>
        private ConcreteReinforcementBondElement CreateBondElement(
            AnalysisModel.Node tnFix,
            AnalysisModel.Node tnShrinkageFree,
            AnalysisModel.Node freeNodeBackBond,
            AnalysisModel.Node freeNodeBarBond,
            BondPlacementContext generalReinforcement,
            SyneLin.DRDesign.DirectionOfConcreting directionConcreting,
            SyneLin.DRDesign.MemberPart2D memberPart,
            Dictionary<CI.Geometry2D.ISegment2D, SyneLin.DRDesign.MemberPart2D> memberPart2DDictionary,
            List<double> ribShrinkLenght,
            SyneLin.DRDesign.IReinforcement2D reinforcement2D,
            SyneLin.DRDesign.DRCalcCase drdCalcCase,
            AnalysisFreeLoad freeElementLoad,
            IList<Tuple<AnalysisModel.Node, Vector3D>> nodesNormVectThick)
        {
            ConcreteReinforcementBondElement returnCreep = new ConcreteReinforcementBondElement();          
            returnCreep.MasterNode1 = freeNodeBackBond.Id;
            returnCreep.MasterNode2 = freeNodeBarBond.Id;

            // Picks the first concrete diagram with one of the two time-dependent code types; null
            // is allowed and makes CalculateBondAverage count every rib as a full 1.
            SyneLin.DRDesign.IMaterialDiagramConcrete diagram = drdCalcCase.MaterialDiagrams
                .OfType<SyneLin.DRDesign.IMaterialDiagramConcrete>()
                .FirstOrDefault(
                d => ((DRDesignConcreteCodeType)d.CodeType == DRDesignConcreteCodeType.TimeDependent)
                || ((DRDesignConcreteCodeType)d.CodeType == DRDesignConcreteCodeType.TimeDependent1990));

            // The position of tnFix in nodesNormVectThick is the index ComputeNodalForces works
            // from, so tnFix must appear in that list.
            var nodeArMasterFree = nodesNormVectThick.FirstOrDefault(n => n.Item1.Id == tnFix.Id);
            var indexFree = nodesNormVectThick.IndexOf(nodeArMasterFree);

            IList<AnalysisModel.ForceInNode> freeNaCalcListAR = ComputeNodalForces(freeElementLoad, nodesNormVectThick, indexFree);
            
            var secval = freeNaCalcListAR.Sum(f => f.NormalForce);
            // Skipping a NaN or near-zero sum avoids dividing by zero; in that case no bond forces
            // are added for tnFix.
            if (!double.IsNaN(secval) && !MathExtension.IsZero(secval, 1e-9))
            {
                // Scales the forces so they sum to 1, e.g. normal forces 2 and 6 (sum 8) become
                // weights 0.25 and 0.75, which become the element's bond forces.
                freeNaCalcListAR.ForEach(f => f.NormalForce /= secval);
                foreach (var item in freeNaCalcListAR)
                {
                    returnCreep.AddBondForce(item.Node,item.NormalForce);
                }
            }

            // Repeats the same weighting for the shrinkage-free node, storing the result through
            // AddAnotherBondForce instead.
            var nodeArMasterFreeAnother = nodesNormVectThick.FirstOrDefault(n => n.Item1.Id == tnShrinkageFree.Id);
            var indexFreeAn = nodesNormVectThick.IndexOf(nodeArMasterFreeAnother);

            freeNaCalcListAR = ComputeNodalForces(freeElementLoad, nodesNormVectThick, indexFreeAn);

            secval = freeNaCalcListAR.Sum(f => f.NormalForce);
            if (!double.IsNaN(secval) && !MathExtension.IsZero(secval, 1e-9))
            {
                freeNaCalcListAR.ForEach(f => f.NormalForce /= secval);
                foreach (var item in freeNaCalcListAR)
                {
                    returnCreep.AddAnotherBondForce(item.Node,item.NormalForce);
                }
            }

            // A separate node at the bar bond's X and Y, passed to CalculateBondAverage as the
            // reference for the offset point and the wall direction.
            AnalysisModel.Node inodeMoved = AnalysisModelSupport.CreateNode(freeNodeBarBond.X, freeNodeBarBond.Y, Tolerance);

            double percentRib = CalculateBondAverage(
                freeNodeBarBond,
                freeNodeBackBond,
                inodeMoved,
                generalReinforcement,
                directionConcreting,
                memberPart ?? memberPart2DDictionary.First().Value,
                ribShrinkLenght,
                diagram);

            if (memberPart != null)
            {
                // The shrinkage percent becomes the element's bond load case; both branches must
                // use the same member part as the CalculateBondAverage call above.
                returnCreep.AddBondLoadCase(CreateLWShrinkagePercent(drdCalcCase, memberPart, percentRib, reinforcement2D));
            }
            else
            {
                returnCreep.AddBondLoadCase(CreateLWShrinkagePercent(drdCalcCase, memberPart2DDictionary.First().Value, percentRib, reinforcement2D));
            }

            // Id and node references come from bondCalculator before the element is added, so the
            // element enters the model already numbered.
            returnCreep.Id = bondCalculator.GetNextId();
            bondCalculator.ReferenceNodes(returnCreep, returnCreep.MasterNode1);

            analysisModel.Elements.Add(returnCreep);
            return returnCreep;
        }

        /// <summary>
        /// Calculates the average bond percent over the rib shrink lenghts.
        /// </summary>
        /// <param name="freeNodeBackBond">The free node back bond.</param>
        /// <param name="freeNodeBarBond">The free node bar bond.</param>
        /// <param name="inodeMoved">The inode moved.</param>
        /// <param name="generalReinforcement">The general reinforcement.</param>
        /// <param name="directionConcreting">The direction concreting.</param>
        /// <param name="memberPart">The member part.</param>
        /// <param name="ribShrinkLenght">The rib shrink lenght.</param>
        /// <param name="diagram">The diagram.</param>
        /// <returns>System.Double.</returns>
        private double CalculateBondAverage(AnalysisModel.Node freeNodeBackBond, AnalysisModel.Node freeNodeBarBond, AnalysisModel.Node inodeMoved, BondPlacementContext generalReinforcement, DirectionOfConcreting directionConcreting, MemberPart2D memberPart, List<double> ribShrinkLenght, IMaterialDiagramConcrete diagram)
        {
            // With inodeMoved at the bar node's coordinates, both offset terms are zero and the
            // point reduces to (back bond X, bar bond Y).
            Point pointBond = new Point(freeNodeBackBond.X + (freeNodeBarBond.X - inodeMoved.X), inodeMoved.Y + (freeNodeBarBond.Y - inodeMoved.Y));

            double percentRib = 0;
            double zBond = 0;
            // GetDistance returns the point's distance from the edge and also sets zBond, the full
            // depth measured in the same direction.
            double distanceFromEdge = generalReinforcement.GetDistance(pointBond, memberPart, out zBond);

            double normalvectorWall = 0;

            // Only vertical concreting sets a wall direction: the sign (-1, 0 or 1) of the X
            // difference from the bar node to inodeMoved; horizontal concreting keeps 0.
            if (directionConcreting == DirectionOfConcreting.DownToUp || directionConcreting == DirectionOfConcreting.UpToDown)
            {
                Vector lineBond = Geometry2DOperations.CreateVector(new Point(freeNodeBarBond.X, freeNodeBarBond.Y), new Point(inodeMoved.X, freeNodeBackBond.Y));
                normalvectorWall = Math.Sign(Vector.Multiply(new Vector(1, 0), lineBond));
            }

            // For DownToUp and LeftToRight the distance is taken from the opposite side, e.g.
            // zBond 0.6 and distance 0.2 give 0.4.
            if (directionConcreting == DirectionOfConcreting.DownToUp || directionConcreting == DirectionOfConcreting.LeftToRight)
            {
                distanceFromEdge = zBond - distanceFromEdge;
            }

            foreach (var item in ribShrinkLenght)
            {
                double shrinkLenght = distanceFromEdge;

                // UpToDown and RightToLeft add each rib length, and the other directions subtract
                // it, e.g. distance 0.4 with ribs 0.1 and 0.3 under LeftToRight gives 0.3 and 0.1.
                if (directionConcreting == DirectionOfConcreting.UpToDown || directionConcreting == DirectionOfConcreting.RightToLeft)
                {
                    shrinkLenght += item;
                }
                else
                {
                    shrinkLenght -= item;
                }

                if (diagram != null)
                {
                    percentRib += diagram.GetPercentLW(zBond, shrinkLenght, normalvectorWall);
                }
                else
                {
                    percentRib++;
                }
            }

            // Arithmetic mean over the ribs; an empty ribShrinkLenght gives 0/0, which is NaN.
            percentRib = percentRib / ribShrinkLenght.Count;
            return percentRib;
        }

    }
}

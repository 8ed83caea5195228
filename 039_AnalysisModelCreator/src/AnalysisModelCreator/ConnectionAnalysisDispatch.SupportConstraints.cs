/*
 * Turns a bolt connector into a nonlinear bush spring for the analysis model, and adds
 * single-point constraints that hold chosen local components at hole nodes. BuildConnectionModel
 * reads bolt data through CommonUtils.GetBolts and derives an effective diameter and a free
 * length. From those it sets stiffness, gap, tension-limit and friction values on a new PBush21.
 * Named stiffness properties on the bolt can then overwrite part of those values. Each constraint
 * method runs the same loop: for every node it creates a constraint, assigns it an id, a restraint
 * set and the node id, sets some local displacement components to 0, and appends it to the model's
 * constraint list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreator.Connections;
using CI.StructuralElements;
using SyneLin.Connections.Model;
using Material = CI.Material;

namespace AnalysisModelCreator
{
    /// <summary>
    /// Dispatch for connection with main bar
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        #region MAIN BAR CONNECTION

        /// <summary>
        /// Pbush21 MAIN BAR CONNECTION
        /// </summary>
        private IPBush21 BuildConnectionModel(int boltStiffnessStartingPointId, IConnector connector, IAnchorGrid anchorGrid, bool preload, double thicknessBasePlate, double thicknessMortar, double boltLengthUnderNut)
        {
            var area = CommonUtils.GetBolts(connector).As;
            var deltaConstants = CommonUtils.GetBolts(connector).Diameter;
            var fub = CommonUtils.GetBolts(connector).Fub;
            // By default the free length is the bolt length scaled by the mesh length factor.
            var lsA = CommonUtils.GetBolts(connector).Length * meshSetup.LengthFactor;
            // For sandwich base plate contact the free length becomes grout thickness plus half
            // the bolt length plus half the base plate thickness, without the length factor.
            if (anchorGrid.Contact != null && anchorGrid.Contact.BasePlateContactType == SyneLin.Connections.Data.BasePlateContactType.SANDWICH)
            {
                lsA = anchorGrid.Contact.ThicknessGrout + (CommonUtils.GetBolts(connector).Length) * 0.5 + (thicknessBasePlate) * 0.5;
            }
            var boltData = GetBoltData(connector, anchorGrid, true, false);
            // The bolt data record receives the same free length as the spring, and its tension
            // resistance is read later for Fba.
            boltData.FreeLength = lsA;
            // The shear area is 32/37 of the stress area, about 0.865 times it.
            var shearArea = area * 32d / 37d;
            var poisonRatio = 0.3;
            var boltElongationLimit = 0.1;
            var E = 2.1e11;
            // The effective diameter comes from the stress area as sqrt(4A/π); for A = 245e-6 it
            // is about 0.01766.
            var dEff = Math.Sqrt(4 * area / Math.PI);
            // With a Poisson ratio of 0.3, G = 2.1e11 / 2.6, about 8.08e10.
            var G = E / (2 * (1 + poisonRatio));
            var I = Math.PI / 64 * Math.Pow(dEff, 4);
            // The polar moment is taken as twice the circular-section bending moment πd⁴/64.
            var Ip = I * 2;
            var boltFactor = CommonUtils.GetBolts(connector).GapFactor;
            var CTresult = codeBridge.GetTensionResistance(fub, dEff);
            var helcomPartial0 = 0.001;

            IPBush21 newSpringScruV1 = CreatePbush21();
            // Axial stiffnesses divide by 0.1 of the free length, while shear stiffnesses use half
            // the free length.
            SetStiffnessKx(newSpringScruV1, E * area / (boltElongationLimit * lsA));
            SetStiffnessKy(newSpringScruV1, G * shearArea / (0.5 * lsA));
            SetStiffnessKXStressArea(newSpringScruV1, E * I / (boltElongationLimit * lsA));
            SetStiffnessKYStressArea(newSpringScruV1, G * Ip / (0.5 * lsA));
            var slipFactor = CalculateSlipFactor(connector);
            var stiffnessRatio = CalculateStiffnessRatio(connector);
            var lateralResistance = CommonUtils.MainBarCT(deltaConstants, area, meshSetup.DesignCode, boltLengthUnderNut);
            ApplyBushStiffness(newSpringScruV1, slipFactor, stiffnessRatio, lateralResistance);
            // The positive gap is 2 · GapFactor · 0.1 · lsA / dEff.
            SetGapPositive(newSpringScruV1, 2 * boltFactor * (boltElongationLimit * lsA) / dEff);
            SetTensionForceLimit(newSpringScruV1, 0.9 * CTresult);
            // This gap is the displacement at the elastic limit force. The plastic stiffness is
            // the slope from there to the ultimate displacement, where the force reaches the full
            // CTresult.
            double gap = ElasticLimitForce(newSpringScruV1) / Kxm(newSpringScruV1);
            SetPlasticStiffness(newSpringScruV1, (CTresult - ElasticLimitForce(newSpringScruV1)) / (UltimateDisp(newSpringScruV1) - gap));
            // Compression stiffness copies Kx as set above. A later override of Kx from stiffness
            // properties does not change it.
            SetStiffnessKxCompression(newSpringScruV1, StiffnessKx(newSpringScruV1));
            var boltResistance = boltData.TensionResistance;
            var Fba = CommonUtils.CbresultConcrete(fub, area, boltResistance, meshSetup.DesignCode);
            // This test checks whether Fba - F exceeds 0.001 · (threshold · peakDisp - F), where F
            // is the friction force. If it does, the friction force is kept as is.
            if (Fba - frictionForce(newSpringScruV1) > frictionInitialThresh(newSpringScruV1) * PeakDisp(newSpringScruV1) * helcomPartial0 - frictionForce(newSpringScruV1) * helcomPartial0)
            {
                SetDiscountedFrictionForce(newSpringScruV1, frictionForce(newSpringScruV1));
            }
            else
            {
                // Otherwise x is solved from Fba = 0.001 · threshold · peakDisp + 0.999 · x.
                SetDiscountedFrictionForce(newSpringScruV1, (Fba - frictionInitialThresh(newSpringScruV1) * PeakDisp(newSpringScruV1) * helcomPartial0) / (1 - helcomPartial0));
            }
            // The back force ratio reads back the discounted friction force, so it must follow the
            // branch above.
            SetBackForceRatio(newSpringScruV1, (Fba - discountedFrictionBackForce(newSpringScruV1)) / (frictionInitialThresh(newSpringScruV1) - discountedFrictionBackForce(newSpringScruV1) / PeakDisp(newSpringScruV1)));
            // Fracture elongation is the product of diameter and stress area.
            SetFractureElongation(newSpringScruV1, deltaConstants * area);
            SetPeakForceRatio(newSpringScruV1, PeakDisp(newSpringScruV1) * 0.01);
            SetJoinSprings(newSpringScruV1, boltStiffnessStartingPointId);
            // The element itself stores 1000, while the calculations above use the local value
            // 0.001.
            SetHelcomPartial0(newSpringScruV1, 1000);

            // Named stiffness properties take precedence over the derived values. If the list is
            // non-empty, all four names ktx, kfx, kby and kbz must be present, because each Value
            // is read directly. The back force ratio is then reset to 1e-5 of the peak
            // displacement.
            if (CommonUtils.GetBolts(connector).StiffnessProperties != null)
            {
                if (CommonUtils.GetBolts(connector).StiffnessProperties.Any())
                {
                    var kxt = CommonUtils.GetBolts(connector).StiffnessProperties.FirstOrDefault(x => x.Name == "ktx");
                    var kFt = CommonUtils.GetBolts(connector).StiffnessProperties.FirstOrDefault(x => x.Name == "kfx");
                    var kby = CommonUtils.GetBolts(connector).StiffnessProperties.FirstOrDefault(x => x.Name == "kby");
                    var kbz = CommonUtils.GetBolts(connector).StiffnessProperties.FirstOrDefault(x => x.Name == "kbz");
                    SetStiffnessKx(newSpringScruV1, (double)kxt.Value);
                    SetStiffnessKFx(newSpringScruV1, (double)kFt.Value);
                    SetStiffnessKBy(newSpringScruV1, (double)kby.Value);
                    SetStiffnessKBz(newSpringScruV1, (double)kbz.Value);
                    SetBackForceRatio(newSpringScruV1, PeakDisp(newSpringScruV1) * 0.00001);
                }
            }

            return newSpringScruV1;
        }

        #region ConcreteSubclass
        /// <summary>
        /// Uses the restraint set passed in by the caller and sets local components 0, 3, 4 and 5
        /// to 0 at each hole node. An empty node list adds no constraints.
        /// </summary>
        private void ApplySupportConstraints(IList<Node> holesNodes, IAnalysisModel oAnalysisModel, int restraint6DofId)
        {
            foreach (var node in holesNodes)
            {
                SinglePointConstraint item = CreateSpc();
                CheckAndSetId(item);
                SetRestraintBase(item, restraint6DofId);
                SetNodeBase(item, GetId(node));
                SetDisplacementLocalBase(item, 0, 0);
                SetDisplacementLocalBase(item, 3, 0);
                SetDisplacementLocalBase(item, 4, 0);
                SetDisplacementLocalBase(item, 5, 0);
                Spcs(oAnalysisModel).Add(item);
            }
        }

        /// <summary>
        /// Uses restraint set 1 and sets local components 2, 3 and 4 to 0 at each node.
        /// </summary>
        private void ApplyPinnedConstraints(IList<Node> holesNodes, IAnalysisModel oAnalysisModel)
        {
            foreach (var node in holesNodes)
            {
                SinglePointConstraint item = CreateSpc();
                CheckAndSetId(item);
                SetRestraintBase(item, 1);
                SetNodeBase(item, GetId(node));
                SetDisplacementLocalBase(item, 2, 0);
                SetDisplacementLocalBase(item, 3, 0);
                SetDisplacementLocalBase(item, 4, 0);
                Spcs(oAnalysisModel).Add(item);
            }
        }

        /// <summary>
        /// Uses restraint set 1 and sets local components 1, 3 and 5 to 0 at each node.
        /// </summary>
        private void ApplyRollerConstraints(IList<Node> holesNodes, IAnalysisModel oAnalysisModel)
        {
            foreach (var node in holesNodes)
            {
                SinglePointConstraint item = CreateSpc();
                CheckAndSetId(item);
                SetRestraintBase(item, 1);
                SetNodeBase(item, GetId(node));
                SetDisplacementLocalBase(item, 1, 0);
                SetDisplacementLocalBase(item, 3, 0);
                SetDisplacementLocalBase(item, 5, 0);
                Spcs(oAnalysisModel).Add(item);
            }
        }

        /// <summary>
        /// Uses restraint set 1 and sets all six local components, 0 through 5, to 0.
        /// </summary>
        private void ApplyFullFixityConstraints(IList<Node> holesNodes, IAnalysisModel oAnalysisModel)
        {
            foreach (var node in holesNodes)
            {
                SinglePointConstraint item = CreateSpc();
                CheckAndSetId(item);
                SetRestraintBase(item, 1);
                SetNodeBase(item, GetId(node));
                SetDisplacementLocalBase(item, 0, 0);
                SetDisplacementLocalBase(item, 1, 0);
                SetDisplacementLocalBase(item, 2, 0);
                SetDisplacementLocalBase(item, 3, 0);
                SetDisplacementLocalBase(item, 4, 0);
                SetDisplacementLocalBase(item, 5, 0);
                Spcs(oAnalysisModel).Add(item);
            }
        }

        /// <summary>
        /// Uses restraint set 1 and sets only local components 3, 4 and 5 to 0, leaving 0, 1 and 2
        /// unset.
        /// </summary>
        private void ApplyPartialConstraints(IList<Node> holesNodes, IAnalysisModel oAnalysisModel)
        {
            foreach (var node in holesNodes)
            {
                SinglePointConstraint item = CreateSpc();
                CheckAndSetId(item);
                SetRestraintBase(item, 1);
                SetNodeBase(item, GetId(node));
                SetDisplacementLocalBase(item, 3, 0);
                SetDisplacementLocalBase(item, 4, 0);
                SetDisplacementLocalBase(item, 5, 0);
                Spcs(oAnalysisModel).Add(item);
            }
        }
        #endregion
        #endregion

    }
}

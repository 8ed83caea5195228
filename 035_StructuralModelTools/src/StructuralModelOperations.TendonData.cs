/*
 * Static helpers that move data between section, analysis and structural models: they pick or
 * interpolate internal forces at a beam position, match and re-material cross-sections, rotate
 * local coordinates into global axes, interpolate cross-section bounds along a member, compare
 * cross-section outlines for haunches, build design members and link connection points to them,
 * decode tendon ids, and fill tendon properties from section tendons. The methods share no state.
 * In UpdateDMDG_ConnectionData, the design members must be added to the input data before
 * connection points look them up, which is why its two passes run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Analysis;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ReinforcedSection;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
namespace StructuralModelTools
{
    /// <summary>
    /// The structural model operations.
    /// </summary>
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Gets the force at position.
        /// </summary>
        /// <param name="primaryForces">The primary forces.</param>
        /// <param name="primaryPositions">The primary positions.</param>
        /// <param name="totalPosition">The total position.</param>
        /// <param name="before">if set to <c>true</c> [before].</param>
        /// <returns>Force at position.</returns>
        private static InternalForce GetForceAtPosition(
            IList<IInternalForce> primaryForces,
            IList<double> primaryPositions,
            double totalPosition,
            bool before)
        {
            int index = 0;
            // An exact hit within 0.0001 returns the stored force as is; `before` is handed to
            // TryGetIndex unchanged.
            if (AnalysisModel.Geometry.TryGetIndex(primaryPositions, totalPosition, 0.0001, before, out index))
            {
                return primaryForces[index] as InternalForce;
            }

            // Otherwise the loop looks for an interval with the position strictly inside it, which
            // needs ascending positions. For positions 0, 2, 4 and totalPosition 3, i is 1, lenLoc
            // is 2 and postLoc is 0.5, so the result lies halfway between forces 1 and 2.
            for (int i = 0; i < primaryPositions.Count - 1; i++)
            {
                if (primaryPositions[i] < totalPosition)
                {
                    if (totalPosition < primaryPositions[i + 1])
                    {
                        double lenLoc = primaryPositions[i + 1] - primaryPositions[i];
                        double postLoc = (totalPosition - primaryPositions[i]) / lenLoc;
                        InternalForce fNew = AnalysisModel.Geometry.Lerp(
                            primaryForces[i] as InternalForce, primaryForces[i + 1] as InternalForce, postLoc);
                        // The interpolated force takes its distance, identification and material
                        // from the lower point of the interval.
                        fNew.DistanceOnBeam = primaryForces[i].DistanceOnBeam;
                        fNew.Identification = primaryForces[i].Identification;
                        fNew.MaterialId = primaryForces[i].MaterialId;
                        return fNew;
                    }
                }
            }

            // The strict comparisons above never match the last position itself, so it is checked
            // here with the same tolerance.
            if (primaryPositions.Count > 1)
            {
                int last = primaryPositions.Count - 1;
                if (AnalysisModel.Geometry.IsEqual(primaryPositions[last], totalPosition, 0.0001))
                {
                    return primaryForces[last] as InternalForce;
                }
            }

            // A position outside the stored range yields a default InternalForce rather than null.
            return new InternalForce();
        }

        /// <summary>
        /// Gets the cross-section of the model which equals the given one and whose first component has the given material.
        /// </summary>
        public static ICrossSection GetCssMat(IStructuralModel structuralModel, ICrossSection stmCss, IMaterial stmMat)
        {
            // Returns the first cross-section that is equal to stmCss and whose first component
            // has stmMat, or null when none does. Every candidate that equals stmCss must have at
            // least one component.
            foreach (ICrossSection css in structuralModel.GetContainer<ICrossSection>())
            {
                if (css.Equals(stmCss))
                {
                    if (css.Components[0].Material.Equals(stmMat))
                    {

                        return css;
                    }
                }
            }

            return null;
        }

        public static void DiagnosticCss(IStructuralModel structuralModel)
        {
        }

        /// <summary>
        /// Sets the material for Css.
        /// </summary>
        /// <param name="newCss">The new Css.</param>
        /// <param name="stmMat">The stm material.</param>
        public static void SetMaterialForCss(ICrossSection newCss, IMaterial stmMat)
        {

            // The checks are independent rather than else-if, so each type that matches leads to a
            // call. The cast gives the call a narrower static type, so overload resolution binds
            // it to a method for that type. A cross-section of none of these types is left
            // unchanged.
            if (newCss is PairCrossSection)
            {
                var tmpCss = newCss as PairCrossSection;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionBoxFl)
            {
                var tmpCss = newCss as CrossSectionBoxFl;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionWeldedI)
            {
                var tmpCss = newCss as CrossSectionWeldedI;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionWeldedIAsym)
            {
                var tmpCss = newCss as CrossSectionWeldedIAsym;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionWeldedT)
            {
                var tmpCss = newCss as CrossSectionWeldedT;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionBox2I)
            {
                var tmpCss = newCss as CrossSectionBox2I;
                SetMaterialForCss(tmpCss, stmMat);
            }

            if (newCss is CrossSectionBox2U)
            {
                var tmpCss = newCss as CrossSectionBox2U;
                SetMaterialForCss(tmpCss, stmMat);
            }
        }

        /// <summary>
        /// Retrieves global coordinates for a point specified in local coordinates.
        /// </summary>
        /// <param name="elemLcs">Matrix with transform local element coordinates.</param>
        /// <param name="localX">Relative X coordinate along the beam.</param> 
        /// <param name="localY">Local Y coordinate.</param>
        /// <param name="localZ">Local Z coordinate.</param>
        /// <returns>Global coordinates.</returns>
        public static IPoint3D GetGlobalCoordinates(Matrix44 elemLcs, double localX, double localY, double localZ)
        {
            // localX is used directly as a coordinate, so the caller passes it in the units of the
            // element axes.
            IPoint3D localCoord = Geo3d.Construct(localX, localY, localZ);
            var rotation = new Matrix44(elemLcs);
            // Column 3 is set to zero so the element origin is not added. The result is the local
            // vector rotated into global axes, not an absolute point.
            rotation.SetColumn(3, Geo3d.Construct(0, 0, 0));
            return rotation.Multiply(localCoord);

        }
      
        /// <summary>
        /// Gets the member divided cross section ranges.
        /// </summary>
        /// <param name="elem">The member.</param>
        /// <param name="dx">Position along the member.</param>
        /// <param name="by">Bound in Y direction.</param>
        /// <param name="bz">Bound in Z direction.</param>
        public static void GetMemberCssBounds(IElement1D elem, double dx, out double by, out double bz)
        {
            by = 0.0;
            // Both bounds start at zero and are overwritten on every branch.
            bz = 0.0;
            var L = Convert.ToDouble(elem.GetLength());
            // A position within 1e-4 of either end uses that end's cross-section directly. The
            // bounding box's Right goes to by and its Left goes to bz.
            if (dx.IsEqual(0, 1e-4))
            {
                by = elem.CrossSectionBegin.GetBoundingBox().Right;
                bz = elem.CrossSectionBegin.GetBoundingBox().Left;
            }
            else if (dx.IsEqual(L, 1e-4))
            {
                by = elem.CrossSectionEnd.GetBoundingBox().Right;
                bz = elem.CrossSectionEnd.GetBoundingBox().Left;
            }
            else
            {
                // Between the ends, each bound is interpolated linearly from the begin value. With
                // a begin Right of 0.3, an end Right of 0.5, L of 10 and dx of 5, dH is 5 * 0.2 /
                // 10 = 0.1 and by is 0.4. A dx outside 0..L extrapolates by the same formula.
                double dHR = elem.CrossSectionEnd.GetBoundingBox().Right;
                double dHL = elem.CrossSectionBegin.GetBoundingBox().Right;
                double dWR = elem.CrossSectionEnd.GetBoundingBox().Left;
                double dWL = elem.CrossSectionBegin.GetBoundingBox().Left;

                double dHRHL = dHR - dHL;
                double dWRWL = dWR - dWL;
                double dH = dx * dHRHL / L;
                double dW = dx * dWRWL / L;
                by = elem.CrossSectionBegin.GetBoundingBox().Right + dH;
                bz = elem.CrossSectionBegin.GetBoundingBox().Left + dW;
            }
        }

        /// <summary>
        /// Checks the crossections.
        /// </summary>
        /// <param name="cssBegin">The Css begin.</param>
        /// <param name="cssEnd">The Css end.</param>
        /// <returns>If css are the same.</returns>
        public static bool CheckCrossSectionsForHaunch(ICrossSection cssBegin, ICrossSection cssEnd)
        {
            // Only counts are compared, pairwise by index: components, outline segments, openings,
            // and segments per opening. Two sections with the same topology but different
            // dimensions return true.
            if (cssBegin.Components.Count != cssEnd.Components.Count)
            {
                return false;
            }

            for (int i = 0; i < cssBegin.Components.Count; i++)
            {
                IRegion2D bR = cssBegin.Components[i].Region;
                IRegion2D eR = cssEnd.Components[i].Region;
                if (bR.Outline.Segments.Count != eR.Outline.Segments.Count)
                {
                    return false;
                }

                if (bR.Openings.Count != eR.Openings.Count)
                {
                    return false;
                }

                for (int k = 0; k < bR.Openings.Count; k++)
                {
                    IPolyLine2D b = bR.Openings[k];
                    IPolyLine2D e = eR.Openings[k];
                    if (b.Segments.Count != e.Segments.Count)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Correct connection point data for members (DMDG model only).
        /// </summary>
        /// <param name="serviceInputParam">Service input parameter.</param>
        public static void UpdateDMDG_ConnectionData(IServiceInputParam serviceInputParam)
        {
            IContainer<IMember1D> containerMemb1D = serviceInputParam.StructModel.GetContainer<IMember1D>();
            var checkMember = new CheckMemberFactory(serviceInputParam.StructModel);

            IDictionary<int, bool> usedIds = new Dictionary<int, bool>();
            // First pass: each member is converted with Local2Global. Only a successful conversion
            // is tagged with its own design member id and added to the design input data.
            foreach (IMember1D memb in containerMemb1D)
            {
                if (!usedIds.ContainsKey(memb.Id))
                {
                    var designMember = checkMember.CreateDesignMember();
                    if (designMember.Local2Global(memb, serviceInputParam.StructModel))
                    {
                        designMember.AddAttribute(Names.StressAnalysis.Attributes.DMDG_CONNECTION_DATA, designMember.Id);
                        serviceInputParam.DesignInputData.AddMember(designMember);
                    }
                }
            }

            IContainer<IConnectionPoint> containerConnP;
            // A model without connection points stops after the first pass.
            if (!serviceInputParam.StructModel.TryGetContainer<IConnectionPoint>(out containerConnP))
            {
                return;
            }

            // Second pass: each member reference of each connection point is matched by Id to the
            // first member with that Id. Its design member, from the first pass, is then written
            // into the reference's connection data. References with no matching member are
            // skipped.
            foreach (IConnectionPoint connP in containerConnP.GetAll())
            {
                foreach (var connMembers in connP.Members)
                {
                    var addItem = new
                                      {
                                          item = connMembers
                                      };
                    var matchingElement = containerMemb1D.Where(i => i.Id == addItem.item.Id).FirstOrDefault();

                        if (matchingElement != null)
                    {
                        var designMember = serviceInputParam.GetDesignMember(matchingElement);
                        addItem.item.ConnectionData.SetDesignMember(designMember.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the tendon unique id.
        /// </summary>
        /// <param name="uniqueId">The unique id.</param>
        /// <param name="typ">The type.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>Returns true.</returns>
        public static bool DecodeTendonUniqueId(int uniqueId, out Type typ, out int id, out int itemId)
        {
            itemId = -1;
            int mask = 0x40000000;
            // Bit 30 marks a pretensioned tendon. Its low 22 bits hold the tendon id.
            if ((uniqueId & mask) > 0)
            {
                typ = typeof(IPretensionedTendon);
                id = uniqueId & 0x003FFFFF;
                // The item number is bits 22 to 29 shifted down by 22, and this mask excludes the
                // flag bit, so 0x40400005 decodes to id 5 and itemId 1.
                itemId = (uniqueId & 0x3FC00000) >> 22;
            }
            else
            {
                // Without the flag, the whole value is the bonded tendon id and itemId stays -1.
                typ = typeof(IBondedTendon);
                id = uniqueId;
            }

            // Every input decodes, so the result is always true.
            return true;
        }

        public static void SetTendonData(IStructuralModel structuralModel, ITendon td, SectionTendon tds, IMatPrestressSteel mater)
        {
            // One strand and a CrossSectionEnd of 1 are set first as defaults.
            td.Set(mater);
            td.NumberOfStrands = 1;
            td.CrossSectionEnd = 1;
            // The strand count is the section tendon area divided by one strand's area, rounded.
            // 0.00042 / 0.00014 gives 3 strands. Math.Round rounds halves to even, so 2.5 gives 2.
            // A ratio that rounds to 0 keeps the default of 1 strand.
            int numOfStrands = (int)Math.Round(tds.Area / mater.Area);
            if (numOfStrands > 0)
            {
                td.NumberOfStrands = numOfStrands;
            }

            // Only bonded tendons have a duct. Its shape comes from the section tendon, and its
            // material is then set to Steel128 whatever the section duct held.
            if (td is IBondedTendon)
            {
                // we need to initialize default tendon profile
                (td as IBondedTendon).TendonDuct.Set(tds.Duct);
                (td as IBondedTendon).TendonDuct.MaterialDuct = MaterialDuct.Steel128;
            }
        }
    }
}

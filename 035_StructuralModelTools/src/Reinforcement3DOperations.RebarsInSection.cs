/*
 * Finds where reinforcement meets a cross-section. For single bars, the first bar polyline that a
 * plane cuts gives the point and direction. For stirrups, a section position is matched to the
 * stirrup whose relative location is nearest. The plane-based stirrup overload first turns the
 * plane into a relative position along the stirrups' parent bar, then hands it to the
 * relative-location overload. That overload uses GetRebarStirrupForRelativeLocation for the
 * nearest-stirrup search.
 */
using System;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Returns the first bar, in list order, whose line crosses the plane, or null when none
        /// does or the list is empty. Later bars are not examined once a hit is found.
        /// </summary>
        private static IRebarSingleInSection GetRebarSingleInCrossSection(List<IRebarSingleGeometry> rebarSinglesGeometry,Vector3D planeNormal, IPoint3D planeOrigin)
        {
            List<IPolyLine3D> crossSectionOutline = new List<IPolyLine3D>();

            for (int i = 0; i < rebarSinglesGeometry.Count; i++)
            {
                crossSectionOutline.Add(rebarSinglesGeometry[i].GetLine());
            }

            for (int i = 0; i < crossSectionOutline.Count; i++)
            {
                IPolyLine3D polyLine = crossSectionOutline[i];

                IPoint3D p0 = null;
                Vector3D lx;
                double t = -1.0;
                // When this succeeds, p0 is the crossing point and lx the direction there; t is
                // not used afterwards.
                if (GeometricOperations.SegmentIntersectPlane(polyLine, planeOrigin, planeNormal, out p0, out lx, out t) == true)
                {
                    
					RebarSingleInSection rebarSingleInSectionTemp = new RebarSingleInSection();
                    rebarSingleInSectionTemp.RebarSinglesGeometry = p0;
                    rebarSingleInSectionTemp.RebarSinglesDirection = lx;
                    // The diameter is set to -1.0 rather than taken from the bar geometry.
                    rebarSingleInSectionTemp.RebarSinglesDiameter = -1.0;
                    return rebarSingleInSectionTemp;
                }
            }

            return null;
        }

        private static IRebarStirrupInSection GetRebarStirrupInCrossSection(IRebarStirrups rebarStirrup, double relativeLocationSection, List<IRebarStirrupGeometry> rebarStirrupsGeometry)
        {
            IRebarStirrupInSection rebarStirrupInSectionTemp = null;

            if (rebarStirrup == null)
            {
                throw new ArgumentNullException();
            }

            if (rebarStirrupsGeometry == null)
            {
                throw new ArgumentNullException();
            }

            // An empty list yields null rather than an exception, unlike a null list.
            if (rebarStirrupsGeometry.Count <= 0)
            {
                return null;
            }

            int rebarStirrupInSectionIndex = -1;
            Double distanceToSection = Double.MaxValue;

            Reinforcement3DOperations.GetRebarStirrupForRelativeLocation(
                relativeLocationSection,
                rebarStirrupsGeometry,
                out rebarStirrupInSectionIndex,
                out distanceToSection);

            // A negative index means no stirrup was selected, so the method returns null.
            if (rebarStirrupInSectionIndex >= 0)
            {
                rebarStirrupInSectionTemp = new RebarStirrupInSection();
                rebarStirrupInSectionTemp.RebarStirrups = rebarStirrup;
                // The chosen geometry is cloned before it is stored in the result.
                rebarStirrupInSectionTemp.RebarStirrupGeometry = rebarStirrupsGeometry[rebarStirrupInSectionIndex].Clone();
                rebarStirrupInSectionTemp.DistanceToSection = distanceToSection;
                IMatrix44 moment = rebarStirrupsGeometry[rebarStirrupInSectionIndex].GetGeometricPlacement();
                // The start direction is the Z axis of the chosen stirrup's placement matrix.
                rebarStirrupInSectionTemp.StartDirection = new Vector3D(moment.AxisZ);

                rebarStirrupInSectionTemp.RelativeLocationSection = relativeLocationSection;
            }

			return rebarStirrupInSectionTemp;
        }

        private static IRebarStirrupInSection GetRebarStirrupInCrossSection(IRebarStirrups rebarStirrup,
            IPoint3D planeOrigin, Vector3D planeNormal, List<IRebarStirrupGeometry> rebarStirrupsGeometry)
        {
            if (rebarStirrup == null)
            {
                throw new ArgumentNullException();
            }

            if (rebarStirrupsGeometry == null)
            {
                throw new ArgumentNullException();
            }

            if (rebarStirrupsGeometry.Count <= 0)
            {
                return null;
            }
            
            double relativeLocationSection = -1;
            IRebarParentElementBase rebarParent = rebarStirrup.GetParentElement();

            IPoint3D tempPoint3D;
            Vector3D tempVector3D;
            double relativePositionAlongBar;

            // The plane is cut against the parent element, not against the stirrups. The relative
            // position of that crossing becomes the section location. If there is no crossing, no
            // stirrup is returned.
            if (!Reinforcement3DOperations.GetReinforcingBarIntersectionWithPlane(rebarParent, planeOrigin, planeNormal,
                out tempPoint3D, out tempVector3D, out relativePositionAlongBar))
            {
                return null;
            }

            relativeLocationSection = relativePositionAlongBar;

            return GetRebarStirrupInCrossSection(rebarStirrup, relativeLocationSection, rebarStirrupsGeometry);
        }
		
        /// <summary>
        /// Scans the list and outputs the index and absolute distance of the stirrup whose
        /// RelativeLocation is closest to the section. Outputs -1 and Double.MaxValue for an empty
        /// list.
        /// </summary>
        private static void GetRebarStirrupForRelativeLocation(double relativeLocationSection, List<IRebarStirrupGeometry> rebarStirrupsGeometry, out int rebarStirrupInSectionIndex, out Double distanceToSection)
        {
            rebarStirrupInSectionIndex = -1;
            distanceToSection = Double.MaxValue;

            if (rebarStirrupsGeometry == null)
            {
                throw new ArgumentNullException();
            }

            if (rebarStirrupsGeometry.Count <= 0)
            {
                return;
            }

            int tempIndex = -1;
            Double tempDistanceToSection = Double.MaxValue;

            for (int i = 0; i < rebarStirrupsGeometry.Count; i++)
            {
                double value = Math.Abs(rebarStirrupsGeometry[i].RelativeLocation - relativeLocationSection);

                // The scan stops at the first distance larger than the best so far, so the result
                // is the overall nearest only when the list is ordered by RelativeLocation.
                // Example: locations 0.1, 0.3, 0.5 with section 0.35 give distances 0.25, then
                // 0.05, then 0.15. The scan stops at the third entry, giving index 1 and distance
                // 0.05.
                if (value > tempDistanceToSection)
                {
                    break;
                }
                else if (value <= tempDistanceToSection)
                {
                    // Equal distances replace the earlier match because the test is <=. For
                    // locations 0.25 and 0.75 with section 0.5, both distances are 0.25, so index
                    // 1 wins.
                    tempDistanceToSection = value;
                    tempIndex = i;
                }
            }

            if (tempIndex >= 0)
            {
                rebarStirrupInSectionIndex = tempIndex;
                distanceToSection = tempDistanceToSection;
            }
        }
    }
}

/*
 * Builds cross-section summaries and connection-direction classifications for beams meeting in a
 * connection. BuildCssData reads one beam's cross-section polyline and plates and fills a new
 * CssData with its type, integrality, plate and stiffener counts, two bounding-box dimensions and
 * shape. FindConnectionDirection first resets the other beam's stored direction, then asks
 * IsAlignedDirection about candidate axes of the reference beam. Each call to IsAlignedDirection
 * may write the winning pair onto the other beam, and FindConnectionDirection returns whatever
 * pair is stored there at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.Connections;
using SyneLin.Connections.Algorithms;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using Media3D = System.Windows.Media.Media3D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using Singletons;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory
    {
        private CssData BuildCssData(IConnectedBeam beam)
        {
            CssData cssData = new CssData();
            CssData data = cssData;
            // Most cross-section values below come from the polyline that PolyLineExtractor
            // obtains from the beam; it is fetched again for each value.
            CrossSectionType crossSectionType = SingletonHolder1083.Invoke(PolyLineExtractor.Invoke(beam));
            data.CrossSectionType = crossSectionType.ToString();
            int componentCount = CountReader.Invoke(CssComponentCollector.Invoke(CrossSectionComponentsProvider.Invoke(PolyLineExtractor.Invoke(beam))));
            // A single cross-section component gives Fixed, while any other count, including zero,
            // gives Pinned.
            IntegralitySetter.Invoke(cssData, componentCount == 1 ? IntegralityType.Fixed : IntegralityType.Pinned);
            InstanceHolder996.Invoke(cssData, SingletonHolder014.Invoke(PolyLineExtractor.Invoke(beam)));
            ICollection<IPlate> plates = InstanceHolder0784.Invoke(InstanceHolder0933.Invoke(beam));
            // End plates are picked by IsEndPlate, while the two stiffener sets below are picked
            // by PlateType. The flange set matches only StiffenerFlangeTop.
            var endPlates = plates.Where((IPlate d) => d.IsEndPlate());
            var webStiffeners = InstanceHolder0784.Invoke(InstanceHolder0933.Invoke(beam)).Where( d => d.PlateType == PlateType.StiffenerWeb );
            var flangeStiffeners = InstanceHolder0784.Invoke(InstanceHolder0933.Invoke(beam)).Where( d => d.PlateType == PlateType.StiffenerFlangeTop);
            CssData target = cssData;
            int? endPlateCount = (endPlates != null) ? endPlates.Count() : ((int?)null);
            int? webStiffenerCount = (webStiffeners != null) ? webStiffeners.Count() : ((int?)null);
            // The stored plate count is end plates plus web stiffeners, for example 2 + 1 = 3. It
            // becomes null unless both nullable counts pass the SingletonHolder632 check.
            int? plateCount = SingletonHolder632.Call(ref endPlateCount) && SingletonHolder632.Call(ref webStiffenerCount) ? new int?(SettingsCacheHolder.Call(ref endPlateCount) + SettingsCacheHolder.Call(ref webStiffenerCount)) : ((int?)null);
            Sentinel008.Invoke(target, SettingsCacheHolder.Call(ref plateCount));
            // With no flange-stiffener sequence, the count falls back to 0.
            InstanceHolder0676.Invoke(cssData, flangeStiffeners?.Count() ?? 0);
            Rect bounds = Sentinel062.Invoke(PolyLineExtractor.Invoke(beam));
            // Both dimensions are taken from the same bounding rectangle of the polyline and
            // written into the object that DimensionsGetter returns.
            Index.Invoke(DimensionsGetter.Invoke(cssData), Sentinel056.Call(ref bounds));
            SelfHolder127.Invoke(DimensionsGetter.Invoke(cssData), Sentinel091.Call(ref bounds));
            InstanceHolder10410.Invoke(cssData, SingletonHolder302.Call(beam) ? Shape.Haunch : Shape.Flat);
            Holder128.Invoke(cssData, InstanceHolder213.Call(PolyLineExtractor.Invoke(beam)));
            return cssData;
        }

        private (ConnectionDirection, Halfaxis) FindConnectionDirection( ClassifiedBeam referenceBeam, ClassifiedBeam otherBeam)
        {
            // The stored pair is cleared first, so (NONE, NotSpecified) is returned when no N, W
            // or S test matches.
            Holder017.Invoke(otherBeam, (ConnectionDirection.NONE, Halfaxis.NotSpecified));
            List<(Halfaxis Axis, Vector3D Direction)> northCandidates;
            List<(Halfaxis Axis, Vector3D Direction)> westCandidates;
            CssClass cssClass = JuniperAnchor.Invoke(referenceBeam);
            // The cross-section class decides which candidate lists are tried as north and which
            // as west. Tube adds the InstanceHolder10213 axes to north, Box adds them to west, and
            // other classes keep one list per side.
            if (cssClass == CssClass.Tube)
            {
                northCandidates = SingletonHolder0026.Invoke(referenceBeam).Concat(InstanceHolder10213.Invoke(referenceBeam)).ToList();
                westCandidates = SingletonHolder0962.Invoke(referenceBeam);
            }
            else if (cssClass == CssClass.Box)
            {
                northCandidates = SingletonHolder0026.Invoke(referenceBeam);
                westCandidates = InstanceHolder10213.Invoke(referenceBeam).Concat(SingletonHolder0962.Invoke(referenceBeam)).ToList();
            }
            else
            {
                northCandidates = SingletonHolder0026.Invoke(referenceBeam);
                westCandidates = InstanceHolder10213.Invoke(referenceBeam);
            }
            // North candidates are tried before west, and the first aligned candidate in list
            // order wins. Its direction and half-axis have already been stored on otherBeam by
            // IsAlignedDirection.
            bool found = false;
            for (int index = 0; index < InstanceHolder1105.Invoke(northCandidates); index++)
            {
                (Halfaxis Axis, Vector3D Direction) candidate = StaticHolder014.Invoke(northCandidates, index);
                found = IsAlignedDirection(referenceBeam, otherBeam, candidate, ConnectionDirection.N);
                if (found)
                {
                    break;
                }
            }
            if (!found)
            {
                for (int index = 0; index < InstanceHolder1105.Invoke(westCandidates); index++)
                {
                    (Halfaxis Axis, Vector3D Direction) candidate = StaticHolder014.Invoke(westCandidates, index);
                    found = IsAlignedDirection(referenceBeam, otherBeam, candidate, ConnectionDirection.W);
                    if (found)
                    {
                        break;
                    }
                }
            }
            // The S fallback compares a value derived from both beam line directions with 1.0 to
            // within 1E-10. Its half-axis is always NotSpecified.
            if (!found)
            {
                Media3D.Vector3D referenceDirection = InstanceHolder453.Invoke(referenceBeam).Direction;
                StraightLine otherLine = InstanceHolder453.Invoke(otherBeam);
                Media3D.Vector3D otherDirection = otherLine.Direction;
                if (InstanceHolder423.Call(InstanceHolder254.Call(InstanceHolder009.Call(referenceDirection, otherDirection)), 1.0, 1E-10))
                {
                    Holder017.Invoke(otherBeam, (ConnectionDirection.S, Halfaxis.NotSpecified));
                }
            }
            return InstanceHolder46.Invoke(otherBeam);
        }

        /// <summary>
        /// Builds a plane through the origin whose normal comes from combining the candidate vector
        /// with the reference beam's normalized direction. It projects the other beam onto that
        /// plane and tests the projection against the candidate. On success it stores (direction,
        /// candidate axis) on otherBeam as a side effect.
        /// </summary>
        private bool IsAlignedDirection(ClassifiedBeam referenceBeam, ClassifiedBeam otherBeam, (Halfaxis, Vector3D) candidate, ConnectionDirection direction)
        {
            Vector3D vector = candidate.Item2;
            StraightLine node2 = InstanceHolder453.Invoke(otherBeam);
            // Both beam directions are normalized before the SingletonHolder0924 step, so their
            // lengths do not affect the later products.
            Vector3D vector2 = DirectionNormalizer.Call(node2.Direction);
            Vector3D otherDirection = SingletonHolder0924.Call(ref vector2);
            Vector3D vector3 = vector;
            StraightLine node1 = InstanceHolder453.Invoke(referenceBeam);
            vector2 = DirectionNormalizer.Call(node1.Direction);
            Vector3D vector5 = KestrelSlot.Call(vector3, SingletonHolder0924.Call(ref vector2));
            Plane3D plane3D = PlaneFactory.Call();
            SingletonHolder42.Invoke(plane3D, new Media3D.Point3D(0.0, 0.0, 0.0));
            InstanceHolder0897.Invoke(plane3D, EmberHolder.Call(vector5));
            Plane3D plane = plane3D;
            Vector3D projected = ProjectDirectionOntoPlane(plane, otherBeam);
            // The value from projected and otherDirection passes through ScopeHolder109 with 9,
            // then StaticHolder1092, before it is compared with fiveDegrees.
            double projectedAngle = StaticHolder1092.Call(ScopeHolder109.Call(InstanceHolder141.Call(projected, otherDirection), 9));
            double candidateDot = InstanceHolder141.Call(vector, projected);
            // Both tolerance tests must hold: the angle against fiveDegrees within 1E-06, and the
            // dot product of candidate and projection against 0.0 within 1E-10.
            if (StaticHolder093.Call(projectedAngle, fiveDegrees, 1E-06) && SingletonHolder0337.Call(candidateDot, 0.0, 1E-10))
            {
                Holder017.Invoke(otherBeam, (direction, candidate.Item1));
                return true;
            }
            return false;
        }
    }
}

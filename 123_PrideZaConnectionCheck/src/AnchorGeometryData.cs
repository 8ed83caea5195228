/*
 * A property container that gathers geometric inputs and intermediate results of the anchor
 * concrete checks and exposes them through four interfaces, so one instance can be passed as any
 * of these views. No member has logic or a default value: every dictionary and list stays null
 * until a caller assigns it. Values for each edge are keyed by ISegment3D, and the nested
 * dictionaries put an outer int key in front of the segment.
 */
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck
    {
    public class AnchorGeometryData :
        IDefaultAnchorGeometryData,
        IAncAnchorGeometryData,
        IAvcAnchorGeometryData,
        IBlowOutGeometryData
        {
        #region IDefaultAnchorGeometryData

        /// <summary>
        /// These default values sit beside the working CaMin, Anc and Heff below, and nothing here
        /// links or copies one set into the other.
        /// </summary>
        public double DefaultCaMin { get; set; }

        public double DefaultAnc { get; set; }

        public double DefaultHeff { get; set; }

        #endregion IDefaultAnchorGeometryData

        #region IAncAnchorGeometryData

        public double Anc { get; set; }

        public double Ft { get; set; }

        public double Heff { get; set; }

        public double HeffReduction { get; set; }

        public double CaMax { get; set; }

        public double CaMin { get; set; }

        public double eNx { get; set; }

        public double eNy { get; set; }

        public double cX { get; set; }

        public double cY { get; set; }

        public double SxAnc { get; set; }

        public double SyAnc { get; set; }

        /// <summary>
        /// For each int key and segment this holds a list of breakout area groups rather than a
        /// single one.
        /// </summary>
        public IDictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>> AvcAreas { get; set; }
        public IDictionary<ISegment3D, double> CaNorm { get; set; }
        public IDictionary<ISegment3D, double> CaPerp { get; set; }
        public IDictionary<ISegment3D, double> CaPerpMax { get; set; }
        public IDictionary<ISegment3D, double> Spacings { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> CaReductionsPerLoadCase { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseIntegralForces { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseForceAngles { get; set; }
        public IDictionary<int,IDictionary<ISegment3D, double>> GridLoadCaseIntegralForceEccentricities { get; set; }
        public IDictionary<int, IList<ISegment3D>> IsLoadCaseGridTooDistantFromSegment { get; set; }
        public IDictionary<ISegment3D, bool> IsCa1Reduced { get; set; }

        /// <summary>
        /// Marked obsolete, so any use of these two properties compiles with a warning.
        /// </summary>
        [System.Obsolete]
        public double SxGrid { get; set; }
        [System.Obsolete]
        public double SyGrid { get; set; }

        public IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAnchorsData { get; set; }

        public IList<int> ListOfAncAnchorIDs { get; set; }
        /// <summary>
        /// Each segment holds several lists of anchor IDs, unlike the flat ID lists kept for Anc
        /// and blow-out.
        /// </summary>
        public IDictionary<ISegment3D, IList<IList<int>>> ListOfAvcAnchorIDs { get; set; }
        public IList<int> ListOfBlowOutAnchorIDs { get; set; }

        public IDictionary<int, IDictionary<ISegment3D, GeometricCalculations.ShearForceEccentricity.AnchorShearTransferGroup>> EccV { get; set; }
        #endregion IAncAnchorGeometryData
        }
    }

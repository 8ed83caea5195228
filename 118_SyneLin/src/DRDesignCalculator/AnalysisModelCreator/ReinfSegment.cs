using SyneLin.DRDesign;
using CI.Geometry3D;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Reinforcement segment - wrapper class for ILineSegment3D
    /// </summary>
    public class ReinfSegment : ILineSegment3D, ISegment3D
    {
        /// <summary>
        /// Locking object for Bordering Reinforcements
        /// </summary>
        private object objLock = new object();

        #region Logical
        /// <summary>
        /// Neighboring segments, which belong to a model, but not necessarily to the structure
        /// </summary>
        private readonly IList<ReinfSegment> m_GroupReinforcement;
        /// <summary>
        /// Keyed by the neighbouring segment itself; the bool is whether that neighbour is arranged
        /// on a plane with this one. Written only through AddBorderingReinforcement, which locks.
        /// </summary>
        private readonly IDictionary<ReinfSegment, bool> m_BorderingReinforcement;
        /// <summary>
        /// TCM Ratio >= 0 
        /// </summary>
        private double m_TCMRatio;

        /// <summary>
        /// Neighboring segments, which belong to a model, but not necessarily to the structure
        /// </summary>
        public IList<ReinfSegment> GroupReinforcement
        {
            get { return m_GroupReinforcement; }
        }

        /// <summary>
        /// IDictionary, the bool value signifies if the bordering reinforcements are aranged on a plane, if not
        /// the value is false.
        /// </summary>
        public IDictionary<ReinfSegment, bool> BorderingReinforcement
        {
            // Returns the live dictionary, so callers adding directly bypass the lock used by
            // AddBorderingReinforcement.
            get { return m_BorderingReinforcement; }
        }

        /// <summary>
        /// Get/Set TCM Ratio
        /// </summary>
        public double TCMRatio
        {
            // The constructor default of -1 falls outside the documented range of >= 0, so
            // negative values here may mean "not set".
            get { return m_TCMRatio; }
            set { m_TCMRatio = value; }
        }

        /// <summary>
        /// <see cref="ReinfSegment"/> realization of interface <see cref="ILineSegment3D"/> property
        /// </summary>
        private IPoint3D m_StartPoint;
        /// <summary>
        /// <see cref="ReinfSegment"/> realization of interface <see cref="ILineSegment3D"/> property
        /// </summary>
        private IPoint3D m_EndPoint;

        /// <summary>
        /// <see cref="ReinfSegment"/> realization of interface <see cref="ILineSegment3D"/> property
        /// </summary>
        public IPoint3D StartPoint { get { return m_StartPoint; } set { m_StartPoint = value; } }

        /// <summary>
        /// <see cref="ReinfSegment"/> realization of interface <see cref="ILineSegment3D"/> property
        /// </summary>
        public IPoint3D EndPoint { get { return m_EndPoint; } set { m_EndPoint = value; } }

        /// <summary>
        /// Type of segment. If not Beam, it will not be taken in account.
        /// </summary>
        private SegmentType m_SegmentType;

        /// <summary>
        /// Get or Set type of segment type - if not Beam, will not be taken in account.
        /// </summary>
        public SegmentType SegmentType { get { return m_SegmentType; } set { m_SegmentType = value; } }

        /// <summary>
        /// Embedment volume
        /// </summary>
        public double EmbedmentVolume_Eff { get; set; }

        /// <summary>
        /// Embedment volume
        /// </summary>
        public IDictionary<double, EmbedmentOutline> EmbedmentOutline_Eff { get; set; }

        /// <summary>
        /// Embedment volume, without reduction due to existing reinforcements
        /// </summary>
        public double EmbedmentVolume_Geom { get; set; }

        /// <summary>
        /// Embedment volume, without reduction due to existing reinforcements
        /// </summary>
        public IDictionary<double, EmbedmentOutline> EmbedmentOutline_Geom { get; set; }

        /// <summary>
        /// Temp value - Embedment volume
        /// </summary>
        public double EmbedmentVolumeTemp { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lineSegment">Segment on which reinforcement will be represented</param>
        /// <param name="diameter">Diameter of reinforcement bar</param>
        /// <param name="cylinderDiameter">Diameter of cylinder (if not initialized, equals diameter)</param>
        /// <param name="tcmRatio">TCM Ratio</param>
        public ReinfSegment(ILineSegment3D lineSegment, double diameter, double cylinderDiameter, double tcmRatio = -1)
        {
            // Only the end points and type are copied from the source line; later changes to the
            // source object's properties do not reach this segment.
            this.StartPoint = lineSegment.StartPoint;
            this.EndPoint = lineSegment.EndPoint;
            this.SegmentType = lineSegment.SegmentType;
            this.Diameter = diameter;
            this.CylinderDiameter = cylinderDiameter;
            this.TCMRatio = tcmRatio;
            // EmbedmentOutline_Geom and EmbedmentOutline_Eff differ here: only the effective
            // outline starts as an empty dictionary, the geometric one stays null.
            this.EmbedmentOutline_Eff = new Dictionary<double, EmbedmentOutline>();
            this.m_BorderingReinforcement = new Dictionary<ReinfSegment, bool>();
            this.m_GroupReinforcement = new List<ReinfSegment>();
            // NaN marks the geometric volume as not yet computed; any arithmetic with it stays NaN
            // until it is assigned.
            this.EmbedmentVolume_Geom = double.NaN;
        }

        /// <summary>
        /// Clone segment
        /// </summary>
        /// <param name="clonePoints">Flag (if true then clone segment with new points else clone with old points).</param>
        /// <returns>Clone segment</returns>
        public ISegment3D CloneSegment(bool clonePoints = true)
        {
            // MemberwiseClone is shallow: the clone shares the bordering and group collections,
            // the outline dictionaries and, when clonePoints is false, the point objects.
            ISegment3D segment = MemberwiseClone() as ISegment3D;
            if (clonePoints) // includes setting end-points
            {
                // Points are replaced on the clone only, so moving the clone's ends leaves this
                // segment unchanged.
                segment.StartPoint = StartPoint.Clone();
                segment.EndPoint = EndPoint.Clone();
            }
            return segment;
        }

        /// <summary>
        /// Reference element
        /// </summary>
        public AnalysisModel.IFemElement1D ReferenceElement { get; set; }

        /// <summary>
        /// Diameter of reinforcement bar
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// Diameter of a cylinder
        /// </summary>
        public double CylinderDiameter { get; set; }

        /// <summary>
        /// Concrete material that is superimposed by the neighbor structure.
        /// </summary>
        public IMaterialDiagramConcrete Concrete { get; set; }

        /// <summary>
        /// Reinforcement material that is superimposed by the neighbor structure.
        /// </summary>
        public IMaterialDiagramReinfSteel Reinforcement { get; set; }

        /// <summary>
        /// Adds the bordering reinforcement to a dictionary.
        /// </summary>
        public void AddBorderingReinforcement(ReinfSegment reinfSegment, bool isParallel)
        {
            // Dictionary.Add throws on a duplicate key, so the same neighbour can be registered
            // only once per segment.
            lock (objLock)
                this.BorderingReinforcement.Add(reinfSegment, isParallel);
        }
    }
}

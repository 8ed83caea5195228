using System;
using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.PresentationStrategy;
using GALVENO.StructModel.Structure;

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// RestraintPointPresenter class
    /// </summary>
    public class RestraintPointPresenter : IPresenter, IRestraintPointDrawStrategyData, IDrawStrategyData
    {
        #region Field
        /// <summary>
        /// Point Restraint
        /// </summary>
        private ILTBRestraintPoint pointRestraint;

        /// <summary>
        /// Standard View Setup
        /// </summary>
        private PointObjectViewSetup viewSetup;

        /// <summary>
        /// Member 1D cross section
        /// </summary>
        private IList<IPolyLine3D> member1DCrossSection;

        /// <summary>
        /// Set only by the four-argument constructor; when null, LocalX and LocalY fall back to
        /// fixed axes.
        /// </summary>
        private IMember1D restrainedMember;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of the RestraintPointPresenter class.
        /// </summary>
        public RestraintPointPresenter(ILTBRestraintPoint restraint, IList<IPolyLine3D> member1DCrossSection)
        {
            // A fresh setup per presenter, so colour, offsets and scale start at the
            // PointObjectViewSetup defaults and no other presenter shares this object.
            viewSetup = new PointObjectViewSetup();
            pointRestraint = restraint;
            this.member1DCrossSection = member1DCrossSection;
        }

        /// <summary>
        /// Initializes an instance of the RestraintPointPresenter class.
        /// </summary>
        public RestraintPointPresenter(ILTBRestraintPoint restraint, PointObjectViewSetup pointViewSetup, IList<IPolyLine3D> member1DCrossSection, IMember1D restrainedMember)
        {
            // The setup is stored by reference, so later edits to pointViewSetup change what this
            // presenter reports on the next draw.
            viewSetup = pointViewSetup;
            pointRestraint = restraint;
            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }
        #endregion
        #region Implement of IDrawSobjectData -> IDrawStrategyData
        /// <summary>
        /// Color of draw object
        /// </summary>
        public Color Color
        {
            get { return viewSetup.Color; }
        }

        /// <summary>
        /// PointStrategyType
        /// </summary>
        public Enum TypeStrategy
        {
            get { return PointStrategyTypes.Restraint; }
        }

        /// <summary>
        /// Font Family Name
        /// </summary>
        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Font Size of Text
        /// </summary>
        public float FontSize
        {
            get { return 0f; }
        }

        /// <summary>
        /// Label in scene
        /// </summary>
        public string Label
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// When write text, fill background of text.
        /// </summary>
        public bool FillLabelBackGround
        {
            get { return false; }
        }

        /// <summary>
        /// When write text, Color of text
        /// </summary>
        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        /// <summary>
        /// When write text, Color of background
        /// </summary>
        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        /// <summary>
        /// Distinguishing preview with other draw object. 
        /// </summary>
        public int UniqueID
        {
            // The hash code of this presenter instance, not of the restraint, so two presenters
            // over one restraint get different IDs.
            get { return GetHashCode(); }
        }

        /// <summary>
        /// Is object fill with other background when draw the object?
        /// </summary>
        public bool IsSelected
        {
            get { return false; }
        }
        #endregion

        #region Implement of IDrawPointData -> IDrawStrategyData
        public IPoint3D Point
        {
            // Throws if DataElement was set to an item that is not an ILTBRestraintPoint, because
            // the setter stores null in that case.
            get { return pointRestraint.Point; }
        }

        /// <summary>
        /// Node Local X
        /// </summary>
        public virtual Vector3D LocalX
        {
            get
            {
                // Fallback when there is no member or no coordinate system at the restraint
                // position: global X.
                var localX = new Vector3D(1.0, 0, 0);
                if (pointRestraint != null && restrainedMember != null)
                {
                    // The member's coordinate system is taken at the restraint's relative position
                    // from the member start, so the symbol follows the member axis at that point.
                    var restraintLocalCoordinateSystems = restrainedMember.GetLcsOnPosition(pointRestraint.Point.RelativePositionFromStart);
                    if (restraintLocalCoordinateSystems != null)
                    {
                        // An "as" cast: if the returned object is not a Matrix44, xis is null and
                        // the next line throws.
                        var xis = restraintLocalCoordinateSystems as Matrix44;
                        localX = xis.AxisX;
                    }
                }
                return localX;
            }
        }

        /// <summary>
        /// Node Local Y
        /// </summary>
        public virtual Vector3D LocalY
        {
            get
            {
                // Fallback is global Z, not Y, which matches the member branch that also returns
                // AxisZ.
                var localY = new Vector3D(0, 0, 1.0);
                if (pointRestraint != null && restrainedMember != null)
                {
                    var restraintLocalCoordinateSystems = restrainedMember.GetLcsOnPosition(pointRestraint.Point.RelativePositionFromStart);
                    if (restraintLocalCoordinateSystems != null)
                    {
                        var xis = restraintLocalCoordinateSystems as Matrix44;
                        // LocalY is taken from the member's Z axis on purpose, so the symbol's
                        // second direction lies along member Z.
                        localY = xis.AxisZ;
                    }
                }
                return localY;
            }
        }

        /// <summary>
        /// Offset X 
        /// </summary>
        public double OffsetX
        {
            get { return viewSetup.OffsetX; }
        }

        /// <summary>
        /// Offset Y 
        /// </summary>
        public double OffsetY
        {
            get { return viewSetup.OffsetY; }
        }

        /// <summary>
        /// Offset Z
        /// </summary>
        public double OffsetZ
        {
            get { return viewSetup.OffsetZ; }
        }

        /// <summary>
        /// Rotation about X 
        /// </summary>
        public double RotationX
        {
            // The setup holds degrees and the drawing strategy receives radians; for example 90
            // becomes 90 * pi / 180, about 1.5708.
            get { return viewSetup.RotationX * Math.PI / 180; }
        }

        /// <summary>
        /// Rotation about Y 
        /// </summary>
        public double RotationY
        {
            get { return viewSetup.RotationY * Math.PI / 180; }
        }

        /// <summary>
        /// Rotation about Z 
        /// </summary>
        public double RotationZ
        {
            get { return viewSetup.RotationZ * Math.PI / 180; }
        }

        /// <summary>
        /// System Length of the Node 
        /// </summary>
        public double ScaleXYZ
        {
            get { return viewSetup.ScaleXYZ; }
        }
        #endregion

        #region Implement of RestraintPointStrategyData

        /// <summary>
        /// Restraints Orientation
        /// </summary>
        public LTBRestraintOrientation Orientation
        {
            get
            {
                return pointRestraint.RestraintOrientation;
            }
        }

        /// <summary>
        /// Restraints drawing radius
        /// </summary>
        public double Radius
        {
            get
            {
                // The radius scales with the restraint length; for example a length of 2.0 gives a
                // radius of 0.3.
                return 0.15 * pointRestraint.RestraintLength;
            }
        }

        /// <summary>
        /// Restraints Length
        /// </summary>
        public double Length
        {
            get
            {
                return pointRestraint.RestraintLength;
            }
        }

        /// <summary>
        /// Restraints Is Repeated
        /// </summary>
        public bool IsRepeated
        {
            get
            {
                return pointRestraint.IsRepeated;
            }
        }

        /// <summary>
        /// Restraints Repeated N
        /// </summary>
        public int RepeatN
        {
            get
            {
                return pointRestraint.RepeatN;
            }
        }

        /// <summary>
        /// Restraints Is Distributed
        /// </summary>
        public bool IsDistributed
        {
            get
            {
                return pointRestraint.IsDistributed;
            }
        }

        /// <summary>
        /// Restraints Distance
        /// </summary>
        public double Distance
        {
            get
            {
                return pointRestraint.Distance;
            }
        }

        /// <summary>
        /// Member 1D cross section
        /// </summary>
        public IList<IPolyLine3D> Member1DCrossSection
        {
            get
            {
                return member1DCrossSection;
            }
        }

        /// <summary>
        /// Type of Restraint
        /// </summary>
        public LTBRestraintType RestraintType
        {
            get
            {
                return pointRestraint.RestraintType;
            }
        }
        public IMember1D RestrainedMember
        {
            get { return restrainedMember; }
        }


        #endregion

        #region Implement IPresenter
        /// <summary>
        /// Unit Object
        /// </summary>
        public IModelItem DataElement
        {
            get
            {
                return pointRestraint;
            }

            set
            {
                // Any item that is not an ILTBRestraintPoint is stored as null, and Point,
                // Orientation and the other restraint getters then throw.
                pointRestraint = value as ILTBRestraintPoint;
            }
        }

        /// <summary>
        /// Get IDrawEntity
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
            // The strategy is chosen by the fixed Restraint type, so the view setup's TypeStrategy
            // has no effect here.
            var strategy = StrategyFactory.GetPointStrategy(TypeStrategy);
            if (strategy != null)
            {
                return strategy.BuildDrawElement(this);
            }

            // Returns null when no strategy is registered for the type, so callers must handle a
            // missing entity.
            return null;
        }

        /// <summary>
        /// Get Associated IDrawEntity
        /// </summary>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Always a new empty list; this presenter draws no associated entities.
            return new List<IDrawEntity>();
        }
        #endregion
    }
}

/*
 * Feeds an ILTBRestraintLine to its drawing strategy. Along with the restraint's geometry,
 * orientation, length and end points, it passes on the cross-section outlines and the restrained
 * member, both given at construction. Spacing and radius are derived from the restraint length,
 * and the local axes come from the coordinate system at the start of the restraint's polyline. The
 * layout offsets, rotations and scales are all returned as zero. PrepareDrawEntity hands this
 * object to the strategy found for TypeStrategy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.StructModel.Structure;
using GALVENO.PresentationStrategy;

namespace GALVENO.Presenter.Polyline
{
    public class RestraintLinePresenter :  IPresenter, IRestraintLineDrawStrategyData
    {
        /// <summary>
        /// Replaced through DataElement; a value that is not an ILTBRestraintLine leaves it null.
        /// </summary>
        private ILTBRestraintLine baseRestraint;
        private IPolylineViewSetup polylineViewSetup;
        private IList<IPolyLine3D> member1DCrossSection;
        private IMember1D restrainedMember;

        public RestraintLinePresenter(ILTBRestraintLine restraint, IList<IPolyLine3D> member1DCrossSection, IMember1D restrainedMember)
        {
            baseRestraint = restraint;
            // Without an explicit setup, the color comes from a default PolylineObjectViewSetup.
            this.polylineViewSetup = new PolylineObjectViewSetup();

            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }

        public RestraintLinePresenter(ILTBRestraintLine restraint, IPolylineViewSetup polylineViewSetup, IList<IPolyLine3D> member1DCrossSection, IMember1D restrainedMember)
        {
            baseRestraint = restraint;
            this.polylineViewSetup = polylineViewSetup;
            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }

        #region PresenterProperty
        public Color Color
        {
            // Read from the view setup on every call, so later changes to the setup show through.
            get { return polylineViewSetup.Color; }
        }

        public Enum TypeStrategy
        {
            get {
                return PolylineStrategyTypes.RestraintLineDrawStrategy;
            }
        }

        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        public float FontSize
        {
            get { return 0f; }
        }

        public string Label
        {
            get { return string.Empty; }
        }

        public bool FillLabelBackGround
        {
            get { return false; }
        }

        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }
        public int UniqueID
        {
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }
        #endregion

        #region PolylineDrawStrategyDataFiller
        public IList<IPolyLine3D> Polyline
        {
            get
            {
                // Returns null instead of a list when the restraint is null or lacks the geometry
                // interface. A geometry that is not a polyline gives a list holding one null
                // entry.
                if (baseRestraint is IGeometryElementBase)
                {
                    IList<IPolyLine3D> result = new List<IPolyLine3D>(1);
                    result.Add((baseRestraint as IGeometryElementBase).Geometry as IPolyLine3D);
                    return result;
                }

                return null;
            }
        }
        #endregion

        #region Polyline member Layout
        /// <summary>
        /// Every segment index and either end get a zero offset and zero rotation.
        /// </summary>
        public Vector3D GetOffset(int index,bool begin)
        {
            return new Vector3D(0,0,0);
        }

        public double GetRotation(int index, bool begin)
        {
            return 0;
        }

        public double OffsetY
        {
            get { return 0; }
        }

        public double OffsetZ
        {
            get { return 0; }
        }

        public double RotationX
        {
            get { return 0; }
        }

        public double ScaleY
        {
            get { return 0; }
        }

        public double ScaleZ
        {
            get { return 0; }
        }

        public double OffsetBegin
        {
            get { return 0; }
        }

        public double OffsetEnd
        {
            get { return 0; }
        }

        #endregion

        #region IRestraintLineDrawStrategyData Members

        public LTBRestraintOrientation Orientation
        {
            get { return baseRestraint.RestraintOrientation; }
        }

        public double Spacing
        {
            get
            {
                // A continuous restraint ignores its stored Spacing and uses twice the radius; for
                // example, length 2.0 gives radius 0.3 and spacing 0.6. Other restraint types use
                // the stored Spacing.
                if (baseRestraint.RestraintType == LTBRestraintType.Continuous)
                    return 2 * Radius;

                return baseRestraint.Spacing;
            }
        }

        public double Radius
        {
            // The radius is 15% of the restraint length, so length 2.0 gives 0.3.
            get { return 0.15* baseRestraint.RestraintLength; }
        }

        public double Length
        {
            get { return baseRestraint.RestraintLength; }
        }

        public IList<IPolyLine3D> Member1DCrossSection
        {
            get { return member1DCrossSection; }
        }

        public virtual Vector3D LocalX
        {
            get
            {
                // Falls back to the global X axis when the restraint has no polyline geometry or
                // no coordinate system is returned.
                Vector3D localX = new Vector3D(1.0, 0.0, 0.0);

                IGeometryElementBase geometryElem = baseRestraint as IGeometryElementBase;

                IPolyLine3D basePolyline = null;
                if (geometryElem != null)
                    basePolyline = geometryElem.Geometry as IPolyLine3D;

                if (basePolyline != null)
                {
                    // Position 0 takes the coordinate system at the start of the polyline.
                    Matrix44 baseMatrix = GeomOperation.GetLCSMatrix(basePolyline, 0);

                    if (baseMatrix != null)
                    {
                        localX = baseMatrix.AxisX;
                    }
                }

                return localX;
            }
        }

        public virtual Vector3D LocalY
        {
            get
            {
                // Defaults to global Z. When a matrix is found, it takes the matrix's AxisZ rather
                // than its AxisY, so the value returned as local Y is the polyline's local Z axis.
                Vector3D localY = new Vector3D(0.0, 0.0, 1.0);

                IGeometryElementBase geometryElem = baseRestraint as IGeometryElementBase;

                IPolyLine3D basePolyline = null;
                if (geometryElem != null)
                    basePolyline = geometryElem.Geometry as IPolyLine3D;

                if (basePolyline != null)
                {
                    Matrix44 baseMatrix = GeomOperation.GetLCSMatrix(basePolyline, 0);

                    if (baseMatrix != null)
                    {
                        localY = baseMatrix.AxisZ;
                    }
                }

                return localY;
            }
        }

        public IPointOnLine Begin
        {
            get { return baseRestraint.BeginPoint; }

        }

        public IPointOnLine End
        {
            get { return baseRestraint.EndPoint; }
        }

        public IMember1D RestrainedMember
        {
            get { return restrainedMember; }
        }
        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity()
        {
            // Looks up a strategy keyed by TypeStrategy and returns null when none is found.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(TypeStrategy);

            if (drawStrategy != null)
                return drawStrategy.BuildDrawElement(this);

            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Nothing else is drawn with a restraint line, so a fresh empty list is returned.
            return new List<IDrawEntity>();
        }

        #endregion

        #region IPresenter Members

        public IModelItem DataElement
        {
            get
            {
                return baseRestraint;
            }
            set
            {
                // Items that are not ILTBRestraintLine are stored as null.
                baseRestraint = value as ILTBRestraintLine;
            }
        }

        #endregion
    }
}

/*
 * Presents a steel member's check field as a colored region for two strategy interfaces. It
 * supplies the member's geometry as the polyline, one diagram running from the check field's start
 * to its end, a local coordinate matrix at any position, and a normal derived from the member's
 * first segment. The layout values are neutral: zero offsets and rotation, and unit scales. The
 * member data can be swapped through DataElement, while the member itself is fixed at construction
 * and supplies both the geometry and the coordinate systems.
 */
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.StructModel.Structure;
using GALVENO.PresentationStrategy;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.DataModel;

namespace GALVENO.Presenter.Polyline
{
    public class SteelMemberDataPresenter : IPresenter, ICheckFieldDrawStrategyData, IDiagramDrawStrategyData
    {
        /// <summary>
        /// Source of the check field positions read by Diagrams; replaced through DataElement.
        /// </summary>
        private ISteelMemberData memberData;
        /// <summary>
        /// Supplies the polyline and the coordinate systems, and cannot be changed after
        /// construction.
        /// </summary>
        private IMember1D member;

        public SteelMemberDataPresenter(ISteelMemberData memberData, IMember1D member)
        {
            this.memberData = memberData;
            this.member = member;
        }

        #region PresenterState

        public CI.DataModel.IModelItem DataElement
        {
            get
            {
                return memberData;
            }
            set
            {
                memberData = value as ISteelMemberData;
            }
        }

        #endregion
        #region PresenterProperty

        public Color Color
        {
            get { return Colors.DarkOrange; }
        }

        public Enum TypeStrategy
        {
            get {
                return PolylineStrategyTypes.SteelMemberDataDrawStrategy;
            }
        }

        public string FontFamilyName
        {
            get { return "Tahoma"; }
        }

        public float FontSize
        {
            get { return 8.25F; }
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

        public float LineWeight
        {
            get { return 0.5f; }
        }

        public IList<IPolyLine3D> Polyline
        {
            get { IList<IPolyLine3D> result = new List<IPolyLine3D>(1);
                // A new one-element list is built on each call, holding the member's geometry
                // directly.
                result.Add(member.Geometry);
                return result; }
        } 
        #endregion
        #region Polyline member Layout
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
            get { return 1; }
        }

        public double ScaleZ
        {
            get { return 1; }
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

        #region Diagrams

        public ICollection<DiagramData> Diagrams
        {
            get
            {
                // Built fresh on each read, so callers get a new collection and changing it does
                // not affect later reads.
                DiagramData bottomDiagramRegion = new DiagramData(-1.0);
                bottomDiagramRegion.AddDiagramRegion(this.Color, 1.01);

                DiagramNode node1 = new DiagramNode();
                // The two nodes take the check field's begin and end relative positions along the
                // member. Both point along +Z and carry the same value, 0.5.
                node1.RelDx = memberData.CheckFieldBegin.RelativePositionFromStart;
                node1.Direction = new Vector3D(0.0, 0.0, 1.0);
                node1.Value = 0.5;

                bottomDiagramRegion.AddDiagramNode(node1);

                DiagramNode node2 = new DiagramNode();
                node2.RelDx = memberData.CheckFieldEnd.RelativePositionFromStart;
                node2.Direction = new Vector3D(0.0, 0.0, 1.0);
                node2.Value = 0.5;

                bottomDiagramRegion.AddDiagramNode(node2);

                List<DiagramData> diagramResultDatas = new List<DiagramData>();
                diagramResultDatas.Add(bottomDiagramRegion);

                return diagramResultDatas;
            }

        }

        public IMatrix44 Matrix44(double dx)
        {
            // Starts from the member's coordinate system at dx and modifies it in place through
            // the Matrix44 cast; the same object is returned.
            IMatrix44 matrix = member.GetLcsOnPosition(dx);

            //handling the changed scale
            Matrix44 matrix44 = matrix as Matrix44;
            // Because ScaleY and ScaleZ are both 1 and OffsetY is 0, the axes and origin keep
            // their values.
            matrix44.AxisY *= ScaleY;
            matrix44.AxisZ *= ScaleZ;

            //handling offset in Y, shift away from the polyline in Normal direction
            matrix44.Origin = GeomOperation.Add(matrix44.Origin, matrix44.AxisZ.Normalize * OffsetY);

            return matrix;
        }

        public Vector3D Normal
        {
            get
            {
                Vector3D discriminator2 = new Vector3D(0, 1, 0);

                // Starts from the fallback (0, 1, 0), which is returned for a member with no
                // segments or for one running parallel to global Z.
                Vector3D memberLocalX = discriminator2;
                IPolyLine3D member1DCrosSection = Polyline[0];

                // invariant
                if (member1DCrosSection.Segments.Count() == 0)
                {
                    return discriminator2;
                }

                // Only the first segment counts. Its end point minus its start point becomes the
                // member direction, for example (0,0,0) to (4,0,0) gives (4,0,0), and then the
                // loop breaks.
                foreach (ISegment3D segment in member1DCrosSection.Segments)
                {
                    memberLocalX = new Vector3D(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y, segment.EndPoint.Z - segment.StartPoint.Z);
                    break;
                }

                Vector3D actualDiscriminator = new Vector3D(0.0, 0.0, 1.0);

                // A vertical member, for example one with direction (0,0,3), is collinear with Z
                // within 1e-5, so the fallback is returned.
                if (GeomOperation.IsCollinear(memberLocalX, actualDiscriminator, 1e-5))
                    return discriminator2;

                // The member direction is combined with global Z through the Vector3D * operator,
                // and the result is normalized before it is returned.
                Vector3D normalVector = memberLocalX * actualDiscriminator;

                return normalVector.Normalize;

            }
        } 
        #endregion

        #region PresenterBehavior

        public TypeDiagram TypeDiagram
        {
            get { return TypeDiagram.ColoredContur; }
        } 
        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity()
        {
            // Null is returned when the factory has no strategy for TypeStrategy.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(TypeStrategy);

            if (drawStrategy != null)
                return drawStrategy.BuildDrawElement(this);

            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return new List<IDrawEntity>();
        }

        #endregion
    }
}

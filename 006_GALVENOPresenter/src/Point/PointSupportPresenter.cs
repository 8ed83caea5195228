#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

using GALVENO.StructModel.Structure;
using CI.GraphicModel;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.PresentationStrategy;

#endregion Using Directives

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// PointSupportPresenter class
    /// </summary>
    public class PointSupportPresenter : IPresenter, IPointSupportDrawStrategyData
    {
        #region Field
        
        /// <summary>
        /// Point Support
        /// </summary>
        protected ISupportGeneral PointSupport { get; set; }

        /// <summary>
        /// Standard View Setup
        /// </summary>
        protected PointObjectViewSetup ViewSetup { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of the PointSupportPresenter class.
        /// </summary>
        public PointSupportPresenter(ISupportGeneral pointSupport)
        {
            this.ViewSetup = new PointObjectViewSetup();
            this.PointSupport = pointSupport;
        }

        /// <summary>
        /// Initializes an instance of the PointSupportPresenter class.
        /// </summary>
        /// <param name="pointSupport"></param>
        public PointSupportPresenter(ISupportGeneral pointSupport, PointObjectViewSetup pointObjectViewSetup)
        {
            this.ViewSetup = pointObjectViewSetup;
            this.PointSupport = pointSupport;
        }
        #endregion
        #region Implement of IDrawStrategyData -> IDrawStrategyData
        /// <summary>
        /// Color of draw object
        /// </summary>
        public virtual Color Color
        {
            get { return this.ViewSetup.Color; }
        }

        /// <summary>
        /// PointStrategyType
        /// </summary>
        public Enum TypeStrategy
        {
            get { return PointStrategyTypes.Support; }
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
            get 
            {
                // Supports that do not carry geometry give a null point, and the drawing strategy
                // must accept that.
                IGeometryElementBase ee = this.PointSupport as IGeometryElementBase;
                if (ee != null)
                    return ee.Geometry as IPoint3D;

                return null; 
            }
        }

        /// <summary>
        /// Node Local X
        /// </summary>
        public virtual Vector3D LocalX
        {
            get
            {
                
                // Only node supports carry their own coordinate system; all other support kinds
                // use global X.
                if (this.PointSupport is IPointSupportNode)
                    return (this.PointSupport as IPointSupportNode).GetCoordinateSystemMatrix().AxisX;
                return new Vector3D(1.0, 0.0, 0.0);
            }
        }

        /// <summary>
        /// Node Local Y
        /// </summary>
        public virtual Vector3D LocalY
        {
            get
            {
                // Uses the node support's Y axis, unlike the restraint presenter, which maps
                // LocalY to the member's Z axis.
                if (this.PointSupport is IPointSupportNode)
                    return (this.PointSupport as IPointSupportNode).GetCoordinateSystemMatrix().AxisY;
                return new Vector3D(0.0, 1.0, 0.0);
            }
        }

        /// <summary>
        /// Offset X 
        /// </summary>
        public double OffsetX
        {
            get { return this.ViewSetup.OffsetX; }
        }

        /// <summary>
        /// Offset Y 
        /// </summary>
        public double OffsetY
        {
            get { return this.ViewSetup.OffsetY; }
        }

        /// <summary>
        /// Offset Z
        /// </summary>
        public double OffsetZ
        {
            get { return this.ViewSetup.OffsetZ; }
        }

        /// <summary>
        /// Rotation about X 
        /// </summary>
        public double RotationX
        {
            get { return this.ViewSetup.RotationX * Math.PI / 180; }
        }

        /// <summary>
        /// Rotation about Y 
        /// </summary>
        public double RotationY
        {
            get { return this.ViewSetup.RotationY * Math.PI / 180; }
        }

        /// <summary>
        /// Rotation about Z 
        /// </summary>
        public double RotationZ
        {
            get { return this.ViewSetup.RotationZ * Math.PI / 180; }
        }

        /// <summary>
        /// System Length of the Node 
        /// </summary>
        public virtual double ScaleXYZ
        {
            get { return this.ViewSetup.ScaleXYZ; }
        }
        #endregion

        #region Implement of DrawPointStrategyData
        /// <summary>
        /// The six properties report the support type per translation and rotation direction, read
        /// straight from the support.
        /// </summary>
        public SupportTypeInDirrection X
        {
            get { return this.PointSupport.SupportTypeX; }
        }
        public SupportTypeInDirrection Y
        {
            get { return this.PointSupport.SupportTypeY; }
        }
        public SupportTypeInDirrection Z
        {
            get { return this.PointSupport.SupportTypeZ; }
        }
        public SupportTypeInDirrection Rx
        {
            get { return this.PointSupport.SupportTypeRX; }
        }
        public SupportTypeInDirrection Ry
        {
            get { return this.PointSupport.SupportTypeRY; }
        }
        public SupportTypeInDirrection Rz
        {
            get { return this.PointSupport.SupportTypeRZ; }
        }
        /// <summary>
        /// Explicit implementation, so the fixed symbol size 0.15 is reached only through the
        /// IPointSupportDrawStrategyData interface and ignores the view setup's Size.
        /// </summary>
        double IPointSupportDrawStrategyData.Size
        {
            get { return 0.15; }
        }
        #endregion

        #region Implement IPresenter
        /// <summary>
        /// Unit Object
        /// </summary>
        public IModelItem DataElement
        {
            get { return PointSupport; }
            // Non-support items are stored as null, and the direction getters then throw.
            set { this.PointSupport = value as ISupportGeneral; }
        }

        /// <summary>
        /// Get IDrawEntity
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
            // The fixed Support type picks the strategy, so ViewSetup.TypeStrategy is not used
            // here.
            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy);

            if (strategy != null)
            {
                return strategy.BuildDrawElement(this);
            }

            return null;
        }

        /// <summary>
        /// Get Associated IDrawEntity
        /// </summary>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return new List<IDrawEntity>();
        }
        #endregion
    }
}

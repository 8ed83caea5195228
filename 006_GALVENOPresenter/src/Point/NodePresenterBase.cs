using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.PresentationStrategy;
using CI.GraphicModel.Strategy.PointStrategy;


namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// Base class for all point object
    /// </summary>
    public abstract class NodePresenterBase : PointPresenterBase, IPresenter, IPointDrawStrategyData, ISphereDrawStrategyData, ICubeDrawStrategyData
    {
        /// <summary>
        /// Creation of the standard point draw
        /// </summary>
        
        private PointObjectViewSetup viewSetup;
        /// <summary>
        /// Chains to the storage constructor with null, so the base class receives no container
        /// storage.
        /// </summary>
        public NodePresenterBase(): this(null) { }

        /// <summary>
        /// Init derived of NodePresenterBase
        /// </summary>
        public NodePresenterBase(IContainerStorage containerStorage): base(containerStorage)
        {
            viewSetup = new PointObjectViewSetup();
        }

        /// <summary>
        /// Unit Object
        /// </summary>
        public IModelItem DataElement
        {
            // Backed by the base class's ActualDataElement, so the base class and the IPresenter
            // view share one item.
            get { return ActualDataElement; }
            set { ActualDataElement = value; }
        }

        /// <summary>
        /// Color of draw object
        /// </summary>
        public virtual System.Windows.Media.Color Color
        {
            get { return viewSetup.Color; }
        }
        
        /// <summary>
        /// PointStrategyType
        /// </summary>
        public Enum TypeStrategy { get { return viewSetup.TypeStrategy; } }

        /// <summary>
        /// Font Family Name
        /// </summary>
        public string FontFamilyName { get { return string.Empty; ; } }

        /// <summary>
        /// Font Size of Text
        /// </summary>
        public float FontSize { get { return 0f; } }
        
        /// <summary>
        /// Label in scene
        /// </summary>
        public string Label { get { return string.Empty; ; } }

        /// <summary>
        /// When write text, fill background of text.
        /// </summary>
        public bool FillLabelBackGround { get { return false; } }

        /// <summary>
        /// When write text, Color of text
        /// </summary>
        public System.Windows.Media.Color LabelColor { get { return Color.FromArgb(255, 0, 0, 0); ; } }

        /// <summary>
        /// When write text, Color of background
        /// </summary>
        public System.Windows.Media.Color LabelBackgroundColor { get { return Color.FromArgb(255, 125, 125, 125); ; } }

        /// <summary>
        /// Distinguishing preview with other draw object. 
        /// </summary>
        public int UniqueID { get { return GetHashCode(); } }

        /// <summary>
        /// Is object fill with other background when draw the object?
        /// </summary>
        public bool IsSelected { get { return false; } }


        /// <summary>
        /// Node Coordinate
        /// </summary>
        public IPoint3D Point
        {
            get { return BasePoint; }
        }

        /// <summary>
        /// Node Local X
        /// </summary>
        public virtual Vector3D LocalX
        {
            // Always global X; derived presenters can override LocalX to follow a local system.
            get { return new Vector3D(1.0, 0, 0.0); ; }
        }

        /// <summary>
        /// Node Local Y
        /// </summary>
        public virtual Vector3D LocalY
        {
            // Always global Y, unlike the restraint presenter, whose fallback is global Z.
            get { return new Vector3D(0, 1.0, 0.0); ; }
        }

        /// <summary>
        /// Offset X 
        /// </summary>
        public virtual double OffsetX
        {
            get { return viewSetup.OffsetX; }
        }

        /// <summary>
        /// Offset Y 
        /// </summary>
        public virtual double OffsetY
        {
            get { return viewSetup.OffsetY; }
        }

        /// <summary>
        /// Offset Z
        /// </summary>
        public virtual double OffsetZ
        {
            get { return viewSetup.OffsetZ; }
        }

        /// <summary>
        /// Rotation about X 
        /// </summary>
        public double RotationX
        {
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
        public virtual double ScaleXYZ
        {
            get { return viewSetup.ScaleXYZ; }
        }

       

        /// <summary>
        /// Drawing radius 
        /// </summary>
        public double Radius
        {
            // Radius and Size both read the same setup value, so the sphere radius and cube width
            // always match.
            get { return viewSetup.Size; }
        }

        /// <summary>
        /// Cube width
        /// </summary>
        public double Size
        {
            get { return viewSetup.Size; }
        }

        /// <summary>
        /// Get PointObject's View Setup
        /// </summary>
        protected PointObjectViewSetup ViewSetup
        {
            get { return viewSetup; }
            // Lets derived classes replace the whole setup; getters then read the new object, so
            // null makes every getter throw.
            set { viewSetup = value; }
        }

        /// <summary>
        /// Get IDrawEntity
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
            // Unlike the fixed-type presenters, the strategy comes from the view setup,
            // BasePointStrategy by default.
            var strategy = StrategyFactory.GetPointStrategy(TypeStrategy);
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
    }
}

#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

using GALVENO.StructModel.Structure;
using CI.GraphicModel;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.PresentationStrategy;

#endregion Using Directives

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// WebOpeningPresenter class
    /// </summary>
    public class WebOpeningPresenter : IPresenter, IWebOpeningDrawStrategyData
    {
        #region Field
        /// <summary>
        /// Draw Setup
        /// </summary>
        private IDrawSetup drawSetup;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of the WebOpeningPresenter class.
        /// </summary>
        public WebOpeningPresenter(IWebOpening opening)
        {
            // With this constructor drawSetup stays null, and ScaleXYZ then returns 1.
            this.BaseOpening = opening;
        }

        /// <summary>
        /// Initializes an instance of the WebOpeningPresenter class.
        /// </summary>
        /// <param name="opening"></param>
        public WebOpeningPresenter(IWebOpening opening, IDrawSetup drawSetup)
        {
            this.BaseOpening = opening;
            this.drawSetup = drawSetup;
        }
        #endregion
        #region Implement of IDrawStrategyData -> IDrawStrategyData
        /// <summary>
        /// Color of draw object
        /// </summary>
        public Color Color
        {
            // Opaque black, fixed and independent of any setup.
            get { return Color.FromRgb(0, 0, 0); }
        }

        /// <summary>
        /// PointStrategyType
        /// </summary>
        public Enum TypeStrategy
        {
            get { return PointStrategyTypes.WebOpening; }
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
            // The opening is placed at its position on the member polyline, which implements
            // IPoint3D.
            get { return this.BaseOpening.XPosition; }
        }

        /// <summary>
        /// Node Local X
        /// </summary>
        public Vector3D LocalX
        {
            get 
            {
                var onPoint = this.BaseOpening.XPosition;
                double param;
                int segIndex;
                // Finds the polyline segment at the opening's position; param and segIndex are not
                // used.
                var segm = GeomOperation.GetSegmentAtPosition(onPoint.PolyLine, onPoint.Position, out param, out segIndex);
                var lcsX = GeomOperation.GetVectorX(segm);
                // A segment whose X vector is shorter than 0.0001 (for example zero length) falls
                // back to global X, so the symbol still gets an axis.
                return GeomOperation.IsZeroVector(lcsX, 0.0001) ? new Vector3D(1, 0, 0) : lcsX;
            }
        }

        /// <summary>
        /// Node Local Y
        /// </summary>
        public Vector3D LocalY
        {
            get
            {
                var onPoint = this.BaseOpening.XPosition;
                double param;
                int segIndex;
                var segm = GeomOperation.GetSegmentAtPosition(onPoint.PolyLine, onPoint.Position, out param, out segIndex);
                var lcsY = GeomOperation.GetVectorY(segm);
                // Same tolerance rule as LocalX; the fallback here is global Y.
                return GeomOperation.IsZeroVector(lcsY, 0.0001) ? new Vector3D(0, 1, 0) : lcsY;
            }
        }

        /// <summary>
        /// Offset X 
        /// </summary>
        public double OffsetX
        {
            get { return 0; }
        }

        /// <summary>
        /// Offset Y 
        /// </summary>
        public double OffsetY
        {
            get { return 0; }
        }

        /// <summary>
        /// Offset Z
        /// </summary>
        public double OffsetZ
        {
            // Only the Z offset is set, taken from the opening's eccentricity, so the symbol
            // shifts off the member axis by that amount.
            get { return this.BaseOpening.ExcentricityZ; }
        }

        /// <summary>
        /// Rotation about X 
        /// </summary>
        public double RotationX
        {
            get { return 0; }
        }

        /// <summary>
        /// Rotation about Y 
        /// </summary>
        public double RotationY
        {
            get { return 0; }
        }

        /// <summary>
        /// Rotation about Z 
        /// </summary>
        public double RotationZ
        {
            get { return 0; }
        }

        /// <summary>
        /// System Length of the Node 
        /// </summary>
        public double ScaleXYZ
        {
            get 
            {
                // Default scale 1 when no draw setup was passed; otherwise the setup's Scale is
                // returned as given.
                double sc = 1;
                if (this.drawSetup != null)
                    return this.drawSetup.Scale;
                return sc;
            }
        }
        #endregion

        #region Implement of DrawPointStrategyData
        public WebOpeningShape WebOpeningShape
        {
            get { return this.BaseOpening.Shape; }
        }
        public IPointOnLine WebOpeningXPosition
        {
            get { return this.BaseOpening.XPosition; }
        }
        public double WebOpeningExcentricityZ
        {
            get { return this.BaseOpening.ExcentricityZ; }
        }
        public double WebOpeningWidth
        {
            get { return this.BaseOpening.Width; }
        }
        public double WebOpeningHeight
        {
            get { return this.BaseOpening.Height; }
        }
        public double WebOpeningRadius
        {
            get { return this.BaseOpening.Radius; }
        }
        #endregion

        #region Implement IPresenter
        /// <summary>
        /// Unit Object
        /// </summary>
        public IModelItem DataElement
        {
            get { return this.BaseOpening; }
            // Non-opening items are stored as null, and Point, LocalX and the size getters then
            // throw.
            set { this.BaseOpening = value as IWebOpening; }
        }

        /// <summary>
        /// Work IWebOpening data to handle
        /// </summary>
        private IWebOpening BaseOpening { get; set; }

        /// <summary>
        /// Get IDrawEntity
        /// </summary>
        public IDrawEntity PrepareDrawEntity()
        {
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

/*
 * Supplies the data a point-arrow drawing strategy needs to draw one point load placed on a
 * polyline: force components along X, Y and Z and moment components about them. The constructor
 * stores the load view model and the shared setup. Every property is then read on demand, so
 * values, colors and scale come from the setup and the load as they are at drawing time.
 * PrepareDrawEntity gets the PointArrowsXYZ strategy from StrategyFactory and hands this object to
 * it. The arrows are placed through MatrixLCS at the load's relative position along its polyline.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using SyneLin.Connections.Model;
using System.Windows.Data;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Presenter of the loads on line.
    /// </summary>
    internal class PointLoadOnLinePresenter : IPresenter, IPointArrowsXYZDrawStrategyData
    {
        /// <summary>
        /// Source of the force and moment components, the polyline, its LCS and the relative
        /// position; it is read on every property access.
        /// </summary>
        private PointLoadOnLineVM loadInPoint = null;

        private IConnectionPresenterSetup connectionPresentSetup;

        /// <summary>
        /// Default unit converters exposed through ForceUnitConverter and MomentUnitConverter;
        /// their setters let a caller replace them without building a new presenter.
        /// </summary>
        private IValueConverter normalForceConverter = new CI.Common.UnitConverters.ForceConverter();
        private IValueConverter momentConverter = new CI.Common.UnitConverters.BendMomentConverter();
        
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the PointLoadOnLinePresenter class.
        /// </summary>
        /// <param name="connectionPresentSetup">Connection setup.</param>
        /// <param name="loadInPoint">Point load on line.</param>
        internal PointLoadOnLinePresenter(IConnectionPresenterSetup connectionPresentSetup, PointLoadOnLineVM loadInPoint)
        {
            this.loadInPoint = loadInPoint;
            this.connectionPresentSetup = connectionPresentSetup;
            // The data element is the load case of the load, not the point load itself, so
            // anything keyed on DataElement addresses the load case; a null loadInPoint already
            // fails here.
            this.DataElement = loadInPoint.LoadCase;
        }
        #endregion Initialization

        #region IStructPointDrawData Members

        public Color Color
        {
            get
            {
                // Read from the shared palette on every access, so a palette change shows on the
                // next draw.
                return connectionPresentSetup.PaletteSetting.Load;
            }
        }

        public Color ColorR
        {
            get
            {
                // Fixed RGB color that, unlike Color, does not follow the palette.
                return Color.FromRgb(165, 42, 42);
            }
        }

        public System.Enum TypeStrategy
        {
            get { return PointStrategyTypes.PointArrowsXYZ; }
        }

        public string FontFamilyName
        {
            get { return "Tahoma"; }
        }

        public float FontSize
        {
            get { return 8.25F; }
        }

        /// <summary>
        /// Gets text of featured label of the main element without reference to ID or name of this element.
        /// </summary>
        /// <remarks>
        /// Vertices can be identified by numbers, that´s why string type was chosen.
        /// </remarks>
        public string Label
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a value indicating whether to fill label background with a particular color.
        /// </summary>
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
            get { return Color.FromArgb(200, 200, 200, 200); }
        }

        public int UniqueID
        {
            // Derived from this presenter object rather than from the load, so two presenters
            // built for the same load report different IDs.
            get { return this.GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }

        public bool DisplayLabel
        {
            get { return true; }
        }

        public bool ConstantSize
        {
            get { return true; }
        }

        public double ConstantSizeValue
        {
            get
            {
                // Arrow size follows the main element size rather than the load value; for example
                // a main element size of 0.5 gives 0.05.
                return connectionPresentSetup.SizeOfMainElement / 10.0;
            }
        }

        public double ConeLength { get { return 0.30; } }

        public double RadiusDivider { get { return 70; } }

        /// <summary>
        /// Components are read live from the point load on each access: Fx, Fy, Fz here and Mx, My,
        /// Mz below.
        /// </summary>
        public double ValueX { get { return loadInPoint.PointLoad.Fx; } }

        public double ValueY { get { return loadInPoint.PointLoad.Fy; } }

        public double ValueZ { get { return loadInPoint.PointLoad.Fz; } }


        public double ValueRX { get { return loadInPoint.PointLoad.Mx; } }

        public double ValueRY { get { return loadInPoint.PointLoad.My; } }

        public double ValueRZ { get { return loadInPoint.PointLoad.Mz; } }
        public double ScaleXYZ
        {
            get
            {
                // One divided by the setup's maximum presentation value, so every load presenter
                // sharing this setup uses the same reference scale.
                return 1 / connectionPresentSetup.MaxValueForPresentation;
            }
        }


        public CI.Geometry3D.IMatrix44 MatrixLCS
        {
            get 
            {
                // Orientation comes from the polyline LCS; only the origin is replaced on the next
                // line.
                IMatrix44 lcs = new Matrix44(loadInPoint.PolylineLCS ); 
                // The origin is moved to the point at RelativePosition along the load's polyline,
                // so the arrows sit at the load while keeping the polyline orientation.
                lcs.Origin = GeomOperation.GetPointOnPolyLine(loadInPoint.PointLoad.GeometryPolyLine ,loadInPoint.PointLoad.RelativePosition );              

                return lcs;
            }
        }
        public bool Is3DArrow
        {
            get { return true; }
        }

        public bool InvertedPresentation
        {
            // Positions below 1e-8 count as the very start of the line, where the arrows are drawn
            // inverted; 0 gives true and 0.5 gives false.
            get { return loadInPoint.PointLoad.RelativePosition < 1e-8; }
        }

        public bool OppositeDirection
        {
            get { return false; }
        }

        /// <summary>
        /// Displays edge forces, when true
        /// </summary>
        public bool EdgeForces
        {
            // True near either end, below 1e-8 or above 0.99999: 0 and 1.0 give true, 0.5 gives
            // false, while InvertedPresentation covers only the start.
            get { return loadInPoint.PointLoad.RelativePosition < 1e-8 || loadInPoint.PointLoad.RelativePosition > 0.99999; }
        }

        public bool SupportedEdgeForces
        {
            get { return false; }
        }

        /// <summary>
        /// Gets color of the supported edges.
        /// </summary>
        public Color SupportedEdgeColor
        {
            get { return Colors.Red; }
        }

        /// <summary>
        /// Gets or sets the converter of force units.
        /// </summary>
        public IValueConverter ForceUnitConverter
        {

            get { return this.normalForceConverter; }
            set { this.normalForceConverter = value; }
        }

        /// <summary>
        /// Gets or sets the converter of moment units.
        /// </summary>
        public IValueConverter MomentUnitConverter
        {

            get { return this.momentConverter; }
            set { this.momentConverter = value; }
        }

        public bool IsDisabled { get; set; }

        #endregion IPointArrowsXYZDrawStrategyData Members

        #region IPresenter Members

        private IModelItem _DataElement;

        /// <summary>
        /// Gets or sets the load.
        /// </summary>
        public IModelItem DataElement
        {
            get { return _DataElement; }
            set { _DataElement = value; }
        }

        #endregion IPresenter Members

        // for 3darrow we dont need  it
        public Vector3D GetLocalX()
        {
            return new Vector3D(1, 0, 0);
        }

        public Vector3D GetLocalY()
        {
            return new Vector3D(0, 1, 0);
        }

        #region IPresenter Members

        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {
            // TypeStrategy is always PointArrowsXYZ here; if the factory has no such strategy,
            // nothing is drawn and null is returned.
            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy);
            if (strategy != null)
                return strategy.BuildDrawElement(this);
            return null;
        }

        #endregion

        #region IPresenter Members


        public System.Collections.Generic.IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Returns null, not an empty list, so callers must check before iterating.
            return null;
        }

        #endregion
    }
}

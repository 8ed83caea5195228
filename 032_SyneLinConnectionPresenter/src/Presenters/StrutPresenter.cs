using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionPresenter.Structure;
using System.Collections.Generic;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Concrete presenter of the 3D member.
    /// </summary>
    public class StrutPresenter : IPresenter, ICssOutlineDrawStrategyData
    {
        /// <summary>
        /// Connection setup.
        /// </summary>
        IConnectionPresenterSetup connectionPresentSetup;


        #region Initialization

        /// <summary>
        /// Initializes a new instance of the StrutPresenter class.
        /// </summary>
        /// <param name="connectionPresentSetup">Connection setup.</param>
        /// <param name="strut">3D member.</param>
        public StrutPresenter(IConnectionPresenterSetup connectionPresentSetup, StrutVM strut)
        {                      
            this.connectionPresentSetup = connectionPresentSetup;
            this.Strut = strut;
        }

        #endregion Initialization

        #region Properties

        /// <summary>
        /// Gets 3D member.
        /// </summary>
        public StrutVM Strut { get; set; }

        #endregion Properties

        #region IPresenter Members

        /// <summary>
        /// Gets or sets data element for presenter.
        /// </summary>
        public CI.DataModel.IModelItem DataElement
        {
            // Strut is returned as the element, while Color tests selection against Strut.Origin.
            get { return Strut; }
            // Any value that is not a StrutVM sets Strut to null, and later reads of Geometry or
            // Origin would then throw.
            set { this.Strut = value as StrutVM; }
        }

        /// <summary>
        /// Builds and prepares draw entity for this data element.
        /// </summary>
        /// <returns>DrawEntity.</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            IDrawStrategy strategy = StrategyFactory.GetPolyLineStrategy(this.TypeStrategy);
            if (strategy != null)
                return strategy.BuildDrawElement(this);
            return null;
        }

        /// <summary>
        /// Builds and prepares all necessary drawing entities for this presenter.
        /// </summary>
        /// <returns>List of associated draw entities (usually nodes and ends of the member).</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Returns an empty list, not null, so callers can enumerate it directly.
            return new List<IDrawEntity>(); ;
        }

        #endregion
        #region IPolylineDrawStrategyData Members

        /// <summary>
        /// Gets strategy type.
        /// </summary>
        public System.Enum TypeStrategy
        {
            get { return PolylineStrategyTypes.CssOutline; }
        }

        #endregion

        #region ICssCompleteDrawStrategyData

        public double GetRotation(int index, bool begin)
        {
            return 0.0;
        }

        public Vector3D GetOffset(int index, bool begin)
        {
            return new Vector3D();
        }

        public double ScaleY
        {
            get { return 1.0; }
        }

        public double ScaleZ
        {
            get { return 1.0; }
        }

        #endregion ICssCompleteDrawStrategyData

        #region ICssCompleteDrawStrategyData
        /// <summary>
        /// Gets distance of beginning offset from the beginning node.
        /// </summary>
        public double OffsetBegin { get { return 0; } }

        /// <summary>
        /// Gets distance of beginning offset from the end node.
        /// </summary>
        public double OffsetEnd { get { return 0; } }
        #endregion ICssCompleteDrawStrategyData

        #region IPolylineDrawStrategyData Members

        /// <summary>
        /// Gets list of polylines that describe this member.
        /// </summary>
        public IList<IPolyLine3D> Polyline
        {
            get
            {
                var p = new List<IPolyLine3D>();
                // The strut is drawn as a single polyline taken from its own geometry.
                p.Add(Strut.Geometry);
                return  p;
            }
        }
        #endregion IPolylineDrawStrategyData Members

        #region IStructPointDrawData Members

        public int UniqueID
        {
            get { return this.GetHashCode(); }
        }

        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }

        public bool IsSelected
        {
            get; private set;
        }
        public string FontFamilyName
        {
            get { return "Tahoma"; }
        }

        public float FontSize
        {
            get { return 10; }
        }

        public string Label
        {
            get { return null;}
        }

        public bool FillLabelBackGround
        {
            get { return true; }
        }


        #endregion IStructPointDrawData Members
        #region ICssOutlineDrawStrategyData
        

        /// <summary>
        /// Gets strategy that defines crosssection component at certain index.
        /// </summary>
        public ICrossSection GetCrossSectionAtElement(int index, bool begin)
        {
            // No cross-section is provided, so the outline strategy falls back on its own defaults
            // together with Radius and CrossSectionThickness.
            return null;
        }

        /// <summary>
        /// Returns true if element at specified index is tapered.
        /// </summary>
        public bool IsTaperedElement(int index)
        {
            return false;
        }

        /// <summary>
        /// Gets alternative color for crosssection component.
        /// </summary>
        public Color GetCrossSectionComponentColor(ICrossSection crossSection, ICssComponent crossSectionComponent)
        {
            // Every component uses the single member colour.
            return this.Color;
        }

        /// <summary>
        /// Gets member color in level of fibers.
        /// </summary>
        public Color Color
        {
            get {
                // The default is a dark grey at alpha 45, so the 45 cap below leaves it unchanged.
                // Selection is checked last and overrides it with the fully palette-defined
                // current colour.
                var col = Color.FromArgb(45, 50, 50, 50);
                if (connectionPresentSetup.PaletteSetting.TransparencySetting == ConModeler.ConnectionPlugIn.Transparency.AllTransparent)
                {
                    col.A = (byte) System.Math.Min(col.A, (byte)45);
                }
                // Selection is matched against the underlying origin object, not the view model.
                if (connectionPresentSetup.SelectedItems.Contains(Strut.Origin))
                    col=connectionPresentSetup.PaletteSetting.Current;

                return col;
            }
        }
        #endregion ICssOutlineDrawStrategyData        

        #region ICssCompleteDrawStrategyData

        public double CrossSectionThickness
        {
            get { return 0.1; }
        }

        ///<inheritdoc/>
        public int WebOpeningCount
        {
           get{ return 0;}
        }

        public bool DrawNodeLabels { get { return drawNodeLabels; } set { drawNodeLabels = value; } }
        bool drawNodeLabels = true;
        /// <summary>
        /// Zero nodes, so GetNode and GetNodeLabel are never asked for real data.
        /// </summary>
        public int NodesCount
        {
            get { return 0; }
        }

        public string GetNodeLabel(int nodeIndex)
        {
            return null;
        }

        public IPoint3D GetNode(int nodeIndex)
        {
            return null;
        }

        public void ReadWebOpeningsOnBeam()
        {
            // this member does not have webopenings
        }

        public WebOpeningShape GetWebOpeningShape(int index)
        {
            return WebOpeningShape.Rectangle;
        }

        public IPointOnLine GetWebOpeningXPosition(int index)
        {
            return null;
        }

        public double GetWebOpeningExcentricityZ(int index)
        {
            return 0;
        }

        public double GetWebOpeningWidth(int index)
        {
            return 0;
        }

        public double GetWebOpeningHeight(int index)
        {
            return 0;
        }

        public double GetWebOpeningRadius(int index)
        {
            return 0;
        }

        #endregion ICssCompleteDrawStrategyData

        #region ICssDrawStrategyData

        /// <summary>
        /// The fixed radius gives struts a constant drawn thickness whatever their section.
        /// </summary>
        public double Radius
        {
            get { return 0.02; }
        }

        #endregion ICssDrawStrategyData


    }
}

/*
 * Draws a supported area as a thin rectangle spanning the supported line of a plate, using the
 * Complete region strategy. Region is rebuilt on every read by CreateRegion. CreateRegion takes
 * the line's end points into the plate LCS, offsets them to both sides along local Z and returns
 * the closed outline in global coordinates. PrepareDrawEntity marks the presenter selected, builds
 * the entity from this data and applies the selectable flag given to the constructor.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using SyneLin.Connections.Model;
using System;
using System.Linq;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    public class SupportedAreaPresenter : IPresenter, ICompleteDrawStrategyData
    {
        private readonly IConnectionPresenterSetup connectionPresentSetup;
        /// <summary>
        /// Copied onto each built draw entity as EntitySelectable; defaults to true.
        /// </summary>
        private bool selectable;

        public SupportedAreaPresenter(IConnectionPresenterSetup connectionPresentSetup, ISupportedArea supportedArea, bool selectable = true)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            SupportedArea = supportedArea;
            this.selectable = selectable;
        }

        public ISupportedArea SupportedArea { get; }

        /// <inheritdoc/>
        public IModelItem DataElement
        {
            // The supported plate is reported as the data element, and the setter ignores any
            // value.
            get { return SupportedArea.SupportedPlate as IModelItem; }
            set { }            
        }

        public Alignment Alignment
        {
            get { return Alignment.Center; }
        }

        /// <summary>
        /// The region is drawn with a thickness of 0.0001, so it is almost flat.
        /// </summary>
        public double Thickness { get { return 0.0001; } }

        public double OffsetX => 0;

        public double OffsetY => 0;

        public double OffsetZ => 0;

        public double ScaleXYZ => 1;

        public virtual Color Color
        {
            get {

                Color clr = connectionPresentSetup.PaletteSetting.Support;

                // Alpha becomes 50 unless the supported area object itself, not the plate, is
                // selected and the view is not all transparent. Only in that case does the palette
                // support color keep its own alpha.
                if (!this.connectionPresentSetup.SelectedItems.Contains(SupportedArea) ||
                    connectionPresentSetup.PaletteSetting.TransparencySetting == ConModeler.ConnectionPlugIn.Transparency.AllTransparent)
                {
                    clr.A = 50;
                }
                return clr;
                
            }
        }

        public Enum TypeStrategy => RegionStrategyTypes.Complete;

        public string FontFamilyName => string.Empty;

        public float FontSize => 8.25f;

        public string Label => SupportedArea.Name;

        public bool FillLabelBackGround => false;

        public Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);

        public Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(255, 125, 125, 125);

        public int UniqueID => GetHashCode();

        public bool IsSelected { get; private set; }

        public bool DrawNodeLabels => false;

        /// <summary>
        /// Each read rebuilds the region through CreateRegion.
        /// </summary>
        public int NodesCount => Region.Outline.Count;

        public IPoint3D GetNode(int nodeIndex)
        {
            return null;
        }

        public string GetNodeLabel(int nodeIndex)
        {
            return string.Empty;
        }

        public System.Collections.Generic.IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Null only when there is no supported area; otherwise an empty list, so no extra
            // entities are drawn.
            if (SupportedArea == null)
            {
                return null;
            }
            return new System.Collections.Generic.List<IDrawEntity>();
        }

        public IDrawEntity PrepareDrawEntity()
        {
            // Runs before the strategy so that IsSelected is already set when the entity is built.
            InitializePropertiesAccToSetup();
            IDrawStrategy strategy = StrategyFactory.GetRegionStrategy(TypeStrategy);
            if (strategy != null)
            {
                IDrawEntity de = strategy.BuildDrawElement(this);
                de.EntitySelectable = selectable;
                return de;
            }
            return null;
        }

        public IRegion3D Region => CreateRegion();

        private IRegion3D CreateRegion()
        {
            var res = new Region3D();

            IPolyLine3D shapes = SupportedArea.SupportedLine;
            // Without a supported line, an empty region with no outline is returned.
            if (shapes == null)
            {
                return res;
            }

            IPlate plate = SupportedArea.SupportedPlate;
            var lcsPlate = plate.LCS;
            // The offset to each side is the plate thickness plus 0.02; for a plate thickness of
            // 0.015 the points lie 0.035 below and above the line, 0.07 apart.
            var thickness = plate.Thickness + 20.0 / 1000.0;

            // Only the first segment's start and the last segment's end are used, so a bent line
            // becomes one straight edge; a line with no segments makes First throw.
            IPoint3D begin = shapes.Segments.First().StartPoint;
            IPoint3D end = shapes.Segments.Last().EndPoint;

            var b = lcsPlate.TransformToLCS(begin);
            var e = lcsPlate.TransformToLCS(end);

            // Points are shifted along the plate's local Z and ordered begin-low, end-low,
            // end-high, begin-high, so the outline runs around the rectangle without crossing
            // itself.
            Point3D p1 = new Point3D(b.X, b.Y, b.Z - thickness);
            Point3D p2 = new Point3D(e.X, e.Y, e.Z - thickness);

            Point3D p3 = new Point3D(e.X, e.Y, e.Z + thickness);
            Point3D p4 = new Point3D(b.X, b.Y, b.Z + thickness);

            var outline = new System.Collections.Generic.List<IPoint3D>();
            outline.Add(lcsPlate.TransformToGCS(p1));
            outline.Add(lcsPlate.TransformToGCS(p2));
            outline.Add(lcsPlate.TransformToGCS(p3));
            outline.Add(lcsPlate.TransformToGCS(p4));
            // p1 is added again to close the outline.
            outline.Add(lcsPlate.TransformToGCS(p1));

            res.Outline = GeomOperation.GetPolylineFromPointList(outline, false);

            return res;
        }

        private void InitializePropertiesAccToSetup()
        {
            // IsSelected is set to true on every build, whatever the setup's selection.
            IsSelected = true;
        }
    }
}

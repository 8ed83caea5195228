using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Draws a connection plate as a solid: its region extruded by its thickness about the middle plane.
    /// </summary>
    public class PlatePresenter : IPresenter, ICompleteDrawStrategyData
    {
        private readonly IConnectionPresenterSetup connectionPresentSetup;
        private readonly bool selectable;

        public PlatePresenter(IConnectionPresenterSetup connectionPresentSetup, IPlate plate, bool selectable = true)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            this.selectable = selectable;
            DataElement = plate as IModelItem;
        }

        /// <summary>
        /// The plate drawn; the slotted hole decorator swaps it for the plate with its slots cut out.
        /// </summary>
        public IModelItem DataElement { get; set; }

        private IPlate Plate => DataElement as IPlate;

        public Enum TypeStrategy => RegionStrategyTypes.Complete;

        public int UniqueID => Plate.UniqueId;

        public bool IsSelected => connectionPresentSetup.SelectedItems.Contains(Plate);

        /// <summary>
        /// Concrete parts take the concrete colour, other plates the plates' colour; the current
        /// colour marks a selected plate, and all-transparent mode fades the plate.
        /// </summary>
        public Color Color
        {
            get
            {
                var palette = connectionPresentSetup.PaletteSetting;
                Color clr = IsSelected ? palette.Current : (Plate.PartType == ConnectionPartType.Concrete ? palette.Concrete : palette.Plates);
                if (palette.TransparencySetting == ConModeler.ConnectionPlugIn.Transparency.AllTransparent)
                {
                    clr.A = 50;
                }
                return clr;
            }
        }

        public string Label => connectionPresentSetup.DrawPlateLabel ? Plate.Name : string.Empty;

        public string FontFamilyName => string.Empty;

        public float FontSize => 8.25f;

        public bool FillLabelBackGround => false;

        public Color LabelColor => Color.FromArgb(255, 0, 0, 0);

        public Color LabelBackgroundColor => Color.FromArgb(255, 125, 125, 125);

        public IRegion3D Region => Plate.Geometry;

        public double Thickness => Plate.Thickness;

        public Alignment Alignment => Alignment.Center;

        public double OffsetX => 0;

        public double OffsetY => 0;

        public double OffsetZ => 0;

        public double ScaleXYZ => 1;

        public bool DrawNodeLabels => false;

        public int NodesCount => Region.Outline.Count;

        public IPoint3D GetNode(int nodeIndex)
        {
            return null;
        }

        public string GetNodeLabel(int nodeIndex)
        {
            return string.Empty;
        }

        public IDrawEntity PrepareDrawEntity()
        {
            IDrawStrategy strategy = StrategyFactory.GetRegionStrategy(TypeStrategy);
            if (strategy == null)
            {
                return null;
            }
            IDrawEntity de = strategy.BuildDrawElement(this);
            de.EntitySelectable = selectable;
            return de;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return new List<IDrawEntity>();
        }
    }
}

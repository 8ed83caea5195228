/*
 * Supplies a sphere drawing strategy with the data for one structural point. This covers its
 * position, a fixed global orientation with no offset, rotation or scaling, and a size and color
 * that depend on highlighting. PrepareDrawEntity first refreshes IsSelected from the setup's
 * selection. It then builds the entity through the Sphere strategy from StrategyFactory and copies
 * the selection state onto it.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using System;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    internal class StructuralPoint3DPresenter : IPresenter, ISphereDrawStrategyData
    {
        /// <summary>
        /// The drawn point, read and written through DataElement; setting DataElement to an item
        /// that is not an IPoint3D leaves it null.
        /// </summary>
        private IPoint3D node = null;
        private IConnectionPresenterSetup smpSetup = null;
        /// <summary>
        /// Initializes a new instance of the StructuralPoint3DPresenter class.
        /// </summary>
        /// <param name="node">Structural point.</param>
        /// <param name="smpSetup">SMPSetup.</param>
        internal StructuralPoint3DPresenter(IPoint3D node, IConnectionPresenterSetup smpSetup)
        {
            this.node = node;
            this.smpSetup = smpSetup;
        }

        #region ISysteDraw Members

        public double Radius
        {
            get
            {
                // Highlighted points are drawn four times larger: radius 0.4 instead of 0.1.
                if (IsHighLighted)
                    return 0.4;
                else
                    return 0.1;
            }
        }

        public IPoint3D Point
        {
            get { return node; }
        }

        public Vector3D LocalX
        {
            get { return new Vector3D(1, 0, 0); }
        }

        public Vector3D LocalY
        {
            get { return new Vector3D(0, 1, 0); }
        }

        public double OffsetX
        {
            get { return 0; }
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

        public double RotationY
        {
            get { return 0; }
        }

        public double RotationZ
        {
            get { return 0; }
        }

        public double ScaleXYZ
        {
            get { return 1.0; }
        }
       
        public Color Color
        {
            get
            {
                // The palette current color is used only when a palette exists and the point is
                // highlighted; otherwise, including when the palette is missing, a fixed RGB color
                // is returned.
                if (smpSetup.PaletteSetting != null && IsHighLighted )
                    return smpSetup.PaletteSetting.Current;
                else
                    return Color.FromRgb(165, 42, 42);
            }
        }

        public Color ColorR
        {
            get
            {
                return Color.FromRgb(165, 42, 42);
            }
        }

        public System.Enum TypeStrategy
        {
            get { return PointStrategyTypes.Sphere; }
        }

        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        public float FontSize
        {
            get { return 0; }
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
            get { return this.GetHashCode(); }
        }

        /// <summary>
        /// Set only in InitializePropertiesAccToSetup, which runs at the start of each
        /// PrepareDrawEntity call.
        /// </summary>
        public bool IsSelected
        {
            get; private set;
        }

        public bool IsHighLighted
        {
            get; private set;
        }
        #endregion

        #region IPresenter Members

        public IModelItem DataElement
        {
            get
            {
                // Null if the node does not implement IModelItem.
                return node as IModelItem;
            }
            set
            {
                node = value as IPoint3D;
            }
        }

        private void InitializePropertiesAccToSetup()
        {
            // Reset first so that a point removed from the selection is drawn unselected on the
            // next build.
            IsSelected = false;
            if (smpSetup.SelectedItems.Contains(DataElement))
                IsSelected = true;
        }

        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {
            // Must run before the entity is built so that EntitySelected below reflects the
            // current selection.
            InitializePropertiesAccToSetup();
            
            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy);
            // Without a sphere strategy nothing is drawn and null is returned.
            if (strategy != null)
            {
                IDrawEntity de = strategy.BuildDrawElement(this);
                de.EntitySelected = IsSelected;
                return de;
            }

            return null;
        }

        #endregion

        #region IPresenter Members


        public System.Collections.Generic.IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Returns null rather than an empty list.
            return null;
        }

        #endregion
    }
}

/*
 * Supplies the data a notch drawing strategy reads. It wraps a notch model item, set through
 * DataElement, and a cross section fixed at construction, and it exposes the notch's type, widths
 * and height along with constant label and color settings. PrepareDrawEntity looks up the strategy
 * named by TypeStrategy and passes this object to it, so the strategy pulls each value back
 * through these properties. DataElement must hold an INotch before the notch values are read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.StructModel.Structure;
using GALVENO.PresentationStrategy;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Presenter.Point
{
    public class NotchPresenter : IPresenter, INotchDrawStrategyData
    {
        /// <summary>
        /// Set only by the second constructor; the first leaves it null.
        /// </summary>
        private IDrawSetup drawSetup;

        public NotchPresenter(ICrossSection crossSection)
        {
            CrossSection = crossSection;
        }

        public NotchPresenter(ICrossSection crossSection, IDrawSetup drawSetup)
        {
            CrossSection = crossSection;
            this.drawSetup = drawSetup;
        }
        #region PresenterProperty

        public Color Color
        {
            get { return System.Windows.Media.Color.FromRgb(0, 0, 0); }
        }

        public Enum TypeStrategy
        {
            get {
                return PointStrategyTypes.NotchDrawStrategy;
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
            // Derived from this presenter instance, not from the wrapped notch.
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }
        #endregion

        #region NotchDrawStrategyDataFiller

        public IList<IPolyLine3D> Polyline
        {
            get
            {
                // The is test is also false for a null notch, so with no notch set the property
                // returns null rather than a list.
                if (BaseNotch is IGeometryElementBase)
                {
                    IList<IPolyLine3D> result = new List<IPolyLine3D>(1);
                    // When the geometry is not an IPolyLine3D, the as cast puts a null entry into
                    // the one-element list.
                    result.Add((BaseNotch as IGeometryElementBase).Geometry as IPolyLine3D);
                    return result;
                }

                return null;
            }
        }

        #endregion

        #region PresenterState
        public ICrossSection CrossSection { get; private set; }
        #endregion

        #region INotchDrawStrategyData Members

        public NotchType NotchType
        {
            // Reads straight through to the notch. With BaseNotch null (nothing set, or a
            // non-INotch value set), this and the three members below throw
            // NullReferenceException.
            get { return BaseNotch.NotchType; }
        }

        public double NotchWidthUpper
        {
            get { return BaseNotch.WidthUpper; }
        }

        public double NotchWidthLower
        {
            get { return BaseNotch.WidthLower; }
        }

        public double NotchHeight
        {
            get { return BaseNotch.Height; }
        }

        #endregion

        #region IPresenter Members

        public IModelItem DataElement
        {
            get
            {
                return BaseNotch;
            }
            set
            {
                // The as cast turns any item that is not an INotch into null instead of throwing.
                BaseNotch = value as INotch;
            }
        }

        #endregion

        #region private

        private INotch BaseNotch
        {
            get;
            set;
        }

        #endregion

        #region IPresenter methods

        public IDrawEntity PrepareDrawEntity()
        {
            // When the factory has no strategy for the TypeStrategy key, no entity is built and
            // null is returned.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(TypeStrategy);

            if (drawStrategy != null)
                return drawStrategy.BuildDrawElement(this);

            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // A notch contributes no extra entities, so each call returns a new empty list.
            return new List<IDrawEntity>();
        }

        #endregion
    }
}

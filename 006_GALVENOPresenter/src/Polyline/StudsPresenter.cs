/*
 * Adapts an IStuds model item to the studs drawing strategy. It exposes the studs' polyline,
 * spacing and dimensions, derives the head size from the main diameter and height, and returns
 * zero for every layout offset, rotation and scale. The studs object comes from the constructor or
 * from DataElement and is read on every property access. PrepareDrawEntity passes this presenter
 * to the strategy found for TypeStrategy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.StructModel.Structure;
using GALVENO.PresentationStrategy;


namespace GALVENO.Presenter.Polyline
{
    public class StudsPresenter :  IPresenter, IStudsDrawStrategyData
    {
        public StudsPresenter(IStuds stud)
        {
            BaseStuds = stud;
        }

        #region PresenterProperty
        public Color Color
        {
            get { return System.Windows.Media.Color.FromRgb(0, 0, 0); }
        }

        public Enum TypeStrategy
        {
            get {
                return PolylineStrategyTypes.StudsDrawStrategy;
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
            // Taken from this presenter's hash code, not from the studs item.
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }
        #endregion

        #region PolylineDrawStrategyDataFiller
        public IList<IPolyLine3D> Polyline
        {
            get
            {
                // A null studs object, or one without the geometry interface, yields null.
                // Geometry that is not a polyline yields a list with one null entry.
                if (BaseStuds is IGeometryElementBase)
                {
                    IList<IPolyLine3D> result = new List<IPolyLine3D>(1);
                    result.Add((BaseStuds as IGeometryElementBase).Geometry as IPolyLine3D);
                    return result;
                }

                return null;
            }
        }
        #endregion

        #region Polyline member Layout
        /// <summary>
        /// Every index and either end share the same zero offset and zero rotation.
        /// </summary>
        public Vector3D GetOffset(int index, bool begin)
        {
            return new Vector3D(0, 0, 0);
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
            get { return 0; }
        }

        public double ScaleZ
        {
            get { return 0; }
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
        #region PresenterState
        /// <summary>
        /// Read by every member below; when it is null, the dimension getters throw
        /// NullReferenceException.
        /// </summary>
        private IStuds BaseStuds
        {
            get;
            set;
        } 
        #endregion

        #region IStudsDrawStrategyData Members

        public double Spacing
        {
            get { return BaseStuds.Spacing; }
        }

        public double DiameterMain
        {
            get { return BaseStuds.Diameter; }
        }

        public double DiameterHead
        {
            // The head is 1.5 times the main diameter, so 19 gives 28.5.
            get { return BaseStuds.Diameter * 1.5; }
        }

        public double HeightMain
        {
            get { return BaseStuds.Height; }
        }

        public double HeightHead
        {
            // The head height is a tenth of the stud height, so 100 gives 10.
            get { return BaseStuds.Height * 0.1; }
        }

        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity()
        {
            // Without a matching strategy in the factory, null is returned instead of an entity.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(TypeStrategy);

            if (drawStrategy != null)
                return drawStrategy.BuildDrawElement(this);

            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Studs add no associated entities, so each call returns a new empty list.
            return new List<IDrawEntity>();

        }

        #endregion

        #region IPresenter Members

        public IModelItem DataElement
        {
            get
            {
                return BaseStuds;
            }
            set
            {
                // A value that is not IStuds is stored as null through the as cast.
                BaseStuds = value as IStuds;
            }
        }

        #endregion
    }
}

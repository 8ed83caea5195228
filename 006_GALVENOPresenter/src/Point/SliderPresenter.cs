/*
 * Adapts a Slider model item to the slider drawing strategy. It forwards the slider's radius,
 * three heights, scale, color and base point, and it fixes the local axes. The constructor stores
 * the slider and then runs Initialize, which sets the strategy type on the base class view setup
 * and sets the slice count.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.PresentationStrategy;
using System.Windows.Media;

namespace GALVENO.Presenter.Point
{
    public class SliderPresenter : NodePresenterBase, ISliderDrawStrategyData
    {
        public SliderPresenter(Slider slider)
        {
            Slider = slider;
            // Must run after Slider is assigned; it selects the slider strategy on the base class
            // ViewSetup.
            Initialize();
        }

        #region SliderDrawStrategyDataFiller

        public double Radius
        {
            get { return Slider.Radius; }
        }

        public double Height1
        {
            get { return Slider.Height1; }
        }
        public double Height2
        {
            get { return Slider.Height2; }
        }
        public double Height3
        {
            get { return Slider.Height3; }
        }

        /// <summary>
        /// Starts at 6 from Initialize and can be changed by callers before drawing.
        /// </summary>
        public int Slices
        {
            get;
            set;
        }

        #endregion

        #region NodePresenterBase Members

        public override double ScaleXYZ
        {
            get { return Slider.Scale; }
        }

        public override Color Color
        {
            get { return Slider.SliderColor; }
        }

        public override Vector3D LocalX
        {
            get { return new Vector3D(1.0, 0.0, 0.0); }
        }

        /// <summary>
        /// Local Y is fixed to the global Z axis, (0, 0, 1), whatever the slider's position.
        /// </summary>
        public override Vector3D LocalY
        {
            get { return new Vector3D(0.0, 0.0, 1.0); }
        }

        public override IPoint3D BasePoint
        {
            get { return Slider.BasePointOnLine; }
        }


        public override IModelItem ActualDataElement
        {
            get
            {
                return Slider;
            }
            set
            {
                // Any item that is not a Slider becomes null through the as cast.
                Slider = value as Slider;
            }
        }

        #endregion

        #region private

        private Slider Slider
        {
            get;
            set;
        }

        #endregion

        #region private  methods
        private void Initialize()
        {
            ViewSetup.TypeStrategy = PointStrategyTypes.SliderDrawStrategy;
            Slices = 6;

        }

        #endregion
    }
}

/*
 * Draws a material stress-strain polyline as a report picture. The constructor stores the polyline
 * and then calls CreatePictureScene, which sets strain on the X axis and stress on the Y axis,
 * builds the scene, and takes the picture size from the scene bounds.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Presentation2D;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.Report.HtmlReport.Chapters
{
    public class MaterialsDiagramUserPicture : PictureBase
    {
        #region Fields
        #endregion

        #region Consts & Readonly

        #endregion

        #region Constructors
        public MaterialsDiagramUserPicture(IPolyLine2D diagramPolyline, string outputDir, double scale) : base(null, outputDir, scale, false, false) {
            // Must be set before CreatePictureScene, because building the scene reads this
            // property.
            this.DiagramPolyline = diagramPolyline;
            this.CreatePictureScene();
        }
        #endregion

        #region Properties
        public IPolyLine2D DiagramPolyline
        {
            get;
            protected set;
        }

        #endregion

        #region Events

        #endregion

        #region Commands

        #endregion

        #region Methods

        #region Public

        #endregion

        #region private
        protected override void CreatePictureScene()
        {
            GraphSetting gSet = new GraphSetting();

            gSet.ConvertorX = new StrainConverter();
            gSet.ConvertorY = new StressConverter();
            // The axis labels are the Greek letters epsilon (code point 949) and sigma (code point
            // 963).
            gSet.DepictAxisX = char.ConvertFromUtf32(949);//epsilon
            gSet.DepictAxisY = char.ConvertFromUtf32(963);//sigma

            bool predefinedForm = true;
            this.PictureScene = DRDGraphPresenter.PresentGraph(DiagramPolyline, gSet, predefinedForm, null);

            // The size comes from the bounds of the finished scene, so the picture follows the
            // extent of the drawn graph.
            this.SceneWidth = PictureScene.Bounds.Width;
            this.SceneHeight = PictureScene.Bounds.Height;

        }
        #endregion

        #endregion
    }
}

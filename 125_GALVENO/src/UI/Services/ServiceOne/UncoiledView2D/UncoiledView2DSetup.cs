/*
 * Holds the pens, brushes and dimension settings that the uncoiled 2D view draws with. The
 * constructor gives every field a fixed default, and the controller hands the whole object to the
 * member outline presenter, the member-data and restraint presenters and the dimension lines.
 */
using System.Windows.Media;
using static CI.SceneDrw2D.Scene2D;
using GALVENO.StructModel.Structure;
using SyneLin.StructuralModelPresenter2D.ElementPresenters;
using Prism.Mvvm;
using GALVENO.StructuralElements;
using CI.Geometry2D;
using System.Windows;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.Geometry2D.Fastener;
using GALVENO.StructModel.FastenerOld;
using GALVENO.ResultsServices;
using GALVENO.UI.Presentation2D;
using Brush = CI.SceneDrw2D.Scene2D.Brush;
using Pen = CI.SceneDrw2D.Scene2D.Pen;

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D
{
    public class UncoiledView2DSetup
    {
        public Brush PointBrush;
        public Brush PointBrushSel;
        public Pen PenSupport;
        public Brush BrushSupport;
        public Brush BrushSelectedSupport;
        public Pen PenOutline;
        public Pen PenCentreLine;
        public Pen PenEdgeLine;
        public Brush BrushOutline;
        public Pen PenMemberData;
        public Brush BrushMemberData;

        public DimensionPresenterSetup DimensionSetup;


        /// <summary>
        /// The fields are public, so a caller can replace any pen or brush after construction and
        /// before passing the setup to the controller.
        /// </summary>
        public UncoiledView2DSetup()
        {
            PenCentreLine = new Pen(Colors.Black, -0.0002) { };
            PenCentreLine.DashDot(-0.002, 0.5);

            PenOutline = new Pen(Colors.Black, -0.0002);
            PenEdgeLine = new Pen(Colors.Black, -0.0001);

            PointBrush = new Brush(Colors.White);
            PointBrushSel = new Brush(Colors.Black);
            BrushOutline = new Brush(Colors.LightYellow);

            PenSupport = new Pen(Colors.Black, -0.0002);
            BrushSupport = new Brush(Colors.Green);
            BrushSelectedSupport = new Brush(Colors.Red);

            PenMemberData = new Pen(Colors.Blue, -0.0001) { };
            // Color is a struct, so this copy can take its own alpha without changing
            // Colors.Lavender.
            var memberDataColor = Colors.Lavender;
            // An alpha of 120 out of 255 makes the member-data fill semi-transparent, so items
            // drawn beneath it still show through.
            memberDataColor.A = 120;
            BrushMemberData = new Brush(memberDataColor);

            DimensionSetup = new DimensionPresenterSetup();
            DimensionSetup.SetSizeAboutOutputDevice();
        }
    }
}

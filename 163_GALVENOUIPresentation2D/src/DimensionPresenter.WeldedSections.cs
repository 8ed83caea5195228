using CI.BasicTypes;
using CI.Common;
using CI.Geometry;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.PresentationInterfaceServices;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection.Helpers;
using PrideZa.BasicTypes;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Presentation2D
{
    public partial class DimensionPresenter
    {
        private static void PresentCrossSectionWeldedI(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            // The returned boundary supplies the level lines: its bottom for the horizontal chain
            // and its left for the vertical one.
            Rect2D csBoundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);

            // The section must really be a CrossSectionWeldedI, because the as-cast gives null
            // otherwise and the size expressions below read its properties.
            var csWeldedI = crossSection as CrossSectionWeldedI;
            // Components are taken by position: item 0 is read as the web, item 1 as the upper
            // flange and item 2 as the bottom flange.
            var geomWeb = crossSection.Components.Items[0].Geometry.Outline;
            var geomUpperFlange = crossSection.Components.Items[1].Geometry.Outline;
            var geomBottomFlange = crossSection.Components.Items[2].Geometry.Outline;

            // horizontal size
            var sizeH = System.Math.Max(csWeldedI.WebHeight + csWeldedI.FlangeThickness + csWeldedI.FlangeThickness, csWeldedI.FlangeWidth);
            // Worked size for the last argument below: WebHeight 300 plus two FlangeThickness of
            // 20 gives 340, which beats FlangeWidth 200, so 340 is passed; the vertical chain uses
            // the same expression.
            double levelH = csBoundary.Bottom;
            // Four stops on the bottom level: the upper flange start, the end of bottom-flange
            // segment 2, the bottom flange start and the end of upper-flange segment 0, so the
            // result relies on the segment order of each outline.
            DimensionPresenterHelpers.AddDimH(new Point[]
                {
                    new Point(geomUpperFlange.StartPoint.X, levelH),
                    new Point(geomBottomFlange.Segments[2].EndPoint.X, levelH),
                    new Point(geomBottomFlange.StartPoint.X, levelH),
                    new Point(geomUpperFlange.Segments[0].EndPoint.X, levelH),
                }, false, scene, dimensionPresenterSetup, null, sizeH);

            // vertical size
            var sizeV = System.Math.Max(csWeldedI.WebHeight + csWeldedI.FlangeThickness + csWeldedI.FlangeThickness, csWeldedI.FlangeWidth);
            double levelV = csBoundary.Left;
            // Left-edge stops come from the upper flange start and the end of its segment 1, plus
            // the web start and the end of its segment 1; the bottom flange outline is not used on
            // this side.
            DimensionPresenterHelpers.AddDimV(new Point[]
                {
                    new Point(levelV, geomUpperFlange.StartPoint.Y),
                    new Point(levelV, geomUpperFlange.Segments[1].EndPoint.Y),
                    new Point(levelV, geomWeb.StartPoint.Y),
                    new Point(levelV, geomWeb.Segments[1].EndPoint.Y),
                }, false, scene, dimensionPresenterSetup, null, sizeV);
        }

        /// <summary>
        /// Same layout as the welded I, but each flange has its own thickness and width, and an
        /// extra chain measures the top edge.
        /// </summary>
        private static void PresentCrossSectionWeldedIAsym(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D csBoundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);

            // The section must be a CrossSectionWeldedIAsym for the property reads below to
            // succeed.
            var csWeldedI = crossSection as CrossSectionWeldedIAsym;

            // horizontal size
            double levelHMin = csBoundary.Bottom;
            double levelHMax = csBoundary.Top;
            {
                // Example: WebHeight 400 with flange thicknesses 15 and 25 gives 440, and the
                // wider flange is 300, so 440 is passed.
                var sizeH = System.Math.Max(csWeldedI.WebHeight + csWeldedI.UpperFlangeThickness + csWeldedI.BottomFlangeThickness, System.Math.Max(csWeldedI.UpperFlangeWidth, csWeldedI.BottomFlangeWidth));
                // The brace blocks keep these locals separate, so the vertical block can declare
                // the same names again.
                var geomWeb = crossSection.Components.Items[0].Geometry.Outline;
                var geomUpperFlange = crossSection.Components.Items[1].Geometry.Outline;
                var geomBottomFlange = crossSection.Components.Items[2].Geometry.Outline;
                levelHMin = csBoundary.Bottom;
                DimensionPresenterHelpers.AddDimH(new Point[]
                    {
                        new Point(geomUpperFlange.StartPoint.X, levelHMin),
                        new Point(geomBottomFlange.Segments[2].EndPoint.X, levelHMin),
                        new Point(geomBottomFlange.StartPoint.X, levelHMin),
                        new Point(geomUpperFlange.Segments[0].EndPoint.X, levelHMin),
                    }, false, scene, dimensionPresenterSetup, null, sizeH);
                levelHMax = csBoundary.Top;
                // Second chain on the top edge, using only the start of the web outline and the
                // end of its segment 0; unlike the other chains, it passes the flag as true.
                DimensionPresenterHelpers.AddDimH(new Point[]
                    {
                        new Point(geomWeb.StartPoint.X, levelHMax),
                        new Point(geomWeb.Segments[0].EndPoint.X, levelHMax),
                    }, true, scene, dimensionPresenterSetup, null, sizeH);
            }

            // vertical size
            {
                var sizeV = System.Math.Max(csWeldedI.WebHeight + csWeldedI.UpperFlangeThickness + csWeldedI.BottomFlangeThickness, System.Math.Max(csWeldedI.UpperFlangeWidth, csWeldedI.BottomFlangeWidth));
                var geomWeb = crossSection.Components.Items[0].Geometry.Outline;
                var geomUpperFlange = crossSection.Components.Items[1].Geometry.Outline;
                var levelV = csBoundary.Left;
                DimensionPresenterHelpers.AddDimV(new Point[]
                    {
                        new Point(levelV, geomUpperFlange.StartPoint.Y),
                        new Point(levelV, geomUpperFlange.Segments[1].EndPoint.Y),
                        new Point(levelV, geomWeb.StartPoint.Y),
                        new Point(levelV, geomWeb.Segments[1].EndPoint.Y),
                    }, false, scene, dimensionPresenterSetup, null, sizeV);
            }
        }

        /// <summary>
        /// Welded T variant with two components; a three-stop vertical chain whose order follows
        /// MirrorY.
        /// </summary>
        private static void PresentCrossSectionWeldedT(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D csBoundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);

            // The section must be a CrossSectionWeldedT for the property reads below.
            var csWeldedT = crossSection as CrossSectionWeldedT;

            // horizontal size
            var sizeH = System.Math.Max(csWeldedT.WebHeight + csWeldedT.FlangeThickness, csWeldedT.FlangeWidth);
            // Only two components are read: item 0 as the web and item 1 as the flange.
            var geomWeb = crossSection.Components.Items[0].Geometry.Outline;
            var geomFlange = crossSection.Components.Items[1].Geometry.Outline;
            // Example size: WebHeight 250 plus FlangeThickness 12 gives 262, which beats a
            // FlangeWidth of 150, so 262 is passed to both chains.
            double levelH = csBoundary.Bottom;
            // Bottom stops: web start, end of flange segment 2, flange start and end of web
            // segment 0.
            DimensionPresenterHelpers.AddDimH(new Point[]
                {
                     new Point(geomWeb.StartPoint.X, levelH),
                     new Point(geomFlange.Segments[2].EndPoint.X, levelH),
                     new Point(geomFlange.StartPoint.X, levelH),
                     new Point(geomWeb.Segments[0].EndPoint.X, levelH),
                }, false, scene, dimensionPresenterSetup, null, sizeH);

            // vertical size
            var sizeV = System.Math.Max(csWeldedT.WebHeight + csWeldedT.FlangeThickness, csWeldedT.FlangeWidth);
            double levelV = csBoundary.Left;
            // Three stops are enough here: the start of one outline, then the start and the
            // segment-1 end of the other outline.
            Point[] points = new Point[3];
            // MirrorY swaps which outline supplies the far end. When set, the chain runs from the
            // web start to the flange start and on to the end of flange segment 1; otherwise it
            // runs from the flange start to the web start and on to the end of web segment 1.
            if (csWeldedT.MirrorY)
            {
                points[0] = new Point(levelV, geomWeb.StartPoint.Y);
                points[1] = new Point(levelV, geomFlange.StartPoint.Y);
                points[2] = new Point(levelV, geomFlange.Segments[1].EndPoint.Y);
            }
            else
            {
                points[0] = new Point(levelV, geomFlange.StartPoint.Y);
                points[1] = new Point(levelV, geomWeb.StartPoint.Y);
                points[2] = new Point(levelV, geomWeb.Segments[1].EndPoint.Y);
            }
            DimensionPresenterHelpers.AddDimV(points, false, scene, dimensionPresenterSetup, null, sizeV);
        }
    }
}

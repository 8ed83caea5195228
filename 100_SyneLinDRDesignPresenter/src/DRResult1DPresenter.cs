/*
 * Builds 2D scene content for tendon results of a nonlinear design result. DrawSaTStress2 collects
 * the distinct tendons of all scenes and computes the N, M and UX point sets concurrently with
 * GetPointsWithStress. When N points exist, it takes the value range from GetMinMax and passes
 * everything to DrawStrain, whose legend and range outputs become its own. DrawSaTStressLegende
 * stacks the six swatch-and-label pairs built by GetSaTStressLegendeComponents into one vertical
 * block. Two helpers return a fixed bond color and a fixed legend size coefficient.
 */
using System; 
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

using CI.BasicTypes;
using CI.DataModel;
using CI.ServicesPresentTypes;
using CI.ServiceTypes;
using GALVENO.UI.Presentation2D.Geometry;
using GALVENO.UI.Presentation2D.Mesh;

using CIRegion = GALVENO.UI.Presentation2D.Region;
using CIRegion3D = GALVENO.UI.Presentation2D.Region3D;
using C3D = CI.Geometry3D;
using G2 = CI.Geometry2D;
using CIm = CI.Math;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.WsLibCssService;

using Colors = System.Windows.Media.Colors;
using CI.SceneDrw2D;
using System.Windows;
using CI.Presentation2D;
using CI.Common;
using CI.Common.UnitConverters;
using CI.GraphicModel.Strategy.RegionStrategy;
using DRImageMaker;
using GALVENO.UI.Presentation2D.Geometry.Operations.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using Path = System.Windows.Shapes.Path;
using System.Threading.Tasks;
using SyneLin.DRDesignPresenter.Properties;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult1DPresenter
    {
        #region Представление для сцены (N, M, UX)
        public static void DrawSaTStress2(IDictionary<Scene2D, TendonScene> scenes, IDRModel2D model,
            IDRDResultNonLinear result, Matrix matrix,
            int increment, double limitPressureValue, double limitTensionValue, bool drawCompression,
            bool drawBond, bool drawYield,
            double scale, bool onlyCheckedParts,
            PaletteType paletteType, out Scene2D sceneLegend, out double minValue, out double maxValue)
        {
            // Outputs are set first, so every early return below leaves them as zero, zero and
            // null.
            minValue = 0;
            maxValue = 0;
            sceneLegend = null;
            if (scenes == null)
                return;
            // Distinct makes a tendon that appears in several scenes count once.
            var tendons = scenes.SelectMany(item => item.Value.Tendons).Distinct();
            // Nothing is drawn when there is no model or no tendon.
            if (model == null || tendons == null || !tendons.Any())
                return;
            if (result == null)
                return;
            // Each scene gets its own thread-safe ConcurrentBag to receive scene items.
            var sceneElements = new Dictionary<Scene2D, ConcurrentBag<ISceneItem>>();

            // These empty CValues are placeholders that the three tasks below overwrite.
            var (emptyN, emptyM, emptyUx) = (new CValues(), new CValues(), new CValues());

            // This set holds the keys of result ordinates tagged as Bond. Each of the three
            // queries receives it.
            var ordinatesTauB = new HashSet<int>(result.Ordinates.Tags.Where(o => o.Value == (int)OrdinateTag.Bond).Select(pair => pair.Key));
            foreach (var pair in scenes)
                sceneElements.Add(pair.Key, new ConcurrentBag<ISceneItem>());
            // N, M and UX are computed in parallel. Each task writes only its own captured
            // variable, so the tasks need no locking between them.
            Task sortN = Task.Factory.StartNew(() =>
            {
                emptyN = GetPointsWithStress(result, TypeValueReinforcement.N, increment, tendons, onlyCheckedParts, ordinatesTauB);
            });
            Task sortM = Task.Factory.StartNew(() =>
            {
                emptyM = GetPointsWithStress(result, TypeValueReinforcement.M, increment, tendons, onlyCheckedParts, ordinatesTauB);
            });
            Task sortUx = Task.Factory.StartNew(() =>
            {
                emptyUx = GetPointsWithStress(result, TypeValueReinforcement.UX, increment, tendons, onlyCheckedParts, ordinatesTauB); 
            });

            // WaitAll blocks until all three tasks finish, so the reads below see their results.
            // An exception in any task is rethrown here wrapped in an AggregateException.
            Task.WaitAll(new[] { sortN, sortM, sortUx });

            var pointsN = emptyN;
            var pointsM = emptyM;
            var pointUx = emptyUx;
            // Drawing depends only on N having points. If N is empty, the outputs keep zero, zero
            // and null even when M or UX have points.
            if (pointsN.Count() > 0)
            {
                double minArmatureStress = double.PositiveInfinity;
                double maxArmatureStress = double.NegativeInfinity;
                // The infinity start values are replaced by GetMinMax through its out parameters.
                GetMinMax(paletteType, result, TypeValueReinforcement.N, tendons, out minArmatureStress, out maxArmatureStress);
                var checkValueConverter = new CheckValueConverter();
                // The N range found above, the ElementStress palette and the white and black
                // colors go to DrawStrain. DrawStrain fills the per-scene bags and sets the legend
                // and the min and max outputs.
                DrawStrain(pointsN, 0, pointsM, 0, pointUx, result, "", checkValueConverter,
                    limitPressureValue, limitTensionValue,
                    drawCompression, drawYield, scale, matrix, sceneElements,
                    TenzorPallete.ElementStress,
                    Colors.White, Colors.Black,
                    minArmatureStress, maxArmatureStress, out sceneLegend, out minValue, out maxValue);
            }
        }

        public static Scene2D DrawSaTStressLegende()
        {
            double scale = 400;

            var scenes = new List<Scene2D>();

            var texts = GetSaTStressLegendeComponents();
            // i runs from 1 to 6, covering the six components at indices 0 to 5.
            for (int i = 1; i < 7; i++)
            {
                Scene2D text = texts[i - 1].Item1;
                string value = texts[i - 1].Item2;
                // Component 5 has a half-height swatch of 200, so its label goes at x 0 and y 100,
                // its vertical middle. The others get their label at x 800 and y 200, the middle
                // of a 400-high swatch.
                if (i == 5)
                    text.AddText(value, -0.003, new Point(0 * scale, 0.25 * scale), 0, Scene2D.TextAlign.Left, null, null);
                else
                    text.AddText(value, -0.003, new Point(2 * scale, 0.5 * scale), 0, Scene2D.TextAlign.Left, null, null);
                scenes.Add(text);
            }

            Scene2D scene = new Scene2D();
            // The text scenes are stacked vertically into one block inserted into the returned
            // scene.
            ISceneItem block = scene.AddBlockInsertStack(scenes, 0, new Point(), -0.002, Scene2D.BlockInsertStack.Orientation.Vertical, null);
            return scene;
        }

        public static IList<Tuple<Scene2D, string>> GetSaTStressLegendeComponents()
        {
            double scale = 400;
            double width = 300;

            var components = new List<Tuple<Scene2D, string>>();
            // The palette is set to 16 rainbow colors. Swatches use its entries 4, 11 and 12.
            var stressPalette = new Isobands(20);
            stressPalette.ColorsCount = 16;
            stressPalette.TypeColorSpectrum = eTypeColorSpectrum.Rainbow;
            stressPalette.SetStartAndStep(-1, 1, 1, false, 16);
            // Every case of the switch assigns a new brush, so this initial brush never carries
            // over to a component.
            var brush = new Scene2D.Brush(Colors.Transparent);
            for (int i = 1; i < 7; i++)
            {
                var fillColor = Colors.Transparent;
                var borderColor = Colors.Transparent;
                // Each case from 1 to 6 replaces this default text.
                var text = Resources.Divider;
                switch (i)
                {
                    case 6:
                        text = Resources.Integral;
                        fillColor = stressPalette.Colors[11].Clone();
                        brush = new Scene2D.Brush(fillColor);
                        break;
                    case 4:
                        text = Resources.Minimum;
                        fillColor = Colors.White;
                        brush = new Scene2D.Brush(fillColor);
                        break;
                    case 3:
                        text = Resources.Maximum;
                        fillColor = stressPalette.Colors[12].Clone();
                        // Halving the HSV value gives a darker shade of palette entry 12, the same
                        // entry that case 2 hatches.
                        var maxHsvColor = fillColor.ToHsv();
                        maxHsvColor.V /= 2;
                        fillColor = maxHsvColor.ToRgb();
                        brush = new Scene2D.Brush(fillColor);
                        break;
                    case 2:
                        var converter = new CheckValueConverter();
                        // The label combines the tension force text with 0.95 and 1 formatted by
                        // CheckValueConverter. The second value uses the force resource as its
                        // parameter.
                        var formatter = string.Format(Resources.DividerSign,
                                        Resources.DividerTendonTensionForce,
                                        converter.Convert(0.95, typeof(string), null, null),
                                        converter.Convert(1d, typeof(string), Resources.DividerForce, null));
                        text = formatter;
                        fillColor = stressPalette.Colors[12].Clone();
                        borderColor = Colors.LightGray;
                        // Hatching at -45 degrees uses sizes scaled by width. With width 300 these
                        // are 0.6 for the hatch and 0.3 for the light gray pen.
                        brush = new Scene2D.Brush(-45, 0.002 * width, fillColor, new Scene2D.Pen(borderColor, 0.001 * width));
                        break;
                    case 1:
                        text = Resources.MaxForce;
                        fillColor = stressPalette.Colors[4].Clone();
                        borderColor = Colors.Blue;
                        brush = new Scene2D.Brush(fillColor);
                        break;
                    case 5:
                        text = Resources.ToleranceBondStrength;
                        fillColor = Colors.Transparent;
                        brush = new Scene2D.Brush(fillColor);
                        borderColor = Colors.Blue;
                        break;
                }
                var scene = new Scene2D();
                double pathX = 0;
                double pathY = 0;
                double pathWidth = 1.7 * scale;
                // Swatches are 680 wide and 400 high, except component 5, which is 200 high.
                double pathHeigh = (i == 5) ? (1) * scale * 0.5 : 1 * scale;
                var path = new CI.GiCL2D.Path2D(new CI.GiCL2D.Rect2D(pathX, pathY, pathWidth, pathHeigh), true);
                var path1 = scene.AddPath(path, brush, null);
                // Component 1 also gets a horizontal line through the point (340, 200). The offset
                // dv*0.35*scale is (60*140, 0) = (8400, 0), so the endpoints are (-8060, 200) and
                // (8740, 200). The line uses the blue pen.
                if (i == 1)
                {
                    Vector dv = new Vector { X = 1, Y = 0 }; //orientation
                    dv = (dv * 60);
                    Point start = new Point(0.85*scale, 0.5*scale);
                    Point start1 = start + dv * 0.35 * scale;
                    Point start2 = start - dv * 0.35 * scale;
                    var path2 = scene.AddPath(start2, start1, new Scene2D.Pen(borderColor, -0.00015), null);
                }
                components.Add(new Tuple<Scene2D, string>(scene, text));
            }
            return components;
        }

        #endregion
        #region Extra functions

        /// <summary>
        /// Bond shear values always use black.
        /// </summary>
        public static Color GetBondTauBColor()
        {
            return Colors.Black;
        }

        /// <summary>
        /// The legend size coefficient is the constant 2.
        /// </summary>
        public static double GetSaTStressLegendeSizeCoeff()
        {
            return 2;
        }
        #endregion
    }
}

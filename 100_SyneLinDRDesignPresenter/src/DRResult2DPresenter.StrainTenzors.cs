/*
 * Draws the principal strain tensors of a nonlinear design result onto 2D scenes. Tensor points
 * for every scene are collected first, together with a maximum length. A single min/max strain
 * range is then worked out from the Eps1 and Eps2 extremes of the selected parts, and that range
 * and length feed one tensor drawing per scene. The palette type only decides where the extremes
 * are read from: with no increment given, at the last case, or at the requested increment.
 */
using CI.Presentation2D.ResultPresenter2D;
using GALVENO.Presenter;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.BoundsControlPanel;
using GALVENO.UI.Presentation2D.Control;
using GALVENO.UI.Presentation2D.FileLoader;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Scale goes straight to the presenters and the matrix only into point collection.
        /// onlyCheckedParts limits both the collected points and the parts that set the colour
        /// range.
        /// </summary>
        public static void DrawStrainTenzors(IDictionary<Scene2D, IList<MemberPart2D>> scenes, IDRDResultNonLinear result,
          double scale, int increment, System.Windows.Media.Matrix matrix, bool onlyCheckedParts, PaletteType paletteType, bool colored = false)
        {
            var tensors = new Dictionary<Scene2D, IList<KeyValuePair<System.Windows.Point, IList<TenzorData>>>>();
            var maxL = 0.0;

            // The tensors dictionary handed over here is what the final loop draws. maxL comes
            // back from the same call, and the presenter length is maxL times 2.5, so a maxL of 4
            // gives 10.
            CollectTenzorPoints(scenes, result, increment, -1, tensors, matrix, onlyCheckedParts, out maxL);

            // These are sentinels. If no extreme of a sign is found, max stays double.MinValue or
            // min stays double.MaxValue and reaches the presenter as is. Math.Max and Math.Min
            // later keep a real value over a sentinel, for example Math.Min(double.MaxValue,
            // -0.0015) gives -0.0015.
            var min = double.MaxValue;
            var max = double.MinValue;
            if (paletteType == PaletteType.Global)
            {
                // A part listed in several scenes is counted once. When onlyCheckedParts is set,
                // the filter is evaluated once with ToList.
                var parts1 = scenes.SelectMany(scene => scene.Value).Distinct();
                var parts = parts1;
                if (onlyCheckedParts)
                    parts = parts1.Where(part => part.IsChecked).ToList();

                var result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps1),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts);


                // max takes the first positive entry and min the first negative entry of the
                // ordered Eps1 list, so the range depends on the order GetOrderDataResult2DResult
                // returns.
                if (result1.Any(it => it.Value > 0))
                {
                    max = result1.First(it => it.Value > 0).Value;
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = result1.First(it => it.Value < 0).Value;
                }

                // The Eps2 extremes then only widen the range. If Eps1 gave max 0.002 and Eps2
                // gives 0.003, max becomes 0.003; a smaller Eps2 value leaves it at 0.002.
                result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps2),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts);

                if (result1.Any(it => it.Value > 0))
                {
                    max = Math.Max(max, result1.First(it => it.Value > 0).Value);
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = Math.Min(min, result1.First(it => it.Value < 0).Value);
                }
            }
            else if (paletteType == PaletteType.CaseGlobal)
            {
                // This branch works the same as the global one but reads the extremes at
                // result.CasesCount - 1, the index of the last case.
                var parts1 = scenes.SelectMany(scene => scene.Value).Distinct();

                var parts = parts1;
                if (onlyCheckedParts)
                    parts = parts1.Where(part => part.IsChecked).ToList();

                var result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps1),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts, result.CasesCount - 1);

                if (result1.Any(it => it.Value > 0))
                {
                    max = result1.First(it => it.Value > 0).Value;
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = result1.First(it => it.Value < 0).Value;
                }

                result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps2),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts, result.CasesCount - 1);


                if (result1.Any(it => it.Value > 0))
                {
                    max = Math.Max(max, result1.First(it => it.Value > 0).Value);
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = Math.Min(min, result1.First(it => it.Value < 0).Value);
                }
            }
            else
            {
                // Any other palette type reads the extremes at the increment being drawn, so the
                // range follows that increment.
                var parts1 = scenes.SelectMany(scene => scene.Value).Distinct();

                var parts = parts1;
                if (onlyCheckedParts)
                    parts = parts1.Where(part => part.IsChecked).ToList();

                var result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps1),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts, increment);

                if (result1.Any(it => it.Value > 0))
                {
                    max = result1.First(it => it.Value > 0).Value;
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = result1.First(it => it.Value < 0).Value;
                }

                result1 = DRResult2DResultOrder.GetOrderDataResult2DResult(result,
                    DRResult2DValueType.GetValueType(TypeValueStrains2D.Eps2),
                    DRResult2DTypeLocationResult.GetTypeLocation(TypeLocationResult2D.Extreme),
                    parts, increment);


                if (result1.Any(it => it.Value > 0))
                {
                    max = Math.Max(max, result1.First(it => it.Value > 0).Value);
                }

                if (result1.Any(it => it.Value < 0))
                {
                    min = Math.Min(min, result1.First(it => it.Value < 0).Value);
                }
            }

            // Every scene gets a presenter with the same min, max and length, so colours and arrow
            // sizes compare across scenes. The palette argument is TenzorPallete.None whatever
            // paletteType was.
            foreach (var s in tensors)
            {
                var presenter = Presenters.TenzorPresenter2D(s.Value, maxL * 2.5, scale, TenzorPallete.None, min, max, -0.0003, 1.0);
                s.Key.AddNewDrawing(presenter);
            }
        }
    }
}

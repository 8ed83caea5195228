/*
 * Draws principal stress tensors for a nonlinear result into 2D scenes. Tensor points are
 * collected per scene, and one color range is set from the Sig1 and Sig2 nodal extremes. Each
 * scene then gets one tensor presenter that uses that range.
 */
using CI.Geometry2D;
using CI.Math;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Misc;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using GALVENO.UI.Presentation2D.Values;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        #region Stress Tenzors

        public static void DrawStressTenzors(IDictionary<Scene2D, IList<MemberPart2D>> scenes, 
            IDRDResultNonLinear result, double scale, int increment, Matrix matrix, bool onlyCheckedParts, PaletteType paletteType, bool colored = false)
        {
            // Per-scene map of point-to-tensor lists; it is passed to BuildTenzorPoints and later
            // walked to make one presenter per scene.
            IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> definition = StressTenzorDefinition();

            double diameter;
            // The diameter from this call sizes the tensor glyphs drawn below.
            var tenzorValues = BuildTenzorPoints(scenes, result, increment, -1, definition, matrix, onlyCheckedParts, out diameter);

            // These start at the opposite extremes so the first real value replaces them. Palette
            // types other than Global and CaseGlobal leave them at these values when they reach
            // the presenter.
            double globalMin1 = double.MaxValue;
            double globalMax1 = double.MinValue;            
            IEnumerable<MemberPart2D> memberParts;
            IEnumerable<MinMaxValue2D> minMax;

            if (paletteType == PaletteType.Global)
            {
                // Distinct counts a member part shared by several scenes only once.
                memberParts = scenes.SelectMany(x => x.Value).Distinct();
                // ToList evaluates the filter once for both StressMinMax calls.
                if (onlyCheckedParts) memberParts = memberParts.Where(x => x.DrawPartProperty.IsChecked).ToList();

                minMax = StressMinMax(result, TypeValueStresses2D.Sig1, TypeLocationResult2D.Node, memberParts);

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Min))
                {
                    globalMin1 = minMax.First(x => x.MinMaxType == MinMaxType.Min).Value;
                }

                if(minMax.Any(x => x.MinMaxType == MinMaxType.Max))
                {
                    globalMax1 = minMax.First(x => x.MinMaxType == MinMaxType.Max).Value;
                }               

                // Sig2 extremes widen the Sig1 range. For example, Sig1 from -5 to 3 and Sig2 from
                // -8 to 1 give -8 to 3.
                minMax = StressMinMax(result, TypeValueStresses2D.Sig2, TypeLocationResult2D.Node, memberParts);

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Min))
                {
                    globalMin1 = System.Math.Min(globalMin1, minMax.First(x => x.MinMaxType == MinMaxType.Min).Value);
                }

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Max))
                {
                    globalMax1 = System.Math.Max(globalMax1, minMax.First(x => x.MinMaxType == MinMaxType.Max).Value);
                }
                
            }
            else if (paletteType == PaletteType.CaseGlobal)
            {
                memberParts = scenes.SelectMany(x => x.Value).Distinct();
                if (onlyCheckedParts) memberParts = memberParts.Where(x => x.DrawPartProperty.IsChecked).ToList();

                // CaseGlobal takes extremes only at the last increment, index Increments - 1, not
                // across the whole result.
                minMax = StressMinMax(result, TypeValueStresses2D.Sig1, TypeLocationResult2D.Node, memberParts, result.Increments - 1);

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Min))
                {
                    globalMin1 = minMax.First(x => x.MinMaxType == MinMaxType.Min).Value;
                }

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Max))
                {
                    globalMax1 = minMax.First(x => x.MinMaxType == MinMaxType.Max).Value;
                }              

                minMax = StressMinMax(result, TypeValueStresses2D.Sig2, TypeLocationResult2D.Node, memberParts, result.Increments - 1);

                if (minMax.Any(x => x.MinMaxType == MinMaxType.Min))
                {
                    globalMin1 = System.Math.Min(globalMin1, minMax.First(x => x.MinMaxType == MinMaxType.Min).Value);
                }
                if (minMax.Any(x => x.MinMaxType == MinMaxType.Max))
                {
                    globalMax1 = System.Math.Max(globalMax1, minMax.First(x => x.MinMaxType == MinMaxType.Max).Value);
                }                
            }

            foreach (var tenzorValue in definition)
            {
                // Every scene gets the same global range, so equal stresses get the same color in
                // each scene.
                var tenzorPresenter = new TenzorPresenter2D(tenzorValue.Value, diameter * 2.5,
                    scale, TenzorPallete.PositiveNegative, globalMin1, globalMax1, -0.0003, 1.0);
                tenzorValue.Key.Add(tenzorPresenter);                
            }
        }      

        #endregion
    }
}

/*
 * Draws bond results (bond stress τ or slip δ) along reinforcement bars and tendons shown in a set
 * of 2D scenes. The bars are gathered once from all scenes, then for the given increment each
 * bar's 1D result elements are fetched from the nonlinear result and optionally narrowed to
 * checked parts. Each element is recorded both as a bar/value pair and under every scene that
 * contains the bar. The τ/δ range is computed separately for reinforcement and tendons and merged.
 * `showValues` then draws the reinforcement values and returns the legend scene.
 */
using AnalysisModel;
using CI.Common;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.Presentation2D;
using CI.Presentation2D.Mesh;
using CI.Presentation2D.Strategies.Scene;
using CI.Presentation2D.Strategies.Scene.TwoDimensional.SceneView;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes.RunnableContent;
using CI.ServicesPresentTypes.Tests.Controls;
using GALVENO.UI.Presentation2D.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using GALVENO.UI.Presentation2D.Strategies.Scene.TwoDimensional.Model;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Design;
using SyneLin.DRDesign.Design.Calculator;
using SyneLin.DRDesign.Design.Result;
using SyneLin.DRDesign.Design.Settings;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CalculationModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Result1D;
using SyneLin.OpenModel.Settings;
using SyneLin.PresenterWPF;
using CIPresentation = CI.GraphicModel.Presentation;
using CommonPresenter = GALVENO.Presenter.CommonPresenter;
using Environment = System.Environment;
using MessageInformator = CI.Service.MessageInformator;
using OpenModelService = CI.Service.OpenModelService;
using PresenterConstants = GALVENO.Presenter.Constants;
using Settings = SyneLin.OpenModel.Settings;
using Thickness = System.Windows.Thickness;
using Transform = System.Windows.Media.Transform;
using TranslateTransform = System.Windows.Media.TranslateTransform;
using UIControl = GALVENO.UI.Presentation2D.SceneDrw2D.Scene2D.UIControl;
using UILine = GALVENO.UI.Presentation2D.SceneDrw2D.Line2D;
using UIMultilinearText = GALVENO.UI.Presentation2D.SceneDrw2D.MultilinearText;
using UIPoint = GALVENO.UI.Presentation2D.SceneDrw2D.Point2D;
using UIUserContext = GALVENO.UI.Presentation2D.SceneDrw2D.Scene2D.UserContext;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System;
using Vector = System.Windows.Vector;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesign.Design.Common.Bars;
using SyneLin.Software.DRD;
using GALVENO.UI.Presentation2D.Services;
using Point3d = CI.Geometry3D.Point3D;
using Geo = CI.Geometry3D.Point3D;
using SyneLin.DRDesign.Design.Common.Calculations;
using SyneLin.DRDesign.Design.Result.Blocks1D;
using SyneLin.DRDesign.Design.Result.Blocks;
using SyneLin.DRDesign.Design.Common.Bricks;
using SyneLin.Drd.Properties;
using WndSettings = SyneLin.Controls.SelectionWindow.SelectionWindow;
using System.Drawing;
using System.Windows.Data;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult1DPresenter
    {
        #region bond

        /// <summary>
        /// Returns without drawing, leaving `sceneLegend` null, when there are no scenes, no model
        /// or no result. Only the four bond value types are accepted; any other value throws. Of
        /// those four, only Tau and Delta reach the drawing step.
        /// </summary>
        [Obsolete("Not finished yet")]
        public static void DrawBondValueCommon(IDictionary<Scene2D, ReinforcementScene> scenesReinf,
            IDictionary<Scene2D, TendonScene> scenesTnd,
            TypeValueBond value,
            IDRModel2D model,
            IDRDResultNonLinear result,
            double reinforcementScale,
            Matrix matrix,
            int increment,
            bool averageValue,
            bool label,
            bool onlyCheckedParts,
            PaletteType paletteType,
            out Scene2D sceneLegend)
        {
            // Assigned first so that every early return still satisfies the out parameter.
            sceneLegend = null;
            if (scenesReinf == null && scenesTnd == null) return;
            // Distinct makes a bar shown in several scenes query the result only once; the scenes
            // that show it are found again later, when elements are distributed.
            var reinforcements = scenesReinf?.SelectMany(scene => scene.Value.Reinforcements).Distinct();
            var tendons = scenesTnd?.SelectMany(scene => scene.Value.Tendons).Distinct();
            // A null collection here means its scene dictionary was null, so at least one bar
            // source is present past this check.
            if (model == null || (reinforcements == null && tendons == null)) return;
            if (result == null) return;

            List<int> incrementssForValues = result?.ResultElements1D[ElementType.Reinforcement]
                .Where(inc => result.IncrementAvailable(inc.Key)).Select(inc => inc.Key).ToList();

            if (value == TypeValueBond.Tau || value == TypeValueBond.Delta || value == TypeValueBond.TauLimTau || value == TypeValueBond.DeltaLimDelta)
            {
                // Per-scene element lists (`disP` for reinforcement, `disT` for tendons) paired
                // with flat lists of bar/value tuples; the scene lists feed the drawing call.
                IDictionary<Scene2D, IList<IFemElement1D>> disP = new Dictionary<Scene2D, IList<IFemElement1D>>();
                List<Tuple<IBaseBar2D, ResultElement1D>> valuesReincorcement = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                IDictionary<Scene2D, IList<IFemElement1D>> disT = new Dictionary<Scene2D, IList<IFemElement1D>>();
                List<Tuple<IBaseBar2D, ResultElement1D>> valuesTendon = new List<Tuple<IBaseBar2D, ResultElement1D>>() ;

                // Each scene is seeded with an empty list so the later `disP[seg.Key]` lookups
                // cannot miss a key, and a scene with no results still ends up with an entry.
                if (scenesReinf != null)
                {
                    foreach (var reinf in scenesReinf)
                    {
                        disP.Add(reinf.Key, new List<IFemElement1D>());
                    }
                }

                if (scenesTnd != null)
                {
                    foreach (var tnd in scenesTnd)
                    {
                        disT.Add(tnd.Key, new List<IFemElement1D>());
                    }
                }

                if (reinforcements != null)
                {
                    foreach (var p in reinforcements)
                    {
                        var bar = p;
                        IEnumerable<ResultElement1D> values = null;
                        // TauLimTau shares the τ query and DeltaLimDelta the δ query; only the
                        // result series differs per type, and the increment selects which load
                        // step is read.
                        switch (value)
                        {
                            case TypeValueBond.Tau:
                            case TypeValueBond.TauLimTau:
                                values = result.WTauBond(bar, increment);
                                break;
                            case TypeValueBond.Delta:
                            case TypeValueBond.DeltaLimDelta:
                                values = result.WDelta(bar, increment);
                                break;
                        }
                
                        IEnumerable<ResultElement1D> valuesFinal = null;
                        if (values != null)
                        {
                            // With `onlyCheckedParts`, null entries and unchecked elements are
                            // dropped; otherwise the sequence is used as returned.
                            valuesFinal = onlyCheckedParts ? values.Where(vv => vv != null && vv.Checked) : values;
                        }

                        if (valuesFinal != null)
                        {
                            foreach (var v in valuesFinal)
                            {
                                valuesReincorcement.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(bar, v));
                                // Example: a bar shown in scenes A and B with 3 result elements
                                // yields 3 tuples, and 3 elements are added to each of A's and B's
                                // lists.
                                var segments = scenesReinf.Where(scene => scene.Value.Reinforcements.Contains(bar));
                                foreach (var seg in segments)
                                {
                                    disP[seg.Key].Add(v.Element);
                                }
                            }
                        }
                    }
                }

                // Mirrors the reinforcement loop, using tendon scenes and `disT`.
                if (tendons != null)
                {
                    foreach (var tendon in tendons)
                    {
                        var t = tendon;

                        IEnumerable<ResultElement1D> values = null;
                        switch (value)
                        {
                            case TypeValueBond.Tau:
                            case TypeValueBond.TauLimTau:
                                values = result.WTauBond(t, increment);
                                break;
                            case TypeValueBond.Delta:
                            case TypeValueBond.DeltaLimDelta:
                                values = result.WDelta(t, increment);

                                break;
                        }

                        IEnumerable<ResultElement1D> valuesFinal = null;
                        if (values != null)
                        {
                            valuesFinal = onlyCheckedParts ? values.Where(vv => vv != null && vv.Checked) : values;
                        }
                        if (valuesFinal != null)
                        {
                            foreach (var v in valuesFinal)
                            {
                                valuesTendon.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(t, v));
                                var segments = scenesTnd.Where(scene => scene.Value.Tendons.Contains(t));
                                foreach (var seg in segments)
                                {
                                    disT[seg.Key].Add(v.Element);
                                }
                            }
                        }
                    }
                }

                // If both lists are empty, nothing is drawn and the legend stays null.
                if (valuesReincorcement.Count > 0 || valuesTendon.Count > 0)
                {
                    #region tau

                    // Chooses the value converter and the label used for display, τμ for bond
                    // stress and δμ for slip.
                    if (value == TypeValueBond.Tau || value == TypeValueBond.Delta)
                    {
                        
                        var name = "";
                        IValueConverter converter = null;
                        switch (value)
                        {
                            case TypeValueBond.Tau:
                                converter = new TauConverter();
                                name = "τμ";
                                break;
                            case TypeValueBond.Delta:
                                converter = new DeltaConverter();
                                name = "δμ";
                                break;
                        }
                        // The infinities are overwritten because CalcMinMaxValue returns its
                        // bounds through out parameters. The reinforcement and tendon ranges are
                        // computed separately, using the same palette type and value type.
                        double minP = Double.PositiveInfinity;
                        double maxP = Double.NegativeInfinity;
                        CalcMinMaxValue(paletteType,result,value,reinforcements,out minP, out maxP);
                        double minT = Double.PositiveInfinity;
                        double maxT = Double.NegativeInfinity;
                        CalcMinMaxValue(paletteType, result, value, tendons, out minT, out maxT);
                        // Merges both ranges so one colour scale covers both bar kinds. Example:
                        // reinforcement −2…5 and tendons −1…8 give −2…8.
                        double minV = Math.Min(minT, minP);
                        double maxV = Math.Max(maxT, maxP);
                        // Receives the reinforcement pairs and per-scene reinforcement elements
                        // together with the merged range, which is passed by reference. The Tau
                        // palette is used for both τ and δ, and the legend scene comes back
                        // through `sceneLegend`.
                        showValues(valuesReincorcement, 0, result, name, converter,
                            double.PositiveInfinity,
                            double.NegativeInfinity, reinforcementScale, matrix, 
                            disP, TenzorPallete.Tau, null,
                            out sceneLegend, ref minV, ref maxV
                            );
                    }

                    #endregion tau
                }

                // Reached for all four bond types once collection is done, whether or not anything
                // was drawn.
                return;
            }
            // Only TypeValueBond values outside the four handled above reach this throw.
            throw new NotSupportedException("Вывод не сделан");
            
        }

        #endregion bond
    }
}

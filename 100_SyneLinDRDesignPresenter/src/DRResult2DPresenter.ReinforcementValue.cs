/*
 * Draws strain or stress results of reinforcement nets into 2D scenes from a nonlinear design
 * result. DrawReinforcementValue matches each scene's first reinforcement to a model group marked
 * for reinforcement calculation. It takes that group's net from one of two net tables and records,
 * per scene, the net's elements and its normalized direction. It then fetches strain (Epsx) or
 * stress (Sigx) results for the combined element set and passes them to BuildResultScene with the
 * per-scene element lists. The one legend it returns is attached to every scene that found a net;
 * any other value kind returns with no legend.
 */
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry;
using CI.Math;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.Geometry2D.Contact;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using AnalysisModel.Results.Nonlinear;
using SyneLin.DRDesignCalculator.Result;
using AnalysisModel.Elements;
using CI.Common.Extensions;
using SyneLin.DRDesignPresenter.Properties;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// The ReinforcementScene values in scenes get their Legend set. For Epsx and Sigx,
        /// usedScenes must be non-null, because it receives every scene that found a net.
        /// netReinforcementResult picks the first (0) or second (1) net table; any other number
        /// finds no net for any scene.
        /// </summary>
        public static void DrawReinforcementValue(IDictionary<Scene2D, ReinforcementScene> scenes, int netReinforcementResult,
            TypeValueReinforcement value, TypeLocationResult2D location, IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment, bool label, bool onlyCheckedParts,
            PaletteType paletteType, bool drawDirections, IList<Scene2D> usedScenes, out Scene2D sceneLegend)
        {
            // Set first so that every early return leaves the out parameter null.
            sceneLegend = null;
            if(scenes == null)
                return;
            // Distinct across all scenes; used only to return early when no scene holds any
            // reinforcement.
            IEnumerable<IReinforcement2D> reinforcements = scenes.SelectMany(s => s.Value.Reinforcement).Distinct();
            if (model == null || reinforcements == null || !reinforcements.Any())
                return;
            if (result == null)
                return;

            IList<ResultElement2D> resultElements = null;
            var nodesVectors = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();

            // Pairs each group with its net parameter. Groups without the attribute, or with
            // CalculateReinforcement false, are left out, so scenes pointing to them are skipped
            // below.
            var resultModelGroups = new List<Tuple<Model2DGroup, IReinforcementNetParam>>();

            foreach (var group in model.GetGroups())
            {
                var reinforcementNetParam = group.GetAttribute<IReinforcementNetParam>();
                if (reinforcementNetParam == null)
                    continue;
                if (reinforcementNetParam.CalculateReinforcement)
                    resultModelGroups.Add(Tuple.Create(group, reinforcementNetParam));
            }

            var presentedElems = new List<IAnalysisElemBase>();
            var resultVectors = new Dictionary<Scene2D, Vector>();
            foreach (var scene in scenes)
            {
                // Only the first reinforcement of a scene decides its group and net; the scene's
                // other reinforcements play no part here.
                var reinforcement = scene.Value.Reinforcement.FirstOrDefault();
                if (reinforcement == null)
                    continue;
                // The match compares the parameter objects by reference, since == on an interface
                // type cannot be overloaded. The scene is skipped when no calculated group holds
                // that exact object.
                var modelGroup = resultModelGroups.Find(r => r.Item2 == reinforcement.GetAttribute<IReinforcementNetParam>());
                if (modelGroup == null)
                    continue;
                INetReinforcement net = null;
                // Both net tables are keyed by the parameter's hash code. The empty blocks exist
                // only so that TryGetValue fills net; a missing key leaves it null.
                if (netReinforcementResult == 0 && result.Model.NetReinforcement.TryGetValue(modelGroup.Item2.GetHashCode(), out net))
                { }
                else if (netReinforcementResult == 1 && result.Model.NetReinforcement2.TryGetValue(modelGroup.Item2.GetHashCode(), out net))
                { }

                if (net == null)
                    continue;
                // The scene's own element list, later passed to BuildResultScene so results are
                // placed per scene.
                nodesVectors.Add(scene.Key, net.ReinforcementElements
                                .Select(kvp => kvp.Value)
                                .ToList<IAnalysisElemBase>());
                // Except yields only distinct elements not yet collected, so an element shared by
                // several nets is requested from the result once.
                foreach (var elem in net.ReinforcementElements
                                        .Select(kvp => kvp.Value)
                                        .Except<IAnalysisElemBase>(presentedElems))
                    presentedElems.Add(elem);
                // Direction comes from the parameter's X and Y components; for example, (3, 4)
                // becomes (0.6, 0.8). A zero vector is kept as it is, because normalizing it would
                // divide by zero.
                Vector resultVector = new Vector(modelGroup.Item2.DirectionX, modelGroup.Item2.DirectionY);
                if (resultVector.Length > 0)
                    resultVector.Normalize();
                resultVectors.Add(scene.Key, resultVector);
            }
            string shapeType;

            // Strain branch: every scene with a net is marked as used before results are fetched.
            if (value == TypeValueReinforcement.Epsx)
            {
                foreach (var kvp in nodesVectors)
                    usedScenes.Add(kvp.Key);

                // The resource label differs between the first and second net table.
                shapeType = netReinforcementResult == 0 ? Resources.X : Resources.X_1;
                resultElements = result.GetResultEpsilonBiax(presentedElems, increment).ToList();
                // Maps each result element's Id to 1, used as a set by the location helpers. Add
                // throws if two results share an element Id.
                var hashTable = new Dictionary<int, int>();
                foreach (var element in resultElements)
                {
                    hashTable.Add(element.Element.Id, 1);
                }

                ResultElement2DNode niElement;
                ResultElement2DNode miElement;
                // The location kind selects which helper scans the results; a location not listed
                // here runs none of them.
                switch (location)
                {
                    case TypeLocationResult2D.Nodes:
                        GetMinAndMaxResultElementNode(resultElements, hashTable, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.IntegrationPoints:
                        GetMinAndMaxResultElementIntegrationPoints(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.LimitSet:
                        GetMinAndMaxResultElementLimitSet(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Elements:
                        GetMinAndMaxResultElementElements(resultElements, hashTable, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Beams:
                        GetMinAndMaxResultElementBeams(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Anchors:
                        GetMinAndMaxResultElementAnchors(resultElements, hashTable, out niElement, out miElement);
                        break;
                }

                var maxValue = double.NegativeInfinity;
                var minValue = double.PositiveInfinity;
                var converter = new StrainConverter();
                // The label text starts with "('" followed by the converter's text for the value
                // 1. The same converter object is passed in for the values.
                BuildResultScene(resultElements, result, 5, shapeType, "('" + converter.Convert(1d, typeof(string), "", null), converter, nodesVectors, matrix, minValue, maxValue, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);

                // The filtered pairs are copied into a new dictionary first, then each matched
                // scene's value receives the one shared legend.
                foreach (var scene in scenes.Where(s => nodesVectors.ContainsKey(s.Key)).ToDictionary(s => s.Key, s => s.Value))
                    scenes[scene.Key].Legend = sceneLegend;
                // Direction labels read resultVectors, which holds only the scenes that found a
                // net.
                if (drawDirections)
                    DrawReinforcementLabels(scenes, resultVectors, netReinforcementResult);
                return;
            }

            // Stress branch: the same steps as the strain branch, but with stress results,
            // StressConverter and 0 in place of 5.
            if (value == TypeValueReinforcement.Sigx)
            {
                foreach (var k in nodesVectors)
                    usedScenes.Add(k.Key);

                shapeType = netReinforcementResult == 0 ? Resources.X : Resources.X_1;
                // Requested for the combined, de-duplicated element set of all matched nets at the
                // given increment.
                resultElements = result.GetSigmaBiax(presentedElems, increment).ToList();

                var hashTable = new Dictionary<int, int>();
                foreach (var element in resultElements)
                {
                    hashTable.Add(element.Element.Id, 1);
                }
                ResultElement2DNode niElement;
                ResultElement2DNode miElement;
                switch (location)
                {
                    case TypeLocationResult2D.Nodes:
                        GetMinAndMaxResultElementNode(resultElements, hashTable, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.IntegrationPoints:
                        GetMinAndMaxResultElementIntegrationPoints(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.LimitSet:
                        GetMinAndMaxResultElementLimitSet(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Elements:
                        GetMinAndMaxResultElementElements(resultElements, hashTable, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Beams:
                        GetMinAndMaxResultElementBeams(resultElements, out niElement, out miElement);
                        break;

                    case TypeLocationResult2D.Anchors:
                        GetMinAndMaxResultElementAnchors(resultElements, hashTable, out niElement, out miElement);
                        break;
                }

                var maxValue = double.NegativeInfinity;
                var minValue = double.PositiveInfinity;
                var converter = new StressConverter();

                BuildResultScene(resultElements, result, 0, shapeType, "('" + converter.Convert(1d, typeof(string), "", null), converter, nodesVectors, matrix, minValue, maxValue, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);

                // Scenes without a net keep whatever legend they had before.
                foreach (var scene in scenes.Where(s => nodesVectors.ContainsKey(s.Key)).ToDictionary(s => s.Key, s => s.Value))
                    scenes[scene.Key].Legend = sceneLegend;
                if (drawDirections)
                    DrawReinforcementLabels(scenes, resultVectors, netReinforcementResult);
                return;
            }
            // Reached for any value other than Epsx or Sigx. Nothing is drawn or added to
            // usedScenes, and the legend stays null.
            sceneLegend = null;
        }
    }
}

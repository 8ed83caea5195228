/*
 * Builds scene arrows for the axial force at each fastener, each tagged with its check result.
 * Each run first removes the items the caller's cache list holds from the last run. It then
 * selects every analysis member, reads force results from the FEM provider and takes the end force
 * of each member. Forces above the threshold become LoadInPointVM items, labelled as bolt or
 * anchor. The settings object must be filled before the provider reads results.
 * MaxValueForPresentation in the shared setup is reset and then raised to the largest force added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Model;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnection;
using PrideZa.ConnectionBasicTypes;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Computing bold forces
    /// </summary>
    internal class AddBoldForces : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AddBoldForces()
        {
        }

        /// <summary>
        /// Compute bold forces and add them to target
        /// </summary>
        /// <param name="source"></param>
        /// <param name="setup"></param>
        /// <param name="target"></param>
        /// <param name="cache"></param>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // The cache list lives with the caller between calls, so removing its items from
            // target first stops each run from stacking a second set of arrows; afterwards it
            // holds only this run's items.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            // Check results may be null; ReadCheckResultForBolt then yields null for every key,
            // and the arrows carry no unity check.
            var checkResults = source.GetCheckResultsDataSaved(setup.CheckSetup);

            var connectionModel = source.ConnectionOperations.ConnectionModel;
            // Anchor fasteners keyed by UniqueId; a result key found here gets the anchor label
            // instead of the bolt label.
            IDictionary<int, IConnector> anchors = this.Anchors(connectionModel);

            // The selection is emptied and refilled with every member built from the analysis
            // model, so the results read below cover all of them.
            source.ResultsData.ResultsSettings.SelectionItemList.ClearUI(true);
            var analysisModel = source.AnalysisModel;
            var members = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CreateMembersFromAm(analysisModel);

            foreach (var member in members)
            {
                source.ResultsData.ResultsSettings.SelectionItemList.AddItemToSelectionUI(member.Value);
            }

            source.ResultsData.ResultsSettings.TypeResults = GALVENO.Results.TypeResults.FORCE;
            // The provider is asked for force results with a null first argument; when it returns
            // null, no arrows are added in this run.
            IFemResultsProvider resultsProvider = source.ResultManagerFEM.GetResultProvider(null, GALVENO.Results.TypeResults.FORCE);

            // Values are cleared before the provider check, so with no provider the results data
            // stays empty while the old arrows are already gone.
            source.ResultsData.ClearValues();
            if (resultsProvider != null)
            {
                // The provider gets the settings holding the FORCE type and the member selection
                // set just above; reading before this would use other settings.
                resultsProvider.ResultsSettings = source.ResultsData.ResultsSettings;
                resultsProvider.ClearTemporaryResultsInProvider();
                resultsProvider.ReadResultsConnection(source.ResultsData.ResultsSettings, source.AnalysisModel, source.ResultManagerFEM);
                // Extremes are prepared only after the read, from the values it just loaded.
                source.ResultsData.PrepareExtremes();
                // Reset so it ends as the largest absolute Fx of this run: forces 25, -40 and 8
                // give 40, since 8 is filtered out.
                setup.ConnectionPresentSetup.MaxValueForPresentation = 0;

                IDictionary<int, IList<float[]>> beamResults = new Dictionary<int, IList<float[]>>();
                // BeamEndForces fills beamResults keyed like members; only the first array of each
                // list is used, and only its first component becomes Fx.
                ResultsBeamDataCreator.BeamEndForces(source.AnalysisModel, members, source.ResultsData, resultsProvider, beamResults);
                foreach (var res in beamResults)
                {
                    // Only an absolute first component above 10 continues: -12 passes, while 10
                    // and 8 are skipped.
                    float[] forces = res.Value[0];

                    // Filter only forces. Moments are excluded.. and neglected forces.
                    if (Math.Abs(forces[0]) > 10)
                    {
                        var member = members[res.Key];
                        var loadInPoint = new LoadInPoint();
                        loadInPoint.ImpulsDataGroup = 1;
                        loadInPoint.Fx = forces[0];

                        // The member's LCS at position 0 supplies both the arrow's origin and its
                        // axes.
                        Matrix44 beamLCS = member.GetLcsOnPosition(0) as Matrix44;

                        if (setup.ConnectionPresentSetup.MaxValueForPresentation < Math.Abs(loadInPoint.Fx))
                        {
                            setup.ConnectionPresentSetup.MaxValueForPresentation = Math.Abs(loadInPoint.Fx);
                        }

                        // The arrow's coordinate system is built from the axes after this rotation
                        // by pi about the LCS's own Z axis, not from the member's unrotated axes.
                        beamLCS.Rotate(Math.PI, beamLCS.AxisZ);

                        Point3D geom = new Point3D(beamLCS.Origin);
                        loadInPoint.Geometry = geom;
                        loadInPoint.Id = res.Key;

                        // label for leader text is from lcs of the load point
                        string label = string.Format("{0}{1}", ConnectionBasicConstants.BoltLabel, ConnectionModelTools.MaskNodeId(res.Key));
                        if (anchors.ContainsKey(res.Key))
                        {
                            label = string.Format("{0}{1}", ConnectionBasicConstants.AnchorLabel, ConnectionModelTools.MaskNodeId(res.Key));
                        }

                        LoadInPointVM loadInPointVM = new LoadInPointVM(loadInPoint, new CoordSystemByVector(beamLCS.AxisX, beamLCS.AxisY, beamLCS.AxisZ), label);
                        loadInPointVM.DisplayLoadLabel = true;
                        // Null when no check table holds this key, as well as when the check
                        // results themselves are null.
                        loadInPointVM.MaxUnitCheck = this.ReadCheckResultForBolt(res.Key, checkResults);

                        target.AddDataElement(loadInPointVM);
                        // Cached so the next run can remove it.
                        cache.Add(loadInPointVM);
                    }
                }
            }
        }

        /// <summary>
        /// Read check result for UC cover
        /// </summary>
        /// <param name="key"></param>
        /// <param name="checkResults"></param>
        /// <returns></returns>
        private double? ReadCheckResultForBolt(int key, CheckResultsData checkResults)
        {
            if (checkResults == null)
            {
                return null;
            }

            BoltCheckResData boltInfo;
            // Tables are tried in order: Bolts, PreBolts, timber bolts, anchors, then anchors in
            // compression; the first table holding the key decides the result.
            if (checkResults.Bolts.TryGetValue(key, out boltInfo))
            {
                // A failed CheckStatus reports 1.0 instead of the stored value: MaxUnityCheck 0.7
                // with status false returns 1.0.
                return boltInfo.CheckStatus ? boltInfo.MaxUnityCheck : 1.0;
            }

            if (checkResults.PreBolts.TryGetValue(key, out boltInfo))
            {
                return boltInfo.CheckStatus ? boltInfo.MaxUnityCheck : 1.0;
            }

            BoltCheckResDataTimber timberInfo;
            if (checkResults.BoltCheckResDataTimbers.TryGetValue(key, out timberInfo))
            {
                return timberInfo.CheckStatus ? timberInfo.MaxUnityCheck : 1.0;
            }

            if (checkResults.BoltsAnchor.TryGetValue(key, out boltInfo))
            {
                return boltInfo.CheckStatus ? boltInfo.MaxUnityCheck : 1.0;
            }

            if (checkResults.BoltsAnchorCompression.TryGetValue(key, out boltInfo))
            {
                return boltInfo.CheckStatus ? boltInfo.MaxUnityCheck : 1.0;
            }

            // The key is in none of the five tables.
            return null;
        }

        /// <summary>
        /// Dictionary of anchors for check for bold IDs.
        /// </summary>
        /// <param name="model">Connection model.</param>
        /// <returns></returns>
        private IDictionary<int, IConnector> Anchors(IConnectionModel model)
        {
            IDictionary<int, IConnector> boltResults = new Dictionary<int, IConnector>();
            // Only anchor grids contribute, so bolt grid fasteners never get the anchor label.
            foreach (var contact in model.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                foreach (var fastener in contact.Fasteners)
                {
                    // Dictionary.Add throws if two anchors share a UniqueId.
                    boltResults.Add(fastener.UniqueId, fastener);
                }
            }

            return boltResults;
        }
    }
}

/*
 * Client-side data access layer for a connection editor that forwards each request to an
 * IConnectionEditor behind a service pipe and returns results through callbacks instead of return
 * values. Most queries go through myService.Invoke with the operation name as a string, an
 * argument array of wrapper parameters such as BoolParam, IntParam or GuidParam, and a typed reply
 * that the lambda unwraps, turning a null reply into false, 0 or null. Scene, chart, gallery,
 * template and property requests instead resolve the editor interface and call it directly inside
 * the lambda. The only state kept here is the connection data contract cached by ReadData, exposed
 * through Data and sent back by SaveData, so ReadData must succeed before SaveData has anything to
 * send. Cost currency and cost visibility are read locally from the data provider without any call
 * to the editor.
 */
#pragma warning disable 1591
namespace ConModeler.ConnectionPlugIn
{
   using SyneLin.Common;
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Windows;
   using ConModeler.ConnectionPlugIn.Service.Scene3D;
   using ConModeler.ConnectionPlugIn.DataContract;
   using CI.Geometry2D.Polygons;
   using SyneLin.Common.Parameters;
   using PrideZa.Diagnostics;
   using Service.Helpers;
   // using static Editor.StandaloneWindow.ChartDAL; (a chart window's class in no file, of which the file uses nothing)
   using System.ComponentModel;
   using CI.SceneDrw2D;
   using SyneLin.Connections;
   using SyneLin.Common.Data;
   using SyneLin.WsLib;
   using SyneLin.WsLibCssService;
   using PrideZa.SolutionProposer;
   using SyneLin.Connections.Data.PlateEditor;

    /// <summary>
    /// Implementation of the interface <see cref="IConnectionEditorDAL"/>.
    /// </summary>
    public class ConnectionEditorDAL : DalWsDataRecorder<IConnectionEditor, TypeTable>, IConnectionEditorDAL
    {
      private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.editor", LoggerCreationOptions.UseLegacyCategories);
      private ConnectionDataContract myActualData;

      /// <summary>
      /// The pipe given here is the channel that every method below reaches the editor through, as
      /// myService from the base class; the second base argument is left null.
      /// </summary>
      public ConnectionEditorDAL(SyneLin.Common.IWsPipe service) : base(service, null)
      {
      }

      /// <summary>
      /// Asks the editor whether the analysis results for this drawing setup show a singularity; a
      /// null reply is reported as false, so the caller cannot tell a missing answer from a
      /// negative one.
      /// </summary>
      public void AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup, Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "AnalysisResultsSingularity", new object[] { drawingSetup }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Reports whether results for the drawing setup are ready; like the other Boolean queries it
      /// treats a null BoolParam as false, so a caller waiting for true keeps waiting when the call
      /// yields nothing.
      /// </summary>
      public void AnalysisResultsReady(ConnectionDrawingSetup drawingSetup, Action<bool> callback)
      {
         this.myService.Invoke<IConnectionEditor, BoolParam>(null, "AnalysisResultsReady", new object[] { drawingSetup }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Same pattern as AnalysisResultsReady, asked about buckling results for the given setup.
      /// </summary>
      public void BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup, Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "BucklingAnalysisResultsReady", new object[] { drawingSetup }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// The silent flag is wrapped in a BoolParam because the pipe carries parameter objects
      /// rather than bare values; the Boolean reply reaches the callback, with null read as false.
      /// </summary>
      public void PlasticAnalysis(bool silent, Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "PlasticAnalysis", new object[] { new BoolParam() { Value = silent } }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Arguments are positional, so the wrapped flag must stay first and the drawing setup second
      /// to match the remote operation.
      /// </summary>
      public void StabilityAnalysis(bool silent, ConnectionDrawingSetup drawSetup, Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "StabilityAnalysis", new object[] { new BoolParam() { Value = silent }, drawSetup }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Takes no arguments, so the answer depends only on the editor's side; null again maps to
      /// false.
      /// </summary>
      public void GetIsDataBp(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "GetIsDataBp", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Capability query with an empty argument array; a null reply means false, which also reads
      /// as not available.
      /// </summary>
      public void GetBucklingAvailable(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "GetBucklingAvailable", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      public void CheckBasicModuleAvailable(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "CheckBasicModuleAvailable", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      public void GetDetailing(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "GetDetailing", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Integer queries follow the same shape as the Boolean ones: a null IntParam reaches the
      /// callback as 0, which the caller cannot tell apart from a real 0 answer.
      /// </summary>
      public void GetConeBreakout(Action<int> callback)
      {
         myService.Invoke<IConnectionEditor, IntParam>(null, "GetConeBreakout", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }

      /// <summary>
      /// Boolean query without arguments; a null reply reports false.
      /// </summary>
      public void AreAnchorsStraight(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "AreAnchorsStraight", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      public void AreAllBoltsShearTypesInteraction(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "AreAllBoltsShearTypesInteraction", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }
      public void AreStandoffAnchors(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "AreStandoffAnchors", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Integer query; a null reply gives 0.
      /// </summary>
      public void GetWeldEval(Action<int> callback)
      {
         myService.Invoke<IConnectionEditor, IntParam>(null, "GetWeldEval", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }

      public void IsBoltShearAvailable(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "IsBoltShearAvailable", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Integer query; a null reply gives 0, which a caller using this as a count would read as no
      /// shear planes.
      /// </summary>
      public void MaxNumShearPlanes(Action<int> callback)
      {
         myService.Invoke<IConnectionEditor, IntParam>(null, "MaxNumShearPlanes", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }

      public void GetCapacityDesignPropertyBeam(Action<int> callback)
      {
         myService.Invoke<IConnectionEditor, IntParam>(null, "GetCapacityDesignPropertyBeam", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }


      /// <summary>
      /// The reply is a DoubleParam; a null reply is passed on as 0, converted to 0.0.
      /// </summary>
      public void GetCapacityDesignPropertyMy(Action<double> callback)
      {
         myService.Invoke<IConnectionEditor, DoubleParam>(null, "GetCapacityDesignPropertyMy", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }

      /// <summary>
      /// The beam IDs arrive as a raw byte array inside an ObjectParam rather than as a typed list,
      /// and are turned back into ints here.
      /// </summary>
      public void GetCapacityDesignBeams(Action<IList<int>> callback)
      {
         myService.Invoke<IConnectionEditor, ObjectParam>(null, "GetCapacityDesignBeams", new object[] { }, (retParams) =>
         {
            int[] ret = null;
            // The as cast yields null for a null reply or any value that is not a byte array, so
            // ret stays null and the callback may receive null instead of an empty list.
            var bytes = retParams?.Value as byte[];
            if (bytes != null)
            {
               // Every 4 bytes make one 32-bit int, so a 12-byte reply gives an array of 3
               // elements.
               ret = new int[bytes.Length / 4];
               // BlockCopy counts in bytes, not elements, so the whole byte length is copied; the
               // ints take the machine's byte order, e.g. bytes 01 00 00 00 become 1 on a
               // little-endian machine.
               Buffer.BlockCopy(bytes, 0, ret, 0, bytes.Length);
            }
            callback?.Invoke(ret);
         });
      }

      public void GetIsDataBt(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "GetIsDataBt", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      public void GetIsDataBf(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "GetIsDataBf", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// The connection ID is wrapped in a GuidParam; the response object is passed on unchanged
      /// and may be null.
      /// </summary>
      public void CopyLoadsToConnection(Guid connId, Action<CopyLoadsResponse> callback)
      {
         myService.Invoke<IConnectionEditor, CopyLoadsResponse>(null, "CopyLoadsToConnection", new object[] { new GuidParam() { Value = connId } }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// The editor's reply is keyed by IntParam wrappers; the handler rebuilds it keyed by plain
      /// ints so callers need not know the wrapper type.
      /// </summary>
      public void TestConnectionTopologyInternal(Guid connIdInternal, Action<Dictionary<int, BeamLoadsImportMappingData>> callback)
      {
         myService.Invoke<IConnectionEditor, Dictionary<IntParam, BeamLoadsImportMappingData>>(null, "TestConnectionTopologyInternal", new object[] { new GuidParam() { Value = connIdInternal } }, (retParams) =>
         {
            // A missing reply or a missing callback skips the conversion; the callback, if any,
            // then gets null rather than an empty dictionary.
            if (callback != null && retParams != null)
            {
               var retDict = new Dictionary<int, BeamLoadsImportMappingData>();
               foreach (var item in retParams)
               {
                  // Dictionary.Add needs distinct keys, so two wrapper keys carrying the same
                  // number would throw inside the reply handler.
                  retDict.Add(item.Key.Value, item.Value);
               }
               callback.Invoke(retDict);
            }
            else
            {
               callback?.Invoke(null);
            }
         });
      }

      /// <summary>
      /// Same conversion as the internal variant, but the editor is given a connection file and an
      /// external connection ID; the file path goes first, as a StringParam.
      /// </summary>
      public void TestConnectionTopology(string connectionFile, Guid connIdExternal, Action<Dictionary<int, BeamLoadsImportMappingData>> callback)
      {
         myService.Invoke<IConnectionEditor, Dictionary<IntParam, BeamLoadsImportMappingData>>(null, "TestConnectionTopology", new object[] { new StringParam() { Value = connectionFile }, new GuidParam() { Value = connIdExternal } }, (retParams) =>
         {
            if (callback != null && retParams != null)
            {
               var retDict = new Dictionary<int, BeamLoadsImportMappingData>();
               foreach (var item in retParams)
               {
                  retDict.Add(item.Key.Value, item.Value);
               }
               callback.Invoke(retDict);
            }
            else
            {
               callback?.Invoke(null);
            }
         });
      }

      /// <summary>
      /// The list of internal forces is passed through as the editor returns it, null included.
      /// </summary>
      public void CalcResistances(Action<List<InternalForcesData>> callback)
      {
         myService.Invoke<IConnectionEditor, List<InternalForcesData>>(null, "CalcResistances", new object[] { }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// The input list is sent as a single argument and one combined InternalForcesData comes
      /// back.
      /// </summary>
      public void CalcLoadBalance(List<InternalForcesData> input, Action<InternalForcesData> callback)
      {
         myService.Invoke<IConnectionEditor, InternalForcesData>(null, "CalcLoadBalance", new object[] { input }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// The operation ID is wrapped in an IntParam and the editor replies with a beam ID.
      /// </summary>
      public void BeamByOperationId(int beamOperationId, Action<int> callback)
      {
         myService.Invoke<IConnectionEditor, IntParam>(null, "BeamByOperationId", new object[] { new IntParam() { Value = beamOperationId } }, (retParams) =>
         {
            // Like the other int queries, a null reply maps to 0.
            callback?.Invoke(retParams != null ? retParams.Value : 0);
         });
      }

      /// <summary>
      /// Returns the wrapper itself rather than its Value, so the caller must handle a null reply;
      /// beamId and isBegin are sent in that order.
      /// </summary>
      public void CalcForcesPosition(int beamId, bool isBegin, Action<DoubleParam> callback)
      {
         myService.Invoke<IConnectionEditor, DoubleParam>(null, "CalcForcesPosition", new object[] { new IntParam() { Value = beamId }, new BoolParam() { Value = isBegin } }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Fetches the whole connection data contract and caches it for Data and SaveData.
      /// </summary>
      public void ReadData(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, ConnectionDataContract>(null, "ReadData", new object[] { }, (retParams) =>
         {
            bool ret = false;
            // A null reply keeps the previously cached contract and reports false, so Data may
            // still show older content after a failed read.
            if (retParams != null)
            {
               this.myActualData = retParams;
               ret = true;
            }
            if (callback != null)
            {
               callback(ret);
            }
         });
      }

      /// <summary>
      /// Sends the contract cached by the last successful ReadData; before any such read,
      /// myActualData is still null and null is what gets sent.
      /// </summary>
      public void SaveData(Action<bool> callback)
      {
         myService.Invoke<IConnectionEditor, BoolParam>(null, "SaveData", new object[] { this.myActualData }, (retParams) =>
         {
            // A missing reply is reported as false.
            callback?.Invoke(retParams != null ? retParams.Value : false);
         });
      }

      /// <summary>
      /// Check results for the setup are passed through unchanged.
      /// </summary>
      public void GetCheckResultsData(CheckSetupData setup, Action<CheckResultsData> callback)
      {
         myService.Invoke<IConnectionEditor, CheckResultsData>(null, "GetCheckResultsData", new object[] { setup }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Sends the earlier results and the setup in that order and passes the editor's reply on
      /// unchanged.
      /// </summary>
      public void GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup, Action<CheckResultsData> callback)
      {
        myService.Invoke<IConnectionEditor, CheckResultsData>(null, "GetCheckResultsDataBuckling", new object[] { resData, setup }, (retParams) =>
        {
          callback?.Invoke(retParams);
        });
      }

      /// <summary>
      /// Same as GetCheckResultsData, asking for the nonconformity variant of the results.
      /// </summary>
      public void GetCheckResultsDataNonconformity(CheckSetupData setup, Action<CheckResultsData> callback)
      {
        myService.Invoke<IConnectionEditor, CheckResultsData>(null, "GetCheckResultsDataNonconformity", new object[] { setup }, (retParams) =>
        {
          callback?.Invoke(retParams);
        });
      }

      /// <summary>
      /// Unlike the Invoke calls, ResolveInterface hands over the editor object itself, so the call
      /// inside is a direct method call with no name string or parameter wrappers.
      /// </summary>
      public void AssignViewportToController(CI.GraphicModel.IViewport viewport)
      {
         this.myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.AssignViewportToController(viewport);
         });
      }

      /// <summary>
      /// Hands the editor's clipping box service straight to the callback.
      /// </summary>
      public void GetClippingBoxService(CI.GraphicModel.IViewport viewport, Action<IClippingBoxService> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            callback(i.GetClippingBoxService());
         });
      }

      /// <summary>
      /// Asks the editor to rebuild the scene geometry with the extra presentation data and drawing
      /// setup; nothing is returned.
      /// </summary>
      public void SceneRegenerateGeometry(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneRegenerateGeometry(addData, drawingSetup);
         });
      }

      /// <summary>
      /// Same as SceneRegenerateGeometry, rebuilding the load presentation.
      /// </summary>
      public void SceneRegenerateLoads(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneRegenerateLoads(addData, drawingSetup);
         });
      }

      /// <summary>
      /// Rebuilds the design presentation, which also takes the check setup.
      /// </summary>
      public void SceneRegenerateDesign(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneRegenerateDesign(addData, drawingSetup, checkSetup);
         });
      }

      /// <summary>
      /// The callback runs only after SceneClean returns, so the caller can rely on the viewport
      /// being cleared when it is notified.
      /// </summary>
      public void SceneClean(CI.GraphicModel.IViewport viewport, Action callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneClean(viewport);
            callback?.Invoke();
         });
      }

      /// <summary>
      /// Rebuilds the check presentation from the check setup and drawing setup; no callback is
      /// offered.
      /// </summary>
      public void SceneRegenerateCheck(CheckSetupData setup, ConnectionDrawingSetup drawingSetup)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneRegenerateCheck(setup, drawingSetup);
         });
      }

      /// <summary>
      /// Sets the view of the given viewport according to the drawing setup.
      /// </summary>
      public void SceneSetView(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SceneSetView(viewport, drawingSetup);
         });
      }

      /// <summary>
      /// Notifies the editor of a change and passes the nonconformity issues it returns to the
      /// callback.
      /// </summary>
      public void ItemChanged(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<GALVENO.Services.NonConformity.INonConformityIssues> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            var ret = i.ItemChanged(viewport, drawingSetup);
            callback?.Invoke(ret);
         });
      }

        /// <summary>
        /// Same flow as ItemChanged, using the editor's ItemDataChanged notification.
        /// </summary>
        public void ItemDataChanged(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<GALVENO.Services.NonConformity.INonConformityIssues> callback)
        {
            myService.ResolveInterface<IConnectionEditor>((i) =>
            {
                var ret = i.ItemDataChanged(viewport, drawingSetup);
                callback?.Invoke(ret);
            });
        }

      /// <summary>
      /// Same flow again, using ActualItemDataChanged; each of these three returns the editor's
      /// issue list unchanged.
      /// </summary>
      public void ActualItemDataChanged(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<GALVENO.Services.NonConformity.INonConformityIssues>callback)
        {
            myService.ResolveInterface<IConnectionEditor>((i) =>
            {
                var ret = i.ActualItemDataChanged(viewport, drawingSetup);
                callback?.Invoke(ret);
            });
        }

      /// <summary>
      /// Passes the palette settings to the editor; no result or callback.
      /// </summary>
      public void SetPaletteSetting(PaletteSettingData palette)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.SetPaletteSetting(palette);
         });
      }

      /// <summary>
      /// Builds a 2D legend scene from the drawing setup, check setup and results, and hands it to
      /// the callback.
      /// </summary>
      public void LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData, Action<Scene2D> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            Scene2D ret = i.LegendScene(drawingSetup, setup, checkResultsData);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Here the first parameter is a CheckSetupData even though it is named drawingSetup; the
      /// common drawing setup is the second argument.
      /// </summary>
      public void CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<Scene2D> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            Scene2D ret = i.CheckResultsScene(drawingSetup, commonDrawSetup, checkResultsData);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Builds the stiffness chart model from the same three inputs as CheckResultsScene.
      /// </summary>
      public void StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<SyneLin.Controls.CartesianChart.Model.CartesianChartModel> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            SyneLin.Controls.CartesianChart.Model.CartesianChartModel ret = i.StiffnessChartModel(drawingSetup, commonDrawSetup, checkResultsData);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Builds the total capacity chart model from the same three inputs.
      /// </summary>
      public void TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<SyneLin.Controls.CartesianChart.Model.CartesianChartModel> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            SyneLin.Controls.CartesianChart.Model.CartesianChartModel ret = i.TotalCapacityChartModel(drawingSetup, commonDrawSetup, checkResultsData);
            callback?.Invoke(ret);
         });
      }
        /// <summary>
        /// Builds the detailed 2D scene from the drawing setup alone.
        /// </summary>
        public void DetailedScene(ConnectionDrawingSetup drawingSetup, Action<Scene2D> callback)
        {
            myService.ResolveInterface<IConnectionEditor>((i) =>
            {
                Scene2D ret = i.DetailedScene(drawingSetup);
                callback?.Invoke(ret);
            });
        }

      /// <summary>
      /// withOperation is always true here; the tuple's element names differ from the callback's
      /// (id, content), but tuple conversion is positional, so fileName becomes id and binData
      /// becomes content.
      /// </summary>
      public void CreateConnectionBrowserTemplate(CI.GraphicModel.IViewport viewport, Action<(string id, byte[] content)> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            (string fileName, byte[] binData) ret = i.CreateConnectionBrowserTemplate(viewport, withOperation: true);

            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// The format travels as a StringParam; a null reply gives a null string to the callback.
      /// </summary>
      public void ExportToIOM(string format, Action<string> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            SyneLin.WsLib.StringParam ret = i.ExportToIOM(new SyneLin.WsLib.StringParam() { Value = format });

            callback?.Invoke(ret?.Value);
         });
      }

      /// <summary>
      /// Same as ExportToIOM, calling the editor's model export.
      /// </summary>
      public void ExportToIOMModel(string format, Action<string> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            SyneLin.WsLib.StringParam ret = i.ExportToIOMModel(new SyneLin.WsLib.StringParam() { Value = format });

            callback?.Invoke(ret?.Value);
         });
      }

      /// <summary>
      /// The selected template comes back as a StringParam; a null reply gives null.
      /// </summary>
      public void SelectTemplate(Action<string> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            SyneLin.WsLib.StringParam ret = i.SelectTemplate();

            callback?.Invoke(ret?.Value);
         });
      }

      /// <summary>
      /// The template string is passed directly, without a wrapper, since this is a direct
      /// interface call.
      /// </summary>
      public void GetOperationIdentsFromTemplate(string template, Action<List<string>> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((IConnectionEditor i) =>
         {
            List<string> ret = i.GetOperationIdentsFromTemplate(template);

            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// The callback runs after the picture has been added, so the caller may open or refresh the
      /// gallery then.
      /// </summary>
      public void AddPictureIntoGallery(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup, Action callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.AddPictureIntoGallery(viewport, drawingSetup, checkSetup);
            callback?.Invoke();
         });
      }

      /// <summary>
      /// Same as AddPictureIntoGallery, for a 2D picture that needs no viewport.
      /// </summary>
      public void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup, Action callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.Add2DPictureIntoGallery(drawingSetup, checkSetup);
            callback?.Invoke();
         });
      }

      /// <summary>
      /// Fire-and-forget request to open the gallery; no callback.
      /// </summary>
      public void OpenGallery()
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.OpenGallery();
         });
      }

      /// <summary>
      /// Fire-and-forget request to open the template manager.
      /// </summary>
      public void OpenTemplateManager()
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.OpenTemplateManager();
         });
      }

      /// <summary>
      /// The filter is passed straight to the editor, which returns the typology.
      /// </summary>
      public void GetConTypology(IEnumerable<int> filter, Action<PrideZa.ConDesignProposer.Common.ConTypology> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            PrideZa.ConDesignProposer.Common.ConTypology ret = i.GetConTypology(filter);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Returns the operation identifiers the editor derives from the design item and typology.
      /// </summary>
      public void GetOpIdentsFromConDesignItem(PrideZa.ConDesignProposer.Common.IConDesignItem designItem, PrideZa.ConDesignProposer.Common.ConTypology typology, Action<List<string>> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            List<string> ret = i.GetOpIdentsFromConDesignItem(designItem, typology);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// The entity is passed as object; the editor returns its properties.
      /// </summary>
      public void GetCMEntityProperties(object entity, Action<CMEntityInfo> callback)
      {
         this.myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            CMEntityInfo ret = i.GetCMEntityProperties(entity);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Batch form of GetCMEntityProperties over a sequence of model items.
      /// </summary>
      public void GetCMEntityPropertiesList(IEnumerable<CI.DataModel.IModelItem> entity, Action<IEnumerable<CMEntityInfo>> callback)
      {
         this.myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            IEnumerable<CMEntityInfo> ret = i.GetCMEntityPropertiesList(entity);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Turns selection commands into the model items they refer to.
      /// </summary>
      public void ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection, Action<IEnumerable<CI.DataModel.IModelItem>> callback)
      {
         this.myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            var ret = i.ParseSelectionList(selection);
            callback?.Invoke(ret);
         });
      }

      /// <summary>
      /// Tells the editor to commit; no result is returned.
      /// </summary>
      public void Commit()
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            i.Commit();
         });
      }

      public void RaiseChangeData(IEnumerable<string> changedProperties, Action callback)
      {
         callback?.Invoke();
      }

        /// <summary>
        /// Uses the Invoke overload without a reply type, so the callback takes no arguments and
        /// only signals that the call returned.
        /// </summary>
        public void RaiseConnectionDeleted(Guid connId, Action callback)
        {
            myService.Invoke<IConnectionEditor>(null, "RaiseConnectionDeleted", new object[] { new GuidParam() { Value = connId } }, () =>
            {
                callback?.Invoke();
            });
        }

      /// <summary>
      /// The fastener data is sent as-is and the bolt assembly data reply is passed on unchanged.
      /// </summary>
      public void GetBoltAssemblyData(FastenerMprlData mprlId, Action<SyneLin.WsLibCssService.BoltAssemblyData> callback)
      {
         myService.Invoke<IConnectionEditor, SyneLin.WsLibCssService.BoltAssemblyData>(null, "GetBoltAssemblyData", new object[] { mprlId }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Same pattern, returning the material data for the fastener.
      /// </summary>
      public void ExtractMaterialMprlData(FastenerMprlData mprlId, Action<MaterialMprlData> callback)
      {
         myService.Invoke<IConnectionEditor, MaterialMprlData>(null, "ExtractMaterialMprlData", new object[] { mprlId }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Returns the contract cached by ReadData, or null before the first successful read; no call
      /// to the editor is made.
      /// </summary>
      public ConnectionDataContract Data { get { return this.myActualData; } }

      /// <summary>
      /// The remote operation name is PlateEditorReadOnly, without the Data suffix; the part type
      /// enum is sent as its int value in an IntParam.
      /// </summary>
      public void PlateEditorReadOnlyData(int operationId, PartType partType, Action<PlateEditorReadOnlyData> callback)
      {
         myService.Invoke<IConnectionEditor, PlateEditorReadOnlyData>(null, "PlateEditorReadOnly", new object[] { new SyneLin.WsLib.IntParam() { Value = operationId }, new SyneLin.WsLib.IntParam() { Value = (int)partType } }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// The anchors go with the operation ID and part type, in that order, and the editor's
      /// AnchoringEditorData2 reply is passed on.
      /// </summary>
      public void PlateEditorTransformAnchorsToPlateLCS(int operationId, PartType partType, AnchoringEditorData2 anchors, Action<AnchoringEditorData2> callback)
      {
         myService.Invoke<IConnectionEditor, AnchoringEditorData2>(null, "PlateEditorTransformAnchorsToPlateLCS", new object[] { new SyneLin.WsLib.IntParam() { Value = operationId }, new SyneLin.WsLib.IntParam() { Value = (int)partType }, anchors }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Same arguments and order as PlateEditorTransformAnchorsToPlateLCS, for the opposite
      /// transformation.
      /// </summary>
      public void PlateEditorTransformAnchorsToGridLCS(int operationId, PartType partType, AnchoringEditorData2 anchors, Action<AnchoringEditorData2> callback)
      {
         myService.Invoke<IConnectionEditor, AnchoringEditorData2>(null, "PlateEditorTransformAnchorsToGridLCS", new object[] { new SyneLin.WsLib.IntParam() { Value = operationId }, new SyneLin.WsLib.IntParam() { Value = (int)partType }, anchors }, (retParams) =>
         {
            callback?.Invoke(retParams);
         });
      }

      /// <summary>
      /// Project information arrives as a list of string pairs from a direct editor call.
      /// </summary>
      public void GetProjectInfo(Action<List<Tuple<string, string>>> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            callback?.Invoke(i.GetProjectInfo());
         });
      }

      /// <summary>
      /// Only the Value of the editor's reply reaches the callback, as an unsigned 64-bit code.
      /// </summary>
      internal void GetTopologyCode(TopologyConnection topology, Action<ulong> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            callback(connEditor.GetTopologyCode(topology).Value);
         });
      }

      /// <summary>
      /// Asks the editor to create a thumbnail; no callback.
      /// </summary>
      public void CreateThumbnail()
      {
         myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            connEditor.CreateThumbnail();
         });
      }

      /// <summary>
      /// The callback runs after the editor has deleted the thumbnail for the given connection.
      /// </summary>
      public void DeleteThumbnail(Guid connId, Action callback)
      {
         myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            connEditor.DeleteThumbnail(connId);
            callback?.Invoke();
         });
      }

        /// <summary>
        /// The connected member ID goes first and the main member second; the relations object is
        /// passed on unchanged.
        /// </summary>
        public void GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember, Action<RelationsBetweenBeams> callback)
        {
            myService.ResolveInterface<IConnectionEditor>((connEditor) =>
            {
                RelationsBetweenBeams retVal = connEditor.GetRelationsBetweenTwoMembers(connectedMemberID, mainMember);
                callback?.Invoke(retVal);
            });
        }

      /// <summary>
      /// Reads the editor's ActualConnection property rather than calling a method.
      /// </summary>
      public void GetConnectionEditorItem(Action<IConnEditorItem> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((i) =>
         {
            IConnEditorItem conn = i.ActualConnection;
            callback?.Invoke(conn);
         });
      }

      /// <summary>
      /// Gives the callback the rounded total cost and the estimation's log message as a pair.
      /// </summary>
      public void GetTotalCostEstimation(Action<Tuple<double, string>> callback)
      {
         myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            double castIncome = 0;
            var castIncomeMessage = string.Empty;
            // A null estimation leaves the defaults, so the callback gets 0 and an empty message.
            var estimation = connEditor.EstimateConnectionCost();
            if (estimation != null)
            {
               // The cost is rounded up to a whole number, e.g. 1234.2 becomes 1235 and 1235.0
               // stays 1235.
               castIncome = Math.Ceiling(estimation.TotalEstimatedCost);
               castIncomeMessage = estimation.LogMessage;
            }
            callback?.Invoke(new Tuple<double, string>(castIncome, castIncomeMessage));
         });
      }

      /// <summary>
      /// Reads the currency locally, so the callback runs before the method returns; null cost
      /// settings give a null currency.
      /// </summary>
      public void GetCostCurrency(Action<string> callback)
      {
         // Requires myService to be a DalMainModel whose DataProvider is a ConDataProviderService;
         // otherwise the casts throw.
         var currency = ((ConModeler.DataProviderService.ConDataProviderService)((ConModeler.DalMainModel)myService).DataProvider).GetCostSettings()?.Currency;
         callback?.Invoke(currency);
      }
      /// <summary>
      /// Same local read as GetCostCurrency; null settings report false.
      /// </summary>
      public void IsProductionCostVisible(Action<bool> callback)
      {
         var costSettings = ((ConModeler.DataProviderService.ConDataProviderService)((ConModeler.DalMainModel)myService).DataProvider).GetCostSettings();
         bool isCalculated = false;
         if (costSettings != null)
         {
            isCalculated = costSettings.CalculateCost;
         }
         callback?.Invoke(isCalculated);
      }

      /// <summary>
      /// The callback is invoked only when the editor returns data, so a null result gives the
      /// caller no notification at all.
      /// </summary>
      public void DoPreDesign(SyneLin.Connections.PDesign.PreDesignType preDesignType, SyneLin.Connections.PDesign.Category category, OpCommandData existingCmdData, Action<OpCommandData> callback)
      {
         this.myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            OpCommandData data = connEditor.DoPreDesign(preDesignType, category, existingCmdData);
            if (data != null)
            {
               callback?.Invoke(data);
            }
         });
      }

      /// <summary>
      /// Passes the editor's preferred rounding to the callback.
      /// </summary>
      public void GetPreferredRounding(Action<CI.ApplicationSettings.PreDesign.PreferredRounding> callback)
      {
         this.myService.ResolveInterface<IConnectionEditor>((connEditor) =>
         {
            CI.ApplicationSettings.PreDesign.PreferredRounding rounding = connEditor.GetPreferredRounding();
            callback?.Invoke(rounding);
         });
      }


      /// <summary>
      /// The parameter requests below use Invoke with an explicit null check on the callback in
      /// place of the null-conditional form.
      /// </summary>
      public void GetAllParamTypes(Action<ParameterTypes> callback)
      {
         myService.Invoke<IConnectionEditor, ParameterTypes>(null, "GetAllParamTypes", new object[] { }, (ret) => { if (callback != null) { callback(ret); } });
      }

      public void GetModelProperties(Action<ModelPropDescriptor[]> callback)
      {
         // The reply is an array of descriptors passed on as-is, null included.
         myService.Invoke<IConnectionEditor, ModelPropDescriptor[]>(null, "GetModelProperties", new object[] { }, (ret) => { if (callback != null) { callback(ret); } });
      }

      public void CreateDefaultParam(ParameterTypeData paramType, Action<ParameterData> callback)
      {
         // The parameter type is sent as-is and the editor returns a default parameter for it.
         myService.Invoke<IConnectionEditor, ParameterData>(null, "CreateDefaultParam", new object[] { paramType }, (ret) => { if (callback != null) { callback(ret); } });
      }

      public void GetObjectsWithParams(Action<ObjectWithParamsDesc[]> callback)
      {
         // Array of objects with parameters, passed through unchanged.
         myService.Invoke<IConnectionEditor, ObjectWithParamsDesc[]>(null, "GetObjectsWithParams", new object[] { }, (ret) => { if (callback != null) { callback(ret); } });
      }

      public void SaveParams(Action<bool> callback)
      {
         // Unlike the other parameter requests, the BoolParam reply is unwrapped, and null is
         // reported as false.
         myService.Invoke<IConnectionEditor, BoolParam>(null, "SaveParams", new object[] { }, (ret) => { if (callback != null) { callback(ret != null ? ret.Value : false); } });
      }
    }
}
#pragma warning restore 1591

/*
 * Stores drawing, load, reinforcement, check and viewport settings in a gallery item's Setup
 * collection as key/value entries, and writes them back from a template item. The Add methods
 * append SetupItem entries whose keys carry a prefix such as "DrawingSetup.". Numbers and flags
 * are boxed as they are, setup enums become name strings, and viewport enums become Int32. Each
 * Fill method looks its keys up with Find and converts each value back by cast or Enum.Parse. An
 * Add method and its Fill partner stay compatible only while they agree on every key string and
 * value form.
 */
using System;
using SyneLin.PictureGallery;
using CI.GraphicModel;
using DRDModeler.DRDPlugIn.Service.EyeShotDraw;
using SyneLin.OpenModel.Geometry;
using SyneLin.OpenModel.Extensions;
using SyneLin.DRDesign;
using SyneLin.OpenModel.Result;
using SyneLin.UI.ViewModel;
using DRDModeler.DRDPlugIn.Service.EventAggregatorCommunication;
using System.Windows.Input;
using SyneLin.WsLibCssService;
using SyneLin.DRDesign.Data;
using SyneLinReportParameters.ReportParameters;
using ReportOescTools;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.PictureGallery.Model;
using DRDModeler.DRDPlugIn.Service.Helper;

namespace DRDModeler.DRDPlugIn.Service.Gallery
{
   /// <summary>
   /// Holds no state: the Add methods write only into the gallery item passed in, and the Fill
   /// methods write only into the setup object or viewport passed in, so the caller owns every
   /// object involved.
   /// </summary>
   internal static class GalleryItemHelper
   {
      /// <summary>
      /// Appends one entry per drawing setup property in the fixed order below, so FillDrawingSetup
      /// can later restore them. Int, bool and double properties are boxed unchanged. Enum
      /// properties go through ToString, so the entry holds the member name as text. For example, a
      /// member named Top would be stored as "Top" with ValueType "System.String".
      /// </summary>
      public static void AddDrawSetupData(DRDDrawingSetup drawSetup, IPictureGalleryItem galleryItem)
      {
         // A null setup adds nothing and returns before galleryItem is touched. A non-null setup
         // with a null galleryItem throws NullReferenceException at the first Add, because
         // galleryItem is not checked.
         if (drawSetup == null)
            return;

         // The "DrawingSetup." prefix keeps these keys apart from names that also occur in
         // CheckSetupData, such as ActualIdLoadCase. ValueType receives typeof(Int32).ToString(),
         // which is "System.Int32". The Fill methods here never read ValueType and rely on their
         // own fixed casts instead.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdLoadCase", Value = drawSetup.ActualIdLoadCase, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfInternalForce", Value = drawSetup.ActualIdOfInternalForce, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfLoadEffect", Value = drawSetup.ActualIdOfLoadEffect, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualMemberPartId", Value = drawSetup.ActualMemberPartId, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualReinforcementId", Value = drawSetup.ActualReinforcementId, ValueType = typeof(Int32).ToString() });
         // ActualTaskID is stored as its ToString text and FillDrawingSetup parses it back into
         // TaskIdent with Enum.Parse. A saved entry therefore survives renumbering of that enum
         // but not renaming of the member it names.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualTaskID", Value = drawSetup.ActualTaskID.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.AnalysisResultsReady", Value = drawSetup.AnalysisResultsReady, ValueType = typeof(Boolean).ToString() });
         // The enum properties below follow the same pattern: name text out, Enum.Parse in. A
         // value with no defined member becomes a digit string, which Enum.Parse also accepts, so
         // such values still round-trip.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.AuxiliaryResultType", Value = drawSetup.AuxiliaryResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.AverageValueBond", Value = drawSetup.AverageValueBond, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.BondModelResultType", Value = drawSetup.BondModelResultType.ToString(), ValueType = typeof(String).ToString() });

         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ConcreteUlsResultType", Value = drawSetup.ConcreteUlsResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.CrackWidthResultType", Value = drawSetup.CrackWidthResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeflectionCheckDeformedStructure", Value = drawSetup.DeflectionCheckDeformedStructure, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeflectionCheckResultType", Value = drawSetup.DeflectionCheckResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeflectionResultType", Value = drawSetup.DeflectionResultType.ToString(), ValueType = typeof(String).ToString() });
         // DeflectionScale is boxed as a double and FillDrawingSetup unboxes it with (Double). The
         // stored object must stay a double, because the restore does not convert from other
         // numeric types.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeflectionScale", Value = drawSetup.DeflectionScale, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DimensionLinesType", Value = drawSetup.DimensionLinesType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayMemberEdgeIndexLabel", Value = drawSetup.DisplayMemberEdgeIndexLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayMemberLabel", Value = drawSetup.DisplayMemberLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayMemberVertexIndexLabel", Value = drawSetup.DisplayMemberVertexIndexLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawBeamLCS", Value = drawSetup.DrawBeamLCS, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawDimensionLines", Value = drawSetup.DrawDimensionLines, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawGrid", Value = drawSetup.DrawGrid, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawInputLoad", Value = drawSetup.DrawInputLoad, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMesh", Value = drawSetup.DrawMesh, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMeshMemberLabel", Value = drawSetup.DrawMeshMemberLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMeshNodeLabel", Value = drawSetup.DrawMeshNodeLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMeshReinf", Value = drawSetup.DrawMeshReinf, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMeshReinfMemberLabel", Value = drawSetup.DrawMeshReinfMemberLabel, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMeshReinfNodeLabel", Value = drawSetup.DrawMeshReinfNodeLabel, ValueType = typeof(Boolean).ToString() });
         // This key string uses the property name exactly as it is spelled, DrawReinfocement, and
         // FillDrawingSetup looks up the same spelling. Changing only one of the two strings makes
         // this setting quietly stop restoring.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawReinfocement", Value = drawSetup.DrawReinfocement, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawResultOnSegmentPart", Value = drawSetup.DrawResultOnSegmentPart, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ExceededScaleZ", Value = drawSetup.ExceededScaleZ, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.EyeshotDrawing", Value = drawSetup.EyeshotDrawing, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.Full3DMember1DDrawing", Value = drawSetup.Full3DMember1DDrawing, ValueType = typeof(Boolean).ToString() });
         // The three single-force flags and the combined InternalForcesPresentation flag are each
         // stored on their own. Nothing here derives one from the others, so a template restores
         // whatever combination was saved.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.InternalForcePresentationMy", Value = drawSetup.InternalForcePresentationMy, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.InternalForcePresentationN", Value = drawSetup.InternalForcePresentationN, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.InternalForcePresentationVz", Value = drawSetup.InternalForcePresentationVz, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.InternalForcesPresentation", Value = drawSetup.InternalForcesPresentation, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.LabelValueType", Value = drawSetup.LabelValueType.ToString(), ValueType = typeof(String).ToString() });
         // LoadReactionScale, DeflectionScale and ExceededScaleZ are the doubles in this group.
         // Each is restored by unboxing, not by parsing text, so no number format or culture
         // enters this round trip.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.LoadReactionScale", Value = drawSetup.LoadReactionScale, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.NonCurrentLoadTypePresentation", Value = drawSetup.NonCurrentLoadTypePresentation.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.OneScaleAllLoads", Value = drawSetup.OneScaleAllLoads, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.PerspectiveProjection", Value = drawSetup.PerspectiveProjection, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ReinforcementDesignReady", Value = drawSetup.ReinforcementDesignReady, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ReinforcementUlsResultType", Value = drawSetup.ReinforcementUlsResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.NetReinforcementResult", Value = drawSetup.NetReinforcementResult.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ResultNodesElements", Value = drawSetup.ResultNodesElements.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SLSDeflectionType", Value = drawSetup.SLSDeflectionType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SceneAction", Value = drawSetup.SceneAction.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SceneView", Value = drawSetup.SceneView.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.StressLimitationResultType", Value = drawSetup.StressLimitationResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SummaryResultType", Value = drawSetup.SummaryResultType.ToString(), ValueType = typeof(String).ToString() });
         // Transparency is written through ToString and read back as eDRDesignTransparency with
         // Enum.Parse. It is stored as text even though the enum-valued viewport settings in
         // AddViewportData are stored as Int32.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.Transparency", Value = drawSetup.Transparency.ToString(), ValueType = typeof(String).ToString() });
         // The selected-point flag and its X and Y coordinates are appended last. FillDrawingSetup
         // assigns the two coordinates before the flag, so by the time the flag is set the
         // restored coordinates are already in place.
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMarkSelectedPoint", Value = drawSetup.DrawMarkSelectedPoint, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.MarkSelectedPointCoordinatesX", Value = drawSetup.MarkSelectedPointCoordinatesX, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.MarkSelectedPointCoordinatesY", Value = drawSetup.MarkSelectedPointCoordinatesY, ValueType = typeof(Double).ToString() });
      }

      /// <summary>
      /// Appends the three integer load settings under the "LoadsSetupData." prefix. FillLoadsSetup
      /// reads exactly these three keys back.
      /// </summary>
      public static void AddLoadsSetupData(LoadsSetupData loadsSetup, IPictureGalleryItem galleryItem)
      {
         // Same guard as the other setup methods: a null source adds no entries and raises no
         // error.
         if (loadsSetup == null)
            return;

         // All three values are boxed Int32, so FillLoadsSetup unboxes them with (Int32) and needs
         // no parsing.
         galleryItem.Setup.Add(new SetupItem() { Key = "LoadsSetupData.ActualLoadImpulse", Value = loadsSetup.ActualLoadImpulse, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "LoadsSetupData.DrawImpulseSelectCalcCaseInCombi", Value = loadsSetup.DrawImpulseSelectCalcCaseInCombi, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "LoadsSetupData.SelectedLoadsTabIndex", Value = loadsSetup.SelectedLoadsTabIndex, ValueType = typeof(Int32).ToString() });
      }

      /// <summary>
      /// Appends reinforcement settings under the "ReinforSetupData." prefix. The entries are a mix
      /// of ints, doubles, bools and enum names, and FillReinfSetup reverses each one with the
      /// matching cast or parse.
      /// </summary>
      public static void AddReinfSetupData(ReinforSetupData reinfSetup, IPictureGalleryItem galleryItem)
      {
         // A null reinforcement setup leaves the item's Setup unchanged.
         if (reinfSetup == null)
            return;

         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.ActualTopoDensityIndex", Value = reinfSetup.ActualTopoDensityIndex, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DesignCalcCaseId", Value = reinfSetup.DesignCalcCaseId, ValueType = typeof(Int32).ToString() });
         // DesignResultType is parsed back as the nested enum
         // ReinforSetupData.DesignPresentationType. CheckSetupData.StrutAndTieResultType is
         // restored into that same nested type.
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DesignResultType", Value = reinfSetup.DesignResultType.ToString(), ValueType = typeof(String).ToString() });
         // DesignTypeCase is restored as CaseCaseSelectType, the enum that
         // CheckSetupData.CurrentExtremCaseItemData also uses.
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DesignTypeCase", Value = reinfSetup.DesignTypeCase.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DirectionScale", Value = reinfSetup.DirectionScale, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DrawMainDirections", Value = reinfSetup.DrawMainDirections, ValueType = typeof(Boolean).ToString() });
         // DrawOptimizationResults is stored as enum text, not as a bool, because FillReinfSetup
         // parses it as eDRSettingsOptimizationDraw.
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.DrawOptimizationResults", Value = reinfSetup.DrawOptimizationResults.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.LimitDesignValues", Value = reinfSetup.LimitDesignValues, ValueType = typeof(Boolean).ToString() });
         // LimitPressureValue and LimitTensionValue also exist in CheckSetupData. The differing
         // prefixes keep the two pairs apart, so restoring one set never overwrites the other.
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.LimitPressureValue", Value = reinfSetup.LimitPressureValue, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.LimitTensionValue", Value = reinfSetup.LimitTensionValue, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.Optimization", Value = reinfSetup.Optimization.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.ReinforcementMode", Value = reinfSetup.ReinforcementMode.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "ReinforSetupData.TopologyResultType", Value = reinfSetup.TopologyResultType.ToString(), ValueType = typeof(String).ToString() });
      }

      /// <summary>
      /// Appends the check settings under the "CheckSetupData." prefix. This is the largest mix of
      /// int indexes, doubles and enum names, and FillCheckSetup reads each back with the matching
      /// conversion.
      /// </summary>
      public static void AddCheckSetupData(CheckSetupData checkSetup, IPictureGalleryItem galleryItem)
      {
         // A null check setup adds nothing. As in the other setup methods, galleryItem is only
         // dereferenced after this guard.
         if (checkSetup == null)
            return;

         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultConcrete", Value = checkSetup.ActualDetailResultConcrete, ValueType = typeof(Int32).ToString() });
         // ActualDetailResultConcreteType and ActualDetailResultReinforcementType are plain ints
         // here, not enum text. They restore by unboxing rather than Enum.Parse, so their stored
         // values are numbers.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultConcreteType", Value = checkSetup.ActualDetailResultConcreteType, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultReinforcement", Value = checkSetup.ActualDetailResultReinforcement, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultReinforcementType", Value = checkSetup.ActualDetailResultReinforcementType, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultSLS", Value = checkSetup.ActualDetailResultSLS, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualDetailResultULS", Value = checkSetup.ActualDetailResultULS, ValueType = typeof(Int32).ToString() });
         // This key differs from "DrawingSetup.ActualIdLoadCase" only by its prefix. Both can live
         // in one item's Setup without clashing.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualIdLoadCase", Value = checkSetup.ActualIdLoadCase, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualIncrementIndex", Value = checkSetup.ActualIncrementIndex, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualItemSecondTable", Value = checkSetup.ActualItemSecondTable, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualItemTable", Value = checkSetup.ActualItemTable, ValueType = typeof(Int32).ToString() });
         // ActualItemTableType is the nested enum CheckSetupData.ItemTableType, written as its
         // member name.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualItemTableType", Value = checkSetup.ActualItemTableType.ToString(), ValueType = typeof(String).ToString() });
         // ActualTaskID is stored as TaskIdent text, the same form the drawing setup uses under
         // its own prefix.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ActualTaskID", Value = checkSetup.ActualTaskID.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ConcreteDirectionsScale", Value = checkSetup.ConcreteDirectionsScale, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.CrackWidthLimitTension", Value = checkSetup.CrackWidthLimitTension, ValueType = typeof(Double).ToString() });
         // CurrentExtremCaseItemData is stored as enum text and read back as CaseCaseSelectType.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.CurrentExtremCaseItemData", Value = checkSetup.CurrentExtremCaseItemData.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.LimitPressureValue", Value = checkSetup.LimitPressureValue, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.LimitTensionValue", Value = checkSetup.LimitTensionValue, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.LineSupportResultant", Value = checkSetup.LineSupportResultant, ValueType = typeof(Boolean).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.LowerLimitSatisfyCheck", Value = checkSetup.LowerLimitSatisfyCheck, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.ReinforcementResultScale", Value = checkSetup.ReinforcementResultScale, ValueType = typeof(Double).ToString() });
         // SLSModelType is appended before SelectedTable, while FillCheckSetup reads SelectedTable
         // first. Each key is found on its own, so the order of entries inside Setup does not
         // change what is restored.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.SLSModelType", Value = checkSetup.SLSModelType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.SelectedTable", Value = checkSetup.SelectedTable.ToString(), ValueType = typeof(String).ToString() });
         // StrutAndTieResultType shares the nested ReinforSetupData.DesignPresentationType enum
         // with the reinforcement design result type.
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.StrutAndTieResultType", Value = checkSetup.StrutAndTieResultType.ToString(), ValueType = typeof(String).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.StrutAndTieConcreteScale", Value = checkSetup.StrutAndTieConcreteScale, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "CheckSetupData.StrutAndTieReinforcementScale", Value = checkSetup.StrutAndTieReinforcementScale, ValueType = typeof(Double).ToString() });
      }

      /// <summary>
      /// Appends the viewport's display mode, projection, view type, camera pose, zoom and
      /// watermark under the "Viewport." prefix. There is no null check here, so a null viewport or
      /// galleryItem throws NullReferenceException. The scale argument only affects the stored zoom
      /// factor.
      /// </summary>
      public static void AddViewportData(IViewport viewport, double scale, IPictureGalleryItem galleryItem)
      {

         // Viewport enums are cast to Int32 before boxing, so each entry keeps the numeric value
         // instead of a name. Renaming a member leaves saved items valid, but renumbering changes
         // what they restore to. FillViewportSetup unboxes these ints directly to the enum type,
         // which works while the enum's underlying type is Int32.
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.DisplayTypeMode", Value = (Int32)viewport.DisplayTypeMode, ValueType = typeof(Int32).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraProjectionType", Value = (Int32)viewport.CameraProjectionType, ValueType = typeof(Int32).ToString() });
         // CameraDistance is appended before the view type and camera pose, but FillViewportSetup
         // applies it after them. Lookup is by key, so the stored order plays no part.
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraDistance", Value = viewport.CameraDistance, ValueType = typeof(Double).ToString() });

         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.TypeOfView", Value = (Int32)viewport.TypeOfView, ValueType = typeof(Int32).ToString() });

         // CameraRotation is read once into a four-element tuple and split into X, Y, Z and W
         // entries taken from Item1 to Item4. FillViewportSetup rebuilds the tuple from those four
         // keys in the same order.
         var rotValue = viewport.CameraRotation;
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.X", Value = rotValue.Item1, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.Y", Value = rotValue.Item2, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.Z", Value = rotValue.Item3, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.W", Value = rotValue.Item4, ValueType = typeof(Double).ToString() });

         // The camera location is read into a local once and stored as three double entries, one
         // per coordinate.
         var camPos = viewport.CameraLocation;
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.X", Value = camPos.X, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.Y", Value = camPos.Y, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.Z", Value = camPos.Z, ValueType = typeof(Double).ToString() });

         // The target is split into three doubles the same way, under its own key names.
         var camTarget = viewport.CameraTarget;
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.X", Value = camTarget.X, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.Y", Value = camTarget.Y, ValueType = typeof(Double).ToString() });
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.Z", Value = camTarget.Z, ValueType = typeof(Double).ToString() });

         // The stored zoom is the current ZoomFactor multiplied by scale, and FillViewportSetup
         // assigns it back without dividing. For example, ZoomFactor 2.0 with scale 0.5 stores
         // 1.0, and restoring that item sets the zoom to 1.0, not 2.0. A scale of 1 keeps the
         // saved zoom equal to the live one.
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.ZoomFactor", Value = viewport.ZoomFactor * scale, ValueType = typeof(Double).ToString() });
         // The watermark is stored as its string reference. A null text gives a null Value, which
         // the (string) cast in FillViewportSetup accepts and assigns back as null.
         galleryItem.Setup.Add(new SetupItem() { Key = "Viewport.WatermarkText", Value = viewport.WatermarkText, ValueType = typeof(String).ToString() });
      }

      /// <summary>
      /// Records which scene type produced the item, as enum text under the unprefixed key
      /// GallerySceneType. None of the Fill methods here reads that key.
      /// </summary>
      public static void AddSceneTypeData(eGallerySceneType usedSceneType, IPictureGalleryItem galleryItem)
      {
         galleryItem.Setup.Add(new SetupItem() { Key = "GallerySceneType", Value = usedSceneType.ToString(), ValueType = typeof(String).ToString() });
      }

      /// <summary>
      /// Copies values from the template's Setup onto drawSetup, one key at a time. An absent key
      /// leaves its property untouched, so a template with fewer keys only partly updates the
      /// setup. Neither argument is null-checked: a null template throws at the first Find. A null
      /// drawSetup throws only once some key is found, and passes silently if none is.
      /// </summary>
      public static void FillDrawingSetup(IPictureGalleryItem template, DRDDrawingSetup drawSetup)
      {
         // item is reassigned by every Find before its null test, so no value from one key can
         // carry over into the next.
         SetupItem item = null;
         // Find runs the key predicate over Setup and gives null when no entry has this key. If a
         // key was appended more than once, only the entry Find returns is used.
         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualIdLoadCase");
         // The cast below unboxes the stored object, so it must be an Int32 as AddDrawSetupData
         // stored it. A null Value throws NullReferenceException, and another numeric type throws
         // InvalidCastException; neither is converted.
         if (item != null)
            drawSetup.ActualIdLoadCase = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualIdOfInternalForce");
         if (item != null)
            drawSetup.ActualIdOfInternalForce = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualIdOfLoadEffect");
         if (item != null)
            drawSetup.ActualIdOfLoadEffect = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualMemberPartId");
         if (item != null)
            drawSetup.ActualMemberPartId = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualReinforcementId");
         if (item != null)
            drawSetup.ActualReinforcementId = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ActualTaskID");
         // Enum.Parse is called without ignoreCase, so matching is case-sensitive. It throws
         // ArgumentException when the text names no TaskIdent member. There is no fallback, so one
         // such entry stops the rest of this method and leaves later properties unrestored.
         if (item != null)
            drawSetup.ActualTaskID = (TaskIdent)Enum.Parse(typeof(TaskIdent), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.AnalysisResultsReady");
         // Flags are unboxed with (Boolean), so true and false round-trip exactly as saved.
         if (item != null)
            drawSetup.AnalysisResultsReady = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.AuxiliaryResultType");
         if (item != null)
            drawSetup.AuxiliaryResultType = (AuxiliaryResultType)Enum.Parse(typeof(AuxiliaryResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.AverageValueBond");
         if (item != null)
            drawSetup.AverageValueBond = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.BondModelResultType");
         if (item != null)
            drawSetup.BondModelResultType = (BondModelResultType)Enum.Parse(typeof(BondModelResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ConcreteUlsResultType");
         if (item != null)
            drawSetup.ConcreteUlsResultType = (ConcreteUlsResultType)Enum.Parse(typeof(ConcreteUlsResultType), (String)item.Value);


         item = template.Setup.Find(x => x.Key == "DrawingSetup.CrackWidthResultType");
         if (item != null)
            drawSetup.CrackWidthResultType = (CrackWidthResultType)Enum.Parse(typeof(CrackWidthResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DeflectionCheckDeformedStructure");
         if (item != null)
            drawSetup.DeflectionCheckDeformedStructure = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DeflectionCheckResultType");
         if (item != null)
            drawSetup.DeflectionCheckResultType = (DeflectionCheckResultType)Enum.Parse(typeof(DeflectionCheckResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DeflectionResultType");
         if (item != null)
            drawSetup.DeflectionResultType = (DeflectionResultType)Enum.Parse(typeof(DeflectionResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DeflectionScale");
         // Doubles are kept as boxed doubles rather than text, so the value restored is the value
         // that was stored.
         if (item != null)
            drawSetup.DeflectionScale = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DimensionLinesType");
         // eDimensionLineType must be the same type whose ToString produced this text. If the
         // property type changes, the Add side and this Parse must change together.
         if (item != null)
            drawSetup.DimensionLinesType = (eDimensionLineType)Enum.Parse(typeof(eDimensionLineType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DisplayMemberEdgeIndexLabel");
         if (item != null)
            drawSetup.DisplayMemberEdgeIndexLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DisplayMemberLabel");
         if (item != null)
            drawSetup.DisplayMemberLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DisplayMemberVertexIndexLabel");
         if (item != null)
            drawSetup.DisplayMemberVertexIndexLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawBeamLCS");
         if (item != null)
            drawSetup.DrawBeamLCS = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawDimensionLines");
         if (item != null)
            drawSetup.DrawDimensionLines = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawGrid");
         if (item != null)
            drawSetup.DrawGrid = (Boolean)item.Value;


         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawInputLoad");
         if (item != null)
            drawSetup.DrawInputLoad = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMesh");
         if (item != null)
            drawSetup.DrawMesh = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMeshMemberLabel");
         if (item != null)
            drawSetup.DrawMeshMemberLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMeshNodeLabel");
         if (item != null)
            drawSetup.DrawMeshNodeLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMeshReinf");
         if (item != null)
            drawSetup.DrawMeshReinf = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMeshReinfMemberLabel");
         if (item != null)
            drawSetup.DrawMeshReinfMemberLabel = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMeshReinfNodeLabel");
         if (item != null)
            drawSetup.DrawMeshReinfNodeLabel = (Boolean)item.Value;

         // Looks up the same DrawReinfocement spelling that AddDrawSetupData writes, so the two
         // strings form one pair.
         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawReinfocement");
         if (item != null)
            drawSetup.DrawReinfocement = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawResultOnSegmentPart");
         if (item != null)
            drawSetup.DrawResultOnSegmentPart = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ExceededScaleZ");
         if (item != null)
            drawSetup.ExceededScaleZ = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.EyeshotDrawing");
         if (item != null)
            drawSetup.EyeshotDrawing = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.Full3DMember1DDrawing");
         if (item != null)
            drawSetup.Full3DMember1DDrawing = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.InternalForcePresentationMy");
         if (item != null)
            drawSetup.InternalForcePresentationMy = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.InternalForcePresentationN");
         if (item != null)
            drawSetup.InternalForcePresentationN = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.InternalForcePresentationVz");
         if (item != null)
            drawSetup.InternalForcePresentationVz = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.InternalForcePresentationMy");
         if (item != null)
            drawSetup.InternalForcePresentationMy = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.InternalForcesPresentation");
         if (item != null)
            drawSetup.InternalForcesPresentation = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.LabelValueType");
         // LabelValueType, like every Enum.Parse target here, must be an enum type, or Enum.Parse
         // throws ArgumentException.
         if (item != null)
            drawSetup.LabelValueType = (LabelValueType)Enum.Parse(typeof(LabelValueType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.LoadReactionScale");
         if (item != null)
            drawSetup.LoadReactionScale = (Double)item.Value;


         item = template.Setup.Find(x => x.Key == "DrawingSetup.NonCurrentLoadTypePresentation");
         if (item != null)
            drawSetup.NonCurrentLoadTypePresentation = (NonCurrentLoadTypePresentation)Enum.Parse(typeof(NonCurrentLoadTypePresentation), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.OneScaleAllLoads");
         if (item != null)
            drawSetup.OneScaleAllLoads = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.PerspectiveProjection");
         if (item != null)
            drawSetup.PerspectiveProjection = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ReinforcementDesignReady");
         if (item != null)
            drawSetup.ReinforcementDesignReady = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ReinforcementUlsResultType");
         if (item != null)
            drawSetup.ReinforcementUlsResultType = (ReinforcementUlsResultType)Enum.Parse(typeof(ReinforcementUlsResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.NetReinforcementResult");
         if (item != null)
            drawSetup.NetReinforcementResult = (NetReinforcementResult)Enum.Parse(typeof(NetReinforcementResult), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.ResultNodesElements");
         // The text is parsed as eResultNodesElements. Undefined numeric values saved as digits
         // parse back to the same number.
         if (item != null)
            drawSetup.ResultNodesElements = (eResultNodesElements)Enum.Parse(typeof(eResultNodesElements), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.SLSDeflectionType");
         if (item != null)
            drawSetup.SLSDeflectionType = (SLSDeflectionType)Enum.Parse(typeof(SLSDeflectionType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.SceneAction");
         if (item != null)
            drawSetup.SceneAction = (eSceneAction)Enum.Parse(typeof(eSceneAction), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.SceneView");
         if (item != null)
            drawSetup.SceneView = (eSceneView)Enum.Parse(typeof(eSceneView), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.StressLimitationResultType");
         if (item != null)
            drawSetup.StressLimitationResultType = (StressLimitationResultType)Enum.Parse(typeof(StressLimitationResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.SummaryResultType");
         if (item != null)
            drawSetup.SummaryResultType = (SummaryResultType)Enum.Parse(typeof(SummaryResultType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "DrawingSetup.Transparency");
         // Transparency is restored from text, unlike the numerically stored viewport enums.
         if (item != null)
            drawSetup.Transparency = (eDRDesignTransparency)Enum.Parse(typeof(eDRDesignTransparency), (String)item.Value);

         // The two coordinates are restored before DrawMarkSelectedPoint, the reverse of the order
         // AddDrawSetupData appends them in.
         item = template.Setup.Find(x => x.Key == "DrawingSetup.MarkSelectedPointCoordinatesX");
         if (item != null)
            drawSetup.MarkSelectedPointCoordinatesX = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.MarkSelectedPointCoordinatesY");
         if (item != null)
            drawSetup.MarkSelectedPointCoordinatesY = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "DrawingSetup.DrawMarkSelectedPoint");
         if (item != null)
            drawSetup.DrawMarkSelectedPoint = (Boolean)item.Value;

      }

      /// <summary>
      /// Restores the three load integers. Absent keys keep their current values, and neither
      /// argument is null-checked.
      /// </summary>
      public static void FillLoadsSetup(IPictureGalleryItem template, LoadsSetupData loadsSetup)
      {
         SetupItem item = null;
         item = template.Setup.Find(x => x.Key == "LoadsSetupData.ActualLoadImpulse");
         if (item != null)
            loadsSetup.ActualLoadImpulse = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "LoadsSetupData.DrawImpulseSelectCalcCaseInCombi");
         if (item != null)
            loadsSetup.DrawImpulseSelectCalcCaseInCombi = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "LoadsSetupData.SelectedLoadsTabIndex");
         if (item != null)
            loadsSetup.SelectedLoadsTabIndex = (Int32)item.Value;
      }

      /// <summary>
      /// Restores the reinforcement settings key by key. An absent key leaves its property
      /// unchanged, and a stored value of the wrong type throws at its cast or parse.
      /// </summary>
      public static void FillReinfSetup(IPictureGalleryItem template, ReinforSetupData reinfSetup)
      {
         SetupItem item = null;
         item = template.Setup.Find(x => x.Key == "ReinforSetupData.ActualTopoDensityIndex");
         if (item != null)
            reinfSetup.ActualTopoDensityIndex = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DesignCalcCaseId");
         if (item != null)
            reinfSetup.DesignCalcCaseId = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DesignResultType");
         // DesignResultType is parsed into the nested ReinforSetupData.DesignPresentationType,
         // matching the ToString text AddReinfSetupData wrote.
         if (item != null)
            reinfSetup.DesignResultType = (ReinforSetupData.DesignPresentationType)Enum.Parse(typeof(ReinforSetupData.DesignPresentationType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DesignTypeCase");
         if (item != null)
            reinfSetup.DesignTypeCase = (CaseCaseSelectType)Enum.Parse(typeof(CaseCaseSelectType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DirectionScale");
         if (item != null)
            reinfSetup.DirectionScale = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DrawMainDirections");
         if (item != null)
            reinfSetup.DrawMainDirections = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.DrawOptimizationResults");
         // DrawOptimizationResults is restored as eDRSettingsOptimizationDraw text, not as a flag.
         if (item != null)
            reinfSetup.DrawOptimizationResults = (eDRSettingsOptimizationDraw)Enum.Parse(typeof(eDRSettingsOptimizationDraw), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.LimitDesignValues");
         if (item != null)
            reinfSetup.LimitDesignValues = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.LimitPressureValue");
         if (item != null)
            reinfSetup.LimitPressureValue = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.LimitTensionValue");
         if (item != null)
            reinfSetup.LimitTensionValue = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.Optimization");
         if (item != null)
            reinfSetup.Optimization = (eDRDesignOptimization)Enum.Parse(typeof(eDRDesignOptimization), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.ReinforcementMode");
         if (item != null)
            reinfSetup.ReinforcementMode = (eDRReinforcementMode)Enum.Parse(typeof(eDRReinforcementMode), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "ReinforSetupData.TopologyResultType");
         if (item != null)
            reinfSetup.TopologyResultType = (ReinforSetupData.TopologyPresentationType)Enum.Parse(typeof(ReinforSetupData.TopologyPresentationType), (String)item.Value);
      }

      /// <summary>
      /// Restores the check settings key by key, with the same rules as the other Fill methods.
      /// Absent keys change nothing, and a failing cast or parse stops the method partway.
      /// </summary>
      public static void FillCheckSetup(IPictureGalleryItem template, CheckSetupData checkSetup)
      {
         SetupItem item = null;
         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultConcrete");
         if (item != null)
            checkSetup.ActualDetailResultConcrete = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultConcreteType");
         if (item != null)
            checkSetup.ActualDetailResultConcreteType = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultReinforcement");
         if (item != null)
            checkSetup.ActualDetailResultReinforcement = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultReinforcementType");
         if (item != null)
            checkSetup.ActualDetailResultReinforcementType = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultSLS");
         if (item != null)
            checkSetup.ActualDetailResultSLS = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualDetailResultULS");
         if (item != null)
            checkSetup.ActualDetailResultULS = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualIdLoadCase");
         if (item != null)
            checkSetup.ActualIdLoadCase = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualIncrementIndex");
         if (item != null)
            checkSetup.ActualIncrementIndex = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualItemSecondTable");
         if (item != null)
            checkSetup.ActualItemSecondTable = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualItemTable");
         if (item != null)
            checkSetup.ActualItemTable = (Int32)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualItemTableType");
         // The nested CheckSetupData.ItemTableType enum is parsed from the member name stored by
         // AddCheckSetupData.
         if (item != null)
            checkSetup.ActualItemTableType = (CheckSetupData.ItemTableType)Enum.Parse(typeof(CheckSetupData.ItemTableType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ActualTaskID");
         // TaskIdent is parsed from text here just as in FillDrawingSetup, but from the
         // "CheckSetupData." key.
         if (item != null)
            checkSetup.ActualTaskID = (TaskIdent)Enum.Parse(typeof(TaskIdent), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ConcreteDirectionsScale");
         if (item != null)
            checkSetup.ConcreteDirectionsScale = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.CrackWidthLimitTension");
         if (item != null)
            checkSetup.CrackWidthLimitTension = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.CurrentExtremCaseItemData");
         // CurrentExtremCaseItemData is parsed as CaseCaseSelectType, the same enum used for
         // ReinforSetupData.DesignTypeCase.
         if (item != null)
            checkSetup.CurrentExtremCaseItemData = (CaseCaseSelectType)Enum.Parse(typeof(CaseCaseSelectType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.LimitPressureValue");
         if (item != null)
            checkSetup.LimitPressureValue = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.LimitTensionValue");
         if (item != null)
            checkSetup.LimitTensionValue = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.LineSupportResultant");
         if (item != null)
            checkSetup.LineSupportResultant = (Boolean)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.LowerLimitSatisfyCheck");
         if (item != null)
            checkSetup.LowerLimitSatisfyCheck = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.ReinforcementResultScale");
         if (item != null)
            checkSetup.ReinforcementResultScale = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.SelectedTable");
         // SelectedTable is parsed as CheckSetupData.TypeTable.
         if (item != null)
            checkSetup.SelectedTable = (CheckSetupData.TypeTable)Enum.Parse(typeof(CheckSetupData.TypeTable), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.SLSModelType");
         if (item != null)
            checkSetup.SLSModelType = (SLSModelType)Enum.Parse(typeof(SLSModelType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.StrutAndTieResultType");
         // StrutAndTieResultType is parsed into ReinforSetupData.DesignPresentationType, a type
         // nested in a different setup class.
         if (item != null)
            checkSetup.StrutAndTieResultType = (ReinforSetupData.DesignPresentationType)Enum.Parse(typeof(ReinforSetupData.DesignPresentationType), (String)item.Value);

         item = template.Setup.Find(x => x.Key == "CheckSetupData.StrutAndTieConcreteScale");
         if (item != null)
            checkSetup.StrutAndTieConcreteScale = (Double)item.Value;

         item = template.Setup.Find(x => x.Key == "CheckSetupData.StrutAndTieReinforcementScale");
         if (item != null)
            checkSetup.StrutAndTieReinforcementScale = (Double)item.Value;

      }

      /// <summary>
      /// Applies a template's viewport entries to viewPort. Unlike the other Fill methods, it
      /// always assigns projection, shadow, display mode and the full camera pose, falling back to
      /// defaults when their keys are absent. TypeOfView, zoom, distance and watermark change only
      /// when their keys exist.
      /// </summary>
      public static void FillViewportSetup(IPictureGalleryItem template, IViewport viewPort)
      {
         // prop serves the three settings that have defaults and item serves the optional ones.
         // Each holds the result of the latest Find.
         SetupItem item = null;
         // Without a stored projection the viewport is set to Perspective. A stored boxed Int32 is
         // unboxed straight to CameraProjection.
         var prop = template.Setup.Find(x => x.Key == "Viewport.CameraProjectionType");
         viewPort.CameraProjectionType = (prop == null ? CameraProjection.Perspective : (CameraProjection)prop.Value);

         // ShadowVisible becomes false when its key is absent. AddViewportData writes no such key,
         // so items it built set shadows off here.
         prop = template.Setup.Find(x => x.Key == "Viewport.ShadowVisible");
         viewPort.ShadowVisible = (prop == null ? false : (bool)prop.Value);
         // HiddenLinesEntityColor is called on every run, after the shadow flag is set and before
         // the display mode is assigned.
         viewPort.HiddenLinesEntityColor();

         prop = template.Setup.Find(x => x.Key == "Viewport.DisplayTypeMode");
         // Without a stored display mode the viewport falls back to ColorRendering.
         viewPort.DisplayTypeMode = (prop == null ? DisplayTypeMode.ColorRendering : (DisplayTypeMode)prop.Value);

         // TypeOfView changes only when stored; otherwise the viewport keeps its current view
         // type.
         item = template.Setup.Find(x => x.Key == "Viewport.TypeOfView");
         if (item != null)
            viewPort.TypeOfView = (ViewType)item.Value;

         // Each rotation part starts at 0 and is overwritten only if its key exists. An item with
         // no rotation keys yields the tuple (0, 0, 0, 0).
         item = template.Setup.Find(x => x.Key == "Viewport.CameraRotation.X");
         double fRotValueX = 0;
         if (item != null)
            fRotValueX = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraRotation.Y");
         double fRotValueY = 0;
         if (item != null)
            fRotValueY = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraRotation.Z");
         double fRotValueZ = 0;
         if (item != null)
            fRotValueZ = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraRotation.W");
         double fRotValueW = 0;
         if (item != null)
            fRotValueW = (double)item.Value;

         // Location components default to 0 in the same way, which gives the origin when none were
         // saved.
         item = template.Setup.Find(x => x.Key == "Viewport.CameraLocation.X");
         double locPointX = 0;
         if (item != null)
            locPointX = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraLocation.Y");
         double locPointY = 0;
         if (item != null)
            locPointY = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraLocation.Z");
         double locPointZ = 0;
         if (item != null)
            locPointZ = (double)item.Value;

         // Target components also default to 0. With neither location nor target saved, both
         // points end up at the origin, so location equals target.
         item = template.Setup.Find(x => x.Key == "Viewport.CameraTarget.X");
         double camTargetX = 0;
         if (item != null)
            camTargetX = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraTarget.Y");
         double camTargetY = 0;
         if (item != null)
            camTargetY = (double)item.Value;

         item = template.Setup.Find(x => x.Key == "Viewport.CameraTarget.Z");
         double camTargetZ = 0;
         if (item != null)
            camTargetZ = (double)item.Value;


         // The pose is assigned only after all ten numbers have been read. Each of the three
         // properties receives one complete value instead of updates per component, with location
         // set first, then target, then rotation.
         viewPort.CameraLocation = new CI.Geometry3D.Point3D(locPointX, locPointY, locPointZ);
         viewPort.CameraTarget = new CI.Geometry3D.Point3D(camTargetX, camTargetY, camTargetZ);
         // The tuple is built in X, Y, Z, W order, matching Item1 to Item4 as AddViewportData
         // split them.
         Tuple<double, double, double, double> rotTuple = new Tuple<double, double, double, double>(fRotValueX, fRotValueY, fRotValueZ, fRotValueW);
         viewPort.CameraRotation = rotTuple;

         // The stored zoom already includes the scale given to AddViewportData and is assigned
         // unchanged.
         item = template.Setup.Find(x => x.Key == "Viewport.ZoomFactor");
         if (item != null)
            viewPort.ZoomFactor = (double)item.Value;

         // CameraDistance is applied after the pose, and only when its key was stored.
         item = template.Setup.Find(x => x.Key == "Viewport.CameraDistance");
         if (item != null)
            viewPort.CameraDistance = (double)item.Value;


         // The (string) cast passes a null Value through as null. A Value that is not a string
         // throws InvalidCastException.
         item = template.Setup.Find(x => x.Key == "Viewport.WatermarkText");
         if (item != null)
            viewPort.WatermarkText = (string)item.Value;

      }
   }
}

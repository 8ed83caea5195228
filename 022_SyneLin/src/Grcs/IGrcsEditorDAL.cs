/*
 * Declares the callback-based data-access contract behind the Grcs editor. Each member except the
 * Data property returns nothing and passes its result to a callback, so a caller that needs a
 * value, such as a bound width or a check result, must continue inside that callback. The members
 * cover reading and saving, Scene2D drawings, reinforcement creators and templates, design and
 * checks, import and export, geometry queries and material lookups.
 */
namespace SyneLin.Grcs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using CI.BasicTypes;
	using CI.SceneDrw2D;

	using SyneLin.Common;
	using SyneLin.WsLibCssService.Grcs;
	using SyneLin.WsLibCssService;
	using System.Windows.Controls;

	public interface IGrcsEditorDAL : IDalWsDataRecorder
	{
		void ReadData(Action<bool> callback);

		void SaveData(Action<bool> callback);

		/// <summary>
		/// Get Scene2D for Covers
		/// </summary>
		void CoversScene2D(GrcsDrawingSetup drawingSetup, CoversSetupData taskSetup, Action<Scene2D> callback);

		/// <summary>
		/// Get Scene2D for reinforcement
		/// </summary>
		void ReinforcementScene2D(GrcsDrawingSetup drawingSetup, ReinforcementSetupData taskSetup, Action<Scene2D> callback);

		/// <summary>
		/// Get Scene2D for tendons
		/// </summary>
		void TendonsScene2D(GrcsDrawingSetup drawingSetup, TendonsSetupData taskSetup, Action<Scene2D> callback);

		/// <summary>
		/// Unlike the covers, reinforcement and tendons scenes, this drawing is built from creator
		/// data alone, with no GrcsDrawingSetup argument.
		/// </summary>
		void ReinfSectionScene2D(GrcsReinfCreatorData creatorData, Action<Scene2D> callback);

		/// <summary>
		/// Draws from the torsion creator data passed in, which is the same type that
		/// GetReinfCreatorEffTorsionCssData yields.
		/// </summary>
		void EffTorsionCssScene(GrcsReinfCreatorEffTorsionCssData effTorsionCssData, Action<Scene2D> callback);

		void SetChangedDataReinfSection(bool changedData, Action<bool> callback);

		void SetSavedDataReinfSection(Action<bool> callback);

		void ReinfCreatorFromRealReinf(ReinfSectData source, Action<ReinfSectData> callback);

		/// <summary>
		/// It takes only a callback, so the bool it yields can depend only on state the
		/// implementation already holds.
		/// </summary>
		void CanStartDesign(Action<bool> callBack);

		void SetDesignReinforcementInTemplate(bool design, Action<bool> callBack);

		void SetCodeStrutAngleOptimalization(bool opt, Action<bool> callBack);

		/// <summary>
		/// Delivers only a bool. The check results themselves come from the separate
		/// GetChecksResults call as GrcsCheckResults.
		/// </summary>
		void StartChecks(Action<bool> callBack);

		void GetChecksResults(Action<GrcsCheckResults> callBack);

		/// <summary>
		/// StartDesign, RefreshTemplateDesignTable and ReinfCreatorFromRealReinf each take a
		/// ReinfSectData and pass a ReinfSectData back through the callback rather than returning
		/// it.
		/// </summary>
		void StartDesign(ReinfSectData source, Action<ReinfSectData> callback);

		void RefreshTemplateDesignTable(ReinfSectData source, Action<ReinfSectData> callback);

		void GetDesignReinfData(ReinfSectData source, Action<DesignReinfData> callback);

		/// <summary>
		/// Create reinforcement from template
		/// </summary>
		void CreateReinforementFromTemplate(ReinfSectData reinfTemplate, Action<bool> callback);

		/// <summary>
		/// Create reinforcement from creator data
		/// </summary>
		void CreateRenforcementFromCreatorData(GrcsReinfCreatorData creatorData, Action<bool> callback);

		void GetReinforcementTemplateWarning(bool error, Action<string> callback);

		void GetReinfSectionShapeType(Action<int> callback);

		/// <summary>
		/// SlabOnTrapezoidalSheet
		/// </summary>
		void SlabOnTrapezoidalSheet(Action<int> callback);

		/// <summary>
		/// Despite the Get prefix, the callback receives a bool, not a polygon.
		/// </summary>
		void GetPureCssPolygon(Action<bool> callback);

		/// <summary>
		/// The edge queries yield ints and the width and height queries yield doubles, each through
		/// its callback.
		/// </summary>
		void GetCrossSectionLowerEdge(Action<int> callback);

		void GetCrossSectionUpperEdge(Action<int> callback);

		void GetSlabWidth(Action<double> callback);

		void GetCrossSectionBoundWidth(Action<double> callback);

		void GetCrossSectionBoundHeight(Action<double> callback);

		void CssComponentArcEdgeIndexes(int componentId, Action<List<int>> callback);

		/// <summary>
		/// UserŔeinforcementTemplate
		/// </summary>
		void UserŔeinforcementTemplate(string type, Action<bool> callback);

		/// <summary>
		/// GetReinfCreatorData
		/// </summary>
		void GetReinfCreatorData(string creatorName, Action<GrcsReinfCreatorData> callback);

		/// <summary>
		/// Explode single closed stirrup
		/// </summary>
		void ExplodeStirrupVertexes(int stirrupId, Action<bool> callback);

		/// <summary>
		/// Explode single reinforcement layer to single bars
		/// </summary>
		void ExplodeLongReinfLayer(int layerId, Action<bool> callback);

		/// <summary>
		/// Delete all reinforcement bars and/or tendons
		/// </summary>
		void DeleteAllReinforcement(bool reinforcement, bool tendons, System.Action<bool> callback);

		/// <summary>
		/// Import reinforced section data from XML or PRI
		/// </summary>
		void ImportReinforcedSection(string type, bool deleteReinforcement, System.Action<string> callback);

		/// <summary>
		/// Import hands back a string, while export hands back only a bool, and both are selected
		/// by a type string.
		/// </summary>
		void ExportReinforcedSection(string type, System.Action<bool> callback);

		void GetReinfCreatorEffShearCssData(Action<GrcsReinfCreatorEffShearCssData> callback);

		void SetReinfCreatorEffShearCssData(GrcsReinfCreatorEffShearCssData creatorData, Action<bool> callback);

		void GetReinfCreatorEffTorsionCssData(Action<GrcsReinfCreatorEffTorsionCssData> callback);

		void SetReinfCreatorEffTorsionCssData(GrcsReinfCreatorEffTorsionCssData creatorData, Action<bool> callback);

		void GetEquivalentTorsionShapeStatus(GrcsReinfCreatorEffTorsionCssData effTorsionCssData, Action<string> callback);

		/// <summary>
		/// Both torsion helpers take the data as an argument. This one passes a
		/// GrcsReinfCreatorEffTorsionCssData back through the callback.
		/// </summary>
		void UpdateInscribeCircleData(GrcsReinfCreatorEffTorsionCssData effTorsionCssData, Action<GrcsReinfCreatorEffTorsionCssData> callback);

		void GetReinfSectionAlternativeConcreteStrengthData(Action<GrcsAlternativeConcreteStrength> callback);

		void ShiftCssShapeToOrigin(bool includeReinforcement, Action<bool> callback);

		void GetMaterialData(int matId, Action<MaterialData> callback);

		void GetMaterialsData(Action<List<MaterialData>> callback);

		/// <summary>
		/// GetNewMaterialsAfterReinfTemplete
		/// </summary>
		void GetNewMaterialsAfterReinfTemplete(Action<List<MaterialMprlData>> callback);

		/// <summary>
		/// Tendon area and diameter are looked up by material id, but the alternative diameter is
		/// looked up by tendon id.
		/// </summary>
		void GetTendonMaterialArea(int matId, Action<double> callback);

		void GetTendonMaterialDiameter(int matId, Action<double> callback);

		void GetAlterTendonDiam(int tendonId, Action<double> callback);

		/// <summary>
		/// Explode tendon bar layer
		/// </summary>
		void ExplodeTendonBarLayer(int layerId, Action<bool> callback);

		void ExplodeTendonDuctLayer(int layerId, Action<bool> callback);

		void GetTaperedReinfSectionCount(Action<int> callback);

		void GetAssociatedSections(Action<string> callback);

		/// <summary>
		/// The deletion checks pass a string, not a bool, to the callback.
		/// </summary>
		void CanDeleteReinfLayer(int layerId, Action<string> callback);

		void CanDeleteStirrup(int stirrupId, Action<string> callback);

		void ShapeLUp(Action<Boolean> callback);

		/// <summary>
		/// Data is the only member read directly, without a callback.
		/// </summary>
		GrcsDataContract Data { get; }
	}
}

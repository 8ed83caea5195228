using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Security.Principal;
using System.Windows.Threading;
#region Usings
using GALVENO.StructModel;
using CI.ServiceTypes;
using SyneLin.Controls;
using SyneLin.DRDesignCalculator;
using CI.ConcreteSetup;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignTranslators;
using SyneLin.WsBasicTypes;
using PrideZa.DataProviderService;
using PrideZa.Diagnostics;
using PrideZa.Common.OpenModel;
using PrideZa.License;
using System.Reflection.Emit;
using PrideZa.DataProviderService.Imp;

namespace DRDModeler.DRDPlugIn
{
	using SyneLin.DRDesignDRModel2DClearSript;
	using CI.Base;
	using CI.Common;
	using CI.Controls;
	using CI.Geometry2D;
	using CI.GraphicModel;
	using CI.Presentation2D;
	using CI.SceneDrw2D;
	using CI.ServicesCommon;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Drawing;
	using GALVENO.StructModel.Libraries;
	using GALVENO.StructModel.Libraries.CrossSection;
	using GALVENO.StructModel.Libraries.Material;
	using SyneLin.IdeaProject;
	using SyneLin.WsCommon;
	using SyneLin.WsLib;
	using SyneLin.WsLibCssService;

	#endregion

	public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
		#region methods
		/// <summary>
		/// Deletes geometry and any modifications on geometry
		/// </summary>
		/// <param name="data">Model data</param>
		/// <param name="addData">Original model data of geometry to be deleted</param>
		private void UpdateItemsAfterDeleting(List<SyneLin.Common.WsDataRecord> data, List<SyneLin.Common.WsDataRecord> addData)
		{
			// Wall ids whose openings or dapped ends are being deleted, without duplicates.
			// Supports and bearing plates attached to any of these walls are queued for update.
			List<int> masterComponents = new List<int>();

			// Deleted geometry records are read from both lists, because a deletion can appear in
			// either one.
			foreach (var item in data.Where(i => i.Action == SyneLin.Common.WsDataRecordAction.Delete && i.Type.Equals("drdGeom")))
			{
				int masterComp = GetItemMasterComponent(item);
				// A value of -1 means the item is not an opening or dapped end with a wall path,
				// so it adds nothing.
				if (masterComp > 0)
					if (!masterComponents.Any(m => m == masterComp))
						masterComponents.Add(masterComp);
			}

			foreach (var item in addData.Where(i => i.Action == SyneLin.Common.WsDataRecordAction.Delete && i.Type.Equals("drdGeom")))
			{
				int masterComp = GetItemMasterComponent(item);
				if (masterComp > 0)
					if (!masterComponents.Any(m => m == masterComp))
						masterComponents.Add(masterComp);
			}

			// With no affected walls, addData is left unchanged.
			if (masterComponents.Count > 0)
			{
				foreach (var pointSupport in myWsData.Geometry.Values.Where(g => g.CommandId.Equals(DRDesignCmdTypes.CreatePointSupportCommandGuid)))
				{
					// Supports already in either list are skipped. This also stops a support from
					// being queued twice, since records added here go into addData.
					if (!data.Any(i => pointSupport.Id.Equals(i.Id)) && !addData.Any(i => pointSupport.Id.Equals(i.Id)))
					{
						PointSupportData fpoint = myOwner.LibDataFactory.CreateType(pointSupport.CommandId).ToDRD(pointSupport.Data) as PointSupportData;
						int masterId = -1;
						// A bearing plate id is taken only when the support sits on an edge and
						// asks for a new plate. An edge support with an existing plate keeps
						// masterId at -1 and is not queued.
						if (fpoint.SupportPositionType == SupportPositionType.OnEdge && fpoint.BearingPlateData != null)
						{
							if (fpoint.CreateNewBearingPlate)
							{
								masterId = !string.IsNullOrEmpty(fpoint.BearingPlateData.MasterComponentPath) && DRDesignTemplatesTools.IsWallByOperationArg(fpoint.BearingPlateData.MasterComponentPath) ?
																	DRDesignTemplatesTools.ParseWallOperationId(fpoint.BearingPlateData.MasterComponentPath) : -1;
							}
						}
						else
						{
							throw new NotImplementedException("UpdateItemsAfterDeleting");
						}
						// The added record is an Update carrying the current geometry value, not a
						// Delete.
						if (masterId > 0)
						{
							if (masterComponents.Any(ms => ms == masterId))
								addData.Add(new SyneLin.Common.WsDataRecord() { Action = SyneLin.Common.WsDataRecordAction.Update, Id = pointSupport.Id, Type = "drdGeom", Value = pointSupport });
						}
					}

				}

				foreach (var lineSupport in myWsData.Geometry.Values.Where(g => g.CommandId.Equals(DRDesignCmdTypes.CreateLineSupportCommandGuid)))
				{
					// The same duplicate guard as for point supports.
					if (!data.Any(i => lineSupport.Id.Equals(i.Id)) && !addData.Any(i => lineSupport.Id.Equals(i.Id)))
					{
						LineSupportData fline = myOwner.LibDataFactory.CreateType(lineSupport.CommandId).ToDRD(lineSupport.Data) as LineSupportData;
						// A line support counts only when it lies on a wall edge and its master
						// path names a wall.
						int masterId = fline.OnWallEdge && !string.IsNullOrEmpty(fline.MasterComponentPath) && DRDesignTemplatesTools.IsWallByOperationArg(fline.MasterComponentPath)
										? DRDesignTemplatesTools.ParseWallOperationId(fline.MasterComponentPath) : -1;
						if (masterId > 0)
						{
							if (masterComponents.Any(MasterComponentID => MasterComponentID == masterId))
								addData.Add(new SyneLin.Common.WsDataRecord() { Action = SyneLin.Common.WsDataRecordAction.Update, Id = lineSupport.Id, Type = "drdGeom", Value = lineSupport });
						}
					}
				}

				foreach (var bearingPlate in myWsData.Geometry.Values.Where(g => g.CommandId.Equals(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid)))
				{
					// The same duplicate guard as for point supports.
					if (!data.Any(i => bearingPlate.Id.Equals(i.Id)) && !addData.Any(i => bearingPlate.Id.Equals(i.Id)))
					{
						RectBearingPlateData fplate = myOwner.LibDataFactory.CreateType(bearingPlate.CommandId).ToDRD(bearingPlate.Data) as RectBearingPlateData;
						// Bearing plates have no edge condition. Any plate whose master path names
						// a wall is checked against the affected walls.
						int masterId = !string.IsNullOrEmpty(fplate.MasterComponentPath) && DRDesignTemplatesTools.IsWallByOperationArg(fplate.MasterComponentPath) ?
																			DRDesignTemplatesTools.ParseWallOperationId(fplate.MasterComponentPath) : -1;
						if (masterId > 0)
						{
							if (masterComponents.Any(MasterComponentID => MasterComponentID == masterId))
								addData.Add(new SyneLin.Common.WsDataRecord() { Action = SyneLin.Common.WsDataRecordAction.Update, Id = bearingPlate.Id, Type = "drdGeom", Value = bearingPlate });
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets master component ID
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <returns>Master component ID, -1 if not found</returns>
		private int GetItemMasterComponent(SyneLin.Common.WsDataRecord item)
		{
			// The lookup uses the current model. If the id is no longer in myWsData.Geometry, the
			// result is -1.
			GeomData geormItem = myWsData.Geometry.Values.FirstOrDefault(g => item.Id.Equals(g.Id));
			if (geormItem != null)
			{
				// Only openings and dapped ends give a wall id. Every other geometry type returns
				// -1.
				if (geormItem.CommandId.Equals(DRDesignCmdTypes.CreateOpeningCommandGuid))
				{
					OpeningData opening = myOwner.LibDataFactory.CreateType(geormItem.CommandId).ToDRD(geormItem.Data) as OpeningData;
					// A null conversion, an empty path or a path that does not name a wall all
					// give -1.
					if (opening == null || string.IsNullOrEmpty(opening.MasterComponentPath) || !DRDesignTemplatesTools.IsWallByOperationArg(opening.MasterComponentPath))
						return -1;
					return DRDesignTemplatesTools.ParseWallOperationId(opening.MasterComponentPath);
				}
				else if (geormItem.CommandId.Equals(DRDesignCmdTypes.CreateDappedEndCommandGuid))
				{
					DappedEndData dappedEnd = myOwner.LibDataFactory.CreateType(geormItem.CommandId).ToDRD(geormItem.Data) as DappedEndData;
					if (dappedEnd == null || string.IsNullOrEmpty(dappedEnd.MasterComponentPath) || !DRDesignTemplatesTools.IsWallByOperationArg(dappedEnd.MasterComponentPath))
						return -1;
					return DRDesignTemplatesTools.ParseWallOperationId(dappedEnd.MasterComponentPath);
				}
			}
			return -1;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification wall geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="wallData">modify geometry data</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinfDependsOnModifyWall(SyneLin.Common.WsDataRecord item, GeomData wallData)
		{
			string msg = null;

			// Reinforcement ids that depend on this geometry. A null or empty result means there
			// is nothing to check.
			List<IntParam> reinfBarIds = GetDependentReinfOnGeomObject(item.Id);
			if (reinfBarIds != null && reinfBarIds.Count > 0)
			{
				WallData wall = myOwner.LibDataFactory.CreateType(wallData.CommandId).ToDRD(wallData.Data) as WallData;
				if (wall != null)
				{
					foreach (var reinfId in reinfBarIds)
					{
						ReinforData reinf = myWsData.Reinforcements.Values.FirstOrDefault(r => r.Id.Equals(reinfId));
						// Only single bars and bar groups are checked. Other reinforcement kinds
						// are skipped.
						if (reinf != null && (reinf.CommandId.Equals(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) ||
							reinf.CommandId.Equals(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid)))
						{
							// Shape codes not handled below leave msg empty, so that bar counts as
							// correct and the loop moves on.
							msg = string.Empty;
							if (wall.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.RECT)
							{
								msg = CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf);
							}
							else if (wall.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.GENERAL)
							{
								msg = CheckSingleBarDependsOnModifyGeneralWallShape(item, wall, reinf);
							}

							// The first failing bar stops the check. Later bars are not examined.
							if (!string.IsNullOrEmpty(msg))
								return msg;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification diaphragm geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="diaphragmData">modify geometry data</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinfDependsOnModifyDiaphragm(SyneLin.Common.WsDataRecord item, GeomData diaphragmData)
		{
			string msg = null;

			List<IntParam> reinfBarIds = GetDependentReinfOnGeomObject(item.Id);
			if (reinfBarIds != null && reinfBarIds.Count > 0)
			{
				// A null conversion skips all checks and returns null.
				DiaphragmData diaphragma = myOwner.LibDataFactory.CreateType(diaphragmData.CommandId).ToDRD(diaphragmData.Data) as DiaphragmData;
				if (diaphragma != null)
				{
					foreach (var reinfId in reinfBarIds)
					{
						ReinforData reinf = myWsData.Reinforcements.Values.FirstOrDefault(r => r.Id.Equals(reinfId));
						if (reinf != null && (reinf.CommandId.Equals(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) ||
							reinf.CommandId.Equals(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid)))
						{
							msg = string.Empty;
							if (diaphragma.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.RECT)
							{
								msg = CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf);
							}
							else if (diaphragma.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.CIRC)
							{
								// Circular diaphragms go through the same vertex-count check as
								// rectangular ones.
								msg = CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf);
							}
							else if (diaphragma.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.GENERAL)
							{
								msg = CheckSingleBarDependsOnModifyGeneralDiaphragmShape(item, diaphragma, reinf);
							}

							if (!string.IsNullOrEmpty(msg))
								return msg;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification opening geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="openingData">modify geometry data</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinfDependsOnModifyOpening(SyneLin.Common.WsDataRecord item, GeomData openingData)
		{
			string msg = null;

			List<IntParam> reinfBarIds = GetDependentReinfOnGeomObject(item.Id);
			if (reinfBarIds != null && reinfBarIds.Count > 0)
			{
				OpeningData opening = myOwner.LibDataFactory.CreateType(openingData.CommandId).ToDRD(openingData.Data) as OpeningData;
				if (opening != null)
				{
					foreach (var reinfId in reinfBarIds)
					{
						ReinforData reinf = myWsData.Reinforcements.Values.FirstOrDefault(r => r.Id.Equals(reinfId));
						if (reinf != null && (reinf.CommandId.Equals(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) ||
							reinf.CommandId.Equals(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid)))
						{
							msg = string.Empty;
							if (opening.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.RECT)
							{
								msg = CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf);
							}
							else if (opening.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.CIRC)
							{
								// Circular openings get a stricter check: any bar end that
								// references this opening is rejected, whatever its vertex index.
								msg = CheckReinforcementDependsOnModifyCircleOpening(item, reinf);
							}
							else if (opening.ShapeCode == SyneLin.DRDesign.Data.ShapeCode.GENERAL)
							{
								// General openings use their own polyline segment count as the
								// vertex limit.
								msg = CheckReinforcementDependsOnModifyGeneralOpening(item, opening, reinf);
							}

							if (!string.IsNullOrEmpty(msg))
								return msg;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification circule opening geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinforcementDependsOnModifyCircleOpening(SyneLin.Common.WsDataRecord item, ReinforData reinf)
		{
			string msg = null;

			// Single bars are checked directly. Groups are checked through their template bar. A
			// null template bar gives null.
			ILibDataItem proxy = myOwner.LibDataFactory.CreateType(reinf.CommandId);
			if (reinf.CommandId.Equals(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid))
			{
				SingleReinfBarData cmdDataReinf = proxy.ToDRD(reinf.Data) as SingleReinfBarData;
				if (cmdDataReinf != null)
					msg = CheckSingleBarDependsOnModifyCircleOpening(item, reinf, cmdDataReinf);
			}
			else if (reinf.CommandId.Equals(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid))
			{
				GroupReinfBarsData cmdDataReinf = proxy.ToDRD(reinf.Data) as GroupReinfBarsData;
				if (cmdDataReinf != null && cmdDataReinf.ReinforcementBar != null)
					msg = CheckSingleBarDependsOnModifyCircleOpening(item, reinf, cmdDataReinf.ReinforcementBar);
			}

			return msg;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification circule opening geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <param name="cmdDataReinf">Reinforcement data</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckSingleBarDependsOnModifyCircleOpening(SyneLin.Common.WsDataRecord item, ReinforData reinf, SingleReinfBarData cmdDataReinf)
		{
			// Only line reinforcement is checked. Every other shape input returns null.
			if (cmdDataReinf.TypeShapeInput == TypeShapeInput.LINE_REINFFORCEMENT)
			{
				string msg = null;
				switch (cmdDataReinf.LineReinfTypeInput)
				{
					case LineReinfTypeInput.BEGEND:
						// Begin point first, then end point. If the begin point fails, its message
						// is returned and the end point is not checked.
						msg = CheckSingleBarDependsOnModifyCircleOpening(item, cmdDataReinf.LineVertexesInputData.LineBegPoint.MasterOpeningPath, reinf.Name);
						if (!string.IsNullOrEmpty(msg))
							return msg;

						msg = CheckSingleBarDependsOnModifyCircleOpening(item, cmdDataReinf.LineVertexesInputData.LineEndPoint.MasterOpeningPath, reinf.Name);
						break;
					case LineReinfTypeInput.ONEDGE:
						msg = CheckSingleBarDependsOnModifyCircleOpening(item, cmdDataReinf.LineOnEdgeInputData.MasterOpeningPath, reinf.Name);
						break;
				}
				return msg;
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification circule opening geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="masterOpeningPath">Master opening path as string</param>
		/// <param name="reinfName">Reinforcement bar name</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private static string CheckSingleBarDependsOnModifyCircleOpening(SyneLin.Common.WsDataRecord item, string masterOpeningPath, string reinfName)
		{
			if (!string.IsNullOrEmpty(masterOpeningPath))
			{
				// A path that names a wall rather than an opening never matches here.
				if (DRDesignTemplatesTools.IsOpeningByOperationArg(masterOpeningPath))
				{
					// Any bar end pointing at this opening produces the error, even if the new
					// geometry would still hold it.
					if (DRDesignTemplatesTools.ParseOpeningOperationId(masterOpeningPath) == item.Id)
						return string.Format(Properties.Resources.ChangeGeomErr_CircleOpening, reinfName);
				}
			}
			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification geometry
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinforcementDependsOnModifyRectangleGeomShape(SyneLin.Common.WsDataRecord item, ReinforData reinf)
		{
			// With a limit of 10, vertex indexes 0 to 9 pass and 10 or above fail.
			return CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf, 10);
		}

		/// <summary>
		/// Check the reinforcement modification because of modification general wall geometry
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="wall">General wall data</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckSingleBarDependsOnModifyGeneralWallShape(SyneLin.Common.WsDataRecord item, WallData wall, ReinforData reinf)
		{
			if (wall.GeneralShape != null)
			{
				// A missing or unconvertible general shape skips the check. Otherwise the fixed
				// limit of 10 applies, not the polyline's own count.
				IPolyLine2D polyLine = Member2DHelper.GetPolyLine(wall.GeneralShape, true);
				if (polyLine == null)
					return null;
				return CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf, 10);
			}
			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification geometry
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="diaphragm">General diaphragm data</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckSingleBarDependsOnModifyGeneralDiaphragmShape(SyneLin.Common.WsDataRecord item, DiaphragmData diaphragm, ReinforData reinf)
		{
			if (diaphragm.GeneralShape != null)
			{
				// The same rule as for general walls: no polyline means no check, otherwise the
				// limit is 10.
				IPolyLine2D polyLine = Member2DHelper.GetPolyLine(diaphragm.GeneralShape, true);
				if (polyLine == null)
					return null;
				return CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf, 10);
			}
			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification geometry
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="diaphragm">General diaphragm data</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckSingleBarDependsOnModifyGeneralDiaphragmaShape(SyneLin.Common.WsDataRecord item, DiaphragmData diaphragm, ReinforData reinf)
		{
			if (diaphragm.GeneralShape != null)
			{
				// This has the same body as CheckSingleBarDependsOnModifyGeneralDiaphragmShape.
				IPolyLine2D polyLine = Member2DHelper.GetPolyLine(diaphragm.GeneralShape, true);
				if (polyLine == null)
					return null;
				return CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf, 10);
			}
			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification general opening geometry
		/// </summary>
		/// <param name="item">modify geometry item</param>
		/// <param name="opening">modify geometry data</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinforcementDependsOnModifyGeneralOpening(SyneLin.Common.WsDataRecord item, OpeningData opening, ReinforData reinf)
		{
			if (opening.GeneralShape != null)
			{
				IPolyLine2D polyLine = Member2DHelper.GetPolyLine(opening.GeneralShape, true);
				if (polyLine == null)
					return null;

				// The limit is the polyline's segment count. For example, with 5 segments, indexes
				// 0 to 4 pass and 5 fails.
				return CheckReinforcementDependsOnModifyRectangleGeomShape(item, reinf, polyLine.Segments.Count);
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification geometry
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <param name="numberVertexes">Number of vertexes for modified object</param>
		/// <returns>Null if reinforcement is correct, otherwise error message</returns>
		private string CheckReinforcementDependsOnModifyRectangleGeomShape(SyneLin.Common.WsDataRecord item, ReinforData reinf, int numberVertexes)
		{
			// Single bars are checked directly. Groups are checked through their ReinforcementBar.
			// A failed conversion gives null.
			ILibDataItem proxy = myOwner.LibDataFactory.CreateType(reinf.CommandId);
			if (reinf.CommandId.Equals(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid))
			{
				SingleReinfBarData cmdDataReinf = proxy.ToDRD(reinf.Data) as SingleReinfBarData;
				if (cmdDataReinf != null)
					return CheckSingleBarDependsOnModifyGeometryShape(item, reinf, cmdDataReinf, numberVertexes);
			}
			else if (reinf.CommandId.Equals(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid))
			{
				GroupReinfBarsData cmdDataReinf = proxy.ToDRD(reinf.Data) as GroupReinfBarsData;
				if (cmdDataReinf != null && cmdDataReinf.ReinforcementBar != null)
					return CheckSingleBarDependsOnModifyGeometryShape(item, reinf, cmdDataReinf.ReinforcementBar, numberVertexes);
			}

			return null;
		}

		/// <summary>
		/// Check the reinforcement modification because of modification geometry
		/// </summary>
		/// <param name="item">Modified geometry item</param>
		/// <param name="reinf">Reinforcement item</param>
		/// <param name="cmdDataReinf">Reinforcement data</param>
		/// <param name="numberVertexes">The vertexes count for modified geometry</param>
		/// <returns>null if reinforcement is correct, otherwise error message</returns>
		private string CheckSingleBarDependsOnModifyGeometryShape(SyneLin.Common.WsDataRecord item, ReinforData reinf,
																					SingleReinfBarData cmdDataReinf, int numberVertexes)
		{
			// Only line bars given by begin and end points are checked. On-edge and other inputs
			// return null.
			if (cmdDataReinf.TypeShapeInput == TypeShapeInput.LINE_REINFFORCEMENT)
			{
				if (cmdDataReinf.LineReinfTypeInput == LineReinfTypeInput.BEGEND)
				{
					Line2DInputData lineVertexesInput = cmdDataReinf.LineVertexesInputData;

					//BEGING
					if (!CheckSingleBarDependsOnModifyGeometryShape(lineVertexesInput.LineBegPoint.MasterComponentPath, lineVertexesInput.LineBegPoint.VertexInx, numberVertexes, item.Id))
						return GetErrorMessgeOverShapeNumVertex(item, reinf);
					if (!CheckSingleBarDependsOnModifyGeometryShape(lineVertexesInput.LineBegPoint.MasterOpeningPath, lineVertexesInput.LineBegPoint.VertexInx, numberVertexes, item.Id))
						return GetErrorMessgeOverShapeNumVertex(item, reinf);

					//END
					if (!CheckSingleBarDependsOnModifyGeometryShape(lineVertexesInput.LineEndPoint.MasterComponentPath, lineVertexesInput.LineEndPoint.VertexInx, numberVertexes, item.Id))
						return GetErrorMessgeOverShapeNumVertex(item, reinf);
					if (!CheckSingleBarDependsOnModifyGeometryShape(lineVertexesInput.LineEndPoint.MasterOpeningPath, lineVertexesInput.LineEndPoint.VertexInx, numberVertexes, item.Id))
						return GetErrorMessgeOverShapeNumVertex(item, reinf);
				}
			}

			return null;
		}

		/// <summary>
		/// Gets error message if barshape is out of shape vertex number
		/// </summary>
		/// <param name="item">Geometry item</param>
		/// <param name="reinf">Reinforceemnt item</param>
		/// <returns>Error message if barshape is out of shape vertex number, otherwise null</returns>
		private string GetErrorMessgeOverShapeNumVertex(SyneLin.Common.WsDataRecord item, ReinforData reinf)
		{
			// The message depends on the geometry command. Diaphragms reuse the wall text. Any
			// other command, or a value that is not GeomData, gives null.
			GeomData wallData = item.Value as GeomData;
			if (wallData != null)
			{
				if (wallData.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
					return string.Format(Properties.Resources.ChangeGeomErr_OverShapeNumVertexWall, reinf.Name);
				else if (wallData.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
					return string.Format(Properties.Resources.ChangeGeomErr_OverShapeNumVertexWall, reinf.Name);
				else if (wallData.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0)
					return string.Format(Properties.Resources.ChangeGeomErr_OverShapeNumVertexOpening, reinf.Name);
			}
			return null;
		}

		/// <summary>
		/// Check the reinforcement bar shape after modify geometry shape 
		/// </summary>
		/// <param name="masterComponentPath">The modify geometry master component path</param>
		/// <param name="reinfVertIndex">Reinforcement vertex index</param>
		/// <param name="numberVertexes">The vertexes count for modified geometry</param>
		/// <param name="itemId">Modified geometry ID</param>
		/// <returns>True if lineReinforcement reber is correct, otherwise false</returns>
		private bool CheckSingleBarDependsOnModifyGeometryShape(string masterComponentPath, int reinfVertIndex, int numberVertexes, int itemId)
		{
			// An empty path means the bar end is not tied to any geometry, so it passes.
			if (!string.IsNullOrEmpty(masterComponentPath))
			{
				// If the path names neither a wall nor an opening, ID stays 0 and can only match
				// an item whose Id is 0.
				int ID = 0;
				if (DRDesignTemplatesTools.IsWallByOperationArg(masterComponentPath))
					ID = DRDesignTemplatesTools.ParseWallOperationId(masterComponentPath);
				else if (DRDesignTemplatesTools.IsOpeningByOperationArg(masterComponentPath))
					ID = DRDesignTemplatesTools.ParseOpeningOperationId(masterComponentPath);

				// Wall and opening ids are compared against the same itemId. A bar end tied to
				// some other object passes.
				if (ID == itemId)
				{
					// The vertex index must be below the new count. For example, with
					// numberVertexes = 4, index 3 passes and index 4 fails.
					return reinfVertIndex < numberVertexes;
				}
			}
			return true;
		}

		/// <summary>
		/// Check if cross sections are compatible
		/// </summary>
		/// <param name="icss1">Index of cross section1</param>
		/// <param name="icss2">Index of cross section2</param>
		/// <returns>True if interpoltion of cross section for the haunch will be ok, otherwise false</returns>
		private bool CheckHaunchCrossSections(int icss1, int icss2)
		{
			// Identical indexes are always compatible, so no cross-section is built.
			if (icss1 == icss2)
				return true;

			ICrossSection cs1 = CreateCrossSection(myWsData.CrossSections[icss1]);
			ICrossSection cs2 = CreateCrossSection(myWsData.CrossSections[icss2]);

			// If either cross-section cannot be built, the pair is treated as not interpolatable.
			if (cs1 == null || cs2 == null)
				return false;

			return CrossSectionInterpolation.CompatibleInterpolateCss(cs1, cs2);
		}
		#endregion

	}
}

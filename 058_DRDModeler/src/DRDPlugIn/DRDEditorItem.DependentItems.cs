/*
 * Finds the reinforcement items that depend on the selected geometry objects, and gives thin
 * wrappers for the dependent load cases. For each checked geometry entry of a supported kind,
 * every stored reinforcement entry is rebuilt into its command data. That data is reduced to a
 * list of master paths, which are parsed into operation ids and compared with the geometry's id.
 * The two private helpers fill the same path list for single bars and prestressing tendons. The
 * load-case methods only build the id list and pass it to a `GetDependentLoadCasesOnGeomObject`
 * overload that also yields a dictionary keyed by `TypeIdent`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CI.BasicTypes;
using CI.BasicTypes.Attributes;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.ServiceTypes;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Data;
using SyneLin.DRDesignGeometry;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.KSystem;
using SyneLin.DRDesignPresenter.KSystem.Prestress;
using SyneLin.DRDesignTemplates;
using SyneLin.DRDesignTemplates.Settings.FF;
using SyneLin.IdeaProject;
using SyneLin.WsLib;
using Unity;
using SyneLin.OpenModel;


namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
		public List<IntParam> GetDependentReinfOnGeomObject(List<IntParam> checkedItemIds)
		{
			// Missing workspace data gives the same null result as finding no dependents, so
			// callers cannot tell the two cases apart.
			if (myWsData == null || myWsData.Geometry == null || myWsData.Reinforcements == null)
			{
				return null;
			}
			List<IntParam> ids = new List<IntParam>();
			foreach (IntParam checkedItemId in checkedItemIds)
			{
				// Checked ids are matched against the `Id` of the geometry values, not against the
				// dictionary keys; ids with no matching entry are skipped.
				GeomData geomData = System.Linq.Enumerable.FirstOrDefault<GeomData>((IEnumerable<GeomData>)myWsData.Geometry.Values, (Func<GeomData, bool>)((GeomData c) => checkedItemId.Value == c.Id));
				if (geomData == null)
				{
					continue;
				}
				// Only walls, diaphragms, 1D members, frame joints, openings, fixing devices,
				// partially loaded areas and dapped ends are searched for dependent reinforcement;
				// any other geometry kind yields nothing.
				if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0 || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateDappedEndCommandGuid) == 0)
				{
					foreach (ReinforData reinfData in myWsData.Reinforcements.Values)
					{
						// Every reinforcement entry is rebuilt from its stored data once per
						// checked geometry item, so the work grows with checked items times
						// reinforcements.
						DRDesignCmdData cmdData = myOwner.LibDataFactory.CreateType(reinfData.CommandId).ToDRD(reinfData.Data, null);
						// A fresh list per reinforcement, so paths from one item never cause a
						// match for another.
						List<string> masterPaths = new List<string>();
						if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) == 0)
						{
							if (cmdData is SingleReinfBarData barData)
							{
								GetDependentSingleBarOnGeomObject(barData, masterPaths);
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateReinforcementNetWholeWallCommandGuid) == 0)
						{
							// An explicit master component path on the net takes precedence over
							// the single-wall fallback below.
							if (cmdData is ReinforcementNetData reinforcementNetData && !string.IsNullOrEmpty(reinforcementNetData.MasterComponentPath))
							{
								masterPaths.Add(reinforcementNetData.MasterComponentPath);
							}
							else if (cmdData is ReinforcementNetData && System.Linq.Enumerable.Count<GeomData>((IEnumerable<GeomData>)myWsData.Geometry.Values, (Func<GeomData, bool>)((GeomData c) => c.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)) == 1)
							{
								GeomData wall = System.Linq.Enumerable.FirstOrDefault<GeomData>((IEnumerable<GeomData>)myWsData.Geometry.Values, (Func<GeomData, bool>)((GeomData c) => c.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0));
								masterPaths.Add(LibCmdTools.GetWallPath(wall.Id, this));
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid) == 0)
						{
							if (cmdData is ReinfAroundOpeningData reinfAroundOpeningData)
							{
								// The component path is preferred; the device path is used only
								// when the component path is empty.
								if (!string.IsNullOrEmpty(reinfAroundOpeningData.MasterComponentPath))
								{
									masterPaths.Add(reinfAroundOpeningData.MasterComponentPath);
								}
								else if (!string.IsNullOrEmpty(reinfAroundOpeningData.MasterDevicePath))
								{
									masterPaths.Add(reinfAroundOpeningData.MasterDevicePath);
								}
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid) == 0)
						{
							if (cmdData is GroupReinfBarsData groupReinfBarsData && groupReinfBarsData.ReinforcementBar != null)
							{
								GetDependentSingleBarOnGeomObject(groupReinfBarsData.ReinforcementBar, masterPaths);
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateGroupOfStirrupsCommandGuid) == 0)
						{
							if (cmdData is GroupOfStirrupsData groupOfStirrupsData && groupOfStirrupsData.MasterComponentPath != null)
							{
								masterPaths.Add(groupOfStirrupsData.MasterComponentPath);
							}
							else
							{
								// This branch also runs when the data is not stirrup data.
								// Stirrups without a master path are tied to the first 1D member
								// in the geometry, and they are added directly only when the
								// checked item is that member, without going through path parsing.
								GeomData member = System.Linq.Enumerable.FirstOrDefault<GeomData>((IEnumerable<GeomData>)myWsData.Geometry.Values, (Func<GeomData, bool>)((GeomData c) => c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0));
								if (member != null && member.Id == geomData.Id && !System.Linq.Enumerable.Any<IntParam>((IEnumerable<IntParam>)ids, (Func<IntParam, bool>)((IntParam c) => c.Value == reinfData.Id)))
								{
									ids.Add(new IntParam
									{
										Value = reinfData.Id
									});
								}
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0)
						{
							if (cmdData is InclinedReinfBarData inclinedReinfBarData)
							{
								if (!string.IsNullOrEmpty(inclinedReinfBarData.MasterComponentPath))
								{
									// U-detail and diagonal-line bars count as dependent on every
									// 1D member, so the stored master path is replaced by one path
									// per member.
									if (inclinedReinfBarData.BarType == InclinedReinfBarType.IsUDetail || inclinedReinfBarData.BarType == InclinedReinfBarType.IsDiagonalLine)
									{
										foreach (KeyValuePair<int, GeomData> memberEntry in System.Linq.Enumerable.Where<KeyValuePair<int, GeomData>>((IEnumerable<KeyValuePair<int, GeomData>>)myWsData.Geometry, (Func<KeyValuePair<int, GeomData>, bool>)((KeyValuePair<int, GeomData> w) => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)))
										{
											// The path is written in the wall-by-operation form so
											// that the parser below reads the member id back; for
											// example, member id 7 gives a path that parses to
											// operation id 7.
											masterPaths.Add($"WallByOperationId({memberEntry.Value.Id})");
										}
									}
									else
									{
										masterPaths.Add(inclinedReinfBarData.MasterComponentPath);
									}
								}
								else if (!string.IsNullOrEmpty(inclinedReinfBarData.MasterOpeningPath))
								{
									// Opening and dapped-end paths are consulted only when no
									// component path is set, in that order.
									masterPaths.Add(inclinedReinfBarData.MasterOpeningPath);
								}
								else if (!string.IsNullOrEmpty(inclinedReinfBarData.MasterDappedEndPath))
								{
									masterPaths.Add(inclinedReinfBarData.MasterDappedEndPath);
								}
							}
						}
						else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreatePrestressingTendonCommandGuid) == 0 && cmdData is PrestressingTendonData tndData)
						{
							GetDependentTendonOnGeomObject(tndData, masterPaths);
						}
						// Reinforcement whose shape yields no master path cannot depend on any
						// geometry.
						if (masterPaths.Count <= 0)
						{
							continue;
						}
						foreach (string path in masterPaths)
						{
							if (string.IsNullOrEmpty(path))
							{
								continue;
							}
							// A path matching none of the four recognised forms leaves the id at
							// 0, so it matches only a geometry whose id is 0.
							int operationId = 0;
							if (DRDesignTemplatesTools.IsWallByOperationArg(path))
							{
								operationId = DRDesignTemplatesTools.ParseWallOperationId(path);
							}
							else if (DRDesignTemplatesTools.IsOpeningByOperationArg(path))
							{
								operationId = DRDesignTemplatesTools.ParseOpeningOperationId(path);
							}
							else if (DRDesignTemplatesTools.IsFixingDeviceByOperationArg(path))
							{
								operationId = DRDesignTemplatesTools.ParseFixingDeviceOperationId(path);
							}
							else if (DRDesignTemplatesTools.IsDappedEndByOperationArg(path))
							{
								operationId = DRDesignTemplatesTools.ParseDappedEndOperationId(path);
							}
							// The `Any` check keeps each reinforcement id at most once, even when
							// several checked items or paths lead to it.
							if (operationId != geomData.Id || System.Linq.Enumerable.Any<IntParam>((IEnumerable<IntParam>)ids, (Func<IntParam, bool>)((IntParam c) => c.Value == reinfData.Id)))
							{
								continue;
							}
							ids.Add(new IntParam
							{
								Value = reinfData.Id
							});
							// One matching path is enough, so the remaining paths of this
							// reinforcement are not examined.
							break;
						}
					}
				}
			}
			// An empty result is turned into null, so callers must test for null rather than for
			// an empty list.
			if (ids.Count <= 0)
			{
				return null;
			}
			return ids;
		}

		/// <summary>
		/// Collects master paths for a line-shaped single bar into the caller's list. Non-line
		/// shapes and the angular and parabolic kinds add nothing.
		/// </summary>
		private void GetDependentSingleBarOnGeomObject(SingleReinfBarData barData, IList<string> masterComponentPathes)
		{
			if (barData.TypeShapeInput != TypeShapeInput.Line)
			{
				return;
			}
			switch (barData.LineReinfTypeInput)
			{
			// These kinds leave through `break` without adding a path, so they end the same way as
			// the default case.
			case LineReinfTypeInput.AngularLine:
			case LineReinfTypeInput.ParabolicLine:
				break;
			default:
				return;
			// Each endpoint adds its component path, or else its opening path, so a segment can
			// give up to two paths.
			case LineReinfTypeInput.SegmentLine:
				if (!string.IsNullOrEmpty(barData.LineVertexesInputData.LineBegPoint.MasterComponentPath))
				{
					masterComponentPathes.Add(barData.LineVertexesInputData.LineBegPoint.MasterComponentPath);
				}
				else if (!string.IsNullOrEmpty(barData.LineVertexesInputData.LineBegPoint.MasterOpeningPath))
				{
					masterComponentPathes.Add(barData.LineVertexesInputData.LineBegPoint.MasterOpeningPath);
				}
				if (!string.IsNullOrEmpty(barData.LineVertexesInputData.LineEndPoint.MasterComponentPath))
				{
					masterComponentPathes.Add(barData.LineVertexesInputData.LineEndPoint.MasterComponentPath);
				}
				else if (!string.IsNullOrEmpty(barData.LineVertexesInputData.LineEndPoint.MasterOpeningPath))
				{
					masterComponentPathes.Add(barData.LineVertexesInputData.LineEndPoint.MasterOpeningPath);
				}
				break;
			// A bar on an edge boundary uses its component path, falling back to the opening path.
			case LineReinfTypeInput.LineOnEdgeBoundary:
				if (!string.IsNullOrEmpty(barData.LineOnEdgeInputData.MasterComponentPath))
				{
					masterComponentPathes.Add(barData.LineOnEdgeInputData.MasterComponentPath);
				}
				else
				{
					if (!string.IsNullOrEmpty(barData.LineOnEdgeInputData.MasterOpeningPath))
					{
						masterComponentPathes.Add(barData.LineOnEdgeInputData.MasterOpeningPath);
					}
				}
				break;
			// With an explicit component path only that path is used. Otherwise every frame joint,
			// 1D member, wall and diaphragm in `DataWs` is added, so the bar is reported for any
			// of them.
			case LineReinfTypeInput.PolyLineGeomObject:
				if (!string.IsNullOrEmpty(barData.PolyLineOnEdgesInputData.MasterComponentPath))
				{
					masterComponentPathes.Add(barData.PolyLineOnEdgesInputData.MasterComponentPath);
					break;
				}
				foreach (GeomData item in System.Linq.Enumerable.Where<GeomData>((IEnumerable<GeomData>)DataWs.Geometry.Values, (Func<GeomData, bool>)((GeomData c) => c.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)))
				{
					masterComponentPathes.Add(LibCmdTools.GetGeomObjectPath(this, item.Id));
				}
				break;
			}
		}

		/// <summary>
		/// Tendons contribute paths only for line shapes entered as a segment. Each endpoint gives
		/// its component path, or else its opening path, the same way as a single bar's segment.
		/// </summary>
		private void GetDependentTendonOnGeomObject(PrestressingTendonData tndData, IList<string> masterComponentPathes)
		{
			if (tndData.TypeShapeInput != TypeShapeInput.Line)
			{
				return;
			}
			switch (tndData.LineReinfTypeInput)
			{
			case LineReinfTypeInput.SegmentLine:
				if (!string.IsNullOrEmpty(tndData.LineVertexesInputData.LineBegPoint.MasterComponentPath))
				{
					masterComponentPathes.Add(tndData.LineVertexesInputData.LineBegPoint.MasterComponentPath);
				}
				else if (!string.IsNullOrEmpty(tndData.LineVertexesInputData.LineBegPoint.MasterOpeningPath))
				{
					masterComponentPathes.Add(tndData.LineVertexesInputData.LineBegPoint.MasterOpeningPath);
				}
				if (!string.IsNullOrEmpty(tndData.LineVertexesInputData.LineEndPoint.MasterComponentPath))
				{
					masterComponentPathes.Add(tndData.LineVertexesInputData.LineEndPoint.MasterComponentPath);
				}
				else if (!string.IsNullOrEmpty(tndData.LineVertexesInputData.LineEndPoint.MasterOpeningPath))
				{
					masterComponentPathes.Add(tndData.LineVertexesInputData.LineEndPoint.MasterOpeningPath);
				}
				break;
			default:
				return;
			}
		}

		/// <summary>
		/// Puts `checkedId` first, then any extra ids, and returns only the dictionary from the
		/// overload; a null `checkedItemIds` is allowed and just leaves the single id.
		/// </summary>
		private IDictionary<TypeIdent, IList<int>> GetDependentLoadsOnGeomObject(int checkedId, List<IntParam> checkedItemIds)
		{
			List<IntParam> list = new List<IntParam>
			{
				new IntParam
				{
					Value = checkedId
				}
			};
			if (checkedItemIds != null)
			{
				list.AddRange((IEnumerable<IntParam>)checkedItemIds);
			}
			GetDependentLoadCasesOnGeomObject(list, out IDictionary<TypeIdent, IList<int>> dependentLoadsOnGeomObject);
			return dependentLoadsOnGeomObject;
		}

		/// <summary>
		/// Same lookup as the overload, with its dictionary of dependent loads by type discarded
		/// and only the id list returned.
		/// </summary>
		public List<IntParam> GetDependentLoadCasesOnGeomObject(List<IntParam> checkedItemIds)
		{
			return GetDependentLoadCasesOnGeomObject(checkedItemIds, out IDictionary<TypeIdent, IList<int>> _);
		}
	}
}

/*
 * Builds a 3D scene of one connection for an HTML5 viewport and returns it together with the
 * connection exported to an IOM data object. GetObject3D makes the requested connection the
 * editor's active item, then fills a presentation model that a presenter binds to the viewport.
 * With check results, plates, parts, welds, bolts and anchors go in wrapped in result view models
 * carrying a strain value. Without results, it adds the plain items, highlights the selected
 * member, adds mortar contacts and shows the loads of the chosen case. Concrete blocks are added
 * in both cases, and the scene is notified and refreshed before it is serialized.
 */
using System.Collections.Generic;
using ConModeler.Data;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using ConModeler.ConnectionPlugIn;
using StructuralModelTools;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase.DataProvider;
using System.Runtime.Serialization.Json;
using SyneLin.WsLibCssService;
using SyneLin.OpenModel.Result;
using System.Linq;
using System;
using ConModeler.Data.SMT;
using SyneLin.Connections;
using CI.BasicTypes.Geometry2D;
using SyneLin.ConnectionPresenter;
using System.Windows.Media;
using SyneLin.Connections.Tools;
using Newtonsoft.Json;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using CI.GraphicModel;
using SMT.Common;
using Newtonsoft.Json.Serialization;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using SyneLin.ConnectionPresenter.Drawing3D;
using CI.ServicesCommon.Plane.Drawing;
using SyneLin.ViewPortJs;
using ConConstants = SyneLin.Connections.Model.ConnectionConstants;
using SyneLin.Connections.Tools.Services;
using CI.SceneDrw2D.Drawing3D;
using SyneLin.Connections.Commands;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using CI.CommonUI.State.ScenePlugin;
using SyneLin.Common;
using CI.DataModel;
using System.ServiceModel.Activation;
using Unity;

namespace ConModeler.DataProviderService {
	public partial class ConDataProviderService: DataProvider<ConDataContract, ConModel>, IConDataService {
		#region get scene 3D with results

		/// <summary>
		/// Returns the viewport scene JSON as Item1 and the camel-case JSON of the exported
		/// connection data as Item2; setup is read only when resultData is null.
		/// </summary>
		public Tuple<string, string> GetObject3D(Guid connectionId, ConnectionResultsData resultData, ConCloudPresentSetup setup) {
			ConnectionEditor editor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;

			ConnEditorItem item = null;
			// An empty id selects the first connection of the model; First throws
			// InvalidOperationException when the model has no connections.
			if (connectionId == Guid.Empty) {
				var conn = myModel.Data.Connections.Values.First();
				item = ConnectionEditorTools.SetActualConnItem(editor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
			} else {
				item = ConnectionEditorTools.SetActualConnItem(editor, connectionId, myModel.Data) as ConnEditorItem;
			}
			ViewPort viewportHtml5 = new ViewPort();
			IConnectionModel connectionModel = item.ConnectionModel;

			// The palette and the DrawLCS flag are set before the setup is passed to the presenter
			// below.
			ConnectionPresenterSetup connectionPresentSetup = new ConnectionPresenterSetup();
			connectionPresentSetup.PaletteSetting.Members = Color.FromRgb(150, 190, 240);
			connectionPresentSetup.PaletteSetting.Plates = Color.FromRgb(50, 75, 140);
			connectionPresentSetup.PaletteSetting.Bolts = Color.FromRgb(255, 210, 0);
			connectionPresentSetup.PaletteSetting.Welds = Color.FromRgb(255, 210, 0);
			connectionPresentSetup.PaletteSetting.Concrete = Color.FromRgb(180, 180, 180);
			connectionPresentSetup.PaletteSetting.Current = Color.FromRgb(243, 110, 34);
			connectionPresentSetup.PaletteSetting.Load = Color.FromRgb(9, 255, 0);
			connectionPresentSetup.DrawLCS = false;

			// The export is serialized at the end and does not depend on the scene built in
			// between.
			SyneLin.OpenModel.Connection.ConnectionData connectionData = new ConnectionExporter().ExportToIOM(connectionModel);
			ConnectionPresentModel scene3dModel = new ConnectionPresentModel();
			// The presenter links scene3dModel to the viewport, so elements added to the model
			// later end up in the viewport's scene.
			ConnectionModelPresenter3D connectionPresenter = new ConnectionModelPresenter3D(scene3dModel, viewportHtml5, connectionPresentSetup);
			if(resultData!=null) {
				// Only the first check result is used; if it is missing or has no plate results,
				// no beams, parts, welds or fasteners are added, and only concrete blocks appear.
				ConnectionCheckRes conRes = resultData.ConnectionCheckRes.FirstOrDefault();
				Dictionary<string, CheckResPlate> plates = null;
				Dictionary<string, CheckResBolt> bolts = null;
				Dictionary<string, CheckResAnchor> anchors = null;
				if (conRes != null && conRes.CheckResPlate != null) {
					// ToDictionary throws ArgumentException when two results share a name.
					plates = conRes.CheckResPlate.ToDictionary((p) => p.Name);
					bolts = conRes.CheckResBolt.ToDictionary((w) => w.Name);
					anchors = conRes.CheckResAnchor.ToDictionary((w) => w.Name);

					foreach (var b in connectionModel.Beams) {
						foreach (var p in b.Value.Plates) {
							IModelItem modelItem;
							if (b.Value.IsUncoiled) {
								// we sonnot use the original geometry in Hollowsections because is is singleton.
								// Presenter will not present geometry
								modelItem = new SimpleTubeVM(p.Value);
							} else {
								modelItem = p.Value as IModelItem;
							}
							double strain = 0;
							CheckResPlate cr;
							// A plate first looks up the result by its beam's name and takes the
							// strain only if its Id is listed in that result's Items; if the beam
							// name matches but the plate is not listed, strain stays 0 and the
							// fallback key is not tried.
							if (plates.TryGetValue(b.Value.Name, out cr)) {
								if (cr.Items.IndexOf((p.Value as IModelItem).Id) != -1) {
									// Values are scaled by 0.01, so a MaxStrain of 5 gives a
									// strain of 0.05.
									strain = 0.01 * cr.MaxStrain;
								}
							} else {
								// The fallback key is the beam name, a dash and the plate's short
								// part type name with sequence.
								string key = b.Value.Name + "-" + ConnectedBeamTools.GetPartTypeNameShortWithSequence(p.Value);
								if (plates.TryGetValue(key, out cr)) {
									strain = 0.01 * cr.MaxStrain;
								}
							}

							SimpleResultVM result = new SimpleResultVM(modelItem, strain);
							// Beam Id 2 and plate Id 3 give "B2P3", the same name the branch
							// without results uses.
							result.Name = $"B{b.Value.Id}P{p.Value.Id}";
							scene3dModel.AddDataElement(result);
						}
					}

					foreach (var pl in connectionModel.Parts) {
						IModelItem baseplateItem = pl.Value as IModelItem;

						double strain = 0;
						CheckResPlate cr;
						// Parts are matched only by their own name, with no Items check.
						if (plates.TryGetValue(pl.Value.Name, out cr)) {
							strain = 0.01 * cr.MaxStrain;
						}
						SimpleResultVM baseplate = new SimpleResultVM(baseplateItem, strain);

						baseplate.Name = $"P{pl.Value.UniqueId}";
						scene3dModel.AddDataElement(baseplate);
					}

					foreach (var w in connectionModel.Welds) {
						IModelItem weldItem = w.Value as IModelItem;
						// Results whose name equals the weld's name are collected; with several,
						// the largest UnityCheck wins, so checks of 40 and 85 give 0.85.
						List<CheckResWeld> crs = conRes.CheckResWeld.FindAll((r) => { return r.Name.Equals(w.Value.Name); });
						double maxStrain = 0;
						SimpleResultVM weldResult;
						if (crs.Count > 1) {
							foreach (var cr in crs) {
								maxStrain = Math.Max(maxStrain, cr.UnityCheck);
							}
							maxStrain = 0.01 * maxStrain;
						} else if (crs.Count == 1) {
							maxStrain = 0.01 * crs[0].UnityCheck;
						} else {
							// With no name match, every weld result whose Items list the weld's
							// UniqueId is tried, and the last match overwrites earlier ones.
							foreach(var cr in conRes.CheckResWeld) {
								if (cr.Items != null && (cr.Items.IndexOf(w.Value.UniqueId) != -1)) {
									maxStrain = 0.01 * cr.UnityCheck;
								}
							}
						}
						weldResult = new SimpleResultVM(weldItem, maxStrain);
						weldResult.Name = $"W{w.Value.UniqueId}";
						scene3dModel.AddDataElement(weldResult);
					}
					

					// Every connector in a grid is tried here, without the IsValidForAnalysis
					// check used when there are no results; connectors that are neither bolt nor
					// anchor are skipped.
					foreach (IFastenerGrid fg in connectionModel.ConnectorGrids.Values) {
						foreach (IConnector c in fg.Fasteners) {
							IBolt bolt = c as IBolt;
							if (bolt != null) {
								BoltVM boltVM = new BoltVM(fg, bolt);
								double strain = 0;

								CheckResBolt cr;
								// Bolts and anchors are both keyed as "B" plus UniqueId, in
								// separate dictionaries, and use UnityCheck rather than MaxStrain.
								if (bolts.TryGetValue("B" + bolt.UniqueId, out cr)) {
									strain = 0.01 * cr.UnityCheck;
								}

								// The name comes from the grid Id, so all fasteners of one grid
								// share a name such as "F4".
								boltVM.Name = $"F{fg.Id}";
								SimpleResultVM boltResult = new SimpleResultVM(boltVM, strain);
								scene3dModel.AddDataElement(boltResult);
							} else {
								IAnchor anchor = c as IAnchor;
								if (anchor != null) {
									AnchorVM anchorVM = new AnchorVM(fg, anchor);
									double strain = 0;

									CheckResAnchor cr;
									if (anchors.TryGetValue("B" + anchor.UniqueId, out cr)) {
										strain = 0.01 * cr.UnityCheck;
									}

									anchorVM.Name = $"F{fg.Id}";
									SimpleResultVM anchorResult = new SimpleResultVM(anchorVM, strain);
									scene3dModel.AddDataElement(anchorResult);
								}
							}
						}
					}
				}
			}else {
				foreach (var b in connectionModel.Beams) {
					foreach (var p in b.Value.Plates) {
						IModelItem modelItem;
						if (b.Value.IsUncoiled) {
							modelItem = new SimpleTubeVM(p.Value);  // we sonnot use the original geometry in Hollowsections because is is singleton.
							// Presenter will not present geometry
						} else {
							modelItem = p.Value as IModelItem;
						}
						// Plates of the beam whose OperationId equals setup.Member are added to
						// the presenter setup's selected items.
						if (b.Value.OperationId == setup.Member) {
							// add visible selected items
							connectionPresentSetup.SelectedItems.Add(modelItem);
						}

						modelItem.Name = $"B{b.Value.Id}P{p.Value.Id}";
						scene3dModel.AddDataElement(modelItem);
					}
				}

				foreach (var pl in connectionModel.Parts) {
					IModelItem baseplateItem = pl.Value as IModelItem;
					
					baseplateItem.Name = $"P{pl.Value.UniqueId}";
					scene3dModel.AddDataElement(baseplateItem);
				}

				foreach (var w in connectionModel.Welds) {
					IModelItem weldItem = w.Value as IModelItem;

					weldItem.Name = $"W{w.Value.UniqueId}";
					scene3dModel.AddDataElement(weldItem);
				}

				foreach (IFastenerGrid fg in connectionModel.ConnectorGrids.Values) {
					// Only grids valid for analysis are drawn; bolt grids and anchor grids are
					// told apart by interface.
					if (fg.IsValidForAnalysis) {
						if (fg is IBoltGrid) {
							foreach (IBolt bolt in fg.Fasteners) {
								IModelItem boltVM = new BoltVM(fg, bolt);
								boltVM.Name = $"F{fg.Id}";
								scene3dModel.AddDataElement(boltVM);
							}
						} else {
							IAnchorGrid ag = fg as IAnchorGrid;
							if (ag != null) {
								foreach (IAnchor anchor in fg.Fasteners) {
									IModelItem anchorVM = new AnchorVM(fg, anchor);
									anchorVM.Name = $"F{fg.Id}";
									scene3dModel.AddDataElement(anchorVM);
								}

								// A mortar contact is built from the base plate only when the
								// contact type is Mortar; it takes the anchor grid's LCS and the
								// concrete block's name.
								if (ag.BasePlateContact != null && ag.BasePlateContact.Type == BasePlateContactType.Mortar) {
									IConnectionPart ipart = ConModeler.ConnectionPlugIn.Service.Scene3D.AddBolts.CreateMortar(ag.BasePlate, ag.ConcreteBlock.LCS, ag.BasePlateContact, ag.ConcreteBlock.Material, ag.ConcreteBlock.Name);
									IPlate baseplatePlate = ipart as IPlate;
									if (baseplatePlate != null) {
										baseplatePlate.LCS = ag.LCS;
										SimpleBlockVM mortarContact = new SimpleBlockVM(baseplatePlate) { Name = ag.ConcreteBlock.Name };
										scene3dModel.AddDataElement(mortarContact);
									}
								}
							}
						}
					}
				}

				// Loads are shown only for a positive case id, and only the forces whose LoadId
				// equals it.
				if (setup.Case > 0) {
					foreach(var force in item.DataWs.Forces) {
						if(force.Value.LoadId == setup.Case) {
							// A force is matched to the beam whose Id equals the force's UniqueId;
							// forces with no matching beam are skipped.
							IConnectedBeam b = connectionModel.Beams.Values.FirstOrDefault((bb) => { return bb.Id == force.Value.UniqueId; });
							if (b !=null) {
								var f = force.Value;
								// IsBegin picks the start point of the beam's first reference
								// segment, otherwise that segment's end point.
								var refPoint = f.IsBegin ? b.ReferenceLine.Segments.First().StartPoint : b.ReferenceLine.Segments.First().EndPoint;
								LoadInPoint loadPos = new LoadInPoint() { Fx = f.N, Fy = f.Vy, Fz = f.Vz, Mx = f.Mx, My = f.My, Mz = f.Mz, Geometry = new Point3D(refPoint.X, refPoint.Y, refPoint.Z) };

								// Each coordinate grows by a ninth of itself, moving the point
								// away from the origin by a factor of 10/9; X of 0.9 becomes 1.0,
								// and a point at the origin stays put.
								loadPos.Geometry.X = loadPos.Geometry.X + (loadPos.Geometry.X / 9);
								loadPos.Geometry.Y = loadPos.Geometry.Y + (loadPos.Geometry.Y / 9);
								loadPos.Geometry.Z = loadPos.Geometry.Z + (loadPos.Geometry.Z / 9);

								// The load axes follow the beam's LCS, with N as Fx and the shears
								// and moments on the matching axes.
								ICoordSystemByVector c = new CoordSystemByVector() {
									VecX = b.LCS.AxisX,
									VecY = b.LCS.AxisY,
									VecZ = b.LCS.AxisZ
								};


								var loadVM = new LoadInPointVM(loadPos, c, null) { Is3DArrows = false };
								scene3dModel.AddDataElement(loadVM);
							}
						}
					}
				}
			}
			// Concrete blocks are added whether or not results were given; blocks whose geometry
			// comes back null are skipped.
			foreach (IConcreteBlock b in connectionModel.ConcreteBlocks.Values) {
				IPlate baseplatePlate = ConcreteBlockVM.CreateGeometry(b);
				if (baseplatePlate != null) {
					baseplatePlate.LCS = b.LCS;
					SimpleBlockVM blockVM = new SimpleBlockVM(baseplatePlate) { Name = b.Name };
					scene3dModel.AddDataElement(blockVM);
				}
			}
			// Notify and RefreshScene run before CreateJSON so that the serialized scene contains
			// every added element.
			scene3dModel.Notify();
			viewportHtml5.RefreshScene();

			// A camel-case resolver writes property names starting in lower case.
			JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
			jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();

			string data = JsonConvert.SerializeObject(connectionData, jsonSetting);
			return new Tuple<string, string>(viewportHtml5.CreateJSON(), data);
		}

		#endregion get scene 3D with results
	}
}

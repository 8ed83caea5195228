/*
 * Links an Advance Steel drawing to the BIM base class through a dictionary of saved joint
 * selections keyed by id. The dictionary is read from the project selection folder at
 * construction, and it is used to highlight joints, to build OpenModels on import and to rebuild
 * them on update. All drawing work is marshalled through the stored dispatcher and runs in a
 * transaction, and the import, update and highlight paths lock the document and unlock it before
 * each return. GetOpenModel is the shared conversion step: it configures an AdvanceSteelToIOM,
 * merges project and model items into its tables, adds one connection and caches the tables in
 * fields so later calls reuse them.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Vector3d = Autodesk.AdvanceSteel.Geometry.Vector3d;
using Autodesk.AdvanceSteel.DotNetRoots.RevisionsWrapper;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.BimApi;
using PrideZa.CADCommonDesktop;
using PrideZa.CADCommon;
using SyneLin.OpenModel;
using Connection = SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.InteropServices;
using System.Reflection;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AutoCAD.Customization;
using System.Windows;
using SyneLin.OpenModel.CrossSection.Standard;
using System.Windows.Interop;
using TransactionManager = Autodesk.AdvanceSteel.CADAccess.TransactionManager;
using Exception = System.Exception;
using AdvanceSteelCSharp;
using ASDotNetUI;
using ASDotNetUI.Undo;

using GALVENO;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.Diagnostics;
using PrideZa.Plugin.ConversionTables;
using PrideZa.CADCommon.Messages;
using System.IO;
using System.Windows.Threading;
using SyneLin.WsBase;
using PrideZa.CADCommon.ConvertReferenceElements;
using CountryCode = SyneLin.OpenModel.CountryCode;

namespace PrideZa.AdvanceSteel
{
	public class AdvanceSteelPrideZa : CADApplicationBIM
	{
		/// <summary>
		/// Every Advance Steel and AutoCAD call in the public entry points goes through this
		/// dispatcher's Invoke, which blocks the caller until the delegate returns its result.
		/// </summary>
		readonly Dispatcher dispatcher;
		/// <summary>
		/// Maps a selection Id to its descriptor. It is filled from the selection files,
		/// overwritten per Id by StoreSelection, and searched by ActivateInBIM and ImportSelection
		/// using the Id that the BIM side sends back.
		/// </summary>
		Dictionary<int, SelectionDescriptor> selectionDescriptorDictionary;

		private IIdeaLogger ideaLogger;

		/// <summary>
		/// When true, the ConverseFactory material and cross-section checks are skipped in
		/// GetOpenModel, ImportActive and ImportSelection.
		/// </summary>
		private readonly bool skipConversion;

		public AdvanceSteelPrideZa(Dispatcher dispatcher, bool skipConversion = false)
		{
			this.dispatcher = dispatcher;
			this.skipConversion = skipConversion;
			// The selection files are read and each descriptor is passed to GetSelectedBeams
			// inside one Advance Steel transaction, before any import can run.
			using (TransactionManager.StartTransaction())
			{
				try
				{

					// save item IDs.
					this.selectionDescriptorDictionary = SelectionDescriptor.ReadSelectionFiles(this.GetProjetSelectionPath());
					foreach (var item in selectionDescriptorDictionary)
					{
						AdvanceSteelToIdeaTool.GetSelectedBeams(item.Value);
					}
				}
				catch (Exception eee)
				{
					UserInteraction.PrintMess("ERROR");
					UserInteraction.PrintMess(eee.GetDescription());
					// If the read threw, the field may still be null. An empty dictionary keeps
					// the loop below and the later TryGetValue calls working.
					if (this.selectionDescriptorDictionary == null)
					{
						this.selectionDescriptorDictionary = new Dictionary<int, SelectionDescriptor>();
					}
				}
			}
			DocumentManager.UnlockCurrentDocument();
			// refreshItems stays true unless at least one descriptor has both selected beams and
			// connected objects. For example, one descriptor with 2 beams and 1 connected object
			// gives false and no reread. An empty dictionary gives true.
			bool refreshItems  = true;
			foreach (var item in selectionDescriptorDictionary)
			{
				if (item.Value.SelectedBeams.Count>0 && item.Value.ConectedObjects.Count > 0)
				{
					refreshItems = false;
				}
			}

			if (refreshItems)
			{
				// Task.Run returns at once, so the constructor does not wait for the reread. The
				// delegate moves the work back onto the dispatcher and assigns the field only
				// after Invoke returns.
				Task.Run(() =>
				{
					// The field is replaced only when this delegate finishes. If reading fails, it
					// keeps its previous value.
					this.selectionDescriptorDictionary = this.dispatcher.Invoke<Dictionary<int, SelectionDescriptor>>(() =>
					{
						// This local shadows the field, so the catch below returns the field (the
						// previous dictionary), while the success path returns the local.
						Dictionary<int, SelectionDescriptor> selectionDescriptorDictionary;
						using (TransactionManager.StartTransaction())
						{
							try
							{

								// save item IDs.
								selectionDescriptorDictionary = SelectionDescriptor.ReadSelectionFiles(this.GetProjetSelectionPath());
								foreach (var item in selectionDescriptorDictionary)
								{
									AdvanceSteelToIdeaTool.GetSelectedBeams(item.Value);
								}
							}
							catch (Exception eee)
							{
								UserInteraction.PrintMess("ERROR");
								UserInteraction.PrintMess(eee.GetDescription());
								return this.selectionDescriptorDictionary;
							}
						}
						DocumentManager.UnlockCurrentDocument();
						return selectionDescriptorDictionary;
					});


				});

			}
			// Runs after the selection read and before ideaLogger is assigned, so errors in the
			// reads above are reported only through UserInteraction and not through the logger.
			this.InitConversiontTables();
			this.ideaLogger = IdeaDiagnostics.GetLogger("as.astoprideza");
			// Both cultures are rebuilt from the current culture's name, so the UI culture follows
			// the formatting culture. For example, a current culture of de-DE sets the UI culture
			// to de-DE as well.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
		}
		/// <summary>
		/// Formats the running version as Major.Minor and maps four known pairs to a release label.
		/// Any other pair, such as 25.0, returns an empty string, so ApplicationName then ends in a
		/// trailing space.
		/// </summary>
		private string GetAppVersion()
		{
			string version = Autodesk.AutoCAD.ApplicationServices.Core.Application.Version.Major + "." + Autodesk.AutoCAD.ApplicationServices.Core.Application.Version.Minor;
			switch (version)
			{
				case "23.0":
					return "2019";
				case "23.1":
					return "2020";
				case "24.0":
					return "2021";
				case "24.1":
					return "2022";
				default:
					return "";
			}
		}

		protected override string ApplicationName
		{
			get { return "Autodesk Advance Steel " + GetAppVersion(); }
		}

		/// <summary>
		/// First clears the highlight on every model object. Then, if the items contain a JOINT
		/// whose Id is in the dictionary, it highlights that selection's beams and connected
		/// objects. The whole call runs synchronously on the dispatcher.
		/// </summary>
		public override void ActivateInBIM(List<BIMItemId> items)
		{
			this.ideaLogger.LogInformation("ActivateInBIM");
			this.dispatcher.Invoke(() =>
			{
				DocumentManager.LockCurrentDocument();

				// This is an AutoCAD transaction, not an Advance Steel one, because Highlight and
				// Unhighlight act on AutoCAD entities opened with GetObject.
				var tran = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction();
				try
				{
					// need to set UnHighlight all activated items.
					Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] FilterObjectIds;
					DatabaseManager.GetModelObjectIds(out FilterObjectIds);
					foreach (Autodesk.AdvanceSteel.CADLink.Database.ObjectId objectIds in FilterObjectIds)
					{
						FilerObject filerObject = DatabaseManager.Open(objectIds);
						if (filerObject != null)
						{
							Autodesk.AdvanceSteel.CADLink.Database.ObjectId ASObjectId = DatabaseManager.GetReprId(filerObject);
							if (ASObjectId != null)
							{
								// Each Advance Steel object is converted into an AutoCAD ObjectId
								// in three steps: it is opened, its representation id is taken,
								// and AsOldId is applied. Null ids and objects that are not Entity
								// are skipped.
								var objId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(ASObjectId.AsOldId());
								if (!objId.IsNull)
								{
									var obj = tran.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Entity;
									if (obj != null)
									{
										obj.Unhighlight();
									}
								}
							}
						}
					}

					// A null or empty list still commits here, so the call only removes all
					// highlights.
					if (items == null || items.Count == 0)
					{
						tran.Commit();
						tran.Dispose();
						DocumentManager.UnlockCurrentDocument();
						return;
					}

					// Find returns only the first JOINT item, so any further joint items in the
					// list are ignored.
					var groupItem = items.Find(x => { return x.Type == BIMItemType.JOINT; });

					SelectionDescriptor selection;
					// A missing joint or an Id with no stored selection also ends after the
					// unhighlight pass.
					if (groupItem==null || ! this.selectionDescriptorDictionary.TryGetValue(groupItem.Id, out selection))
					{
						tran.Commit();
						tran.Dispose();
						DocumentManager.UnlockCurrentDocument();
						return;
					}
					this.ideaLogger.LogInformation($"Found Item id {groupItem.Id}");
					foreach (Autodesk.AdvanceSteel.CADLink.Database.ObjectId beam in selection.Beams)
					{
						FilerObject filerObject = DatabaseManager.Open(beam);
						if (filerObject != null)
						{
							Autodesk.AdvanceSteel.CADLink.Database.ObjectId ASObjectId = DatabaseManager.GetReprId(filerObject);

							var objId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(ASObjectId.AsOldId());
							if (!objId.IsNull)
							{
								var obj = tran.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Entity;
								if (obj != null)
								{
									obj.Highlight();
								}
							}
						}
					}

					// Connected objects go through the same id conversion as the beams and are
					// highlighted the same way.
					foreach (Autodesk.AdvanceSteel.CADLink.Database.ObjectId beam in selection.ConectedObjects)
					{
						FilerObject filerObject = DatabaseManager.Open(beam);
						if (filerObject != null)
						{
							Autodesk.AdvanceSteel.CADLink.Database.ObjectId ASObjectId = DatabaseManager.GetReprId(filerObject);

							var objId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(ASObjectId.AsOldId());
							if (!objId.IsNull)
							{
								var obj = tran.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Entity;
								if (obj != null)
								{
									obj.Highlight();
								}
							}
						}
					}

					// The screen is refreshed before the commit so the highlight changes become
					// visible.
					Autodesk.AutoCAD.ApplicationServices.Core.Application.UpdateScreen();
					tran.Commit();
					tran.Dispose();
					DocumentManager.UnlockCurrentDocument();
				}
				catch (Exception e)
				{
					this.ideaLogger.LogError($"As ActivateInBIM failed with error ", e);

					UserInteraction.PrintMess("ERROR");
					UserInteraction.PrintMess(e.GetDescription());
					// Even on failure the transaction commits, so any unhighlighting already done
					// is kept and the document is still unlocked.
					tran.Commit();
					tran.Dispose();
					DocumentManager.UnlockCurrentDocument();
				}
			});
		}

		/// <summary>
		/// Builds or extends an OpenModel for one selection. When an existing model is passed in,
		/// the connection is added to it, which lets ImportActive gather several selections into
		/// one model. The merged tables are written back to fields for the next call.
		/// </summary>
		public virtual OpenModel GetOpenModel(CountryCode countryCode, SelectionDescriptor selection, OpenModel openModel = null)
		{
			// Identical Dictionary settings.

			var atoi = new AdvanceSteelToIOM()
				{
					ConversionPointIdTable = this.conversionPointIdTable,
					ConversionSelectionIdTable = this.conversionSelectionIdTable,
					ConversionMemberIdTable = this.conversionMemberIdTable
				};

			// Identical Dictionary settings to AdvanceSteelToIOM.
			if(this.tableCrossSection != null)
			{
				// The tables cached by an earlier call replace the converter's own tables. On the
				// first call, or while the cache is null, the converter's own tables are used.
				atoi.TableCrossSection = this.tableCrossSection;
			}
			if(this.tableMaterials != null)
			{
				atoi.TableMaterials = this.tableMaterials;
			}

			// Initialize and Merge Dictionaries.
			atoi.TableCrossSection.InitMerge(this.GetCrossectionsInProject().Select((css) => { return new ProjectItem() { Identifier = css.Identifier, Name = css.Name }; }).ToList());
			atoi.TableMaterials.InitMerge(this.GetMaterialsInProject());

			// New OpenModel.
			if (openModel == null)
			{
				// A new model is created only when the caller passes none. ImportSelection never
				// passes one, so it always starts from a fresh model.
				openModel = atoi.CreateIDEAOpenModel(countryCode);
			}

			if (openModel != null)
			{
				// If there is a PrideZa model in the project, the non-standard Cross-sections must be merged.
				atoi.TableCrossSection.Merge(openModel.CrossSection.Select((css) => { return new ProjectItem() { Identifier = css.Id, Name = css.Name }; }).ToList());
				// Steel, concrete and reinforcement materials are all merged into the one material
				// table.
				atoi.TableMaterials.Merge(openModel.MatSteel.Select((mat) => { return new ProjectItem() { Identifier = mat.Id, Name = mat.Name }; }).ToList());
				atoi.TableMaterials.Merge(openModel.MatConcrete.Select((mat) => { return new ProjectItem() { Identifier = mat.Id, Name = mat.Name }; }).ToList());
				atoi.TableMaterials.Merge(openModel.MatReinforcement.Select((mat) => { return new ProjectItem() { Identifier = mat.Id, Name = mat.Name }; }).ToList());
			}

			// For each persistent conversion whose New name is already in the table, an item is
			// added that maps the Original name to the same identifier. For example, Original "A"
			// and New "B", with "B" present, adds Identifier = MapId("B") under Name "A".
			if (!this.skipConversion)
			{
				// Check which selected materials are available in PrideZa and which can be converted.
				var mc = new ConverseFactory(new OpenModel() { OriginSettings = new OriginSettings() { CountryCode = countryCode } }, this.GetCrossectionList(countryCode), this.GetMaterialList(countryCode));
				var matInProject = new List<ProjectItem>();
				foreach (var persC in mc.GetPersistentMaterialConversions())
				{
					if (atoi.TableMaterials.ContainsKey(persC.New))
					{
						matInProject.Add(new ProjectItem() { Identifier = atoi.TableMaterials.MapId(persC.New), Name = persC.Original });
					}
				}
				atoi.TableMaterials.InitMerge(matInProject);
			}

			atoi.AddConnectionToOpenModel(openModel, selection);

			// WARNING: This must be set after connection is added! Because connection is resetting this setting...
			openModel.OriginSettings.ImportRecommendedWelds = selection.ImportRecommendedWelds;
			// Equilibrium checking is always switched on, whatever the selection holds.
			openModel.OriginSettings.CheckEquilibrium = true;

			// Caching the merged tables means the next selection, for example the next one in a
			// bulk import, starts from everything merged so far.
			this.tableCrossSection = atoi.TableCrossSection;
			this.tableMaterials = atoi.TableMaterials;

			// set project name if needed (use this function exactly here)
			openModel.OriginSettings.ProjectName = Path.GetFileNameWithoutExtension(this.GetProjetPath());
			return openModel;
		}

		/// <summary>
		/// For BESTPICK and SINGLESELECTION it obtains the selections, adds all their connection
		/// points as nodes, then adds each connection and stores each selection. Any other
		/// requested type skips the switch. The model is then checked for conversion and returned
		/// in a ModelBIM.
		/// </summary>
		protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
		{
			this.ideaLogger.LogInformation("Import");
			var ids = this.dispatcher.Invoke<ModelBIM>(() =>
			{
				ApplicationTracking applicationTracking = new ApplicationTracking("UA-XXXXXXXXX-X");
				applicationTracking.TrackEvent($"{ApplicationName}", "Import", $"{Assembly.GetExecutingAssembly().GetName().Name}");

				this.ideaLogger.LogInformation($"{ApplicationName} Import{Assembly.GetExecutingAssembly().GetName().Name}");
				OpenModel openModel = null;
				// The result carries a single empty ResultOnMembers entry and an empty message
				// list.
				OpenModelResult openModelResult = new OpenModelResult();
				openModelResult.ResultOnMembers = new List<ResultOnMembers>();
				openModelResult.ResultOnMembers.Add(new ResultOnMembers());
				OpenMessages openMessages = new OpenMessages();
				var result = new ModelBIM()
				{
					Items = new List<BIMItemId>(),
					Project = this.GetProjetPath()
				};
				var selectedItemIds = new List<BIMItemId>();

				DocumentManager.LockCurrentDocument();
				using (TransactionManager.StartTransaction())
				{
					// put my window always on top
					ForceForegroundWindow(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Window.Handle);
					ForceForegroundWindow(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);

					try
					{
						var atoi = new AdvanceSteelToIdeaTool();
						switch (requestedType)
						{
							case RequestedItemsType.BESTPICK:
							case RequestedItemsType.SINGLESELECTION:
								int id = 0;
								// Note: we will only ask once between first and last import to (all) welds
								bool alreadyAskedWelds = false, importRecommendedWelds = false;
								List<SelectionDescriptor> selections = null;
								if (requestedType == RequestedItemsType.SINGLESELECTION)
								{
									selections = new List<SelectionDescriptor>() { atoi.GetSelection(false, false) };
									this.ideaLogger.LogInformation($"Single selection done");
								}
								else
								{
									selections = atoi.GetBulkSelection(false, false);
									this.ideaLogger.LogInformation($"Bulk selection done");
								}
								// A null selection list makes the delegate, and so ImportActive,
								// return null after unlocking.
								if (selections == null)
								{

									DocumentManager.UnlockCurrentDocument();
									return null;
								}

								var atoi2 = new AdvanceSteelToIOM()
								{
									ConversionPointIdTable = this.conversionPointIdTable,
									ConversionSelectionIdTable = this.conversionSelectionIdTable,
									ConversionMemberIdTable = this.conversionMemberIdTable
								};
								openModel = atoi2.CreateIDEAOpenModel(countryCode);
								this.ideaLogger.LogInformation($"process {selections.Count} selections");
								// All connection points become nodes before any connection is
								// added, so the Point3D lookup below can find each selection's
								// node.
								foreach (var nodeSelection in selections)
								{
									atoi2.AddNodeToOpenModel(nodeSelection.ConnectionPoint, openModel);
								}
								this.ideaLogger.LogDebug("nodes add to the open model done");
								foreach (var selection in selections)
								{
									if (selection != null)
									{
										if (!alreadyAskedWelds)
										{
											importRecommendedWelds = AskImportRecommendedWelds();
											// from now on set at least once alreadyAskedWelds = true → don't ask IDEA user again.
											alreadyAskedWelds = true;
										}
										selection.ImportRecommendedWelds = importRecommendedWelds;
										// The same openModel is passed back in each time, so every
										// selection accumulates into one model.
										openModel = this.GetOpenModel(countryCode, selection, openModel);
										this.ideaLogger.LogInformation("created open model done");

										// The coordinates must match exactly after scaling. With a
										// scale s, an x of 2 must equal 2*s bit for bit; any
										// rounding difference leaves foundPoint null, and the
										// selection keeps its earlier Id.
										var foundPoint = openModel.Point3D.Find(new Predicate<SyneLin.OpenModel.Geometry3D.Point3D>((SyneLin.OpenModel.Geometry3D.Point3D point) =>
										{ return point.X == (selection.ConnectionPoint.x * CssUnitScale) && point.Y == (selection.ConnectionPoint.y * CssUnitScale) && point.Z == (selection.ConnectionPoint.z * CssUnitScale); }));


										if (foundPoint != null)
										{
											// now find the connection point id
											ConnectionPoint foundConnectionPoint = openModel.ConnectionPoint.Find(new Predicate<ConnectionPoint>((ConnectionPoint x) => { return x.Node.Id == foundPoint.Id; }));
											// The selection takes the connection point's Id, which
											// is then returned as the NODE item and used as its
											// dictionary key.
											selection.Id = foundConnectionPoint.Id;
										}

										// Each selection is written to disk and to the dictionary,
										// and the conversion tables are saved after each one.
										this.StoreSelection(selection);
										result.Items.Add(new BIMItemId() { Id = selection.Id, Type = BIMItemType.NODE });
										this.SaveConversiontTables();
										id++;
									}
								}
								break;
						}
						// The conversion check runs once, on the whole model, after all selections
						// have been added.
						if (!this.skipConversion)
						{
							var mc = new ConverseFactory(openModel, this.GetCrossectionList(countryCode), this.GetMaterialList(countryCode));
							openModel = mc.CheckConversion();
						}
						result.Model = openModel;
						result.Results = openModelResult;
						result.Messages = openMessages;
					}
					catch (Exception e)
					{
						// The failing model is serialized as indented UTF-16 XML into memory and
						// attached to the log entry as import.iom.
						if (result != null)
						{
							using (var stream = new MemoryStream())
							{
								var serializer = new System.Xml.Serialization.XmlSerializer(typeof(OpenModel));
								using (var writer = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.Unicode) { Formatting = System.Xml.Formatting.Indented })
								{
									serializer.Serialize(writer, openModel);
								}
								this.ideaLogger.LogError("AS Import active failed with error ", e, appendAttachments: appendAttachments => appendAttachments.AppendAttachment("import.iom", "text/xml", stream));
							}
						}
						else
						{
							this.ideaLogger.LogError("AS Import active failed with error ", e);
						}
						UserInteraction.PrintMess("ERROR");
						UserInteraction.PrintMess(e.GetDescription());
						// On failure the model and results are cleared and one exception message
						// is returned. Items keep the entries added before the failure.
						result.Model = null;
						result.Results = null;
						result.Messages = new OpenMessages();
						result.Messages.Add(OpenMessage.Create((MessageNumber)MessengerError.MSGERR_EXCEPTION, null, null, e.Message, null));
						DocumentManager.UnlockCurrentDocument();
						return result;

					}
				}
				DocumentManager.UnlockCurrentDocument();
				this.ideaLogger.LogInformation("return open model. All done.");
				return result;
			});
			return ids;
		}

		/// <summary>
		/// Creates the selection folder if it does not exist, saves the descriptor there, and then
		/// sets the dictionary entry. A second selection with the same Id replaces the first.
		/// </summary>
		public void StoreSelection(SelectionDescriptor selection)
		{
			var projectPath = this.GetProjetSelectionPath();
			if (!Directory.Exists(projectPath))
			{
				Directory.CreateDirectory(projectPath);
			}
			selection.Save(projectPath);
			this.selectionDescriptorDictionary[selection.Id] = selection;
			this.ideaLogger.LogInformation($"Store selection id {selection.Id} path {projectPath}");
		}



		/// <summary>
		/// Rebuilds the model for a stored selection found by group Id. A SUBSTRUCTURE group with
		/// Id -1 instead gets a temporary descriptor built from its MEMBER items. Any other unknown
		/// Id prints an error and returns null.
		/// </summary>
		protected override ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup)
		{
			this.ideaLogger.LogInformation("AS update");

			var model = this.dispatcher.Invoke<ModelBIM>(() =>
			{
				ApplicationTracking applicationTracking = new ApplicationTracking("UA-XXXXXXXXX-X");
				applicationTracking.TrackEvent($"{ApplicationName}", "Update", $"{Assembly.GetExecutingAssembly().GetName().Name}");
				OpenModel openModel;
				OpenModelResult openModelResult = new OpenModelResult();
				openModelResult.ResultOnMembers = new List<ResultOnMembers>();
				openModelResult.ResultOnMembers.Add(new ResultOnMembers());
				OpenMessages openMessages = new OpenMessages();

				DocumentManager.LockCurrentDocument();
				using (TransactionManager.StartTransaction())
				{
					try
					{
						this.ideaLogger.LogInformation($"selection id {bIMItemsGroup.Id}");
						SelectionDescriptor selectOld;
						if (!this.selectionDescriptorDictionary.TryGetValue(bIMItemsGroup.Id, out selectOld))
						{
							if (bIMItemsGroup.Type == RequestedItemsType.SUBSTRUCTURE && bIMItemsGroup.Id == -1)
							{
								// nothing has been imported so far...
								// saving node selection, then converting beam selections into member connections
								var selectionSerial = new SelectionDescriptorSerializable
								{
									Beams = new List<Selectionidentificator>(),
									X = 0.0,
									Y = 0.0,
									Z = 0.0,
									ImportRecommendedWelds = false,
									ConectedObjects = new List<Selectionidentificator>(),
									Id = bIMItemsGroup.Id
								};

								bIMItemsGroup.Items.ForEach(x =>
								{
									if (x.Type == BIMItemType.MEMBER)
									{
										selectionSerial.Beams.Add(new Selectionidentificator() { ASId = x.Id });
									}
								});
								selectOld = new SelectionDescriptor();
								selectOld.SetOutcast(selectionSerial);
								AdvanceSteelToIdeaTool.GetSelectedBeams(selectOld);
							}
							else
							{
								UserInteraction.PrintMess("ERROR - user selection missing");
								DocumentManager.UnlockCurrentDocument();
								return null;
							}
						}

						// The connected objects are refreshed from the drawing before conversion,
						// so the rebuilt model reflects the current objects.
						AdvanceSteelToIdeaTool.RefreshSelection(selectOld.ConectedObjects);
						openModel = this.GetOpenModel(countryCode, selectOld);
						if (!this.skipConversion)
						{
							var mc = new ConverseFactory(openModel, this.GetCrossectionList(countryCode), this.GetMaterialList(countryCode));
							openModel = mc.CheckConversion();
						}

						// for member selections we must remove all connectionpoints
						if (bIMItemsGroup.Type == RequestedItemsType.SUBSTRUCTURE && bIMItemsGroup.Id == -1)
						{
							openModel.ConnectionPoint.Clear();
						}

						this.SaveConversiontTables();
					}
					catch (Exception e)
					{
						this.ideaLogger.LogError("AS update active failed with error ", e);
						UserInteraction.PrintMess("ERROR");
						UserInteraction.PrintMess(e.GetDescription());
						OpenMessages messages = new OpenMessages();
						messages.Add(OpenMessage.Create((MessageNumber)MessengerError.MSGERR_EXCEPTION, null, null, e.Message, null));
						// Unlike ImportActive, the error result sets Items to null and carries no
						// Project.
						ModelBIM resultErrorCase = new ModelBIM()
						{
							Model = null,
							Results = null,
							Items = null,
							Messages = messages
						};
						DocumentManager.UnlockCurrentDocument();
						return resultErrorCase;
					}
				}

				DocumentManager.UnlockCurrentDocument();

				// Items simply echo the items of the request.
				var result = new ModelBIM()
				{
					Items = bIMItemsGroup.Items,
					Model = openModel,
					Results = openModelResult,
					Messages = openMessages,
					Project = this.GetProjetPath()
				};
				return result;
			});
			return model;
		}

		/// <summary>
		/// Returns the drawing's file name when HasWritePermissionOnDir allows writing there, and
		/// otherwise the path from GetBackUpProjectPath. The result feeds ModelBIM.Project and the
		/// OpenModel project name.
		/// </summary>
		public override string GetProjetPath()
		{
			var filename = DocumentManager.GetCurrentDocument().CurrentDatabase.getFileName();
			if (HasWritePermissionOnDir(filename))
			{
				return filename;
			}
			return GetBackUpProjectPath(filename);
		}

		
	}
}

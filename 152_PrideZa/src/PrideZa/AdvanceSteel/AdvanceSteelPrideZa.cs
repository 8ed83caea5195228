/*
 * Connects an Advance Steel drawing to the OpenModel import pipeline. Connection and substructure
 * selections are held as SelectionDescriptor objects in an integer-keyed dictionary. That
 * dictionary is filled from the project folder at construction, written by StoreSelection and read
 * by ImportSelection and ActivateInBIM. The import methods run on the dispatcher, lock the current
 * document, open a transaction and pass each selection through GetOpenModel, which fills an
 * AdvanceSteelToIOM converter and keeps its cross-section and material tables for later calls.
 * Unless skipConversion is set, the finished model goes through ConverseFactory with the country's
 * conversion tables, and ActivateInBIM highlights one stored selection after clearing every
 * highlight.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.DocumentManagement;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.CADCommon;
using PrideZa.CADCommonDesktop;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Plugin.ConversionTables;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Each import and highlight method wraps its drawing access in dispatcher.Invoke, so a caller
	/// on another thread blocks until the work has finished on the dispatcher thread.
	/// </summary>
	public class AdvanceSteelPrideZa : CADApplicationBIM
	{
		/// <summary>
		/// Thread used by ActivateInBIM, ImportActive, ImportSelection and the deferred reload; the
		/// constructor's first read runs on the calling thread instead.
		/// </summary>
		readonly Dispatcher dispatcher;
		/// <summary>
		/// Cache keyed by the ids GetSelection returns and by the handle StoreSelection computes.
		/// StoreSelection replaces entries here, and the constructor's deferred reload relies on
		/// that to tell a replaced entry from one it loaded itself.
		/// </summary>
		Dictionary<int, SelectionDescriptor> selectionFromAS = new Dictionary<int, SelectionDescriptor>();
		IIdeaLogger logger;
		/// <summary>
		/// When true, GetOpenModel adds no alias materials and both import methods return the model
		/// without the ConverseFactory pass.
		/// </summary>
		private readonly bool skipConversion;

		/// <summary>
		/// Reads the stored selections, may schedule a second read on the dispatcher, then
		/// registers the instance and sets the thread culture; an exception while reading is only
		/// traced and does not stop construction.
		/// </summary>
		public AdvanceSteelPrideZa(Dispatcher dispatcher, bool skipConversion = false) : base()
		{
			this.dispatcher = dispatcher;
			this.skipConversion = skipConversion;

			using (var transaction = TransactionManager.StartTransaction())
			{
				try
				{
					selectionFromAS = AdvanceSteelUtils.GetSelection(GetProjetPath());
					foreach (var item in selectionFromAS)
					{
						AdvanceSteelUtils.UpdateSelection(item.Value);
					}
				}
				catch (Exception e)
				{
					Trace.TraceError("PrideZa.AdvanceSteel - ERROR...");
					Trace.TraceError(AdvanceSteelUtils.GetExceptionText(e, 10));
				}
			}
			DocumentManager.UnlockCurrentDocument();

			// The reload is skipped as soon as any stored selection holds both members and parts.
			// Example: one entry with 3 members and 0 parts and another with 0 members and 2 parts
			// still schedule it, as does an empty cache.
			bool writeSelection = true;
			foreach (var item in selectionFromAS)
			{
				if (item.Value.Members.Count > 0)
				{
					if (item.Value.PartIds.Count > 0)
					{
						writeSelection = false;
					}
				}
			}

			if (writeSelection)
			{
				// Snapshot of the first read's references, compared later with ReferenceEquals to
				// find entries that have not been replaced since.
				var firstSelections = new Dictionary<int, SelectionDescriptor>(selectionFromAS);
				// reload the selections on the dispatcher thread
				Task.Run(() =>
				{
					// The constructor does not wait for this task. The entries of the second read
					// are merged later on the dispatcher thread; an entry stored meanwhile is kept,
					// and nothing changes when reading fails.
					dispatcher.Invoke(() =>
					{
						Dictionary<int, SelectionDescriptor> selections;
						using (var transaction = TransactionManager.StartTransaction())
						{
							try
							{
								selections = AdvanceSteelUtils.GetSelection(GetProjetPath());
								foreach (var item in selections)
								{
									AdvanceSteelUtils.UpdateSelection(item.Value);
								}
							}
							catch (Exception e)
							{
								Trace.TraceError("PrideZa.AdvanceSteel - ERROR...");
								Trace.TraceError(AdvanceSteelUtils.GetExceptionText(e, 10));
								return;
							}
						}
						DocumentManager.UnlockCurrentDocument();
						foreach (var item in selections)
						{
							SelectionDescriptor current, first;
							// Example: key 7 was replaced by StoreSelection, so current differs
							// from first and the newer entry stays; a key missing from the cache
							// is added; an untouched key takes the reloaded descriptor.
							if (!selectionFromAS.TryGetValue(item.Key, out current)
								|| (firstSelections.TryGetValue(item.Key, out first) && ReferenceEquals(current, first)))
							{
								selectionFromAS[item.Key] = item.Value;
							}
						}
					});
				});
			}
			// Registration happens after the first read, so the cache already holds the loaded
			// selections.
			ASIntegration.RegisterCADIntegration(this);

			this.logger = StaticLoggerFactory.CreateLogger("AS", LoggerCreationOptions.Default);

			// Both cultures follow the installed UI culture, and only the calling thread is
			// changed.
			Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo.InstalledUICulture.Name);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo.InstalledUICulture.Name);
		}

		/// <summary>
		/// Joins major and minor version into a string and returns it for the four listed pairs:
		/// version 2021.0 gives "2021.0", while a pair outside the list, such as 2023.0, gives an
		/// empty string.
		/// </summary>
		private string ApplicationNameSuffix()
		{
			Version version = AcadApplication.Version;
			string asMinorVersion = version.Major.ToString() + "." + version.Minor.ToString();
			switch (asMinorVersion)
			{
				case "2020.0":
					return "2020.0";
				case "2020.1":
					return "2020.1";
				case "2021.0":
					return "2021.0";
				case "2022.0":
					return "2022.0";
			}
			return "";
		}

		/// <summary>
		/// The base plugin name followed by the version suffix, or the base name alone for an
		/// unlisted version.
		/// </summary>
		protected override string ApplicationName => PrideZa.AdvanceSteelPlugin.AdvanceSteelPIManager.ApplicationName + ApplicationNameSuffix();

		/// <summary>
		/// Highlights one cached selection after clearing every highlight; null or empty items, or
		/// no cached group among them, stop after clearing. Every path, including the error path,
		/// commits the transaction and unlocks the document, so highlight changes made before a
		/// failure remain.
		/// </summary>
		public override void ActivateInBIM(List<BIMItemId> items)
		{
			logger.LogTrace("ActivateInBIM");
			dispatcher.Invoke(() =>
			{
				DocumentManager.LockCurrentDocument();
				Autodesk.AutoCAD.DatabaseServices.Transaction acadTransaction = AcadApplication.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction();
				try
				{
					// remove the highlight of all objects
					ObjectId[] allObjectIds;
					// Every object in the drawing is unhighlighted first, so a previous
					// activation's highlight never stays beside the new one.
					AdvanceSteelUtils.GetAllObjectIds(out allObjectIds);
					foreach (ObjectId objectId in allObjectIds)
					{
						FilerObject filerObject = DatabaseManager.Open(objectId);
						if (filerObject != null)
						{
							ObjectId cadObjectId = AdvanceSteelUtils.GetObjectId(filerObject);
							if (cadObjectId != null)
							{
								var acadObjectId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(cadObjectId.AsOldId());
								if (!acadObjectId.IsNull)
								{
									var entity = acadTransaction.GetObject(acadObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false, false) as Autodesk.AutoCAD.DatabaseServices.Entity;
									if (entity != null)
									{
										entity.Unhighlight();
									}
								}
							}
						}
					}

					if (items == null || items.Count == 0)
					{
						acadTransaction.Commit();
						acadTransaction.Dispose();
						DocumentManager.UnlockCurrentDocument();
						return;
					}

					// Only the first group item is used; any other items in the list are ignored.
					BIMItemId groupItem = items.Find(i => i.Type == BIMItemType.BIMItemsGroup);
					SelectionDescriptor selection;
					if (groupItem == null || !selectionFromAS.TryGetValue(groupItem.Id, out selection))
					{
						acadTransaction.Commit();
						acadTransaction.Dispose();
						DocumentManager.UnlockCurrentDocument();
						return;
					}

					logger.LogTrace(string.Format("ActivateInBIM selection {0}", groupItem.Id));

					// highlight the objects of the selection
					foreach (ObjectId objectId in selection.MemberIds)
					{
						// Each descriptor id is opened through the Advance Steel database and
						// turned into an AutoCAD ObjectId with AsOldId, so the entity can be
						// fetched in the AutoCAD transaction; ids that open to null or map to a
						// null id are skipped.
						FilerObject filerObject = DatabaseManager.Open(objectId);
						if (filerObject != null)
						{
							ObjectId cadObjectId = AdvanceSteelUtils.GetObjectId(filerObject);
							var acadObjectId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(cadObjectId.AsOldId());
							if (!acadObjectId.IsNull)
							{
								var entity = acadTransaction.GetObject(acadObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false, false) as Autodesk.AutoCAD.DatabaseServices.Entity;
								if (entity != null)
								{
									entity.Highlight();
								}
							}
						}
					}

					// Parts are highlighted the same way as members, in the same transaction.
					foreach (ObjectId objectId in selection.PartIds)
					{
						FilerObject filerObject = DatabaseManager.Open(objectId);
						if (filerObject != null)
						{
							ObjectId cadObjectId = AdvanceSteelUtils.GetObjectId(filerObject);
							var acadObjectId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(cadObjectId.AsOldId());
							if (!acadObjectId.IsNull)
							{
								var entity = acadTransaction.GetObject(acadObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, false, false) as Autodesk.AutoCAD.DatabaseServices.Entity;
								if (entity != null)
								{
									entity.Highlight();
								}
							}
						}
					}

					// Redraws so the new highlight shows before the transaction is committed.
					AdvanceSteelUtils.UpdateScreen();
					acadTransaction.Commit();
					acadTransaction.Dispose();
					DocumentManager.UnlockCurrentDocument();
				}
				catch (Exception exception)
				{
					logger.LogError("ActivateInBIM", exception);
					Trace.TraceError("PrideZa.AdvanceSteel - ERROR...");
					Trace.TraceError(AdvanceSteelUtils.GetExceptionText(exception, 10));
					// Committing rather than aborting keeps the highlight changes made before the
					// exception.
					acadTransaction.Commit();
					acadTransaction.Dispose();
					DocumentManager.UnlockCurrentDocument();
				}
			});
		}
		/// <summary>
		/// Get Open Model (for database collector)
		/// </summary>
		/// <param name="countryCode"></param>
		/// <param name="selection"></param>
		/// <param name="openModel">model with background load</param>
		/// <returns></returns>
		public virtual OpenModel GetOpenModel(CountryCode countryCode, SelectionDescriptor selection, OpenModel openModel = null)
		{
			// The converter shares the class's point, selection and member id tables, so ids stay
			// stable across selections and across calls.
			var converter = new AdvanceSteelToIOM()
			{
				ConversionPointIdTable = this.conversionPointIdTable,
				ConversionSelectionIdTable = this.conversionSelectionIdTable,
				ConversionMemberIdTable = this.conversionMemberIdTable
			};
			// Tables kept by an earlier call are reused, so names that already have ids keep them.
			if (tableCrossSection != null)
				converter.Table_CrossSection = tableCrossSection;
			if (tableMaterials != null)
				converter.Table_Materials = tableMaterials;

			// All cross sections and materials of the drawing go in first; the names used in the
			// model are merged in afterwards.
			converter.Table_CrossSection.AddRange(this.GetAllCrossSections().Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList());
			converter.Table_Materials.AddRange(this.GetAllMaterials());

			// A null argument starts a fresh model from the drawing; ImportActive passes back its
			// growing model, so every connection adds to the same one.
			if (openModel == null)
				openModel = converter.ConvertAsModel(countryCode);

			if (openModel != null)
			{
				converter.Table_CrossSection.Merge(openModel.CrossSection.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList());
				converter.Table_Materials.Merge(openModel.MatSteel.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList());
				converter.Table_Materials.Merge(openModel.MatConcrete.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList());
				converter.Table_Materials.Merge(openModel.MatReinforcement.Select(c => new ProjectItem() { Id = c.Id, Name = c.Name }).ToList());
			}

			if (!skipConversion)
			{
				// An empty model carrying only the country code is enough to build ConverseFactory
				// and read its persistent conversion pairs; this model is not returned.
				OpenModel genericModel = new SyneLin.OpenModel.OpenModel();

				SyneLin.OpenModel.OriginSettings originSettings = new SyneLin.OpenModel.OriginSettings();
				originSettings.CountryCode = countryCode;
				genericModel.OriginSettings = originSettings;

				ConverseFactory converse = new ConverseFactory(genericModel,
					GetCrossSectionConversionTable(countryCode),
					GetMaterialConversionTable(countryCode));

				List<ProjectItem> projectItems = new List<ProjectItem>();
				foreach (PersistentConversion item in converse.GetPersistentConversion())
				{
					// Example: if the table holds a drawing material with id 4 and a conversion
					// maps it to an OpenModel name, a second entry with id 4 and that name is
					// added, so both names resolve to the same id.
					if (converter.Table_Materials.Contains(item.BasicObject))
					{
						var projectItem = new ProjectItem();
						projectItem.Id = converter.Table_Materials.GetId(item.BasicObject);
						projectItem.Name = item.IOMObject;
						projectItems.Add(projectItem);
					}
				}
				converter.Table_Materials.AddRange(projectItems);
			}

			// Adds the selection's content to the model using the tables filled above.
			converter.AddOpenModel(openModel, selection);

			openModel.OriginSettings.ProjectName = selection.Name;
			openModel.OriginSettings.CheckEquilibrium = true;

			// Save Conversion Tables => Need for activation/visualization in AS
			tableCrossSection = converter.Table_CrossSection;
			tableMaterials = converter.Table_Materials;

			// The description is the last segment of ProjectPath; a path that ends in a separator
			// gives an empty string.
			openModel.OriginSettings.ProjectDescription = Path.GetFileName(this.ProjectPath);

			return openModel;
		}

		/// <summary>
		/// Builds one model holding either the connections selected in the drawing or all
		/// connections, with a Node item per connection. Each selection is stored to disk and to
		/// the cache, and the conversion tables are saved after each one. On an exception the
		/// method returns a ModelBIM with no model and one message holding the exception text.
		/// </summary>
		protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
		{
			logger.LogTrace("AdvanceSteelPrideZa.ImportActive 1");

			return dispatcher.Invoke(() =>
			{
				AdvanceSteelUtils.GetTraceLog("OpenModelTest.AdvanceSteelPlugin").Write(CADApplicationName, "AdvanceSteelPrideZa.ImportActive 1", Dispatcher.CurrentDispatcher.Thread.Name);
				logger.LogTrace(CADApplicationName + " - ImportActive, thread " + Dispatcher.CurrentDispatcher.Thread.Name);

				OpenModel openModel = null;
				// The results hold a single empty ResultOnMembers; nothing is computed into them
				// here.
				OpenModelResult openModelResult = new OpenModelResult();
				List<ResultOnMembers> resultOnMembers = new List<ResultOnMembers>();
				resultOnMembers.Add(new ResultOnMembers());
				openModelResult.ResultOnMembers = resultOnMembers;

				OpenMessages errorMessages = new OpenMessages();
				ModelBIM modelBIM = new ModelBIM();
				modelBIM.Items = new List<BIMItemId>();
				modelBIM.Project = this.ProjectPath;

				DocumentManager.LockCurrentDocument();
				using (Transaction transaction = TransactionManager.StartTransaction())
				{
					Trace.WriteLine(AcadApplication.DocumentManager.MdiActiveDocument.Database.Filename);
					Trace.WriteLine(AppDomain.CurrentDomain.BaseDirectory);
					try
					{
						AdvanceSteelToIdeaTool persitentUtils = new AdvanceSteelToIdeaTool();
						// Only the two connection types fill the model; any other requestedType
						// reaches the ConverseFactory step with openModel still null.
						switch (requestedType)
						{
							case RequestedItemsType.Connections:
							case RequestedItemsType.SingleConnection:
								bool jsonEceh = false;
								bool structureUnitsRequested = false;
								List<SelectionDescriptor> requestedSelections = null;
								if (requestedType == RequestedItemsType.SingleConnection)
								{
									var requestedEh = new List<SelectionDescriptor>();
									requestedEh.AddRange(persitentUtils.GetSelectedConnections(false, false));
									requestedSelections = requestedEh;
									logger.LogTrace("AdvanceSteelPrideZa.ImportActive 3.13");
								}
								else
								{
									requestedSelections = persitentUtils.GetAllConnections(false, false);
									logger.LogTrace("AdvanceSteelPrideZa.ImportActive 3.23");
								}

								// A null list gives null rather than an empty ModelBIM, and the
								// document is unlocked first because this return skips the unlock
								// at the end.
								if (requestedSelections == null)
								{
									DocumentManager.UnlockCurrentDocument();
									return null;
								}
								var converter = new AdvanceSteelToIOM()
								{
									ConversionPointIdTable = this.conversionPointIdTable,
									ConversionSelectionIdTable = this.conversionSelectionIdTable,
									ConversionMemberIdTable = this.conversionMemberIdTable
								};
								// The whole drawing is converted once, and every selection point
								// is added before any selection is processed, so the point search
								// below can find them.
								openModel = converter.ConvertAsModel(countryCode);
								logger.LogTrace(string.Format("AdvanceSteelPrideZa.ImportActive SCount: {0}", requestedSelections.Count));

								foreach (var item in requestedSelections)
								{
									converter.AddPoint(item.Point, openModel);
								}
								logger.LogInformation("AdvanceSteelPrideZa.ImportActive converter");

								// Serialization of each selection
								foreach (var item in requestedSelections)
								{
									SelectionDescriptor sectionDescriptor = item;
									if (sectionDescriptor != null)
									{
										// The ECE setting is read once, at the first non-null
										// selection, and reused for the rest.
										if (!jsonEceh)
										{
											structureUnitsRequested = PrideZaProperties.IsEce1991Enabled(this);
											jsonEceh = true;
										}
										sectionDescriptor.GetSelectedData(structureUnitsRequested);

										openModel = this.GetOpenModel(countryCode, sectionDescriptor, openModel);

										logger.LogTrace("AdvanceSteelPrideZa.ImportActive FinishSerializationAfter");

										// Selection coordinates are divided by 1000 and compared
										// exactly: a point at x 2500 matches X 2.5, but a value
										// off by rounding finds nothing and ConnectionPointId
										// keeps its old value.
										Point3D point = openModel.Point3D.Find(p => p.X == sectionDescriptor.Point.x * 0.001
											&& p.Y == sectionDescriptor.Point.y * 0.001
											&& p.Z == sectionDescriptor.Point.z * 0.001);
										if (point != null)
										{
											ConnectionPoint connectionPoint = openModel.ConnectionPoint.Find(c => c.Node.Id == point.Id);
											sectionDescriptor.ConnectionPointId = connectionPoint.Id;
										}

										// Stored after the connection point id is set, so the file
										// and the cache both hold it.
										StoreSelection(sectionDescriptor);

										var bimItemId = new BIMItemId();
										bimItemId.Id = AdvanceSteelUtils.GetAdvanceSteelObjectHandle(sectionDescriptor);
										bimItemId.Type = BIMItemType.Node;
										modelBIM.Items.Add(bimItemId);

										// Saved after each selection, so the tables written before
										// an exception stay saved.
										SaveConversionTables();
									}
								}
								break;
						}

						// Runs once over the whole accumulated model, after the loop.
						if (!skipConversion)
						{
							openModel = new ConverseFactory(openModel, GetCrossSectionConversionTable(countryCode), GetMaterialConversionTable(countryCode)).GetConvertedModel();
						}
						modelBIM.Model = openModel;
						modelBIM.Results = openModelResult;
						modelBIM.Messages = errorMessages;
					}
					catch (Exception exception)
					{
						if (modelBIM != null)
						{
							// The model built so far is serialized to indented UTF-8 XML and
							// attached to the error log entry.
							using (var stream = new MemoryStream())
							{
								XmlSerializer serializer = new XmlSerializer(typeof(OpenModel));
								using (var writer = new XmlTextWriter(stream, Encoding.UTF8))
								{
									writer.Formatting = Formatting.Indented;
									serializer.Serialize(writer, openModel);
								}
								logger.LogError("Open Model error", exception, a => a.AddStreamAttachment("serialized project", "Model.xml", stream));
							}
						}
						else
						{
							logger.LogError("Open Model error", exception);
						}

						Trace.TraceError("PrideZa.AdvanceSteel - ERROR...");
						Trace.TraceError(AdvanceSteelUtils.GetExceptionText(exception, 10));
						// The caller learns of the failure only through the null model and the
						// single message.
						modelBIM.Model = null;
						modelBIM.Results = null;
						modelBIM.Messages = new OpenMessages();
						modelBIM.Messages.Add(new OpenMessage(MessageNumber.OpenModel, null, null, exception.Message, null));
						DocumentManager.UnlockCurrentDocument();
						return modelBIM;
					}
				}

				DocumentManager.UnlockCurrentDocument();
				logger.LogTrace("AdvanceSteel2019BPrideZa.ASImportSelection_End");
				return modelBIM;
			});
		}

		/// <summary>
		/// Writes the selection into the project folder, creating the folder when it is missing,
		/// then caches it under its handle, replacing any entry with the same handle.
		/// </summary>
		public void StoreSelection(SelectionDescriptor selection)
		{
			string directory = GetProjetPath();
			if (!Directory.Exists(directory)) {
				Directory.CreateDirectory(directory);
			}

			// store selection to file
			selection.Serialize(directory);

			// store selection to cache too
			this.selectionFromAS[AdvanceSteelUtils.GetAdvanceSteelObjectHandle(selection)] = selection;
			logger.LogTrace(string.Format("StoreSelection: {1}\\{0}", AdvanceSteelUtils.GetAdvanceSteelObjectHandle(selection), directory));
		}

		/// <summary>
		/// Import selection
		/// </summary>
		/// <param name="countryCode"></param>
		/// <param name="bIMItemsGroup"></param>
		/// <returns></returns>
		protected override ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup)
		{
			// Imports one cached selection by group id; a substructure with id -1 that is not
			// cached is built from the group's member items instead. An unknown group returns
			// null, an exception returns a ModelBIM carrying one message, and success saves the
			// conversion tables.
			logger.LogTrace("ImportSelection");

			return dispatcher.Invoke(() =>
			{
				AdvanceSteelUtils.GetTraceLog("OpenModelTest.AdvanceSteelPlugin").Write(CADApplicationName, "ImportSelection", Dispatcher.CurrentDispatcher.Thread.Name);

				OpenModel openModel;
				OpenModelResult openModelResult = new OpenModelResult();
				List<ResultOnMembers> resultOnMembers = new List<ResultOnMembers>();
				resultOnMembers.Add(new ResultOnMembers());
				openModelResult.ResultOnMembers = resultOnMembers;
				OpenMessages errorMessages = new OpenMessages();

				DocumentManager.LockCurrentDocument();
				using (Transaction transaction = TransactionManager.StartTransaction())
				{
					try
					{
						logger.LogTrace(string.Format("ImportSelection - group {0}", bIMItemsGroup.Id));

						SelectionDescriptor sectionDescriptor;
						if (!this.selectionFromAS.TryGetValue(bIMItemsGroup.Id, out sectionDescriptor))
						{
							// Example: id -1 with items for two members and one node gives a
							// descriptor with those two member ids, no parts, origin 0,0,0 and
							// IsConnection false; it is neither cached nor written to disk.
							if (bIMItemsGroup.Type == RequestedItemsType.Substructure && bIMItemsGroup.Id == -1)
							{
								// new substructure, create the selection from the requested members
								var serializableSelection = new SelectionDescriptorSerializable();
								serializableSelection.Members = new List<Selectionidentificator>();
								serializableSelection.X = 0d;
								serializableSelection.Y = 0d;
								serializableSelection.Z = 0d;
								serializableSelection.IsConnection = false;
								serializableSelection.Parts = new List<Selectionidentificator>();
								serializableSelection.Id = bIMItemsGroup.Id;
								bIMItemsGroup.Items.ForEach(item =>
								{
									if (item.Type == BIMItemType.Member)
									{
										var identificator = new Selectionidentificator();
										identificator.Id = item.Id;
										serializableSelection.Members.Add(identificator);
									}
								});
								sectionDescriptor = new SelectionDescriptor();
								sectionDescriptor.SerializableSelection = serializableSelection;
								AdvanceSteelUtils.UpdateSelection(sectionDescriptor);
							}
							else
							{
								Trace.TraceError("Missing selection");
								DocumentManager.UnlockCurrentDocument();
								return null;
							}
						}

						// Refreshes the selection's parts in the drawing before the model is built
						// from them.
						AdvanceSteelUtils.RefreshObjects(sectionDescriptor.PartIds);

						// import
						openModel = this.GetOpenModel(countryCode, sectionDescriptor, null);

						if (!skipConversion)
							openModel = new ConverseFactory(openModel, GetCrossSectionConversionTable(countryCode), GetMaterialConversionTable(countryCode)).GetConvertedModel();

						// For a new substructure (id -1) every connection point is removed from
						// the returned model; a cached substructure keeps them.
						if (bIMItemsGroup.Type == RequestedItemsType.Substructure)
						{
							if (bIMItemsGroup.Id == -1)
							{
								openModel.ConnectionPoint.Clear();
							}
						}

						SaveConversionTables();
					}
					catch (Exception exception)
					{
						logger.LogError("StructuralMembersSelection", exception);
						Trace.TraceError("PrideZa.AdvanceSteel - ERROR...");
						Trace.TraceError(AdvanceSteelUtils.GetExceptionText(exception, 10));

						var messages = new OpenMessages();
						messages.Add(new OpenMessage(MessageNumber.OpenModel, null, null, exception.Message, null));

						var failedModelBIM = new ModelBIM();
						failedModelBIM.Model = null;
						failedModelBIM.Results = null;
						failedModelBIM.Items = null;
						failedModelBIM.Messages = messages;
						DocumentManager.UnlockCurrentDocument();
						return failedModelBIM;
					}
				}

				DocumentManager.UnlockCurrentDocument();

				var modelBIM = new ModelBIM();
				// Items repeat the requested group's items, not ids read from the selection.
				modelBIM.Items = bIMItemsGroup.Items;
				modelBIM.Model = openModel;
				modelBIM.Results = openModelResult;
				modelBIM.Messages = errorMessages;
				modelBIM.Project = this.ProjectPath;
				return modelBIM;
			});
		}
		/// <summary>
		/// Returns the drawing's project folder when it exists on disk; otherwise
		/// AdvanceSteelUtils.GetSelectionFolder derives a folder from that same path, which
		/// StoreSelection creates when needed.
		/// </summary>
		public override string GetProjetPath()
		{
			var projectPath = DocumentManager.GetCurrentDocument().CurrentDatabase.ProjectFolder;
			if (Directory.Exists(projectPath))
			{
				return projectPath;
			}
			else
			{
				return AdvanceSteelUtils.GetSelectionFolder(projectPath);
			}
		}
	}
}

/*
 * Imports structural models from a connected host application's selection, from a model file, or
 * from a JSON or SAF2 stream, and re-synchronizes items already in the project. The single-model
 * paths (Import, ImportFromFile, ImportFromStream) end with the same three steps. LoadModel loads
 * the model into the conversion service and swaps in its open model, bimModelToCheckBot.Convert
 * builds the result, and AssignResultClass stamps the first result class onto matching connection
 * points and substructure loadings. Synchronize requests one model per item group, loads each and
 * converts them together, without material checks or result-class assignment. Select shares
 * isSelecting, pendingItem and pendingStorage under selectLock, so only one host selection runs at
 * a time and the latest request made meanwhile is replayed after it.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ValroTra;
using SyneLin;
using SyneLin.OpenModel.Material;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.SAF2IOM;
using PrideZa.Services.BimImport;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.Validators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrideZa.Services
{
	public class BimService : IBimService
	{
		internal const string ApplicationName = "Checkbot";

		private readonly IBIMPluginClient<IApplicationBIM> pluginClient;

		private readonly IConversionService conversionService;

		private readonly IIdeaLogger logger = LoggingService.CreateLogger(StringTable.Get(26999), LoggerCreationOptions.Default);

		private readonly IBimModelToCheckBot bimModelToCheckBot;

		private readonly IBimImportValidator bimImportValidator;

		private readonly IRamImportService ramImportService;

		private readonly SAF2IOMConverter safConverter;

		/// <summary>
		/// True from the moment a Select call claims the guard until its host task finishes, or
		/// until the id lookup fails or no host task exists.
		/// </summary>
		private bool isSelecting;

		/// <summary>
		/// Latest request that arrived while a selection was running; each newer request overwrites
		/// it, so at most one is kept.
		/// </summary>
		private SelectedItem pendingItem;

		private IContainerStorage pendingStorage;

		private readonly object selectLock = new object();

		/// <summary>
		/// The SAF2 converter is created here per instance rather than injected; the other
		/// collaborators are stored as given.
		/// </summary>
		public BimService(IBIMPluginClient<IApplicationBIM> plugin, IConversionService conversionService, IBimModelToCheckBot bimModelToCheckBot, IBimImportValidator bimImportValidator, IRamImportService ramImportService)
		{
			pluginClient = plugin;
			this.conversionService = conversionService;
			this.bimModelToCheckBot = bimModelToCheckBot;
			this.bimImportValidator = bimImportValidator;
			this.ramImportService = ramImportService;
			safConverter = new SAF2IOMConverter();
		}

		public BimImportResult Import(IIdeaProject project, SelectedItemType type, bool bulkSelection)
		{
			logger.LogDebug(string.Format(StringTable.Get(23926), type, bulkSelection, IsCad()));
			// Bulk selection is forced whenever IsCad is false; for example type with
			// bulkSelection false on a host reporting non-CAD becomes a bulk request.
			return ImportSelection(RequestedItemsTypeConverter.FromSelection(type, bulkSelection || !IsCad()), project);
		}

		public BimImportResult ImportFromFile(IIdeaProject project, string filePath, ImportType type)
		{
			logger.LogDebug(string.Format(StringTable.Get(24056), type, filePath));
			if (type == ImportType.Model)
			{
				// Model files go through the injected file import service and skip CheckMaterials,
				// unlike the stream formats.
				ModelBIM modelBim = ramImportService.Import(project, filePath);
				LoadModel(project, modelBim, StringTable.Get(1503));
				BimImportResult bimImportResult = bimModelToCheckBot.Convert(modelBim, project, modelBim.RequestedItems);
				logger.LogDebug(StringTable.Get(24161));
				AssignResultClass(bimImportResult.Project, modelBim.Items);
				return bimImportResult;
			}
			// Every other type is read from the file and handled exactly like a stream import; the
			// file is closed when the stream import returns or throws.
			using (FileStream stream = File.OpenRead(filePath))
			{
				return ImportFromStream(project, stream, type);
			}
		}

		public BimImportResult ImportFromStream(IIdeaProject project, Stream stream, ImportType type)
		{
			logger.LogDebug(string.Format(StringTable.Get(24210), type));
			ModelBIM modelBim = null;
			if (type == ImportType.Json)
			{
				logger.LogDebug(StringTable.Get(24287));
				using (StreamReader streamReader = new StreamReader(stream))
				{
					string text = streamReader.ReadToEnd();
					logger.LogDebug(StringTable.Get(24338));
					modelBim = JsonSerializer.Deserialize(text);
				}
			}
			else
			{
				// Only Json and SAF2 are handled here; the Model type and any other value throw
				// NotSupportedException.
				if (type != ImportType.SAF2)
				{
					throw new NotSupportedException();
				}
				modelBim = safConverter.Import(project, stream);
			}
			// A material or country mismatch is reported as a failed-check result instead of an
			// exception, and nothing is loaded into the conversion service.
			if (!CheckMaterials(modelBim, project))
			{
				return BimImportResult.CreateCheckFailed();
			}
			logger.LogDebug(StringTable.Get(24391));
			LoadModel(project, modelBim, StringTable.Get(1503));
			BimImportResult bimImportResult = bimModelToCheckBot.Convert(modelBim, project, modelBim.RequestedItems);
			logger.LogDebug(StringTable.Get(24161));
			AssignResultClass(bimImportResult.Project, modelBim.Items);
			return bimImportResult;
		}

		/// <summary>
		/// Returns false when the model's origin country differs from the project's, or when any
		/// non-empty material list holds no item of exactly the type expected for the project
		/// country. One matching item in a list is enough; the others may be of any type.
		/// </summary>
		private bool CheckMaterials(ModelBIM model, IIdeaProject project)
		{
			if (model != null && model.Model != null)
			{
				// The country is matched by enum name, so Enum.Parse throws if the model's country
				// code name has no member in the project's country enum.
				GALVENO.CountryCode modelCountryCode = (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), model.Model.OriginSettings.CountryCode.ToString());
				if (modelCountryCode != project.Settings.CountryCode)
				{
					return false;
				}
			}
			Type refMatSteel = null;
			Type refMatConcrete = null;
			Type refReinforcement = null;
			Type refPrestressSteel = null;
			// Kinds left null for a country make any non-empty list of that kind fail. For example
			// an India project with one prestress steel material returns false, and a SIA project
			// fails on any steel, concrete or reinforcement list. A country with no case here
			// fails on every non-empty list.
			switch (project.Settings.CountryCode)
			{
			case GALVENO.CountryCode.ECEN:
				refMatSteel = typeof(MatSteelEc2);
				refMatConcrete = typeof(MatConcreteEc2);
				refReinforcement = typeof(MatReinforcementEc2);
				refPrestressSteel = typeof(MatPrestressSteelEc2);
				break;
			case GALVENO.CountryCode.India:
				refMatSteel = typeof(MatSteelIND);
				refMatConcrete = typeof(MatConcreteIND);
				refReinforcement = typeof(MatReinforcementIND);
				break;
			case GALVENO.CountryCode.SIA:
				refPrestressSteel = typeof(MatPrestressSteelSIA);
				break;
			case GALVENO.CountryCode.American:
				refMatSteel = typeof(MatSteelAISC);
				refMatConcrete = typeof(MatConcreteACI);
				refReinforcement = typeof(MatReinforcementACI);
				break;
			case GALVENO.CountryCode.Canada:
				refMatSteel = typeof(MatSteelCISC);
				refMatConcrete = typeof(MatConcreteCAN);
				refReinforcement = typeof(MatReinforcementCAN);
				break;
			case GALVENO.CountryCode.Australia:
				refMatSteel = typeof(MatSteelAUS);
				refMatConcrete = typeof(MatConcreteAUS);
				refReinforcement = typeof(MatReinforcementAUS);
				break;
			case GALVENO.CountryCode.RUS:
				refMatSteel = typeof(MatSteelRUS);
				refMatConcrete = typeof(MatConcreteRUS);
				refReinforcement = typeof(MatReinforcementRUS);
				break;
			case GALVENO.CountryCode.CHN:
				refMatSteel = typeof(MatSteelCHN);
				refMatConcrete = typeof(MatConcreteCHN);
				refReinforcement = typeof(MatReinforcementCHN);
				break;
			case GALVENO.CountryCode.HKG:
				refMatSteel = typeof(MatSteelHKG);
				refMatConcrete = typeof(MatConcreteHKG);
				refReinforcement = typeof(MatReinforcementHKG);
				break;
			}
			// GetType equality is exact, so a subclass of the expected material type does not
			// count as a match.
			if (model?.Model?.MatSteel?.Count > 0 && !model.Model.MatSteel.Exists(material => material.GetType() == refMatSteel))
			{
				return false;
			}
			if (model?.Model?.MatReinforcement?.Count > 0 && !model.Model.MatReinforcement.Exists(material => material.GetType() == refReinforcement))
			{
				return false;
			}
			if (model?.Model?.MatConcrete?.Count > 0 && !model.Model.MatConcrete.Exists(material => material.GetType() == refMatConcrete))
			{
				return false;
			}
			if (model?.Model?.MatPrestressSteel?.Count > 0 && !model.Model.MatPrestressSteel.Exists(material => material.GetType() == refPrestressSteel))
			{
				return false;
			}
			return true;
		}

		public bool IsCad()
		{
			// Returns true when the plugin client or its service is missing; only a service that
			// reports non-CAD gives false.
			return pluginClient?.Service?.IsCAD() != false;
		}

		/// <summary>
		/// Unlike IsCad, a missing client or service gives false here, so with no host IsCad and
		/// IsFEA are both false-of-FEA rather than exact opposites.
		/// </summary>
		public bool IsFEA()
		{
			if (pluginClient == null)
			{
				return false;
			}
			if (pluginClient.Service == null)
			{
				return false;
			}
			return !pluginClient.Service.IsCAD();
		}

		public void Select(SelectedItem item, IContainerStorage storage)
		{
			logger.LogDebug(string.Format(StringTable.Get(24504), item?.Id));
			lock (selectLock)
			{
				// While another selection is in flight the request is only parked, with its
				// storage, and replayed later by the continuation.
				if (isSelecting)
				{
					pendingItem = item;
					pendingStorage = storage;
					return;
				}
				isSelecting = true;
			}
			List<BIMItemId> list;
			try
			{
				// A null item yields the ids of every connection point and substructure in
				// storage.
				list = GetSelectionIds(item, storage);
			}
			catch
			{
				// A failed id lookup releases the guard, so later requests are not only parked.
				lock (selectLock)
				{
					isSelecting = false;
				}
				throw;
			}
			// The item's own id is appended as a group entry so the host receives the group
			// alongside its member and node ids.
			if (list != null && item != null)
			{
				BIMItemId bimItemId = new BIMItemId();
				bimItemId.Id = item.Id;
				bimItemId.Type = BIMItemType.BIMItemsGroup;
				list.Add(bimItemId);
			}
			var selectTask = pluginClient?.Service?.SelectModelItemsAsync(list);
			// Without a host service no continuation will run, so the guard is released here to
			// keep later calls from being parked forever.
			if (selectTask == null)
			{
				lock (selectLock)
				{
					isSelecting = false;
				}
			}
			// ContinueWith runs whether the host task succeeded or faulted, so the guard is always
			// released once the host call ends.
			selectTask?.ContinueWith(task =>
			{
				logger.LogDebug(StringTable.Get(48173));
				SelectedItem nextItem = null;
				IContainerStorage nextStorage = null;
				lock (selectLock)
				{
					isSelecting = false;
					if (pendingItem != null)
					{
						// A parked request equal in type and id to the one just finished is not
						// replayed, because the host already shows that selection.
						if (item == null || item.Type != pendingItem.Type || item.Id != pendingItem.Id)
						{
							nextItem = pendingItem;
							nextStorage = pendingStorage;
							pendingItem = null;
							pendingStorage = null;
						}
					}
				}
				if (nextItem != null)
				{
					// Replaying goes through Select again, so it claims the guard afresh and can
					// itself park a newer request.
					Select(nextItem, nextStorage);
				}
			});
			// Logged as soon as the request is handed to the host, before the selection has
			// completed.
			logger.LogDebug(StringTable.Get(24587));
		}

		public BimImportResult Synchronize(IIdeaProject project, IEnumerable<SelectedItem> items)
		{
			logger.LogDebug(StringTable.Get(24658));
			if (pluginClient?.Service == null)
			{
				logger.LogDebug(StringTable.Get(24719));
				return null;
			}
			IServiceInputParam serviceInputParam = project.ServiceInputParam;
			// A null items argument means a full synchronization of every connection point and
			// substructure in storage.
			bool hasItems = items != null;
			items = items ?? GetAllSelectableItems(serviceInputParam);
			List<BIMItemsGroup> groups = items.Select(item => new BIMItemsGroup
			{
				Id = item.Id,
				Type = RequestedItemsTypeConverter.FromItemType(item.Type, !IsCad()),
				Items = GetSelectionIds(item, serviceInputParam.Storage.ContainerStorage)
			}).ToList();
			// Only a full synchronization adds the remaining-geometry group, and only when it
			// holds at least one member.
			if (!hasItems)
			{
				BIMItemsGroup remainingGroup = CreateRemainingGeometryGroup(serviceInputParam, groups);
				if (remainingGroup.Items.Any(id => id.Type == BIMItemType.Member))
				{
					groups.Add(remainingGroup);
				}
			}
			string applicationName = pluginClient.Service.GetApplicationName() ?? StringTable.Get(1503);
			logger.LogDebug(string.Concat(StringTable.Get(24802), applicationName));
			List<ModelBIM> models = BimConvert.ConvertBimModel19(pluginClient.Service.GetModelForSelectionXML(project.Settings.CountryCode, groups));
			if (models == null)
			{
				logger.LogDebug(StringTable.Get(24823));
				return null;
			}
			// The code pairs models and groups by position, so the model at the index of group -1
			// has its connection points cleared; leftover geometry thus brings in no connections.
			int remainingIndex = groups.FindIndex(group => group.Id == -1);
			if (remainingIndex >= 0 && models.Count > remainingIndex)
			{
				models[remainingIndex]?.Model?.ConnectionPoint?.Clear();
			}
			int count = models.Count;
			logger.LogDebug(string.Concat(StringTable.Get(24880), count.ToString()));
			if (models.Count == 0)
			{
				logger.LogDebug(StringTable.Get(24943));
				return null;
			}
			// Only the first model is inspected for missing items, and its first host message, if
			// any, becomes the thrown exception when it has no items.
			if (models[0].Items == null)
			{
				logger.LogDebug(StringTable.Get(25028));
				return null;
			}
			count = models[0].Items.Count;
			logger.LogDebug(string.Concat(StringTable.Get(25107), count.ToString()));
			logger.LogDebug(string.Concat(StringTable.Get(25168), models[0].Messages?.Messages.Count.ToString()));
			if (models[0].Items.Count == 0)
			{
				bool hasMessages = models[0].Messages != null && models[0].Messages.Messages.Count > 0;
				if (hasMessages)
				{
					logger.LogDebug(string.Concat(StringTable.Get(25247), models[0].Messages.Messages[0].Message, StringTable.Get(25324)));
					throw new Exception(models[0].Messages.Messages[0].Message);
				}
			}
			// Returns null only when every model is non-null and has an empty item list.
			if (models.All(model => model != null && model.Items?.Count == 0))
			{
				logger.LogDebug(StringTable.Get(25329));
				return null;
			}
			logger.LogDebug(StringTable.Get(24391));
			foreach (ModelBIM model in models)
			{
				// Each model is loaded before validation, so LoadModel has already replaced every
				// model's content even when validation later rejects the import.
				LoadModel(project, model, applicationName);
			}
			if (hasItems)
			{
				BimImportValidationResult selectionValidation = ValidateSelection(items.ToArray(), models, project);
				if (selectionValidation.Type == BimImportValidationResultType.Invalid)
				{
					return null;
				}
				if (selectionValidation.Type == BimImportValidationResultType.Incomplete)
				{
					// An incomplete partial selection falls back to a full synchronization of all
					// items in storage.
					return Synchronize(project, null);
				}
			}
			// For a partial selection the validator runs a second time here, with the same
			// arguments, after ValidateSelection.
			BimImportValidationResult validationResult = bimImportValidator.Validate(items.ToArray(), models, project.ServiceInputParam.Storage);
			if (validationResult.Type == BimImportValidationResultType.Invalid)
			{
				logger.LogDebug(StringTable.Get(25400));
				return null;
			}
			return bimModelToCheckBot.Convert(models, groups, project);
		}

		private IEnumerable<SelectedItem> GetAllSelectableItems(IServiceInputParam serviceInputParam)
		{
			IContainerStorage containerStorage = serviceInputParam.Storage.ContainerStorage;
			// Connection points come first, then substructures; each SelectedItem carries the
			// interface type, which is what GetSelectionIds compares against.
			return ToSelectedItems(containerStorage.GetContainer<IConnectionPoint>()).Concat(ToSelectedItems(containerStorage.GetContainer<ISubStructure>()));
		}

		private IEnumerable<SelectedItem> ToSelectedItems<TItem>(IContainer<TItem> container) where TItem : class, IModelItem
		{
			Type type = typeof(TItem);
			return container.Select(item => new SelectedItem(item.Id, type, ""));
		}

		/// <summary>
		/// Collects every IMember1D and IPoint3D in storage whose id no existing group references,
		/// as one Substructure group with Id -1. For example, groups referencing members 1 and 2 in
		/// a storage with members 1, 2 and 3 give a group holding member 3 plus any unreferenced
		/// nodes.
		/// </summary>
		private static BIMItemsGroup CreateRemainingGeometryGroup(IServiceInputParam serviceInputParam, List<BIMItemsGroup> groups)
		{
			int[] usedMemberIds = groups.SelectMany(group => group.Items).Where(id => id.Type == BIMItemType.Member).Select(id => id.Id).ToArray();
			IEnumerable<IMember1D> unusedMembers = serviceInputParam.Storage.ContainerStorage.GetContainer<IMember1D>().Where(member => !usedMemberIds.Contains(member.Id));
			int[] usedNodeIds = groups.SelectMany(group => group.Items).Where(id => id.Type == BIMItemType.Node).Select(id => id.Id).ToArray();
			IEnumerable<IPoint3D> unusedNodes = serviceInputParam.Storage.ContainerStorage.GetContainer<IPoint3D>().Where(point => !usedNodeIds.Contains((point as IModelItem).Id));
			List<BIMItemId> list = unusedMembers.Select(member => new BIMItemId
			{
				Id = member.Id,
				Type = BIMItemType.Member
			}).Concat(unusedNodes.Select(point => new BIMItemId
			{
				Id = (point as IModelItem).Id,
				Type = BIMItemType.Node
			})).ToList();
			BIMItemsGroup bimItemsGroup = new BIMItemsGroup();
			bimItemsGroup.Id = -1;
			bimItemsGroup.Items = list;
			bimItemsGroup.Type = RequestedItemsType.Substructure;
			return bimItemsGroup;
		}

		/// <summary>
		/// Returns an empty list, never null, for an unknown item type or an id that is not found.
		/// </summary>
		private static List<BIMItemId> GetSelectionIds(SelectedItem item, IContainerStorage storage)
		{
			List<BIMItemId> list = new List<BIMItemId>();
			if (item != null)
			{
				if (typeof(IConnectionPoint) == item.Type)
				{
					if (storage.GetContainer<IConnectionPoint>().TryGetById(item.Id, out IConnectionPoint connectionPoint))
					{
						// The node id is the reference node's id when that node is a model item,
						// otherwise the connection point's own id.
						IModelItem referenceItem = connectionPoint.ReferenceNode as IModelItem;
						list.Add(new BIMItemId
						{
							Id = (referenceItem != null) ? referenceItem.Id : connectionPoint.Id,
							Type = BIMItemType.Node
						});
						// Member ids here are not deduplicated, so a member shared by two
						// connected design members appears twice.
						list.AddRange(connectionPoint.ConnectedMembers.Select(connectedMember => connectedMember.Member).OfType<IDesignMember>().SelectMany(designMember => designMember == null ? null : designMember.Members.OfType<IMember1D>().Select(member => new BIMItemId
						{
							Id = member.Id,
							Type = BIMItemType.Member
						})));
					}
				}
				else if (typeof(ISubStructure) == item.Type)
				{
					if (storage.GetContainer<ISubStructure>().TryGetById(item.Id, out ISubStructure subStructure))
					{
						// Only the first design member entry is checked for null. If it is null, or
						// there is none, nothing is added for the whole substructure.
						if (subStructure.Definition.DesignMembers.FirstOrDefault() != null)
						{
							// Ids are made distinct across all design members of the substructure
							// before being wrapped as member entries.
							list.AddRange(subStructure.Definition.DesignMembers.SelectMany(designMember => designMember == null ? Enumerable.Empty<int>() : designMember.DesignMember.Members.OfType<IMember1D>().Select(member => member.Id)).Distinct().Select(id => new BIMItemId
							{
								Id = id,
								Type = BIMItemType.Member
							}));
						}
					}
				}
				else
				{
					return list;
				}
			}
			else
			{
				// With no item the list covers the whole storage: one node per connection point,
				// then the distinct member ids of all substructures.
				list.AddRange(storage.GetContainer<IConnectionPoint>().Select(connectionPoint =>
				{
					IModelItem referenceItem = connectionPoint.ReferenceNode as IModelItem;
					return new BIMItemId
					{
						Id = (referenceItem != null) ? referenceItem.Id : connectionPoint.Id,
						Type = BIMItemType.Node
					};
				}));
				list.AddRange(storage.GetContainer<ISubStructure>().SelectMany(subStructure => subStructure.Definition.DesignMembers).SelectMany(designMember => designMember == null ? Enumerable.Empty<int>() : designMember.DesignMember.Members.OfType<IMember1D>().Select(member => member.Id)).Distinct().Select(id => new BIMItemId
				{
					Id = id,
					Type = BIMItemType.Member
				}));
			}
			return list;
		}

		/// <summary>
		/// Only a Substructure request whose selection has at least one member can grow; each
		/// selected member pulls in the remaining parts of the first design member that contains
		/// it. Returns a single group wrapping the enlarged selection, or null when nothing was
		/// added or the request is another type.
		/// </summary>
		private List<BIMItemsGroup> ExpandSelection(List<BIMItemId> selection, RequestedItemsType requestedType, IIdeaProject project)
		{
			logger.LogInformation(string.Concat(StringTable.Get(25503), requestedType.ToString(), StringTable.Get(23440)));
			if (requestedType == RequestedItemsType.Substructure)
			{
				if (selection?.Where(id => id.Type == BIMItemType.Member).Any() == true)
				{
					int originalCount = selection.Count;
					IContainerStorage containerStorage = project.ServiceInputParam.Storage.ContainerStorage;
					IContainer<IMember1D> members = containerStorage.GetContainer<IMember1D>();
					IContainer<IDesignMember> designMembers = containerStorage.GetContainer<IDesignMember>();
					// The bound is the count taken before expansion, so ids appended during the
					// loop are not expanded again.
					for (int i = 0; i < originalCount; i++)
					{
						if (selection[i].Type == BIMItemType.Member)
						{
							if (members.TryGetById(selection[i].Id, out IMember1D member))
							{
								IDesignMember designMember = designMembers.FirstOrDefault(candidate => candidate.Members.OfType<IMember1D>().Any(part => part.Id == member.Id));
								if (designMember != null)
								{
									IEnumerable<int> missingIds = designMember.Members.OfType<IMember1D>().Select(part => part.Id).Where(id => !selection.Any(selected => selected.Type == BIMItemType.Member && selected.Id == id));
									// The selection list is modified in place, so the caller's
									// list grows as well. For example, a selection of member 5
									// whose design member has parts 5, 6 and 7 becomes 5, 6 and 7.
									selection.AddRange(missingIds.Select(id =>
									{
										logger.LogInformation(string.Format(StringTable.Get(48234), id));
										return new BIMItemId
										{
											Id = id,
											Type = BIMItemType.Member
										};
									}));
								}
							}
						}
					}
					if (originalCount != selection.Count)
					{
						List<BIMItemsGroup> list = new List<BIMItemsGroup>();
						BIMItemsGroup bimItemsGroup = new BIMItemsGroup();
						bimItemsGroup.Type = requestedType;
						bimItemsGroup.Items = selection;
						list.Add(bimItemsGroup);
						return list;
					}
				}
			}
			logger.LogInformation(StringTable.Get(25606));
			return null;
		}

		/// <summary>
		/// Steps run in a fixed order: read the host's active selection, reject it through
		/// CheckSelection, try expanding it, clear the host selection for a CAD host, and drop any
		/// existing analysis model. Then the model is fetched, checked, loaded and converted.
		/// </summary>
		private BimImportResult ImportSelection(RequestedItemsType requestedType, IIdeaProject project)
		{
			logger.LogDebug(StringTable.Get(25691));
			if (pluginClient?.Service == null)
			{
				logger.LogWarning(StringTable.Get(25742));
				return null;
			}
			logger.LogDebug(StringTable.Get(25811));
			IApplicationBIM bimApp = pluginClient.Service;
			List<BIMItemId> selection = bimApp.GetActiveSelection();
			if (selection != null)
			{
				logger.LogInformation(string.Format(StringTable.Get(25860), selection.Count));
			}
			else
			{
				logger.LogInformation(StringTable.Get(25917));
			}
			logger.LogDebug(StringTable.Get(25964));
			// A null selection passes CheckSelection and ExpandSelection returns null for it, so
			// the active-selection request below is used.
			string error = CheckSelection(selection, requestedType);
			if (error != null)
			{
				logger.LogDebug(string.Concat(StringTable.Get(26019), error, StringTable.Get(25324)));
				throw new InvalidInputException(error);
			}
			logger.LogDebug(StringTable.Get(26082));
			List<BIMItemsGroup> groups = ExpandSelection(selection, requestedType, project);
			if (IsCad())
			{
				logger.LogDebug(StringTable.Get(26135));
				// The returned task is not awaited; clearing the host selection proceeds alongside
				// the import.
				pluginClient.Service.SelectModelItemsAsync(new List<BIMItemId>());
			}
			else
			{
				logger.LogDebug(StringTable.Get(26214));
			}
			if (project?.ServiceInputParam?.AnalysisModel != null)
			{
				logger.LogInformation(StringTable.Get(26257));
				// The existing analysis model is disposed and cleared before the new model is
				// requested.
				project.ServiceInputParam.AnalysisModel.Dispose();
				project.ServiceInputParam.AnalysisModel = null;
			}
			string applicationName = pluginClient.Service.GetApplicationName();
			logger.LogDebug(string.Concat(StringTable.Get(26308), applicationName, StringTable.Get(25324)));
			ModelBIM modelBim = null;
			string modelText = null;
			try
			{
				// An expanded selection is fetched by group and converted through BimConvert,
				// keeping only the first model. Otherwise the host's active selection text is read
				// with JsonSerializer.
				if (groups != null)
				{
					logger.LogDebug(string.Format(StringTable.Get(26349), groups.Count));
					modelText = pluginClient.Service.GetModelForSelectionXML(project.Settings.CountryCode, groups);
					logger.LogDebug(StringTable.Get(26454));
					modelBim = BimConvert.ConvertBimModel19(modelText).FirstOrDefault();
				}
				else
				{
					logger.LogDebug(string.Format(StringTable.Get(26541), requestedType));
					modelText = pluginClient.Service.GetActiveSelectionModelXML(project.Settings.CountryCode, requestedType);
					logger.LogDebug(StringTable.Get(24338));
					modelBim = JsonSerializer.Deserialize(modelText);
				}
			}
			catch (Exception ex)
			{
				logger.LogError(StringTable.Get(26612), ex);
				if (modelText != null)
				{
					// The raw host text is attached to the exception data when it was received
					// before the failure, then the exception is rethrown unchanged.
					ex.Data.Add(StringTable.Get(26639), modelText);
				}
				throw;
			}
			if (!IsModelValid(modelBim))
			{
				throw new InvalidInputException(ExceptionBuilder.InvalidModelFromCAD());
			}
			logger.LogDebug(StringTable.Get(24391));
			LoadModel(project, modelBim, applicationName);
			BimImportResult bimImportResult = bimModelToCheckBot.Convert(modelBim, project, requestedType);
			logger.LogDebug(StringTable.Get(24161));
			AssignResultClass(bimImportResult.Project, modelBim.Items);
			return bimImportResult;
		}

		/// <summary>
		/// Accepts a model only when the model, its item list and its model content are all
		/// non-null; the first missing part is logged.
		/// </summary>
		private bool IsModelValid(ModelBIM modelBim)
		{
			if (modelBim == null)
			{
				logger.LogWarning(StringTable.Get(26646));
				return false;
			}
			if (modelBim.Items == null)
			{
				logger.LogWarning(StringTable.Get(26679));
				return false;
			}
			if (modelBim.Model == null)
			{
				logger.LogWarning(StringTable.Get(26724));
				return false;
			}
			return true;
		}

		private BimImportValidationResult ValidateSelection(IList<SelectedItem> items, List<ModelBIM> models, IIdeaProject project)
		{
			return bimImportValidator.Validate(items, models, project.ServiceInputParam.Storage);
		}

		/// <summary>
		/// Does nothing unless storage has a result class container with at least one entry; only
		/// the first result class is applied. Node ids are matched against connection point ids.
		/// Member ids are matched against substructure ids, and the copied loading is updated by
		/// its category.
		/// </summary>
		private void AssignResultClass(PrideZa.Store.Model.ContainerStorageImmutable storage, List<BIMItemId> itemIds)
		{
			if (storage.TryGetContainer<IResultClass>(out IContainer<IResultClass> resultClasses))
			{
				if (resultClasses.Count() > 0)
				{
					IResultClass resultClass = resultClasses.First();
					logger.LogDebug(string.Format(StringTable.Get(26772), resultClass.Name, resultClass.Id));
					if (storage.TryGetContainer<IConnectionPoint>(out IContainer<IConnectionPoint> connectionPoints))
					{
						foreach (BIMItemId itemId in itemIds.Where(id => id.Type == BIMItemType.Node))
						{
							if (connectionPoints.TryGetById(itemId.Id, out IConnectionPoint connectionPoint))
							{
								IConnectionPoint shallowCopy = ModelItemHelper.CreateShallowCopy2<IConnectionPoint>(connectionPoint);
								shallowCopy.Loading.ResultClass = resultClass;
								// A shallow copy carrying the result class replaces the stored
								// connection point under the same id.
								connectionPoints.Update(shallowCopy, shallowCopy.Id);
							}
						}
					}
					if (storage.TryGetContainer<ISubStructure>(out IContainer<ISubStructure> subStructures) && storage.TryGetContainer<ISubStructureLoading>(out IContainer<ISubStructureLoading> loadings))
					{
						foreach (BIMItemId itemId in itemIds.Where(id => id.Type == BIMItemType.Member))
						{
							if (subStructures.TryGetById(itemId.Id, out ISubStructure subStructure))
							{
								ISubStructureLoading subStructureLoading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(subStructure.Loading);
								subStructureLoading.Settings.ResultClass = resultClass;
								loadings.TryUpdate(subStructureLoading, subStructureLoading.Category);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns an error message for the caller to throw, or null when the selection may
		/// proceed. A null selection is accepted and an empty one is rejected. Connections need at
		/// least one node and Substructure at least one member; other request types are not
		/// checked.
		/// </summary>
		private string CheckSelection(List<BIMItemId> selection, RequestedItemsType requestedType)
		{
			logger.LogDebug(StringTable.Get(26845));
			if (selection == null)
			{
				return null;
			}
			if (selection.Count == 0)
			{
				return ExceptionBuilder.InvalidModelFromCAD();
			}
			if (requestedType == RequestedItemsType.Connections)
			{
				if (!selection.Any(id => id.Type == BIMItemType.Node))
				{
					return ExceptionBuilder.TooManySelectedItemsToOneConverionSolver();
				}
			}
			else if (requestedType == RequestedItemsType.Substructure && !selection.Any(id => id.Type == BIMItemType.Member))
			{
				return ExceptionBuilder.InvalidModelFromSyneLin();
			}
			return null;
		}

		/// <summary>
		/// Must run before bimModelToCheckBot.Convert, which reads the replaced model. The
		/// conversion service is loaded with the model content under the given application name and
		/// project country. The passed ModelBIM then has its Model replaced by the service's open
		/// model, and a null open model throws instead.
		/// </summary>
		private void LoadModel(IIdeaProject project, ModelBIM modelBim, string applicationName)
		{
			conversionService.LoadContainerStorage(modelBim.Model, applicationName, project.Settings.CountryCode);
			ModelBIM target = modelBim;
			SyneLin.OpenModel.OpenModel openModel = conversionService.GetOpenModel();
			if (openModel == null)
			{
				throw new InvalidOperationException(ExceptionBuilder.ConversionFailed());
			}
			target.Model = openModel;
		}
	}
}

/*
 * Imports BIM host selections into the structural project, re-synchronises existing connections
 * and substructures with the host, and sends selections back to the host, all through the plugin
 * client's application service. An import reads the host's active selection and validates it, and
 * for substructures may widen it to whole design members. It then fetches the model XML and,
 * inside one read-write transaction, generates the model and imports its items (connection files,
 * templates, substructure files, module updates). After a refresh it takes an immutable snapshot
 * under a read-only transaction. Select lets one host selection run at a time, keeping only the
 * newest request made meanwhile in the pending fields and replaying it when the running one
 * finishes. CAD and non-CAD hosts, and the two self-hosted application names, take different
 * branches throughout.
 */
using GALVENO;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.ConnectionService.Service;
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;
using SyneLin.OpenModel.Message;
using SyneLin.StucturalModelFromOpenModel;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PrideZa.Services
{
	public class BimService : IBimService
	{
		#region Private Fields

		/// <summary>
		/// Shows the validation message to the user when an import selection is rejected.
		/// </summary>
		private readonly IDialogService dialogService;

		/// <summary>
		/// Resolves the connection and member modules that are told to refresh after items are
		/// imported.
		/// </summary>
		private readonly IModuleService moduleService;

		/// <summary>
		/// Passed to every UpdateLibraries call on the structural model.
		/// </summary>
		private readonly IMprlManager mprlManager;

		/// <summary>
		/// Source of every host call; a null client or a null Service is treated as no host, and
		/// the public methods then return false or a default tuple.
		/// </summary>
		private readonly IBIMPluginClient<IApplicationBIM> pluginClient;

		/// <summary>
		/// True from the moment Select claims the host until the selection task ends or throws;
		/// read and written only under selectLock.
		/// </summary>
		private bool isSelecting;

		/// <summary>
		/// Newest item requested while a selection was running; each later request overwrites it,
		/// so at most one is replayed.
		/// </summary>
		private SelectedItem pendingItem;

		/// <summary>
		/// Storage belonging to pendingItem; always set and cleared together with it.
		/// </summary>
		private IContainerStorage pendingStorage;

		private readonly object selectLock = new object();

		/// <summary>
		/// Created once in the constructor; every method logs through it.
		/// </summary>
		private IIdeaLogger logger;

		#endregion

		#region Constructors and Cleanup

		public BimService(IBIMPluginClient<IApplicationBIM> plugin, IModuleService moduleService, IMprlManager mprl, IDialogService ds)
		{
			pluginClient = plugin;
			this.moduleService = moduleService;
			mprlManager = mprl;
			dialogService = ds;
			logger = IdeaDiagnostics.GetLogger(StringTable.Get(14647));
		}
		#endregion

		#region Public Methods and Operators

		public (ContainerStorageImmutable Container, SelectedItem InitialItem, OpenMessages OpenMessages) Import(IIdeaProject project, SelectedItemType type, bool bulkSelection)
		{
			// The bulk flag is forced to true whenever IsCad is false, which includes the case
			// with no host, so for a non-CAD host a false bulkSelection still reaches
			// ToRequestedItemsType as true.
			return ImportSelection(type.ToRequestedItemsType(bulkSelection || !IsCad()), project);
		}

		/// <summary>
		/// Returns true only when a client and its service both exist and the host reports CAD;
		/// every missing piece gives false.
		/// </summary>
		public bool IsCad()
		{
			IBIMPluginClient<IApplicationBIM> client = pluginClient;
			if (client == null)
			{
				return false;
			}

			IApplicationBIM application = client.Service;
			bool? isCad = application == null ? (bool?)null : application.IsCAD();
			return isCad == true;
		}

		/// <summary>
		/// True only for a present, non-CAD host, so with no host both IsCad and IsFEA are false.
		/// </summary>
		public bool IsFEA()
		{
			IApplicationBIM application = pluginClient?.Service;
			if (application == null)
			{
				return false;
			}

			return !pluginClient.Service.IsCAD();
		}

		/// <summary>
		/// A call made while another selection runs is parked in the pending fields and returns at
		/// once; otherwise the flag is claimed under the lock and the ids are sent to the host
		/// asynchronously, with OnSelectionFinished releasing the flag when the host's task ends.
		/// </summary>
		public void Select(SelectedItem item, IContainerStorage storage)
		{
			try
			{
				logger.LogDebug(string.Format(StringTable.Get(9463), item?.Id));
				lock (selectLock)
				{
					if (isSelecting)
					{
						pendingItem = item;
						pendingStorage = storage;

						return;
					}

					isSelecting = true;
				}
				// For an item of type None this is null, so no group id is appended and the host
				// receives null as the selection.
				List<BIMItemId> selection = GetBimItemIds(item, storage);
				if (selection != null)
				{
					if (item != null)
					{
						// The item's own id is added as a group entry after its node and member
						// ids, so the host gets both the group and its parts.
						BIMItemId selectedId = new BIMItemId();
						selectedId.Id = item.Id;
						selectedId.Type = BIMItemType.BIMItemsGroup;
						selection.Add(selectedId);
					}
				}

				IApplicationBIM application = pluginClient?.Service;
				// Null when there is no host service, and that case is handled by the release
				// below.
				Task selectTask = application?.SelectAsync(selection);
				if (selectTask == null)
				{
					// OnSelectionFinished is never scheduled on this path, so the guard is released
					// here.
					lock (selectLock)
					{
						isSelecting = false;
					}

					return;
				}

				// ContinueWith without options runs whether the task succeeds, faults or is
				// cancelled, so the guard is released once the host finishes in every case.
				selectTask.ContinueWith(task => OnSelectionFinished(item));
			}
			catch (Exception ex)
			{
				// Without this reset, an exception before the continuation is scheduled would
				// leave isSelecting set, and every later Select call would be parked and never
				// run.
				lock (selectLock)
				{
					isSelecting = false;
				}

				logger.LogError(StringTable.Get(9546), ex);
				throw;
			}

			logger.LogDebug(StringTable.Get(9613));
		}

		/// <summary>
		/// With a null item every connection point and substructure in the project is re-read from
		/// the host. Models are generated and imported in one read-write transaction, then the
		/// project is refreshed and its files synchronised, and an immutable snapshot is returned
		/// with the merged messages.
		/// </summary>
		public (ContainerStorageImmutable Container, OpenMessages OpenMessages) Synchronize(IIdeaProject project, SelectedItem item)
		{
			logger.LogDebug(StringTable.Get(9684));
			try
			{
				ContainerStorageImmutable container = null;
				IApplicationBIM application = pluginClient?.Service;
				if (application == null)
				{
					// The default tuple has a null container and null messages; callers must
					// expect that when no host is connected.
					return default;
				}

				IServiceInputParam serviceInputParam = project.ServiceInputParam;
				IEnumerable<SelectedItem> items;
				if (item != null)
				{
					items = new SelectedItem[] { item };
				}
				else
				{
					// All connection points come first, then all substructures; group order
					// follows this, and the CAD loop below pairs models with groups by the same
					// index.
					items = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>()
						.Select(point => new SelectedItem(point.Id, SelectedItemType.Connection, ""))
						.Concat(serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ISubStructure>()
							.Select(subStructure => new SelectedItem(subStructure.Id, SelectedItemType.Substructure, "")));
				}

				List<BIMItemsGroup> groups = items.Select(selected => CreateItemsGroup(selected, serviceInputParam)).ToList();
				string applicationName = pluginClient.Service.GetApplicationName();
				bool isSelfHosted = false;
				logger.LogDebug(StringTable.Get(9745) + applicationName);
				// Two application names from the string table mark a self-hosted application; for
				// those, repository updates are suspended around the fetch and the empty-result
				// checks below are skipped.
				if (applicationName.Equals(StringTable.Get(9766)) || applicationName.Equals(StringTable.Get(9775)))
				{
					isSelfHosted = true;
				}

				List<ModelBIM> models = null;
				try
				{
					if (isSelfHosted)
					{
						// The finally block resumes updates even when the host call or XML parsing
						// throws, so the repository is never left suspended.
						project.Repository.SuspendUpdates();
					}

					models = BimModelXml.ReadModels(pluginClient.Service.GetModelForSelectionXML(project.ProjectInfo.CountryCode, groups));
					logger.LogDebug(StringTable.Get(9786) + models.Count.ToString());
				}
				finally
				{
					if (isSelfHosted)
					{
						project.Repository.ResumeUpdates(false);
					}
				}

				if (!isSelfHosted)
				{
					logger.LogDebug(StringTable.Get(9849));
					if (models == null)
					{
						logger.LogDebug(StringTable.Get(9888));
						return default;
					}

					if (models[0] != null)
					{
						// A first model with no items and at least one error message aborts the
						// synchronisation with that error.
						if ((models[0].Items == null || models[0].Items.Count == 0) && models[0].Messages != null && models[0].Messages.Errors.Count > 0)
						{
							logger.LogDebug(StringTable.Get(9943) + models[0].Messages.Errors[0].Message);
							throw new Exception(models[0].Messages.Errors[0].Message);
						}
					}

					// Returns early only when every model is non-null and reports zero items; a
					// model with null Items does not count as empty, so for models with 0 items
					// and with null Items the sync continues.
					if (models.All(model => model != null && model.Items?.Count == 0))
					{
						logger.LogDebug(StringTable.Get(9976));
						return default;
					}
				}

				OpenMessages messages = new OpenMessages();
				// Messages are gathered here only for a single model with no 1D members; other
				// cases gather them per model in the loops below.
				if (models.Count == 1)
				{
					if (models[0].Model.Member1D.Count == 0)
					{
						for (int index = 0; index < models.Count; index++)
						{
							// Except with OpenMessageComparer drops messages already collected and
							// also duplicates within the new batch, since Except yields distinct
							// elements.
							messages.Messages.AddRange(models[index].Messages.Messages.Except(messages.Messages, new OpenMessageComparer()));
						}
					}
				}

				if (isSelfHosted)
				{
					project.ServiceInputParam.StructuralModel.UpdateLibraries(mprlManager);
				}

				try
				{
					// The matching EndTransaction is in the finally block, so a throw from
					// generation, import or validation still closes the transaction.
					serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.ReadWrite);
					if (pluginClient.Service.IsCAD())
					{
						logger.LogDebug(StringTable.Get(10045));
						for (int index = 0; index < models.Count; index++)
						{
							ModelBIM model = models[index];
							// The existing point's name is read before GenerateModel runs and is
							// handed to ImportItems, which writes it back onto the regenerated
							// point.
							IConnectionPoint point = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>().Find(model.Model.ConnectionPoint[0].Id);
							string connectionName;
							if (point == null)
							{
								connectionName = null;
							}
							else
							{
								connectionName = point.Name;
							}

							// When there are more models than groups, the extra models fall back
							// to the first group's type; with two groups and three models the
							// third uses groups[0].Type.
							RequestedItemsType itemsType = index < groups.Count ? groups[index].Type : groups[0].Type;
							GenerateModel(itemsType, project, model, true);
							ImportItems(itemsType, project, model, true, connectionName);
							messages.Messages.AddRange(model.Messages.Messages.Except(messages.Messages, new OpenMessageComparer()));
						}
					}
					else
					{
						// For non-CAD hosts every model is generated before any is imported, and
						// the import uses each model's own RequestedType rather than the group
						// type.
						for (int index = 0; index < models.Count; index++)
						{
							ModelBIM model = models[index];
							RequestedItemsType itemsType = index < groups.Count ? groups[index].Type : groups[0].Type;
							GenerateModel(itemsType, project, model, true);
						}

						for (int index = 0; index < models.Count; index++)
						{
							ModelBIM model = models[index];
							ImportItems(model.RequestedType, project, model, true, null);
							messages.Messages.AddRange(model.Messages.Messages.Except(messages.Messages, new OpenMessageComparer()));
						}
					}

					// Dependencies are updated before validation, and both run while the write
					// transaction is still open.
					project.ServiceInputParam.StructuralModel.Dependencies.Update();
					project.ServiceInputParam.StructuralModel.Validate();
				}
				finally
				{
					project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
				}

				logger.LogDebug(StringTable.Get(10062));
				project.Refresh();
				project.ServiceInputParam.StructuralModel.UpdateLibraries(mprlManager);
				ProjectLocationInfo locationInfo = project.LocationInfo;
				// Runs after the refresh and library update, so the files reflect the regenerated
				// project; the temp and save folders come from the project's location info.
				ProjectFiles.Synchronize(locationInfo.TempFolder, locationInfo.SaveFolder, true);
				if (isSelfHosted)
				{
					// Self-hosted applications get a second library update after the file
					// synchronisation.
					project.ServiceInputParam.StructuralModel.UpdateLibraries(mprlManager);
				}

				// The snapshot is taken under a read-only transaction, ended in the finally block.
				project.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.ReadOnly);
				try
				{
					container = project.ServiceInputParam.StructuralModel.ContainerStorage.ToImmutable();
				}
				finally
				{
					project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
				}

				logger.LogDebug(StringTable.Get(10091));
				// The check result is only logged; missing connection files do not change the
				// returned value.
				if (CheckConnectionFiles(project, container.GetContainer<IConnectionPoint>()))
				{
					logger.LogDebug(StringTable.Get(10134));
				}
				else
				{
					logger.LogDebug(StringTable.Get(10189));
				}

				return (container, messages);
			}
			catch (Exception ex)
			{
				logger.LogError(StringTable.Get(10252), ex);
				throw;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private List<BIMItemsGroup> GetSubstructureGroups(List<BIMItemId> selection, RequestedItemsType itemsType, IIdeaProject project)
		{
			logger.LogInformation(StringTable.Get(10329) + itemsType.ToString() + StringTable.Get(10432));
			if (itemsType == RequestedItemsType.Substructure)
			{
				IEnumerable<BIMItemId> selectedMembers;
				if (selection == null)
				{
					selectedMembers = null;
				}
				else
				{
					selectedMembers = selection.Where(bimItem => bimItem.Type == BIMItemType.Member);
				}

				bool hasMembers;
				if (selectedMembers == null)
				{
					hasMembers = false;
				}
				else
				{
					hasMembers = selectedMembers.Any();
				}

				if (hasMembers)
				{
					// The loop stops at the original count, so ids appended during it are not
					// expanded again; for a selection of member 5 whose design member holds 5, 6
					// and 7, ids 6 and 7 are appended and count 1 differs from 3.
					int count = selection.Count;
					IContainerStorage storage = project.ServiceInputParam.StructuralModel.ContainerStorage;
					IContainer<IMember1D> members = storage.GetContainer<IMember1D>();
					IContainer<IDesignMember> designMembers = storage.GetContainer<IDesignMember>();
					for (int index = 0; index < count; index++)
					{
						if (selection[index].Type == BIMItemType.Member)
						{
							if (members.TryGetValue(selection[index].Id, out IMember1D member))
							{
								IDesignMember designMember = designMembers.FirstOrDefault(candidate => candidate.Members.OfType<IMember1D>().Any(m => m.Id == member.Id));
								if (designMember != null)
								{
									IEnumerable<int> missingIds = designMember.Members.OfType<IMember1D>()
										.Select(m => m.Id)
										.Where(id => !selection.Any(bimItem => bimItem.Type == BIMItemType.Member && bimItem.Id == id));
									selection.AddRange(missingIds.Select(id => CreateMemberItemId(id)));
								}
							}
						}
					}

					if (count != selection.Count)
					{
						List<BIMItemsGroup> groups = new List<BIMItemsGroup>();
						BIMItemsGroup group = new BIMItemsGroup();
						group.Type = itemsType;
						group.Items = selection;
						groups.Add(group);
						return groups;
					}
				}
			}

			logger.LogInformation(StringTable.Get(10435));
			return null;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static List<BIMItemId> GetBimItemIds(SelectedItem item, IContainerStorage storage)
		{
			List<BIMItemId> result = new List<BIMItemId>();
			if (item != null)
			{
				switch (item.ItemType)
				{
				case SelectedItemType.Connection:
					if (!storage.GetContainer<IConnectionPoint>().TryGetValue(item.Id, out IConnectionPoint point))
					{
						return result;
					}

					BIMItemId nodeId = new BIMItemId();
					IModelItem reference = point.Reference as IModelItem;
					// A point whose Reference is a model item is sent as that item's id; otherwise
					// the point's own id is used.
					nodeId.Id = reference != null ? reference.Id : point.Id;
					nodeId.Type = BIMItemType.Node;
					result.Add(nodeId);
					// OfType drops null model items, so GetMemberItemIds is never reached with
					// null from here.
					result.AddRange(point.ConnectedMembers.Select(connected => connected.ModelItem).OfType<IDesignMember>().SelectMany(GetMemberItemIds));

					return result;
				case SelectedItemType.Substructure:
					// A substructure with no design members, or a null first one, yields an empty
					// selection.
					if (!storage.GetContainer<ISubStructure>().TryGetValue(item.Id, out ISubStructure subStructure) || subStructure.Definition.DesignMembers.FirstOrDefault() == null)
					{
						return result;
					}

					// Distinct removes member ids shared by several design members of the
					// substructure.
					result.AddRange(subStructure.Definition.DesignMembers.SelectMany(GetMemberIds).Distinct().Select(id => new BIMItemId { Id = id, Type = BIMItemType.Member }));

					return result;
				case SelectedItemType.None:
					return null;
				default:
					return result;
				}
			}

			// Every connection point becomes a node id, using the same reference-or-own-id rule as
			// the Connection case.
			result.AddRange(storage.GetContainer<IConnectionPoint>().Select(point =>
			{
				BIMItemId nodeId = new BIMItemId();
				IModelItem reference = point.Reference as IModelItem;
				nodeId.Id = reference == null ? point.Id : reference.Id;
				nodeId.Type = BIMItemType.Node;
				return nodeId;
			}));

			// Distinct applies only to the member ids across all substructures; node ids are not
			// deduplicated.
			result.AddRange(storage.GetContainer<ISubStructure>()
				.SelectMany(subStructure => subStructure.Definition.DesignMembers)
				.SelectMany(GetMemberIds)
				.Distinct()
				.Select(id => new BIMItemId { Id = id, Type = BIMItemType.Member }));

			return result;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static SelectedItem SelectInitialItem(RequestedItemsType? itemsType, ModelBIM model, IContainerStorage storage)
		{
			if (itemsType == RequestedItemsType.Connections)
			{
				BIMItemId node = model.Items.Find(bimItem => bimItem.Type == BIMItemType.Node);
				if (node != null)
				{
					return new SelectedItem(node.Id, SelectedItemType.Connection, "");
				}
			}
			else
			{
				if (itemsType == RequestedItemsType.Substructure)
				{
					BIMItemId member = model.Items.Find(bimItem => bimItem.Type == BIMItemType.Member);
					if (member != null)
					{
						if (storage.TryGetContainer<ISubStructure>(out IContainer<ISubStructure> subStructures))
						{
							ISubStructure subStructure = subStructures.FirstOrDefault(candidate => candidate.Definition.DesignMembers
								.Any(designMember => designMember.DesignMember.Members.OfType<IMember1D>().Any(m => m.Id == member.Id)));
							if (subStructure != null)
							{
								return new SelectedItem(subStructure.Id, SelectedItemType.Substructure, "");
							}
						}
					}
				}
			}

			return SelectedItem.None;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Runs on the continuation of the host's selection task. The flag is released and the
		/// pending request taken and cleared in one lock, so a Select arriving just after this
		/// starts a fresh selection instead of being parked.
		/// </summary>
		private void OnSelectionFinished(SelectedItem item)
		{
			logger.LogDebug(StringTable.Get(18857));
			SelectedItem nextItem = null;
			IContainerStorage nextStorage = null;
			lock (selectLock)
			{
				isSelecting = false;
				nextItem = pendingItem;
				nextStorage = pendingStorage;
				pendingItem = null;
				pendingStorage = null;
			}

			// A pending request equal to the finished item in type and id is dropped: selecting A,
			// then requesting B and then A before A finishes, leaves A pending, and nothing is
			// selected again.
			if (nextItem != null && (item == null || item.ItemType != nextItem.ItemType || item.Id != nextItem.Id))
			{
				Select(nextItem, nextStorage);
			}
		}

		private BIMItemsGroup CreateItemsGroup(SelectedItem selected, IServiceInputParam serviceInputParam)
		{
			BIMItemsGroup group = new BIMItemsGroup();
			group.Id = selected.Id;
			// Passing true for non-CAD hosts matches the bulk flag Import forces for them.
			group.Type = selected.ItemType.ToRequestedItemsType(!IsCad());
			// Items is null for an item of type None, as GetBimItemIds returns.
			group.Items = GetBimItemIds(selected, serviceInputParam.StructuralModel.ContainerStorage);
			return group;
		}

		private BIMItemId CreateMemberItemId(int id)
		{
			// Logs each id that GetSubstructureGroups adds to the selection.
			logger.LogInformation(string.Format(StringTable.Get(18924), id));
			BIMItemId memberId = new BIMItemId();
			memberId.Id = id;
			memberId.Type = BIMItemType.Member;
			return memberId;
		}

		/// <summary>
		/// GetMemberItemIds returns null for a null design member, and SelectMany throws on a null
		/// sequence, so its callers must not pass null entries; GetMemberIds gives no ids for one.
		/// </summary>
		private static IEnumerable<BIMItemId> GetMemberItemIds(IDesignMember designMember)
		{
			if (designMember == null)
			{
				return null;
			}

			return designMember.Members.OfType<IMember1D>().Select(member => new BIMItemId { Id = member.Id, Type = BIMItemType.Member });
		}

		private static IEnumerable<int> GetMemberIds(IDesignMemberInSubStructure designMember)
		{
			// An empty sequence for null lets SelectMany chains over design members continue.
			if (designMember == null)
			{
				return Enumerable.Empty<int>();
			}

			return designMember.DesignMember.Members.OfType<IMember1D>().Select(member => member.Id);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string ValidateSelection(List<BIMItemId> selection, RequestedItemsType itemsType)
		{
			logger.LogDebug(StringTable.Get(10520));
			if (selection == null)
			{
				return null;
			}

			if (selection.Count == 0)
			{
				return BimMessages.NothingSelected;
			}

			if (itemsType == RequestedItemsType.Connections)
			{
				if (!selection.Any(bimItem => bimItem.Type == BIMItemType.Node))
				{
					return BimMessages.NoNodeSelected;
				}
			}
			else if (itemsType == RequestedItemsType.Substructure)
			{
				if (!selection.Any(bimItem => bimItem.Type == BIMItemType.Member))
				{
					return BimMessages.NoMemberSelected;
				}
			}

			return null;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void GenerateModel(RequestedItemsType itemsType, IIdeaProject project, ModelBIM model, bool generatorAvailable)
		{
			string projectFile;
			if (project == null)
			{
				projectFile = null;
			}
			else
			{
				ProjectLocationInfo locationInfo = project.LocationInfo;
				if (locationInfo == null)
				{
					projectFile = null;
				}
				else
				{
					projectFile = locationInfo.ProjectFileName;
				}
			}

			logger.LogDebug(string.Format(StringTable.Get(10674), itemsType, projectFile));
			// The storage's integrity check runs on every call, before the generator is resolved.
			project.ServiceInputParam.StructuralModel.ContainerStorage.Integrity.Check(project.ServiceInputParam.StructuralModel.ContainerStorage);
			IDEAOpenFormatModelGenerator generator = ContainerLocator.Container.Resolve<IDEAOpenFormatModelGenerator>();
			// Generation runs only when the host model has 1D members; with none, the project's
			// structural model is left as it is.
			if (model.Model.Member1D.Count > 0)
			{
				IServiceInputParam serviceInputParam = project.ServiceInputParam;
				bool generated = generator.Generate(model.Model, model.Results, ref serviceInputParam);
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void ImportItems(RequestedItemsType itemsType, IIdeaProject project, ModelBIM model, bool generatorAvailable, string connectionName = null)
		{
			try
			{
				logger.LogDebug(StringTable.Get(10828));
				IDEAOpenFormatModelGenerator generator = ContainerLocator.Container.Resolve<IDEAOpenFormatModelGenerator>();
				if (pluginClient.Service.IsCAD())
				{
					logger.LogDebug(StringTable.Get(10909));
					// For CAD hosts the first item takes the id of the model's first connection
					// point before connection points are created.
					model.Items[0].Id = model.Model.ConnectionPoint[0].Id;
				}

				IList<IConnectionPoint> points = generator.CreateConnectionPoints(model.Items, project.ServiceInputParam);
				string applicationName = pluginClient.Service.GetApplicationName();
				logger.LogDebug(StringTable.Get(10974) + applicationName);
				if (applicationName.Equals(StringTable.Get(9766)) || applicationName.Equals(StringTable.Get(9775)))
				{
					// Self-hosted applications replace the created points with every connection
					// point in storage, so all later per-point steps cover the whole project.
					points = project.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>().Items.Values.ToList();
				}

				if (pluginClient.Service.IsCAD())
				{
					logger.LogDebug(StringTable.Get(10995));
					for (int index = 0; index < model.Model.ConnectionPoint.Count; index++)
					{
						IConnectionPoint point = project.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>().Find(model.Model.ConnectionPoint[index].Id);
						point.SetModified(true);
						if (!string.IsNullOrEmpty(connectionName))
						{
							point.Name = connectionName;
						}

						logger.LogDebug(string.Format(StringTable.Get(11020), point.Name, point.Id));
						// The file goes in the connections folder with a name formatted from the
						// point id, and ConnectionFile stores a prefix plus the path relative to
						// the project folder, which CheckConnectionFiles later joins back onto
						// that folder.
						string connectionFile = Path.Combine(project.LocationInfo.ConnectionsFolder, string.Format(StringTable.Get(11117), point.Id) + StringTable.Get(11134));
						point.ConnectionFile = StringTable.Get(11151) + FileHelper.MakeRelativePath(project.LocationInfo.ProjectFolder, connectionFile);
						logger.LogDebug(StringTable.Get(11156) + point.ConnectionFile + StringTable.Get(11247) + connectionFile);
						List<CalcCaseData> calcCases = null;
						BeamDefinition[] beams = null;
						string appTempDir = ConnectionSrvSingleton.AppTempDir;
						bool isTempDirEmpty;
						// Local library storage is initialised only when AppTempDir has zero
						// length; a null AppTempDir skips it.
						if (appTempDir == null)
						{
							isTempDirEmpty = false;
						}
						else
						{
							isTempDirEmpty = appTempDir.Length == 0;
						}

						if (isTempDirEmpty)
						{
							MprlStorage.Initialize(project.LocationInfo.LibraryFolder, ApplicationFolders.TempFolder, StorageType.Local, false);
							ConnectionSrvSingleton.IsSelfHosted = true;
						}

						// Load effects and beams are read before Create overwrites the file, so
						// they can be written back into the new file.
						if (File.Exists(connectionFile))
						{
							using (ConnectionSrv connectionService = new ConnectionSrv())
							{
								connectionService.OpenProject(connectionFile, 0);
								calcCases = connectionService.GetLoadEffects(Guid.Empty);
								beams = connectionService.GetBeams();
							}
						}

						ConnectionFileGenerator.Instance.Create(model.Model, model.Results, connectionFile, index, project.Repository, pluginClient.Service.GetApplicationName());
						if (calcCases != null || beams != null)
						{
							if (File.Exists(connectionFile))
							{
								using (ConnectionSrv connectionService = new ConnectionSrv())
								{
									connectionService.OpenProject(connectionFile, 0);
									// Saved load effects are restored only when the model has no
									// member results: Results null, ResultOnMembers null or empty,
									// or a first entry with null Loading and no members. One entry
									// with null Loading and an empty Members list therefore still
									// counts as no results.
									if (model.Results == null || (model.Results.ResultOnMembers == null || (model.Results.ResultOnMembers.Count == 0 || model.Results.ResultOnMembers.Count > 0 && model.Results.ResultOnMembers[0].Loading == null && model.Results.ResultOnMembers[0].Members.Count == 0)))
									{
										if (calcCases != null)
										{
											logger.LogDebug(StringTable.Get(11280));
											connectionService.UpdateLoadEffects(calcCases, true, null);
											logger.LogDebug(StringTable.Get(11327));
										}
									}

									// Saved beams are restored whenever they were read, whatever
									// the results are.
									if (beams != null)
									{
										logger.LogDebug(StringTable.Get(11376));
										connectionService.UpdateBeams(beams);
										logger.LogDebug(StringTable.Get(11413));
									}

									connectionService.SaveProject(connectionFile);
									logger.LogDebug(StringTable.Get(11452) + connectionFile);
								}
							}
						}
					}
				}
				else
				{
					logger.LogDebug(StringTable.Get(11511));
					List<System.Type> materialTypes = new List<System.Type>();
					materialTypes.Add(typeof(IMatConcrete));
					foreach (IConnectionPoint point in points)
					{
						// Existing points that use no concrete material are skipped; new points
						// always get the template.
						if (!point.IsNew && !ConnectionTemplates.UsesMaterials(materialTypes, point))
						{
							continue;
						}

						point.SetModified(true);
						ConnectionTemplates.Apply(project, point, null);
						logger.LogDebug(StringTable.Get(11538) + point.ConnectionFile + StringTable.Get(11577));
					}
				}

				if (itemsType == RequestedItemsType.Substructure)
				{
					ISubStructure subStructure = generator.CreateSubStructure(model.Items, project.ServiceInputParam);
					logger.LogDebug(string.Concat(new string[] { StringTable.Get(11614), subStructure?.Name, StringTable.Get(11247), project.Name, StringTable.Get(10432) }));
					if (subStructure != null)
					{
						if (subStructure.IsValid)
						{
							logger.LogDebug(StringTable.Get(11699) + subStructure.Name + StringTable.Get(11728));
							string subStructureFile = project.LocationInfo.GetSubStructureFile(subStructure.Id);
							SubStructureHelper.Prepare(project.ServiceInputParam, subStructure);
							SubStructureHelper.Export(project.ServiceInputParam, subStructure.Definition, subStructure.Results, subStructureFile);
							logger.LogDebug(StringTable.Get(11755) + subStructure.Name + StringTable.Get(10432));
						}
					}
				}

				// Geometry is refreshed before the project is saved, so the saved file includes
				// the imported items.
				project.ServiceInputParam.StructuralModel.RefreshGeometry();
				ProjectSaver.Save(project.ServiceInputParam, true, StringTable.Get(11919));
				logger.LogDebug(StringTable.Get(11942) + project.Name);
				if (pluginClient.Service.IsCAD())
				{
					if (model.Items != null)
					{
						if (project.ServiceInputParam.StructuralModel.ContainerStorage.TryGetContainer<IConnectionPoint>(out IContainer<IConnectionPoint> connectionPoints))
						{
							IConnectionModule connectionModule = moduleService.GetModule(StringTable.Get(4152)) as IConnectionModule;
							// For CAD hosts only the Node items of this model that exist in
							// storage get their connection updated.
							foreach (BIMItemId bimItem in model.Items.Where(candidate => candidate.Type == BIMItemType.Node))
							{
								if (connectionPoints.TryGetValue(bimItem.Id, out IConnectionPoint point))
								{
									connectionModule.UpdateConnection(point);
									logger.LogDebug(StringTable.Get(12025) + point.ConnectionFile + StringTable.Get(10432));
								}
							}
						}

						if (project.ServiceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ISubStructure>(out IContainer<ISubStructure> subStructures))
						{
							IMemberModule memberModule = moduleService.GetModule(StringTable.Get(8203)) as IMemberModule;
							// Substructures are keyed by their own ids, so each is matched through the
							// members of its design members.
							foreach (ISubStructure subStructure in subStructures.Where(candidate => candidate.Definition.DesignMembers.SelectMany(GetMemberIds)
								.Any(id => model.Items.Any(bimItem => bimItem.Type == BIMItemType.Member && bimItem.Id == id))))
							{
								memberModule.UpdateMember(subStructure);
								logger.LogDebug(StringTable.Get(12086) + subStructure.Name + StringTable.Get(10432));
							}
						}
					}
				}
				else
				{
					// For non-CAD hosts every created point, or every stored point when
					// self-hosted, is updated, and so is every substructure in storage.
					if (points != null)
					{
						if (project.ServiceInputParam.StructuralModel.ContainerStorage.TryGetContainer<IConnectionPoint>(out IContainer<IConnectionPoint> connectionPoints))
						{
							IConnectionModule connectionModule = moduleService.GetModule(StringTable.Get(4152)) as IConnectionModule;
							foreach (IConnectionPoint point in points)
							{
								connectionModule.UpdateConnection(point);
								logger.LogDebug(StringTable.Get(12025) + point.ConnectionFile + StringTable.Get(10432));
							}
						}
					}

					if (project.ServiceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ISubStructure>(out IContainer<ISubStructure> subStructures))
					{
						IMemberModule memberModule = moduleService.GetModule(StringTable.Get(8203)) as IMemberModule;
						foreach (KeyValuePair<int, ISubStructure> entry in subStructures.Items)
						{
							memberModule.UpdateMember(entry.Value);
							logger.LogDebug(StringTable.Get(12086) + entry.Value.Name + StringTable.Get(10432));
						}
					}
				}

				logger.LogDebug(StringTable.Get(12151));
			}
			catch (Exception ex)
			{
				logger.LogWarning(StringTable.Get(12254), ex);
				throw;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private (ContainerStorageImmutable Container, SelectedItem InitialItem, OpenMessages OpenMessages) ImportSelection(RequestedItemsType itemsType, IIdeaProject project)
		{
			logger.LogDebug(StringTable.Get(12359));
			try
			{
				IApplicationBIM application = pluginClient?.Service;
				if (application == null)
				{
					logger.LogWarning(StringTable.Get(12410));
					return default;
				}

				logger.LogDebug(StringTable.Get(12479));
				List<BIMItemId> selection = pluginClient.Service.GetActiveSelection();
				if (selection != null)
				{
					logger.LogInformation(string.Format(StringTable.Get(12528), selection.Count));
				}
				else
				{
					logger.LogInformation(StringTable.Get(12585));
				}

				logger.LogDebug(StringTable.Get(12632));
				string validationError = ValidateSelection(selection, itemsType);
				if (validationError != null)
				{
					logger.LogWarning(StringTable.Get(12687) + validationError + StringTable.Get(12750));
					dialogService.ShowMessage(validationError, null, null);
					logger.LogInformation(StringTable.Get(12755));
					return default;
				}

				logger.LogDebug(StringTable.Get(12828));
				List<BIMItemsGroup> groups = GetSubstructureGroups(selection, itemsType, project);
				if (pluginClient.Service.IsCAD())
				{
					logger.LogDebug(StringTable.Get(12881));
					// The task is not awaited; for CAD hosts the host selection is cleared in the
					// background while the import continues.
					pluginClient.Service.SelectAsync(null);
				}
				else
				{
					logger.LogDebug(StringTable.Get(12960));
				}

				AnalysisModel.IAnalysisModel analysisModel;
				if (project == null)
				{
					analysisModel = null;
				}
				else
				{
					IServiceInputParam serviceInputParam = project.ServiceInputParam;
					if (serviceInputParam == null)
					{
						analysisModel = null;
					}
					else
					{
						analysisModel = serviceInputParam.AnalysisModel;
					}
				}

				if (analysisModel != null)
				{
					logger.LogInformation(StringTable.Get(13003));
					// Any existing analysis model is disposed and detached before the new model is
					// imported.
					project.ServiceInputParam.AnalysisModel.Dispose();
					project.ServiceInputParam.AnalysisModel = null;
				}

				string applicationName = pluginClient.Service.GetApplicationName();
				logger.LogDebug(StringTable.Get(13054) + applicationName + StringTable.Get(12750));
				bool isSelfHosted = false;
				ModelBIM model = null;
				if (applicationName.Equals(StringTable.Get(9766)) || applicationName.Equals(StringTable.Get(9775)))
				{
					logger.LogInformation(StringTable.Get(13095) + applicationName + StringTable.Get(12750));
					isSelfHosted = true;
				}

				try
				{
					if (isSelfHosted)
					{
						logger.LogDebug(StringTable.Get(13148));
						project.Repository.SuspendUpdates();
					}

					if (groups != null)
					{
						logger.LogDebug(string.Format(StringTable.Get(13211), groups.Count));
						string modelXml = pluginClient.Service.GetModelForSelectionXML(project.ProjectInfo.CountryCode, groups);
						// Only the first model parsed from the group XML is used.
						model = BimModelXml.ReadModels(modelXml).FirstOrDefault();
					}
					else
					{
						logger.LogDebug(string.Format(StringTable.Get(13306), itemsType));
						string modelXml = pluginClient.Service.GetActiveSelectionModelXML(project.ProjectInfo.CountryCode, itemsType);
						model = BimModelXml.ReadModel(modelXml);
					}
				}
				finally
				{
					if (isSelfHosted)
					{
						logger.LogDebug(StringTable.Get(13381));
						project.Repository.ResumeUpdates(false);
					}
				}

				if (!isSelfHosted)
				{
					logger.LogDebug(StringTable.Get(13444));
					if (model == null)
					{
						logger.LogWarning(StringTable.Get(13483));
						return default;
					}

					// A model with no items throws its first error message if it has one, and
					// otherwise returns the default tuple.
					if (model.Items == null || model.Items.Count == 0)
					{
						if (model.Messages != null && model.Messages.Errors.Count > 0)
						{
							string errorText = StringTable.Get(13538) + model.Messages.Errors[0].Message + StringTable.Get(12750);
							logger.LogWarning(errorText);
							throw new Exception(errorText);
						}

						logger.LogDebug(StringTable.Get(13567));
						return default;
					}
				}

				if (model == null)
				{
					logger.LogWarning(StringTable.Get(13483));
					return default;
				}

				// The item and message checks above apply only to other hosts.
				if (model.Model == null || model.Model.Member1D.Count == 0)
				{
					// Libraries are updated before generation only when the model has no 1D
					// members, since GenerateModel then leaves the structural model unchanged.
					logger.LogDebug(StringTable.Get(13638));
					project.ServiceInputParam.StructuralModel.UpdateLibraries(mprlManager);
				}

				logger.LogDebug(StringTable.Get(13677));
				project.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.ReadWrite);
				try
				{
					logger.LogDebug(StringTable.Get(13754));
					GenerateModel(itemsType, project, model, true);
					logger.LogDebug(StringTable.Get(13817));
					ImportItems(itemsType, project, model, true, null);
					logger.LogDebug(StringTable.Get(13898));
					project.ServiceInputParam.StructuralModel.Dependencies.Update();
					logger.LogDebug(StringTable.Get(13933));
					project.ServiceInputParam.StructuralModel.Validate();
				}
				finally
				{
					logger.LogDebug(StringTable.Get(13972));
					project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
				}

				logger.LogDebug(StringTable.Get(10062));
				project.Refresh();
				logger.LogDebug(StringTable.Get(14045));
				ContainerStorageImmutable container;
				project.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.ReadOnly);
				try
				{
					logger.LogDebug(StringTable.Get(14124));
					container = project.ServiceInputParam.StructuralModel.ContainerStorage.ToImmutable();
				}
				finally
				{
					logger.LogDebug(StringTable.Get(14179));
					project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
				}

				logger.LogDebug(StringTable.Get(14254));
				// The immutable container is cast back to storage only to look up substructures
				// for the initial item.
				SelectedItem initialItem = SelectInitialItem(itemsType, model, (IContainerStorage)container);
				logger.LogDebug(StringTable.Get(14299));
				if (CheckConnectionFiles(project, container.GetContainer<IConnectionPoint>()))
				{
					logger.LogDebug(StringTable.Get(14332));
				}
				else
				{
					logger.LogDebug(StringTable.Get(14379));
				}

				// Returns the model's own messages, unmerged, unlike Synchronize.
				return (container, initialItem, model.Messages);
			}
			catch (Exception ex)
			{
				logger.LogError(StringTable.Get(14434), ex);
				throw;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private bool CheckConnectionFiles(IIdeaProject project, IEnumerable<IConnectionPoint> points)
		{
			string projectFolder = project.LocationInfo.ProjectFolder;
			if (points.Any(point => !File.Exists(Path.Combine(projectFolder, point.ConnectionFile))))
			{
				string missingFiles = string.Join(StringTable.Get(916), points
					.Where(point => !File.Exists(Path.Combine(projectFolder, point.ConnectionFile)))
					.Select(point => point.Name + StringTable.Get(18918) + point.ConnectionFile + StringTable.Get(18921)));
				logger.LogError(StringTable.Get(14501) + missingFiles);

				return false;
			}

			return true;
		}
		#endregion
	}
}

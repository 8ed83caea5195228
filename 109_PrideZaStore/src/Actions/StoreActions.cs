/*
 * Defines Redux actions that carry settings, drawing setups, storage snapshots and changed
 * connection ids to the store. The settings and setup actions only hold the value they were built
 * with. The import and synchronize actions do their work while being constructed: they call the
 * BIM service and copy the resulting storage and messages. Only when a storage came back do they
 * save the project and refresh its temporary library file through the project service. IsValid
 * tells a reducer whether Storage can be used, and the result-class actions compute their new
 * storage in the constructor from the current one via the structural model service.
 */
using JetBrains.Annotations;
using Redux;

using System;
using System.Collections.Generic;
using System.Linq;

using CI.ProjectData;
using SyneLin;
using PrideZa.Store.Services;
using PrideZa.Store.Presentation;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Structure;
using System.Collections.Immutable;
using GALVENO.StructModel.Loading;
using PrideZa.Store.Model;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Redux action to set settings for current project.
	/// </summary>
	public sealed class SetAppSettingsActions : IAction
	{
		/// <summary>
		/// Null is allowed, as the annotation marks, and is then carried to the reducer unchanged.
		/// </summary>
		public SetAppSettingsActions([CanBeNull]IAppSettings settings)
		{
			AppSettings = settings;
		}

		public IAppSettings AppSettings { get; }
	}

    public class SetResultsDrawingSetupAction : IAction
    {
        public SetResultsDrawingSetupAction(ResultsDrawingSetup resultsDrawingSetup)
        {
            ResultsDrawingSetup = resultsDrawingSetup;
        }

        public ResultsDrawingSetup ResultsDrawingSetup { get; }
    }

    public class SetDrawingSetupAction : IAction
    {
        public SetDrawingSetupAction(DrawingSetup drawingSetup)
        {
            DrawingSetup = drawingSetup;
        }

        public DrawingSetup DrawingSetup { get; }
    }

    public class SetProjectSettingsAction : IAction
    {
        public SetProjectSettingsAction([CanBeNull] ProjectSettingsCBT projectSettings)
        {
            ProjectSettingsCBT = projectSettings;
        }

        public ProjectSettingsCBT ProjectSettingsCBT { get; }
    }

    /// <summary>
    /// Base for actions that deliver a new storage snapshot. IsValid starts false and the
    /// subclasses here set it true only after obtaining a non-null storage, so whenever IsValid is
    /// false their Storage is null.
    /// </summary>
    public class BimAction : IAction
	{
        public bool IsValid { get; protected set; } = false;

		public ContainerStorageImmutable Storage
		{
            get;
            protected set;
        }

		public OpenMessages Messages { get; protected set; }

		/// <summary>
		/// Returns an empty string unless a subclass overrides it, as SynchronizeAction does to
		/// list item ids.
		/// </summary>
		public override string ToString()
		{
			return String.Empty;
		}

        /// <summary>
        /// Unlike the other properties it has a public setter; ImportActionBase fills it from the
        /// import result.
        /// </summary>
        public string ValidationMessage { get; set; }
	}

	/// <summary>
	/// Redux action to import BIM item from CBT cache.
	/// </summary>
	public abstract class ImportActionBase : BimAction
	{
		public ImmutableList<States.SelectedItem> ImportedItems
		{
			get;
			protected set;
		}


        /// <summary>
        /// The import result already exists when this body runs, because it is produced as an
        /// argument of the derived constructor's base call.
        /// </summary>
        protected ImportActionBase(IProjectService projectService, IIdeaProject project, States.BimImportResult bimImportResult) 
		{
            // Messages and the validation text are copied before the storage test so that a failed
            // import still reports why it failed.
            Messages = bimImportResult.Messages;
            ValidationMessage = bimImportResult.ValidateMessage;
            // A missing storage ends construction early: Storage and ImportedItems stay null and
            // the project is neither saved nor its temporary library file updated.
            if (bimImportResult.Storage == null)
            {
                IsValid = false;
                return;
            }
            
            IsValid = true;
            Storage = bimImportResult.Storage;
            ImportedItems = bimImportResult.ImportedItems;
            project.Save();
            projectService.UpdateTempLibEntReposFile(project);
        }
	}

	/// <summary>
	/// Redux action to import BIM item from CBT cache.
	/// </summary>
	public sealed class ImportAction : ImportActionBase
	{
		/// <summary>
		/// bimService.Import runs while the base-constructor arguments are evaluated, so the import
		/// happens when the action is created, not when it is dispatched.
		/// </summary>
		public ImportAction(IBimService bimService, IProjectService projectService, IIdeaProject project, States.SelectedItemType type, bool bulkSelection)
			: base(projectService, project, bimService.Import(project, type, bulkSelection))
			

		{
		}
	}

    /// <summary>
    /// Redux action to import BIM items from a file.
    /// </summary>
    public sealed class ImportFromFileAction: ImportActionBase
    {
		public ImportFromFileAction(IBimService bimService, IProjectService projectService, IIdeaProject project, string filePath, ImportType type)
			: base(projectService, project, bimService.ImportFromFile(project, filePath, type))
        {
		}
    }

	/// <summary>
	/// Redux action to sync project. If items == null the action will recalculate all objects.
	/// </summary>
	public class SynchronizeAction : BimAction
	{
        private readonly IEnumerable<States.SelectedItem> items;

		public SynchronizeAction(IBimService service, IProjectService projectService, IIdeaProject project, IEnumerable<States.SelectedItem> items  )
		{
            // items may be null and is passed to the service unchanged.
            var res = service.Synchronize(project, items);
            // The null-conditional test covers both a null result and a result without storage; in
            // either case Messages also stays unset.
            if (res?.Storage == null)
			{
                IsValid = false;
                return;
			}
            
            IsValid = true;
            Storage = res.Storage;
            Messages = res.Messages;
            // call save after project.Storage == null test to let the project standard message browser to work
            project.Save();
            projectService.UpdateTempLibEntReposFile(project);
            // items is stored only on the success path, so ToString of an action that failed
            // returns "all".
            this.items = items;
		}

		/// <summary>
		/// Returns the ids of the synchronized items, or "all" when every item was synchronized
		/// </summary>
		public override string ToString()
		{
			// For items with Ids 3 and 7 this returns "3,7".
			if (items != null)
				return string.Join(",", items.Select(i => i.Id));
			return "all";
		}
	}

	

	/// <summary>
	/// Redux action to notify that a connection has changed.
	/// </summary>
	public sealed class ConnectionChangedAction : IAction
	{

		public ConnectionChangedAction(int connectionId)
		{
			// The list starts with the one changed id; its public setter lets a handler replace it
			// with another list.
			this.ChangedConnections = new List<int>();
			this.ChangedConnections.Add(connectionId);
        }

		public List<int> ChangedConnections { get; set; }
	}


	public sealed class AddResultClassToConnectionPointAction : SetStorageAction
	{
		public AddResultClassToConnectionPointAction(
			IStructuralModelService service, ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			// The service derives the new storage from currentStorage and the connection point;
			// the action keeps only the returned storage.
			this.Storage = service.AddResultClassToConnectionPoint(currentStorage, connectionPoint, resultClass);
		}
	}

	public sealed class RemoveResultClassFromConnectionPointAction : SetStorageAction
	{
		public RemoveResultClassFromConnectionPointAction(
			IStructuralModelService service, ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			// Same pattern as the add action, with the service removing the result class instead.
			this.Storage = service.RemoveResultClassFromConnectionPoint(currentStorage, connectionPoint, resultClass);
		}
	}

	public sealed class SetResultClassToConnectionPointAction : SetStorageAction
	{
		public SetResultClassToConnectionPointAction(
			IStructuralModelService service, ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			// Same pattern again; the service call decides how the given result class is set on
			// the connection point.
			this.Storage = service.SetResultClassToConnectionPointAction(currentStorage, connectionPoint, resultClass);
        }
	}

}

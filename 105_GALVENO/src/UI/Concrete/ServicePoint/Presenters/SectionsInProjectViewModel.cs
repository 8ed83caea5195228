using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.Commands;
using GALVENO.Services.Concrete.ServicePoint;
using CI.DataModel;
using System.Collections.Specialized;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// View model for displaying list of design checks sections and for selecting one of them. 
/// </summary>
public class SectionsInProjectViewModel : System.Collections.ObjectModel.ObservableCollection<ISectionViewModel>, IDisposable
{
	/// <summary>
	/// Adds a new item to the sections list and to mapping
	/// </summary>
	/// <param name="item">Item section</param>
	private void AddNewSection(ISectionViewModel item)
	{
		// The list and sectionViewMap must stay in step; a duplicate section id makes the map Add
		// throw after the item is already in the list.
		Add(item);
		sectionViewMap.Add(item.Section.Id, item);
		// Only SectionViewModel raises selection events, so other ISectionViewModel items never
		// forward selection.
		if (item is SectionViewModel sectionViewModel)
		{
			sectionViewModel.SelectionChanged += OnSelectedSectionChanged;
		}
	}

	/// <summary>
	/// Clears all items
	/// - Implementation of services plugin support where project can be edited. 
	/// </summary>
	protected override void ClearItems()
	{
		// Detaches every view model before the base clears the list, so removed items stop raising
		// selection into this collection.
		foreach (var vm in sectionViewMap.Values.OfType<SectionViewModel>())
		{
			vm.Deintialization();
			vm.SelectionChanged -= OnSelectedSectionChanged;
		}

		base.ClearItems();
	}

	/// <summary>
	/// Selection changes
	/// </summary>
	/// <param name="sender">Sender</param>
	/// <param name="section">Section</param>
	private void OnSelectedSectionChanged(object sender, ISectionExtremeViewModel section)
	{
		// The event carries the stored selectedSection, not the section passed in, so listeners
		// see the current value of SelectedSection.
		SelectionChanged?.Invoke(this, selectedSection);
		OnPropertyChanged(new PropertyChangedEventArgs("SelectedSection"));
	}


	#region Selected Section

	/// <summary>
	/// An EventHandler delegate that is used to provide notification when a selection change
	/// </summary>
	public delegate void SelectionChangeEventHandler(object sender, ISectionViewModel section);
	/// <summary>
	/// A selection change notification
	/// </summary>
	public event SelectionChangeEventHandler SelectionChanged;
	private ISectionViewModel selectedSection;
	/// <summary>
	/// Gets or sets section that can be selected in list
	/// </summary>
	public ISectionViewModel SelectedSection
	{
		get { return selectedSection; }
		set
		{
			// Setting the same instance again raises neither SelectionChanged nor PropertyChanged.
			if (selectedSection == value)
				return;

			selectedSection = value;
			SelectionChangeEventHandler handler = SelectionChanged;
			if (handler != null)
				handler(this, selectedSection);
			OnPropertyChanged(new PropertyChangedEventArgs("SelectedSection"));
		}
	}
	#endregion
	private IEnumerable sections;
	/// <summary>
	/// Provides checker instances 
	/// </summary>
	public IEnumerable Sections
	{
		get { return sections; }
	}

	private GALVENO.Concrete.SingleCheckProject.SingleCheckProject project;
	/// <summary>
	/// Project
	/// </summary>
	public GALVENO.Concrete.SingleCheckProject.SingleCheckProject Project
	{
		get { return project; }
	}

	/// <summary>
	/// Creates instance of view model
	/// </summary>
	/// <param name="project">Single check project</param>
	/// <param name="mainViewModel">Main view model</param>
	public static SectionsInProjectViewModel CreateInstance(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, SingleCheckViewModel mainViewModel)
	{
		IDictionary<int, ISectionViewModel> newSectionMap = new Dictionary<int, ISectionViewModel>();
		// View models are collected into a map first so the base collection can be seeded with
		// them in the constructor.
		CreateSectionsViewModels(project.SectionProvider, project, (ISectionViewModel item) => newSectionMap.Add(item.Section.Id, item), mainViewModel);
		return new SectionsInProjectViewModel(project.SectionProvider, project, newSectionMap, mainViewModel);
	}

	private SectionsInProjectViewModel(ISectionProvider sectionProvider, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, IDictionary<int, ISectionViewModel> sectionsVM, SingleCheckViewModel mainViewModel) 
		: base(sectionsVM.Values)
	{
		// Held weakly so this list does not keep the main view model alive; Target can be null
		// later and is then passed on as null.
		this.mainViewModel = new WeakReference(mainViewModel);

		sections = sectionProvider;
		this.project = project;
		this.sectionViewMap = sectionsVM;

		// Subscribed here and removed in Dispose; without Dispose the provider keeps this instance
		// alive.
		sectionProvider.CollectionChanged += this.OnSectionCollectionChanged;
		foreach (var vm in sectionsVM.Values.OfType<SectionViewModel>())
		{
			vm.SelectionChanged += OnSelectedSectionChanged;
		}
	}

	/// <summary>
	/// Selects item with given checker instance
	/// </summary>
	/// <param name="id">Section id</param>
	public void SelectSection(int id)
	{
		// An unknown id leaves the current selection unchanged.
		if (!sectionViewMap.TryGetValue(id, out var selectedSectionVM))
			return;
		SelectedSection = selectedSectionVM;
	}

	#region IDisposable implementation
	/// <summary>
	/// Implementation of IDisposable
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}


	private IDictionary<int, ISectionViewModel> sectionViewMap;

	private bool disposed = false;
	/// <summary>
	/// Implementation of IDisposable
	/// </summary>
	/// <remarks>
	/// http://msdn.microsoft.com/en-us/library/system.idisposable(v=VS.100).aspx
	/// </remarks>
	private void Dispose(bool disposing)
	{
		// Repeated calls do nothing after the first.
		if (!disposed)
		{
			if (disposing)
			{
				// Dispose managed resources.
				((INotifyCollectionChanged)sections).CollectionChanged -= this.OnSectionCollectionChanged;
				// ClearItems runs before the map is cleared because it walks the map values to
				// unhook handlers.
				ClearItems();
				sectionViewMap.Clear();
				sectionViewMap = null;
				selectedSection = null;
				sections = null;
				project = null;
			}
			// Note disposing has been done.
			disposed = true;
		}
	}

	#endregion


	#region Updating results


	/// <summary>
	/// Invokes RefreshResults on selected section
	/// </summary>
	/// <param name="section">Corresponding model item</param>
	public void RefreshResults(ISingleCheckSection section)
	{
		// An extreme section is looked up by the id of the section it wraps, so both kinds refresh
		// the same row.
		if (section is ISectionExtremeBase extremeSection)	
		{
			ISingleCheckSection corresponding = extremeSection.Section;
			// The indexer throws for an id not in the map, and a non-SectionViewModel entry gives
			// null here.
			var svm = sectionViewMap[corresponding.Id] as SectionViewModel;
			svm.RefreshResults(section);
			// A null property name tells bindings that every property of the row changed.
			svm.NotifyPropertyChanged(null);
		}
		else
		{
			var svm = sectionViewMap[section.Id] as SectionViewModel;
			svm.RefreshResults(section);
			svm.NotifyPropertyChanged(null);
		}
	}

	/// <summary>
	/// Invokes RefreshResults on all checked sections
	/// </summary>
	/// <param name="sections">All section</param>
	public void RefreshResults(IEnumerable<ISingleCheckSection> sections)
	{
		// Column visibility is raised once after all rows are refreshed, not per section.
		foreach (var section in sections)
		{
			RefreshResults(section);
		}
		// Notify to show/hide columns

		OnPropertyChanged(new PropertyChangedEventArgs("ShowStatusColumn"));
		OnPropertyChanged(new PropertyChangedEventArgs("ShowCoefficientNN_2_1"));
		OnPropertyChanged(new PropertyChangedEventArgs("ShowFireResistancePosition"));


	}

	/// <summary>
	/// Creates sections view model for given project
	/// </summary>
	/// <param name="sections">Sections</param>
	/// <param name="project">Project</param>
	/// <param name="action">Action call with id and view model of section</param>
	/// <param name="mainViewModel">Main view model</param>
	private static void CreateSectionsViewModels(IEnumerable sections, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, Action<ISectionViewModel> action, SingleCheckViewModel mainViewModel)
	{
		// A copy is taken so the loop is not broken if the source changes while view models are
		// created.
		foreach (var section in sections.OfType<ISingleCheckSection>().ToList())
		{

			action(SectionViewModel.CreateInstance(section, project, mainViewModel));
		}
	}

	/// <summary>
	/// Handler for collection changed event. When list of sections is changed by checker.
	/// - Implementation of services plugin support where project can be edited. 
	/// </summary>
	private void OnSectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
	{
		if (sender is ISectionProvider)
		{
			if (args.Action == NotifyCollectionChangedAction.Add)
			{
				// New items are appended at the end of the list regardless of where they were
				// inserted in the provider.
				CreateSectionsViewModels(args.NewItems, Project, (ISectionViewModel item) => AddNewSection(item), this.mainViewModel.Target as SingleCheckViewModel);
			}
			else if (args.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (ISingleCheckSection old in args.OldItems)
				{
					if (sectionViewMap.TryGetValue(old.Id, out var vm))
					{
						(vm as SectionViewModel).Deintialization();
						(vm as SectionViewModel).SelectionChanged -= OnSelectedSectionChanged;
						base.Remove(vm);
						sectionViewMap.Remove(old.Id);
					}
				}
			}
			else
			{
				// Replace, Move and Reset all rebuild the whole list from the provider; the old
				// selection is not restored.
				ClearItems();
				sectionViewMap.Clear();
				CreateSectionsViewModels(this.Sections, Project, (ISectionViewModel item) => AddNewSection(item), this.mainViewModel.Target as SingleCheckViewModel);
			}
		}
	}

	#endregion
	private WeakReference mainViewModel;
}

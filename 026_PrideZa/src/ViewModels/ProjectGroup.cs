using System.Collections.ObjectModel;
using PrideZa.Store.States;

namespace PrideZa.ViewModels;

/// <summary>
/// Groups items of one kind; Name and Title share one backing value, so setting either changes
/// both. ProjectItems is never created here and stays null until assigned.
/// </summary>
public class ProjectGroup
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectGroup"/> class.
    /// </summary>
    public ProjectGroup()
    {
    }

    /// <summary>
    /// Gets or sets project items of the group.
    /// </summary>
    public ObservableCollection<ProjectItem> ProjectItems { get; set; }

    /// <summary>
    /// Gets or sets item type of the group.
    /// </summary>
    public SelectedItemType SelectedItemType { get; set; }

    /// <summary>
    /// Gets or sets title of the group.
    /// </summary>
    public string Title { get; set; }
    
    /// <summary>
    /// Gets or sets the group name
    /// </summary>
    public string Name { get => this.Title; set => this.Title = value; }
}

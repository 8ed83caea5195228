/*
 * Plain grouping of project items under a title; Name is an alias that reads and writes the same
 * Title value.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using PrideZa.Store.States;

namespace PrideZa.ViewModels
{
    public class ProjectGroup
    {
        public string Title { get; set; }
        public string Name { get => this.Title; set => this.Title = value; }

        public ObservableCollection<ProjectItem> ProjectItems { get; set; }

        public SelectedItemType SelectedItemType { get; set; }
    }
}

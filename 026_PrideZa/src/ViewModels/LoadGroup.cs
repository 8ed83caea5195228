/*
 * Named container of load items; Items stays null until a caller assigns it.
 */
using System.Collections.ObjectModel;

namespace PrideZa.ViewModels
{
    public sealed class LoadGroup
    {
        public LoadGroup()
        {
        }

        public ObservableCollection<LoadItemBase> Items { get; set; }
        public string Name { get; set; }
    }
}

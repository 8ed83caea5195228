using PrideZa.SettingsStore.BasicTypes;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree group with a button that opens a list to pick the value of a sub-item from (the factory's select action).
    /// </summary>
    public class ListSelectorItem : HierarchicalItem
    {
        public ListSelectorItem()
        {
        }

        /// <summary>Runs the tree factory's action on this item's group (its parent): the group the new or picked item goes into, told by its title.</summary>
        public ICommand Command { get; private set; }

        public void SetCommand(Action<IHierarchicalItem> action)
        {
            Command = new DelegateCommand(() => action(Parent));
        }
    }
}

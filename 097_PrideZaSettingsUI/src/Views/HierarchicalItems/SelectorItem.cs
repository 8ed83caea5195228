using PrideZa.SettingsStore.BasicTypes;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree group with a button that adds an item picked from a list (the factory's add action).
    /// </summary>
    public class SelectorItem : HierarchicalItem
    {
        public SelectorItem()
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

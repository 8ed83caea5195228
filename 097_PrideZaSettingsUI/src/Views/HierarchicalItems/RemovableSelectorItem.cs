using PrideZa.SettingsStore.BasicTypes;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree group that was picked from a list, with a button that removes it (the factory's remove action).
    /// </summary>
    public class RemovableSelectorItem : HierarchicalItem
    {
        public RemovableSelectorItem()
        {
        }

        public RemovableSelectorItem(string title, IHierarchicalItem parent, ObservableCollection<IHierarchicalItem> subItems, PropertyInfo propertyInfo, Action<IHierarchicalItem> command)
            : base(title, null, parent, subItems, propertyInfo)
        {
            SetCommand(command);
        }

        /// <summary>Runs the tree factory's action on this item.</summary>
        public ICommand Command { get; private set; }

        public void SetCommand(Action<IHierarchicalItem> action)
        {
            Command = new DelegateCommand(() => action(this));
        }
    }
}

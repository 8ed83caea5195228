using PrideZa.SettingsStore.BasicTypes;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item with a text input and a button that adds an item under it (the factory's add action).
    /// </summary>
    public class TextInputSelectorItem : HierarchicalItem
    {
        public TextInputSelectorItem()
        {
        }

        public TextInputSelectorItem(string title, object content, IHierarchicalItem parent, ObservableCollection<IHierarchicalItem> subItems, Action<IHierarchicalItem> command, PropertyInfo propertyInfo)
            : base(title, content, parent, subItems, propertyInfo)
        {
            SetCommand(command);
        }

        /// <summary>Runs the tree factory's action on this item's group (its parent): the group the new or picked item goes into, told by its title.</summary>
        public ICommand Command { get; private set; }

        public void SetCommand(Action<IHierarchicalItem> action)
        {
            Command = new DelegateCommand(() => action(Parent));
        }
    }
}

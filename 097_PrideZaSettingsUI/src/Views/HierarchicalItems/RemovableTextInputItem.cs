using PrideZa.SettingsStore.BasicTypes;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item with a text input and a button that removes it (the factory's remove action).
    /// </summary>
    public class RemovableTextInputItem : HierarchicalItem
    {
        public RemovableTextInputItem()
        {
        }

        public RemovableTextInputItem(string title, object content, IHierarchicalItem parent, ObservableCollection<IHierarchicalItem> subItems, Action<IHierarchicalItem> command, PropertyInfo propertyInfo)
            : base(title, content, parent, subItems, propertyInfo)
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

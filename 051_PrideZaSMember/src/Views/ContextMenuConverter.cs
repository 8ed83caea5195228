namespace PrideZa.SMember.Views;

using System;
using System.Globalization;
using System.Windows.Data;
using PrideZa.SMember.ViewModels;
using Telerik.Windows.Controls;

/// <summary>
/// Represents a IValueConverter returning particular Menu depending on BIM entity.
/// </summary>
public class ContextMenuConverter : IValueConverter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ContextMenuConverter"/> class.
    /// </summary>
    public ContextMenuConverter()
    {
    }

    /// <summary>
    /// Gets or sets the context menu for loads.
    /// </summary>
    public RadContextMenu LoadsMenu { get; set; }

    /// <summary>
    /// Gets or sets the context menu for operations.
    /// </summary>
    public RadContextMenu OperationsMenu { get; set; }

    /// <summary>
    /// Gets or sets the context menu for reinforcement.
    /// </summary>
    public RadContextMenu ReinforcementMenu { get; set; }

    /// <summary>
    /// Only HierarchicalItem values get a menu. Any other value, or an item whose type has no menu,
    /// yields null, so no context menu is shown.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not PrideZa.SMember.ViewModels.HierarchicalItem hi) return null;
        switch (hi.Type)
        {
            case PrideZa.SMember.ViewModels.HierarchicalItem.EntityType.Loads: return this.LoadsMenu;
            case PrideZa.SMember.ViewModels.HierarchicalItem.EntityType.Operations: return this.OperationsMenu;
            case PrideZa.SMember.ViewModels.HierarchicalItem.EntityType.Reinforcement: return this.ReinforcementMenu;
        }

        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The converter works one way only, and writing back throws.
        throw new NotSupportedException();
    }
}

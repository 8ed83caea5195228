/*
 * Base for entries in the load tree: only Name raises change notification through SetProperty,
 * while Description, Symbol, Parent and IsEdited are plain properties.
 */
using System.Runtime.CompilerServices;
using PrideZa.SettingsUI.ViewModels;

namespace PrideZa.ViewModels;

public abstract class LoadItemBase : ViewModelBase.BindableBase
{
    public string? Description { get; set; }

    public string? Symbol { get; set; }

    private string? name;

    public string? Name
    {
        get => name;
        set
        {
            this.SetProperty(ref name, value);
        }
    }

    public ResultClassItem? Parent { get; set; }
    public bool IsEdited { get; set; }
}

namespace PrideZa.Configurator.ViewModels
{
    /// <summary>
    /// Base of the items the design wizard shows (nodes and the members attached to them): each
    /// lists its own rows in the property grid and tells of its changed properties.
    /// </summary>
    public abstract class BIMBaseClass : PropertyGridViewModel
    {
    }
}

namespace SyneLin.Controls.PropertyGrid
{
    using System.Collections.Generic;

    /// <summary>
    /// A view model that a <see cref="PropertyGrid"/> shows: the rows it lists and a way to
    /// rebuild them after its data changed.
    /// </summary>
    public interface IPGViewModel
    {
        IEnumerable<IPropertyGridItem> PropertyCollection { get; }

        void Refresh();
    }
}

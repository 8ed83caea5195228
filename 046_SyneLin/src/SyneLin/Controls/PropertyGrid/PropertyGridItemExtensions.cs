namespace SyneLin.Controls.PropertyGrid
{
    /// <summary>
    /// A grid row's members under the names that 026's property grid view models and editors use.
    /// </summary>
    public static class PropertyGridItemExtensions
    {
        extension(IPropertyGridItem item)
        {
            /// <summary>Gets the name of the property the row shows (<see cref="IPropertyGridItem.Name"/>).</summary>
            public string PropertyName => item.Name;

            /// <summary>Gets or sets whether the row can be edited (<see cref="IPropertyGridItem.CanWrite"/>).</summary>
            public bool IsEditable
            {
                get => item.CanWrite;
                set => item.CanWrite = value;
            }

            /// <summary>Gets whether the row's editor takes input (<see cref="IPropertyGridItem.CanWrite"/>, as the grid's own editors are enabled).</summary>
            public bool IsEnabled => item.CanWrite;
        }
    }
}

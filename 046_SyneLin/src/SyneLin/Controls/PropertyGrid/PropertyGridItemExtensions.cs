namespace SyneLin.Controls.PropertyGrid
{
    /// <summary>
    /// A grid row's members under the names that 026's property grid view models use.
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
        }
    }
}

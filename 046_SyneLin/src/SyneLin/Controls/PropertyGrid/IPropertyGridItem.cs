namespace SyneLin.Controls.PropertyGrid
{
    using System;

    /// <summary>
    /// One row of a <see cref="PropertyGrid"/>: a named value shown under a category.
    /// </summary>
    public interface IPropertyGridItem
    {
        string PgId { get; set; }

        string Name { get; }

        string DisplayName { get; }

        string Category { get; }

        object Value { get; set; }

        Type PropertyType { get; }

        bool CanWrite { get; set; }

        bool Show { get; set; }
    }
}

namespace SyneLin.Controls.PropertyGrid
{
    using System;

    /// <summary>
    /// Marks a view model's property as a row of the property grid: its category, its name and
    /// description as keys of a resource class, and its place in the category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class PGPropertyAttribute : Attribute
    {
        /// <summary>Gets or sets the resource class that holds the name and description.</summary>
        public Type ResourceType { get; set; }

        /// <summary>Gets or sets the category the row is shown in.</summary>
        public string Category { get; set; }

        /// <summary>Gets or sets the resource key of the row's name.</summary>
        public string NameResourceName { get; set; }

        /// <summary>Gets or sets the resource key of the row's description.</summary>
        public string DescriptionResourceName { get; set; }

        /// <summary>Gets or sets the row's order within its category.</summary>
        public int SortOrder { get; set; }
    }
}

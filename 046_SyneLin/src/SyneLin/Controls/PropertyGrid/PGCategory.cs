namespace SyneLin.Controls.PropertyGrid
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Category of a property grid: the rows whose Category is its Id stand under its DisplayName.
    /// </summary>
    public class PGCategory : IPropertyGridItem
    {
        private static readonly Dictionary<string, PGCategory> Categories = new Dictionary<string, PGCategory>();

        public PGCategory(string categoryId)
        {
            this.Id = categoryId;
            this.DisplayName = categoryId;
        }

        /// <summary>
        /// Gets the category of the given id, made on first use and shared after.
        /// </summary>
        public static PGCategory Get(string categoryId)
        {
            if (!Categories.TryGetValue(categoryId, out var category))
            {
                category = new PGCategory(categoryId);
                Categories.Add(categoryId, category);
            }

            return category;
        }

        public string Id { get; set; }

        public string PgId { get; set; }

        /// <summary>
        /// Gets or sets the category's id, which its rows name as their category (<see cref="Id"/>).
        /// </summary>
        public string CategoryId
        {
            get => this.Id;
            set => this.Id = value;
        }

        public string Name => this.Id;

        public string CategoryName => this.Id;

        public string Category => this.Id;

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public object Value { get; set; }

        public Type PropertyType => typeof(object);

        public bool CanWrite { get => false; set { } }

        public bool Show { get; set; } = true;
    }
}

// Stand-in for Revit's categories: each has an id, a name and its subcategories; the document's
// settings hold the built-in ones that the host was given.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { OST_LoadCases }

    public class Category
    {
        public Category(ElementId id, string name, IEnumerable<Category> subCategories = null)
        {
            Id = id;
            Name = name;
            SubCategories = new CategoryNameMap(subCategories ?? new Category[0]);
        }

        public ElementId Id { get; }
        public string Name { get; }
        public CategoryNameMap SubCategories { get; }
    }

    public class CategoryNameMap : IEnumerable
    {
        private readonly List<Category> categories;
        internal CategoryNameMap(IEnumerable<Category> categories) { this.categories = new List<Category>(categories); }
        public IEnumerator GetEnumerator() => categories.GetEnumerator();
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> categories;

        internal Categories(IDictionary<BuiltInCategory, Category> categories) { this.categories = new Dictionary<BuiltInCategory, Category>(categories); }

        public Category get_Item(BuiltInCategory category) => categories.TryGetValue(category, out var c) ? c : null;
    }

    public class Settings
    {
        internal Settings(IDictionary<BuiltInCategory, Category> categories) { Categories = new Categories(categories); }

        public Categories Categories { get; }
    }
}

// Stand-in for Advance Steel's data objects and repository (host API, not served): materials kept in the
// stand-in's host and catalog databases, found by the value of one of their properties.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ASDataObjects.AstorBase
{
    public class Material
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string RunName { get; set; }
        public double? E { get; set; }
        public double? Fu { get; set; }
        public double? Fy { get; set; }
        public double? weight { get; set; }
    }
}

namespace ASRepository
{
    public enum eDatabase { kHostDb, Catalog }

    public static class RepositoryFactory
    {
        private static readonly Dictionary<(System.Type, eDatabase), IList> Stores = new Dictionary<(System.Type, eDatabase), IList>();

        public static Repository<T> GetRepository<T>(eDatabase database = eDatabase.kHostDb, int id = -1)
        {
            if (!Stores.TryGetValue((typeof(T), database), out var store)) Stores[(typeof(T), database)] = store = new List<T>();
            return new Repository<T>((List<T>)store);
        }
    }

    public class Repository<T> : IEnumerable<T>
    {
        private readonly List<T> items;
        internal Repository(List<T> items) { this.items = items; }
        public void Add(T item) => items.Add(item);
        public IEnumerable<T> Select(Criteria.SelByPropValue<T, string> criteria) => items.Where(criteria.Matches).ToList();
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace ASRepository.Criteria
{
    public class SelByPropValue<T, TValue>
    {
        private readonly string property;
        private readonly TValue value;
        public SelByPropValue(string property, TValue value) { this.property = property; this.value = value; }
        internal bool Matches(T item) => Equals(typeof(T).GetProperty(property)?.GetValue(item), value);
    }
}

namespace ASDotNetUI { internal class NamespaceHolder { } }
namespace ASDotNetUI.Undo { internal class NamespaceHolder { } }
namespace AdvanceSteelCSharp { internal class NamespaceHolder { } }

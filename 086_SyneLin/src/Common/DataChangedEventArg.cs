using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common
{
    /// <summary>
    /// The changes of one operation, by the ID of the changed collection (or property): for each a
    /// record of the added, removed and updated item ids. Published with <see cref="DataChangedEvent"/>.
    /// </summary>
    public class DataChangedEventArg
    {
        /// <summary>Key of the record that lists deleted items whatever their collection.</summary>
        public const string cDataChanged_Delete = "DataChanged_Delete";

        /// <summary>The changed item ids of one collection; an empty record stands for no change.</summary>
        public struct Rec
        {
            public Rec(string id)
            {
                Id = id;
                AddedReferences = new List<int>();
                RemovedReferences = new List<int>();
                UpdatedReferences = new List<int>();
            }

            public string Id { get; private set; }

            public List<int> AddedReferences { get; private set; }

            public List<int> RemovedReferences { get; private set; }

            public List<int> UpdatedReferences { get; private set; }

            /// <summary>The added ids under the name the connection editor reads (null in an empty record).</summary>
            public List<int> Add => AddedReferences;

            /// <summary>The removed ids under the name the connection editor reads (null in an empty record).</summary>
            public List<int> Delete => RemovedReferences;

            /// <summary>The updated ids under the name the connection editor reads (null in an empty record).</summary>
            public List<int> Modif => UpdatedReferences;

            public bool IsEmpty => Id == null;

            public bool IsReferenceEmpty => IsEmpty || (AddedReferences.Count == 0 && RemovedReferences.Count == 0 && UpdatedReferences.Count == 0);
        }

        public DataChangedEventArg()
        {
            Changes = new Dictionary<string, Rec>();
        }

        public Dictionary<string, Rec> Changes { get; private set; }

        /// <summary>The record of the ID, or an empty record.</summary>
        public Rec this[string id] => ContainsRec(id);

        public Rec ContainsRec(string id)
        {
            Rec rec;
            return id != null && Changes.TryGetValue(id, out rec) ? rec : new Rec();
        }

        public Rec GetRecord(string id) => ContainsRec(id);

        public Rec GetParams(string id) => ContainsRec(id);

        public Rec GetFirstRecord(string id) => ContainsRec(id);

        /// <summary>The first record whose ID starts with the text, or an empty record.</summary>
        public Rec FindPropertyStartWith(string start)
        {
            return Changes.Values.FirstOrDefault(r => r.Id.StartsWith(start));
        }

        public void InsertAdd(string id, int item) => Insert(id, item, r => r.AddedReferences);

        public void InsertDelete(string id, int item)
        {
            Insert(id, item, r => r.RemovedReferences);
            Insert(cDataChanged_Delete, item, r => r.RemovedReferences);
        }

        public void InsertModif(string id, int item) => Insert(id, item, r => r.UpdatedReferences);

        private void Insert(string id, int item, System.Func<Rec, List<int>> list)
        {
            Rec rec;
            if (!Changes.TryGetValue(id, out rec))
            {
                rec = new Rec(id);
                Changes.Add(id, rec);
            }
            List<int> ids = list(rec);
            if (!ids.Contains(item))
                ids.Add(item);
        }
    }
}

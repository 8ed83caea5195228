// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections;
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>The child entities of an owner, in document order; adding one makes the owner its owner.</summary>
    public class EntityCollection : IEnumerable<Entity>
    {
        private readonly List<Entity> items = new List<Entity>();
        private readonly Entity owner;

        public EntityCollection(Entity owner)
        {
            this.owner = owner;
        }

        public int Count => items.Count;

        public Entity this[int index] => items[index];

        public Entity FirstItem => items.Count > 0 ? items[0] : null;

        public Entity LastItem => items.Count > 0 ? items[items.Count - 1] : null;

        public int Add(Entity entity)
        {
            entity.Owner = owner;
            items.Add(entity);
            return items.Count - 1;
        }

        public void Insert(int index, Entity entity)
        {
            entity.Owner = owner;
            items.Insert(index, entity);
        }

        public int IndexOf(Entity entity) => items.IndexOf(entity);

        public void Remove(Entity entity)
        {
            if (items.Remove(entity))
            {
                entity.Owner = null;
            }
        }

        public void Clear()
        {
            foreach (Entity entity in items)
            {
                entity.Owner = null;
            }
            items.Clear();
        }

        public IEnumerator<Entity> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}

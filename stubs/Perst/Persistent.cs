// Stand-in for Perst's Persistent: an object that lives in a storage and is written with it.
using System;

namespace Perst
{
    [Serializable]
    public class Persistent
    {
        [NonSerialized]
        private Storage storage;

        public Persistent()
        {
        }

        public Persistent(Storage storage)
        {
            this.storage = storage;
        }

        /// <summary>The storage that holds this object, or null when it belongs to none.</summary>
        public virtual Storage Storage => this.storage;

        /// <summary>Called once the object has been read back from its storage's file.</summary>
        public virtual void OnLoad()
        {
        }

        /// <summary>Marks the object changed. Each commit writes the whole graph, so a changed object is written whether marked or not.</summary>
        public virtual void Modify()
        {
        }

        /// <summary>Drops the link to the storage, so that the object can be stored in another one.</summary>
        public virtual void UnassignOid()
        {
            this.storage = null;
        }

        internal void AssignStorage(Storage owner)
        {
            if (this.storage == null)
            {
                this.storage = owner;
            }
        }

        internal void Loaded(Storage owner)
        {
            this.storage = owner;
            this.OnLoad();
        }
    }
}

using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// A collection of data wrappers under one ID: items by id, the actual (selected) item, and an
    /// event for each new, deleted and modified item.
    /// </summary>
    public interface IDiWrapperCollection
    {
        string ID { get; }

        int Count { get; }

        IEnumerable<IDiWrapper> Items { get; }

        IEnumerable<IDiWrapper> Wrappers { get; }

        int ActualId { get; set; }

        event DiCollectionChangedDelegate OnChanged;

        event Action<IDiWrapperCollection, int, int> OnChangedActualId;

        IDiWrapper GetData(int id);

        /// <summary>The wrapper of the item with the id; null when there is none.</summary>
        IDiWrapper this[int id] { get; }

        W GetData<W>(int id) where W : class, IDiWrapper;

        IDiWrapper GetWr(int id);

        IDiWrapper GetWrapper(int id);

        IDiWrapper FindObject(int id);

        /// <summary>A new wrapper, outside the collection, over a copy of the data item.</summary>
        IDiWrapper CreateCopy(object data);

        /// <summary>Adds the wrapper under a new id; the callback gets that id, and so does the caller.</summary>
        int Add(IDiWrapper wrapper, Action<int> callback);

        /// <summary>Adds a full copy of the wrapper under a new id and returns that id.</summary>
        int AddCopy(IDiWrapper wrapper);

        void RemoveData(IDiWrapper wrapper);

        /// <summary>Removes the wrapper's item as <see cref="RemoveData"/> does; false when the collection does not hold it.</summary>
        bool Remove(IDiWrapper wrapper);

        /// <summary>Raises the modification of the item.</summary>
        void UpdateItem(int id);

        /// <summary>Takes a change that the service made: the item removed, or its value set under the id.</summary>
        void ApplyRecord(bool delete, int id, object value);

        /// <summary>The wrappers (the same as <see cref="Items"/>).</summary>
        IEnumerable<IDiWrapper> Values { get; }

        /// <summary>Adds the wrapper's item (a new, default item for null) and gives back its id.</summary>
        int AddItem(IDiWrapper wrapper);

        /// <summary>Removes the item with the wrapper's id.</summary>
        void DeleteItem(IDiWrapper wrapper);

        bool IsId(int id);

        IDiWrapper CloneAt(int id);

        /// <summary>The item with the id changed: the change is raised.</summary>
        void CanUpdate(int id);

        /// <summary>The ids of the items (101's check task asks whether a row's id stands among them).</summary>
        IEnumerable<int> Keys { get; }
    }
}

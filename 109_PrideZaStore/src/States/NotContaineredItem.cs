/*
 * Lightweight model item identified by an id and an item type, carrying a name and file path, and
 * comparable only by interface contract.
 */
using System;
using CI.DataModel;

namespace PrideZa.Store.States
{
    public class NotContaineredItem: IModelItem, IComparable
    { 

        /// <summary>
        /// Type is fixed at construction, while Id, FilePath and Name can be changed afterwards.
        /// </summary>
        public NotContaineredItem(int id, SelectedItemType type)
        {
            this.Id = id;
            this.Type = type;
        }

        /// <summary>
        /// Has to be within container - a dictionary holds by Id
        /// </summary>
        public int Id { get; set; }

        public SelectedItemType Type { get; }

        public string FilePath { get; set; }

        public Guid ContainerID => throw new NotImplementedException();

        public string Name { get; set; }
        
        public int CompareTo(object obj)
        {
            throw new NotImplementedException();        
        }

        public void Modify()
        {
            throw new NotImplementedException();
        }

        public void NotifyAllChanges()
        {
            throw new NotImplementedException();
        }
    }
}

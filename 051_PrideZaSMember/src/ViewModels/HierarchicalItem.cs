/*
 * Plain, immutable node for the data hierarchy: a name, child items and a group kind. Only GroupId
 * can be set, and only inside this assembly.
 */
using System.Collections;

namespace PrideZa.SMember.ViewModels
{
    public class HierarchicalItem
    {
        public HierarchicalItem(string name, IEnumerable items, EntityType group)
        {
            Name = name;
            Items = items;
            Group = group;
        }

        /// <summary>
        /// Used only for Empty, which leaves Name and Items null and Group at its default value,
        /// DesignMembers.
        /// </summary>
        private HierarchicalItem() { }

        public HierarchicalItem(EntityType group)
        {
            Group = group;
        }

        public enum EntityType
        {
            DesignMembers,
            RelatedMembers,
            Loads,
            Connections,
            Operations,
            Reinforcement,
            /// <summary>
            /// Because it is the last member, its value of 6 equals the number of kinds listed
            /// before it.
            /// </summary>
            Count
        }

        public static HierarchicalItem Empty { get; } = new HierarchicalItem();
        public EntityType Group { get; }

        /// <summary>
        /// The kind of the item (<see cref="Group"/>), as the context menu converter reads it.
        /// </summary>
        public EntityType Type => Group;

        public int GroupId
        {
            get;
            internal set;
        }

        public IEnumerable Items { get; }

        public string Name { get; }
    }
}

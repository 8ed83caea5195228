using System;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// Marks a property of a command's data that holds the path of an item of the DR model (the
    /// master member, opening, device...), with the kind of item the path leads to, given as a
    /// type or by its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DRDesignItemAttribute : Attribute
    {
        public DRDesignItemAttribute(Type itemType)
        {
            ItemType = itemType;
        }

        public DRDesignItemAttribute(string itemTypeName)
        {
        }

        /// <summary>Gets the kind of item the path leads to, when it was given as a type.</summary>
        public Type ItemType { get; }
    }
}

using System;

namespace PrideZa.Store.States
{
    /// <summary>
    /// Object identification - could be stored in memory for a long time.
    /// </summary>
    public sealed class SelectedItem
    {
        /// <summary>
        /// Default value representing none item selected
        /// </summary>
        public static SelectedItem None = new SelectedItem(-1, typeof(SelectedItem), "");

        /// <summary>
        /// Initialize 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uniqueName"></param>
        /// <param name="typenew"></param>
        public SelectedItem(int id, Type typenew, string uniqueName = "")
        {
            Id = id;
            UniqueName = uniqueName;
            Type = typenew;
        }

        /// <summary>
        /// Create instance with same values as source
        /// </summary>
        /// <param name="source"></param>
        public SelectedItem(SelectedItem source) : this(source.Id, source.Type, source.UniqueName)
        {

        }

        /// <summary>
        /// Selected project item ID
        /// </summary>
        public int Id { get; }


        /// <summary>
        /// Selected item type
        /// </summary>
        public Type Type { get; }

        /// <summary>
        /// User can rename a connection
        /// </summary>
        public string UniqueName { get; }


        public override string ToString()
        {
            // Example: "X: 5 : Beam1" for type X, id 5 and name Beam1.
            return $"{Type}: {Id} : {UniqueName}";
        }

        public object Clone()
        {
            // All members are read-only, so the copy holds the same values as the original.
            return MemberwiseClone();
        }
    }
}

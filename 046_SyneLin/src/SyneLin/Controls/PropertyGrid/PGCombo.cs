namespace SyneLin.Controls.PropertyGrid
{
    using System.Collections;

    /// <summary>
    /// A property-grid row whose value is picked from a list: the items, the member of an item
    /// that is shown and the member that is written to the bound property.
    /// </summary>
    public class PGCombo : PGItem
    {
        public PGCombo(string propertyName, object parent, IEnumerable items)
            : base(propertyName, parent)
        {
            this.Items = items;
        }

        /// <summary>
        /// The items to pick from.
        /// </summary>
        public IEnumerable Items { get; set; }

        /// <summary>
        /// The member of an item that is shown; null shows the item itself.
        /// </summary>
        public string DisplayMemberPath { get; set; }

        /// <summary>
        /// The member of an item that is written to the bound property; null writes the item itself.
        /// </summary>
        public string SelectedValuePath { get; set; }
    }
}

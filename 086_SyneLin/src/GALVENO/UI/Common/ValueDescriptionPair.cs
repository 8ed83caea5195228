namespace GALVENO.UI.Common
{
    /// <summary>
    /// An item of a choice list (a combo box's entry): the value it stands for (an enum value, an
    /// id) and the text shown for it.
    /// </summary>
    public class ValueDescriptionPair
    {
        public ValueDescriptionPair()
        {
        }

        public ValueDescriptionPair(object key, string description)
        {
            this.Key = key;
            this.Description = description;
        }

        /// <summary>The value the item stands for.</summary>
        public object Key { get; set; }

        /// <summary>The text shown for the item.</summary>
        public string Description { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}

namespace PrideZa.Translation {

    // Entries that the parts read and the given tables lack. Each looks its key up like the
    // others; the table has no text for it, so it gives back its key.
    public partial class Resources {

        public static string MaterialDictionary_AggregateType {
            get {
                return ResourceManager.GetString("MaterialDictionary_AggregateType", resourceCulture);
            }
        }
    }
}

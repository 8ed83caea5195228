namespace CI.Common.Properties {
    /// <summary>
    /// CI.Common's resource class. Its .resx is not in the tree: the ResourceManager gives a
    /// missing resource's key as its text.
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::PrideZa.Translation.KeyResourceManager("CI.Common.Properties.Resources", typeof(Resources).Assembly));
    }
}

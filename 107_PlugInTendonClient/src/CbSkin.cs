namespace PlugIn.TendonClient
{
    /// <summary>
    /// The names under which the tendon editor records its changes for undo. The resource file that
    /// holds their text is not in the tree: as any missing string table, each gives its key as text.
    /// </summary>
    internal sealed class CbSkin
    {
        public static CbSkin Default { get; } = new CbSkin();

        public string ChangeMaterial => nameof(ChangeMaterial);

        public string RemoveAllMaterials => nameof(RemoveAllMaterials);

        public string AddNewMaterial => nameof(AddNewMaterial);

        public string RemoveMaterial => nameof(RemoveMaterial);

        public string Paste => nameof(Paste);
    }
}

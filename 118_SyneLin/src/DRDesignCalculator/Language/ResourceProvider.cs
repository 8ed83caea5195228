namespace SyneLin.DRDesignCalculator.Language
{
    /// <summary>
    /// The calculator's texts by their resource keys ("M00_400"...), which the node checks use as
    /// their values' names. The texts are not in the tree: each key comes back as it is.
    /// </summary>
    public static class ResourceProvider
    {
        public static string GetString(string key)
        {
            return key;
        }
    }
}

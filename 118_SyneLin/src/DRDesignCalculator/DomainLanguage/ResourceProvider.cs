namespace SyneLin.DRDesignCalculator.DomainLanguage
{
    /// <summary>
    /// The calculator's domain texts by their resource keys ("M27_139"...), which the deflection
    /// check uses as its values' names beside <see cref="Language.ResourceProvider"/>'s, which reads
    /// them (the texts are not in the tree: each key comes back as it is).
    /// </summary>
    public static class ResourceProvider
    {
        public static string GetString(string key)
        {
            return Language.ResourceProvider.GetString(key);
        }
    }
}

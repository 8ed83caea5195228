namespace Singletons
{
    /// <summary>
    /// The hash code of a model item.
    /// </summary>
    internal static class InstanceHolder0063
    {
        internal static int GetItemHashCode(CI.DataModel.IModelItem item)
        {
            return item.GetHashCode();
        }
    }
}

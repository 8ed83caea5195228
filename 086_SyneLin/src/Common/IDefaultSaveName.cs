namespace SyneLin.Common
{
    /// <summary>
    /// Project data that offers a file name for its first save.
    /// </summary>
    public interface IDefaultSaveName
    {
        string DefaultName { get; }
    }
}

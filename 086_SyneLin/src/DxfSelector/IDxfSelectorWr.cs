namespace SyneLin.DxfSelector
{
    /// <summary>
    /// The wrapper of the data that a DxfSelector controller exposes (IDxfSelectorVM.Wrapper).
    /// </summary>
    public interface IDxfSelectorWr
    {
    }
}

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where an item of the model comes from.
    /// </summary>
    public enum ItemOrigin
    {
        Input,
    }
}

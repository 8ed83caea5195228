namespace CssModeler.Data
{
    /// <summary>
    /// Which extreme of the results is shown or reported; None picks no extreme row.
    /// </summary>
    public enum Extreme
    {
        None,
        Max,
        Min
    }
}

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// Where the label bubble of a grid line is drawn.
    /// </summary>
    public enum LabelPosition
    {
        Start,
        End,
        Both,
        None
    }
}

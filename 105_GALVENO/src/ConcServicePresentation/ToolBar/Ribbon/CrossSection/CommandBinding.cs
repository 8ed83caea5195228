namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// The ribbon's hidden command holder (<see cref="Ribbon.CommandBinding"/>) under the name the
    /// section groups' markup gives it.
    /// </summary>
    public class CommandBinding : Ribbon.CommandBinding
    {
    }
}

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Hanging bars in holes: reinforcement bars that the hanging command places around an
    /// opening.
    /// </summary>
    public class Hanging : Reinforcement2D
    {
    }
}

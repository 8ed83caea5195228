namespace SyneLin.DRDesign
{
    /// <summary>
    /// A longitudinal reinforcement bar of a DR 2D model (the calculator's "long Bar2D", beside the
    /// stirrups); the base of the hangers (<see cref="Hanging2D"/>). It is laid as any
    /// <see cref="Reinforcement2D"/>.
    /// </summary>
    public class Bar2D : Reinforcement2D
    {
    }
}
